using Dapper;
using MySqlConnector;
using System.Configuration;
using System.Data;

namespace ResourceAccess.Common
{
    /// <summary>
    /// Base of the data access classes: connection and stored procedure calls.
    /// </summary>
    public class BaseDAC
    {
        /// <summary>
        /// Name of the connection string in the config file.
        /// </summary>
        private const string CONNECTION_NAME = "UsrManager";

        /// <summary>
        /// Opens a connection in sql_mode 'MSSQL', so that procedures are called as [name].
        /// </summary>
        public static MySqlConnection GetConnection()
        {
            MySqlConnection oConnection = new MySqlConnection(ConfigurationManager.ConnectionStrings[CONNECTION_NAME].ConnectionString);

            try
            {
                oConnection.Open();
                oConnection.Execute("SET SESSION sql_mode = 'MSSQL'");
                return oConnection;
            }
            catch
            {
                oConnection.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure; its rows come back as a DataSet with one table.
        /// </summary>
        protected static DataSet ExecuteDataSet(string pszProcedure, object poParameters)
        {
            DataSet oDataSet = new DataSet();

            using (MySqlConnection oConnection = GetConnection())
            using (IDataReader oReader = oConnection.ExecuteReader(pszProcedure, poParameters, commandType: CommandType.StoredProcedure))
            {
                DataTable oDataTable = new DataTable();
                oDataTable.Load(oReader);
                oDataSet.Tables.Add(oDataTable);
            }
            return oDataSet;
        }

        /// <summary>
        /// Runs a stored procedure that returns no rows.
        /// </summary>
        protected static void ExecuteNonQuery(string pszProcedure, object poParameters)
        {
            using (MySqlConnection oConnection = GetConnection())
            {
                oConnection.Execute(pszProcedure, poParameters, commandType: CommandType.StoredProcedure);
            }
        }
    }
}
