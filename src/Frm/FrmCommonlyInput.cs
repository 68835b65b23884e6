/*
 * Adds Save and Cancel buttons and the server operation codes to the generated input layout, and
 * raises OperationStateChange whenever OperationState is set, so a derived form can react to the
 * mode it is opened in. FindControl lets a form reach a generated input by its name once the
 * inputs exist.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// Base of the input dialogs with Save and Cancel.
    /// </summary>
    public class FrmCommonlyInput : FrmInputBase
    {
        protected System.Windows.Forms.Button SaveButton;
        protected System.Windows.Forms.Button CancelOperationButton;

        public string QueryConditionObjectCode = "";
        public string QueryConditionComObjectCode = "";
        public string ServerInsertOperationObjectCode = "";
        public string ServerQueryOperationObjectCode = "";
        public string ServerUpdateOperationObjectCode = "";

        public event EventHandler OperationStateChange;
        private int operationState = 0;

        public FrmCommonlyInput()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SaveButton = new System.Windows.Forms.Button();
            this.CancelOperationButton = new System.Windows.Forms.Button();
            // 
            // SaveButton
            // 
            this.SaveButton.Text = "保存";
            // 
            // CancelOperationButton
            // 
            this.CancelOperationButton.Text = "取消";
            // 
            // FrmCommonlyInput
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.SaveButton, this.CancelOperationButton });
        }

        public int OperationState
        {
            get { return operationState; }
            set
            {
                operationState = value;
                // Raised on every assignment, even when the value is unchanged; a handler attached
                // after the set never sees it.
                if (OperationStateChange != null) OperationStateChange(this, EventArgs.Empty);
            }
        }

        public Control FindControl(string ControlName)
        {
            Control[] Found = this.Controls.Find(ControlName, true);
            // Nested controls are searched too; the first match wins, and a missing name gives
            // null rather than an exception.
            return Found.Length == 0 ? null : Found[0];
        }
    }
}
