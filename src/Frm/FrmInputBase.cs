using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZENLEREX.Win.Frm
{
    /// <summary>
    /// Lays out a label and a TextBox for each row of InputControlsStyles.xml with this form's
    /// StylesCode; the TextBox is named after ControlName and holds its row in Tag.
    /// </summary>
    public class FrmInputBase : Form
    {
        public string InputControlsStylesCode = "";

        public FrmInputBase()
        {
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }

        protected override void OnLoad(EventArgs e)
        {
            DataSet Styles = new DataSet();
            Styles.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputControlsStyles.xml"));

            int Top = 14;
            foreach (DataRow dr in Styles.Tables[0].Rows)
            {
                if (dr["StylesCode"].ToString() != InputControlsStylesCode) continue;

                Label Caption = new Label();
                Caption.Location = new Point(12, Top + 3);
                Caption.Size = new Size(80, 20);
                Caption.Text = dr["Caption"].ToString();

                TextBox Input = new TextBox();
                Input.Location = new Point(92, Top);
                Input.Name = dr["ControlName"].ToString();
                Input.Size = new Size(120, 21);
                Input.Tag = dr;
                Input.Text = dr["DefaultValue"].ToString();

                this.Controls.AddRange(new Control[] { Caption, Input });
                Top += 30;
            }
            base.OnLoad(e);
        }
    }
}
