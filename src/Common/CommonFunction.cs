using System;
using System.Configuration;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Functions shared by the screens.
    /// </summary>
    public class CommonFunction
    {
        /// <summary>
        /// True when the user's rights hold the key, else a message and false. Sign-in is a
        /// stand-in: the rights are the comma-separated appSetting UserRights.
        /// </summary>
        public static bool Security(string SecurityKey)
        {
            string UserRights = ConfigurationManager.AppSettings["UserRights"] ?? "";

            foreach (string Right in UserRights.Split(','))
            {
                if (Right.Trim() == SecurityKey) return true;
            }
            MessageWindow.Show("您没有此操作的权限(" + SecurityKey + ")", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
    }
}
