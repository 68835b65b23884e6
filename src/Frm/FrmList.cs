/*
 * Base list screen: a toolbar and title over a grid filled from a server query. QueryOperation
 * sends QueryCondition's first table under ServerQueryOperationObjectCode, then binds the reply
 * table named QueryReturnTableName to the grid and keeps it in QueryReturnTable.
 * UpdateBrowseRowQueryCondition turns the current grid row into a one-row condition in
 * BrowseRowQueryCondition, and F1 lists the toolbar buttons. QueryCondition must be set before
 * QueryOperation runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// Base of the list screens: a toolbar over a grid that shows what the server query returns.
    /// </summary>
    public class FrmList : Form
    {
        protected System.Windows.Forms.ToolBar toolBarBase;
        protected System.Windows.Forms.ImageList imageListBase;
        protected System.Windows.Forms.Label TitleBar;
        protected C1.Win.C1FlexGrid.C1FlexGrid gridQuery1;

        public DataSet BrowseRowQueryCondition;
        public DataSet QueryCondition;
        public DataTable QueryReturnTable;
        public string BrowseQueryConditionColmnsCode = "";
        public string InputControlsStylesCode = "";
        public string QueryReturnTableName = "";
        public string ServerQueryOperationObjectCode = "";

        public FrmList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.toolBarBase = new System.Windows.Forms.ToolBar();
            this.imageListBase = new System.Windows.Forms.ImageList();
            this.TitleBar = new System.Windows.Forms.Label();
            this.gridQuery1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.BrowseRowQueryCondition = new System.Data.DataSet();
            this.SuspendLayout();
            // 
            // toolBarBase
            // 
            this.toolBarBase.ImageList = this.imageListBase;
            this.toolBarBase.ShowToolTips = true;
            // 
            // TitleBar
            // 
            this.TitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // gridQuery1
            // 
            this.gridQuery1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // FrmList
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.gridQuery1, this.TitleBar, this.toolBarBase });
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmList_KeyDown);
            this.ResumeLayout(false);
        }

        // "=" on the current row's BrowseQueryConditionColmnsCode; with no current row it names none.
        public void UpdateBrowseRowQueryCondition()
        {
            // The tables are dropped and rebuilt on each call, so only the latest row's condition
            // is held.
            BrowseRowQueryCondition.Tables.Clear();
            DataTable dt = BrowseRowQueryCondition.Tables.Add("QueryCondition");
            dt.Columns.Add("ColumnName");
            dt.Columns.Add("Operator");
            dt.Columns.Add("Value", typeof(object));
            // Row counts the fixed header row, so row 1 is the first data row; the value comes
            // from the column named by BrowseQueryConditionColmnsCode in that row.
            dt.Rows.Add(BrowseQueryConditionColmnsCode, "=", gridQuery1.Row < C1.Win.C1FlexGrid.RowColCollection.Fixed ? "" : gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode]);
        }

        public void QueryOperation()
        {
            DataSet DataSetConditionSetData = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
            // A copy is added because a DataTable can belong to only one DataSet; QueryCondition
            // keeps its own table for the next run.
            DataSetConditionSetData.Tables.Add(QueryCondition.Tables[0].Copy());

            DataSet ds = null;
            if (StaticVariable.sZENLEREXWebService.Execute(DataSetConditionSetData, ref ds))
            {
                QueryReturnTable = ds.Tables[QueryReturnTableName];
                gridQuery1.DataSource = QueryReturnTable;
            }
            else
            {
                // On a refusal the reply carries a table Exception whose first row's Message is
                // shown, and the grid keeps what it showed before.
                MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //F1 显示本界面的帮助
        private void FrmList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F1) return;

            string Help = "";
            foreach (ToolBarButton Button in toolBarBase.Buttons)
            {
                // Separators have no text, so they are left out of the help.
                if (Button.Style != ToolBarButtonStyle.Separator)
                    Help += Button.Text + "  " + Button.ToolTipText + "\n";
            }
            MessageWindow.Show(Help, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
