/*
 * Provides the query-condition dialog for the bill list. OK builds the condition through
 * CreateQueryConditionString and closes only when that succeeds, and the list then reads
 * QueryCondition after ShowDialog returns. The Default button restores the inputs through
 * InputControlResume.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLEREX.Client.Kf
{
	public class Kf_MaterialApplyBillQc : ZENLEREX.Win.Frm.FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Kf_MaterialApplyBillQc()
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
            this.SuspendLayout();

            this.OkButton.Visible = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);

            this.DefaultButton.Visible = true;
            this.DefaultButton.Click +=new EventHandler(DefaultButton_Click);

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.OkButton,this.DefaultButton});
           
			this.InputControlsStylesCode = "Kf_MaterialApplyBillQc";
			this.Name = "Kf_MaterialApplyBillQc";

            this.ResumeLayout(false);
           

		}
		#endregion

        private void DefaultButton_Click(object sender, EventArgs e)
        {
            this.InputControlResume();
          
        }
        //单据操作
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // If the condition can't be built, the dialog stays open so the input can be
            // corrected.
            if (CreateQueryConditionString()) this.Close();
         
        }
        		 
	}
}
