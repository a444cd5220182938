using System.Data.SqlClient;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.DB
{
    /// <summary>
    /// A SQL Server connection (not yet opened) with SQL authentication, pooling and timeouts;
    /// disposing this object disposes the connection.
    /// </summary>
    public class DBConnectionSQL : DisposeBase
    {
        private SqlConnection m_SqlConnection;

        private int m_CommandTimeout = 30;

        /// <summary>
        /// Command timeout in seconds.
        /// </summary>
        public int CommandTimeout { get { return m_CommandTimeout; } set { m_CommandTimeout = value; } }

        public DBConnectionSQL(string inAPPName, string inDBFQDN, string inDBPort, string inDBName, int inConnectTimeoutSeconds, int inMaxPoolSize, string inDBUser, string inDBPassword)
        {
            SqlConnectionStringBuilder aBuilder = GetConnectStringBuilder(inAPPName, inDBFQDN, inDBPort, inDBUser, inDBPassword);
            aBuilder.InitialCatalog = inDBName;
            aBuilder.ConnectTimeout = inConnectTimeoutSeconds;
            aBuilder.MaxPoolSize = inMaxPoolSize;
            m_SqlConnection = new SqlConnection(aBuilder.ConnectionString);
            AddRelease(m_SqlConnection.Dispose);
        }

        /// <summary>
        /// Server "host,port", application name and SQL login; shared with INICommonDB.
        /// </summary>
        internal static SqlConnectionStringBuilder GetConnectStringBuilder(string inAPPName, string inDBFQDN, string inDBPort, string inDBUser, string inDBPassword)
        {
            SqlConnectionStringBuilder aBuilder = new SqlConnectionStringBuilder();
            aBuilder.DataSource = inDBFQDN + "," + inDBPort;
            aBuilder.ApplicationName = inAPPName;
            aBuilder.UserID = inDBUser;
            aBuilder.Password = inDBPassword;
            return aBuilder;
        }
    }
}
