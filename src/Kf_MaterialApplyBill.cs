/*
 * Fills its inputs from the condition query on Load and sends them to the insert operation on
 * Save. The Load handler runs after FrmInputBase has built the inputs, because base.OnLoad raises
 * Load only at the end of that OnLoad, so FindControl can reach them. OperationState and Copy must
 * be set before the form is shown. A refused query leaves the inputs at their defaults; a refused
 * insert shows the server's message and keeps the dialog open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
namespace ZENLEREX.Client.Kf
{
    /// <summary>
    /// Bill form of a material application. State 2 (browse) or Copy starts from the bill named by
    /// QueryCondition; Save stores a new bill and adds it to QueryData, the list's table.
    /// </summary>
    public class Kf_MaterialApplyBill : ZENLEREX.Win.Frm.FrmCommonlyInput //类名 
    {
        public DataSet QueryCondition = null;
        public DataTable QueryData = null;
        public bool Copy = false;
		public Kf_MaterialApplyBill()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
            this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);

            this.SaveButton.Location = new System.Drawing.Point(221, 14);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);

            // 
            // Kf_MaterialApplyBill
            // 
            this.ClientSize = new System.Drawing.Size(410, 271);
            this.InputControlsStylesCode = "Kf_MaterialApplyBill";
            this.Name = "Kf_MaterialApplyBill";
            this.Text = "物料申请单";
            this.ServerInsertOperationObjectCode = "Kf_MaterialApplyBill_Insert";
            this.ServerQueryOperationObjectCode = "Kf_MaterialApplyBill_ConditionQuery";
            this.OperationStateChange += new System.EventHandler(this.Kf_MaterialApplyBill_OperationStateChange);
            this.Load += new System.EventHandler(this.Kf_MaterialApplyBill_Load);
		}

        private void Kf_MaterialApplyBill_Load(object sender, System.EventArgs e)
        {
            // Browse and Copy show the bill named by the list's condition.
            if (OperationState != 2 && !Copy) return;

            DataSet DataSetConditionSetData = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
            DataSetConditionSetData.Tables.Add(QueryCondition.Tables[0].Copy());

            DataSet ds = null;
            if (!StaticVariable.sZENLEREXWebService.Execute(DataSetConditionSetData, ref ds))
            {
                // The dialog still opens after the message, with its inputs at their defaults.
                MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (DataRow dr in ds.Tables["ReturnTable"].Rows)
            {
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    Control ctl = FindControl(dc.ColumnName);
                    // Columns with no input of the same name are skipped; dates are shown as
                    // year-month-day with no time part. When several rows come back, each
                    // overwrites the inputs, so the last one is shown.
                    if (ctl != null) ctl.Text = dr[dc] is DateTime ? ((DateTime)dr[dc]).ToString("yyyy-MM-dd") : dr[dc].ToString();
                }
            }
        }

        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            DataSet DataSetConditionSetData = new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);

            DataTable dt = DataSetConditionSetData.Tables.Add("BillMainDataTable");
            // Only these four fields are sent; MaterialCode is not among them.
            foreach (string ColumnName in new string[] { "ApplyID", "ApplyDate", "MaterialName", "MaterialSpec" })
            {
                dt.Columns.Add(ColumnName);
            }
            DataRow dr = dt.NewRow();
            foreach (DataColumn dc in dt.Columns)
            {
                // Each of the four columns needs an input of that name; values are sent as trimmed
                // text.
                dr[dc] = FindControl(dc.ColumnName).Text.Trim();
            }
            dt.Rows.Add(dr);

            DataSet ds = null;
            if (StaticVariable.sZENLEREXWebService.Execute(DataSetConditionSetData, ref ds))
            {
                // The list shows the new bill at once when it holds a query's result.
                if (QueryData != null) QueryData.ImportRow(dr);
                this.Close();
            }
            else
            {
                // The dialog stays open, so the bill can be corrected and saved again.
                MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Kf_MaterialApplyBill_OperationStateChange(object sender, System.EventArgs e)
        {
            // Save is only ever turned off here, never back on, so a form once set to 2 stays
            // read-only.
            if (OperationState == 2)
                this.SaveButton.Enabled = false;
        }
    }
}
