using System;
using System.Windows.Forms;

namespace ZENLEREX.Client.Kf
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点: the material application bill list.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Kf_MaterialApplyBillList());
        }
    }
}
