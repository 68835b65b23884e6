/*
 * Lists material apply bills and starts actions on the selected row from the toolbar, from a grid
 * double-click or from keyboard shortcuts. Each toolbar button's Tag picks both the permission
 * check and the action. Add, copy and browse open a modal Kf_MaterialApplyBill. They pass it
 * BrowseRowQueryCondition, QueryReturnTable and an operation state: 0 for new, 0 with Copy for
 * copy, 2 for browse. Query and refresh share the QueryCondition field. The code action sends the
 * row's ApplyID and a typed material code to the web service, then reruns the last query so the
 * grid shows the result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
namespace ZENLEREX.Client.Kf
{
	public class Kf_MaterialApplyBillList : ZENLEREX.Win.Frm.FrmList//类名 
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		private System.Windows.Forms.ToolBarButton CodeButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public Kf_MaterialApplyBillList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Kf_MaterialApplyBillList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.QueryButton = new System.Windows.Forms.ToolBarButton();
            this.CodeButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridQuery1_DoubleClick);
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.toolBarButton1,
            this.CodeButton,
            this.toolBarButton5,
            this.QueryButton,
            this.RefreshButton,
            this.toolBarButton4,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1176, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.TitleBar.Name = "TitleBar";
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前单据内容来新增一张单据(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一张单据(F5)";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前单据详细内容";
            // 
            // QueryButton
            // 
            this.QueryButton.ImageIndex = 11;
            this.QueryButton.Tag = "QueryButton";
            this.QueryButton.Text = "查询";
            this.QueryButton.ToolTipText = "查询(Ctrl+F)";
            // 
            // CodeButton
            // 
            this.CodeButton.ImageIndex = 4;
            this.CodeButton.Tag = "CodeButton";
            this.CodeButton.Text = "编码";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // Kf_MaterialApplyBillList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "ApplyID";
            this.ClientSize = new System.Drawing.Size(592, 323);
            this.InputControlsStylesCode = "Kf_MaterialApplyBillList";
            this.Name = "Kf_MaterialApplyBillList";
            this.QueryReturnTableName = "ReturnTable";
            this.ServerQueryOperationObjectCode = "Kf_MaterialApplyBill_ConditionQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Kf_MaterialApplyBillList_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

        }

        /// <summary>
        /// UpdateBrowseRowQueryCondition runs first so that BrowseRowQueryCondition is current
        /// before the modal form receives it. Copy is not set here, so the form keeps its own
        /// default.
        /// </summary>
        private void AddRowOperation()
        {
            UpdateBrowseRowQueryCondition();

            ZENLEREX.Client.Kf.Kf_MaterialApplyBill frm = new ZENLEREX.Client.Kf.Kf_MaterialApplyBill();
            frm.QueryCondition = BrowseRowQueryCondition;
            frm.QueryData = QueryReturnTable;
            frm.OperationState = 0;
            frm.ShowDialog();
        }
        //浏览当前行内容
        private void BrowseRowOperation(int OperationState,bool Copy)
        {
            UpdateBrowseRowQueryCondition();

            ZENLEREX.Client.Kf.Kf_MaterialApplyBill frm = new ZENLEREX.Client.Kf.Kf_MaterialApplyBill();
            frm.Copy = Copy;
            frm.QueryCondition = BrowseRowQueryCondition;
            frm.OperationState = OperationState;
            frm.QueryData = QueryReturnTable;
            frm.ShowDialog();
        }
        private void Code()
        {
            // When the row count equals the fixed header rows, the grid has no data rows, so there
            // is no ApplyID to send.
            if (gridQuery1.Rows.Count == RowColCollection.Fixed) return;

            // This uses the check permission, not the edit permission that SecurityOperation
            // applies to add and copy.
            if (!ZENLEREX.Win.Common.CommonFunction.Security("Kf_MaterialApply_Check")) return;

            ZENLEREX.Client.Kf.Kf_MaterialApplyInput frm = new ZENLEREX.Client.Kf.Kf_MaterialApplyInput();
           
            frm.ShowDialog();
            // _IsOkButton becomes "1" only when Save is clicked in the input dialog, so closing by
            // Cancel or the window leaves it "" and ends the action here.
            if (frm._IsOkButton != "1") return;
  
            //组装查询条件集合
            System.Data.DataSet DataSetConditionSetData = new ZENLEREX.Win.Common.AccessDataSet().CreatInDataSet("Kf_MaterialApplyBill_Code");

             // The request carries one row that pairs the current grid row's ApplyID with the
             // entered material code. The table goes into the dataset created for the
             // "Kf_MaterialApplyBill_Code" operation.
             System.Data.DataTable dt = new System.Data.DataTable("BillMainDataTable");

            dt.Columns.Add("ApplyID", System.Type.GetType("System.String"));
            dt.Columns.Add("MaterialCode", System.Type.GetType("System.String"));
            
            System.Data.DataRow dr = dt.NewRow();

            dr["ApplyID"] = gridQuery1[gridQuery1.Row, "ApplyID"].ToString();
            dr["MaterialCode"] = frm._MaterialCode;

            dt.Rows.Add(dr);
           
            DataSetConditionSetData.Tables.Add(dt);

            System.Data.DataSet ds = null;
          
            // On success, the stored query is rerun without the dialog to refresh the grid. On
            // failure, the first row's Message in the returned Exception table is shown.
            if (ZENLEREX.Win.Common.StaticVariable.sZENLEREXWebService.Execute(DataSetConditionSetData, ref ds))
            {
                QueryButtonOperation(false);

            }
            else
            {
                ZENLEREX.Win.Common.MessageWindow.Show(ds.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), ZENLEREX.Win.Common.StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
          
        }
        /// <summary>
        /// With bShowDialog true, QueryCondition is replaced only when the condition dialog
        /// returned a non-null condition, so a cancelled dialog keeps the previous query. With
        /// false, the current condition is rerun. Nothing happens if no query has been made yet.
        /// </summary>
        private void QueryButtonOperation(bool bShowDialog)
        {
            if (bShowDialog)
            {
                ZENLEREX.Client.Kf.Kf_MaterialApplyBillQc frm = new ZENLEREX.Client.Kf.Kf_MaterialApplyBillQc();

                frm.ShowDialog();

                if (frm.QueryCondition != null)
                {
                    QueryCondition = frm.QueryCondition;

                    if (QueryCondition != null)
                        QueryOperation();
                }
            }
            else
            {
                if (QueryCondition != null)
                    QueryOperation();
            }
        }
        private void gridQuery1_DoubleClick(object sender, System.EventArgs e)
        {
            BrowseRowOperation(2,false);
        }
        //输入工具条菜单
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Separator buttons have no Tag and are ignored. For the other buttons, the Tag string
            // drives both SecurityOperation and the switch below.
            if (e.Button.Tag == null) return; 
            if (!SecurityOperation(sender, e.Button.Tag.ToString())) return;
            
            switch (e.Button.Tag.ToString())
            {
                case "CopyButton":
                    BrowseRowOperation(0, true);
                    break;
                case "AddButton":
                    AddRowOperation();
                    break;
                case "BrowseButton":
                    BrowseRowOperation(2, false);
                    break;
                case "RefreshButton":
                    QueryButtonOperation(false);
                    break;
                case "SysHelpButton":
                    // Help is triggered by sending an F1 keystroke to the form rather than by a
                    // direct call.
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    this.Close();
                    break;
                case "CodeButton":
                    Code();
                    break;
                case "QueryButton":
                    QueryButtonOperation(true);
                    break;
            }
        }

        /// <summary>
        /// F5 adds, Ctrl+F opens the query dialog and Ctrl+C copies. Each shortcut runs only when
        /// the button it checks is enabled. Add and copy repeat the permission check that the
        /// toolbar path makes.
        /// </summary>
        private void Kf_MaterialApplyBillList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    if (this.AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, this.AddButton.Tag.ToString())) return;
                        AddRowOperation();
                    }
                    break;
                case Keys.F:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.BrowseButton.Enabled)
                        QueryButtonOperation(true);
                    break;
                case Keys.C:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.CopyButton.Enabled)
                    {
                        if (!SecurityOperation(sender, this.CopyButton.Tag.ToString())) return;
                        BrowseRowOperation(0,true);
                    }
                    break;
            }
        }
        //执行安全保密操作
        private bool SecurityOperation(object sender, string KeyString)
        {
            if (KeyString == "") return true;

            string SecurityKey = "Kf_MaterialApply_Edit";
 
            switch (KeyString)
            {
                case "CopyButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(SecurityKey);

                case "AddButton":
                    return ZENLEREX.Win.Common.CommonFunction.Security(SecurityKey);

            }
            return true;
        }

    }
}
