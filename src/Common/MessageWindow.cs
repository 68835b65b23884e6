/*
 * Every message the client shows goes through Show, which passes its arguments unchanged to the
 * standard Windows Forms message box.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// The client's message box.
    /// </summary>
    public class MessageWindow
    {
        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            return MessageBox.Show(Text, Caption, Buttons, Icon);
        }
    }
}
