namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Values shared by every screen of the client.
    /// </summary>
    public class StaticVariable
    {
        public static string MessageBoxTitle = "提示";
        public static ZENLEREX.WebService.ZENLEREXWebService sZENLEREXWebService = new ZENLEREX.WebService.ZENLEREXWebService();
    }
}
