/*
 * Query condition dialog built on the generated inputs. CreateQueryConditionString turns the
 * filled-in inputs into a QueryCondition table whose rows each give a column, an operator and a
 * typed value, and InputControlResume puts every input back to its default. Both methods find the
 * inputs through the style row held in Tag, so labels and buttons are skipped. OK and Default
 * start hidden.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// Base of the query condition dialogs; QueryCondition stays null until OK builds it.
    /// </summary>
    public class FrmQueryConditionInput : FrmInputBase
    {
        protected System.Windows.Forms.Button OkButton;
        protected System.Windows.Forms.Button DefaultButton;

        public DataSet QueryCondition = null;

        public FrmQueryConditionInput()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.OkButton = new System.Windows.Forms.Button();
            this.DefaultButton = new System.Windows.Forms.Button();
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(252, 14);
            this.OkButton.Name = "OkButton";
            this.OkButton.Text = "确定";
            this.OkButton.Visible = false;
            // 
            // DefaultButton
            // 
            this.DefaultButton.Location = new System.Drawing.Point(252, 44);
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Text = "默认";
            this.DefaultButton.Visible = false;
        }

        public void InputControlResume()
        {
            foreach (Control Input in this.Controls)
            {
                if (Input.Tag is DataRow) Input.Text = ((DataRow)Input.Tag)["DefaultValue"].ToString();
            }
        }

        /// <summary>
        /// A row (ColumnName, Operator, Value) for each non-empty input, converted to its DataType;
        /// false, after a message, when one won't convert.
        /// </summary>
        public bool CreateQueryConditionString()
        {
            DataSet Condition = new DataSet();
            DataTable dt = Condition.Tables.Add("QueryCondition");
            dt.Columns.Add("ColumnName");
            dt.Columns.Add("Operator");
            dt.Columns.Add("Value", typeof(object));

            foreach (Control Input in this.Controls)
            {
                DataRow Style = Input.Tag as DataRow;
                // Blank inputs add no row, so a dialog left empty gives a condition table with no
                // rows.
                if (Style == null || Input.Text.Trim() == "") continue;

                object Value;
                try
                {
                    // DataType must be a type name that Type.GetType resolves, such as
                    // System.Int32; text that does not parse, for example "abc" for that type,
                    // raises FormatException and stops the whole build.
                    Value = Convert.ChangeType(Input.Text.Trim(), Type.GetType(Style["DataType"].ToString()));
                }
                catch (FormatException)
                {
                    MessageWindow.Show(Style["Caption"] + "的值“" + Input.Text.Trim() + "”不正确", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                dt.Rows.Add(Input.Name, Style["Operator"].ToString(), Value);
            }
            // QueryCondition is replaced only after every input has converted, so a refused input
            // leaves the previous condition in place.
            QueryCondition = Condition;
            return true;
        }
    }
}
