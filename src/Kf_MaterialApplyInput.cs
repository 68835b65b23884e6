/*
 * Collects a material code in a small modal dialog for the bill list's code action. Save records
 * the typed code and a "1" flag in public fields and then closes. Cancel closes without touching
 * them, which the caller treats as cancellation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;
namespace ZENLEREX.Client.Kf
{
    public class Kf_MaterialApplyInput : ZENLEREX.Win.Frm.FrmCommonlyInput //类名 
    {
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// These fields are read by the caller after ShowDialog returns. An empty _IsOkButton means
        /// Save was not used.
        /// </summary>
        public string _MaterialCode = "";
        public string _IsOkButton = "";
		public Kf_MaterialApplyInput()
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.CancelOperationButton.Location = new System.Drawing.Point(303, 14);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);

            this.SaveButton.Location = new System.Drawing.Point(221, 14);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);

            // 
            // Kf_MaterialApplyInput
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(410, 271);

         
            this.InputControlsStylesCode = "Kf_MaterialApplyInput";
            this.Name = "Kf_MaterialApplyInput";
            this.QueryConditionObjectCode = "GradeCode";
            this.QueryConditionComObjectCode = "";
            this.ServerInsertOperationObjectCode = "Gy_Grade_Insert";
            this.ServerQueryOperationObjectCode = "Gy_Grade_QueryOne";
            this.ServerUpdateOperationObjectCode = "Gy_Grade_Update";
            this.OperationStateChange += new System.EventHandler(this.Kf_MaterialApplyInput_OperationStateChange);
            this.Load += new System.EventHandler(this.Kf_MaterialApplyInput_Load);
		}
		#endregion
    

        private void Kf_MaterialApplyInput_Load(object sender, System.EventArgs e)
        {         
        }

        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            _IsOkButton = "1";
            // The text is taken from the input control found by the name "MaterialCode".
            _MaterialCode = FindControl("MaterialCode").Text;
            this.Close();
      
        }

        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Kf_MaterialApplyInput_OperationStateChange(object sender, System.EventArgs e)
        {
          
            // In operation state 2, Save is disabled, so the dialog can only be cancelled.
            if (OperationState == 2)
                this.SaveButton.Enabled = false;
        }

      
    }
}
