// Stand-in for ComponentOne's C1FlexGrid, which no package registry serves: a DataGridView that
// shows its bound table, with only the members the screens use. Like the real grid it counts one
// fixed header row, so data row n is row n + 1.
using System;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : DataGridView
    {
        private RowColCollection rows;

        public C1FlexGrid()
        {
            rows = new RowColCollection(this);
            AllowUserToAddRows = false;
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public new RowColCollection Rows
        {
            get { return rows; }
        }

        // -1 when there is no current row.
        public int Row
        {
            get { return CurrentCellAddress.Y < 0 ? -1 : CurrentCellAddress.Y + RowColCollection.Fixed; }
        }

        public object this[int row, string columnName]
        {
            get { return base.Rows[row - RowColCollection.Fixed].Cells[columnName].Value; }
        }
    }

    public class RowColCollection
    {
        public const int Fixed = 1;
        private DataGridView grid;

        public RowColCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        // The stand-in shows only the bound table: a count set before binding adds no blank rows.
        public int Count
        {
            get { return grid.Rows.Count + Fixed; }
            set { }
        }
    }
}
