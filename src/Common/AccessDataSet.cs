using System.Data;

namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Builds the data sets sent to the application server.
    /// </summary>
    public class AccessDataSet
    {
        // The data set's name is the server operation that it asks for.
        public DataSet CreatInDataSet(string ServerOperationObjectCode)
        {
            return new DataSet(ServerOperationObjectCode);
        }
    }
}
