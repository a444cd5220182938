/*
 * Opens SQL connections to the BCL database with host, port, database name, timeouts, pool size
 * and login all taken from INIBCLDB. The second constructor overrides only the host and port. Both
 * set CommandTimeout from INIBCLDB after the base constructor runs.
 */
using lorrevia.com.Bridge.DB;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.BCL.DB
{
    public class BCLDBConnect : DBConnectionSQL
    {
        public BCLDBConnect(string inAPPName)
            : base(inAPPName, INIBCLDB.DBFQDN, INIBCLDB.DBPort.ToString(), INIBCLDB.DBName, INIBCLDB.ConnectionTimeoutSeconds, INIBCLDB.MaxPoolSize, INIBCLDB.DBUser, INIBCLDB.DBPassword)
        {
            this.CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
        }

        public BCLDBConnect(string inAPPName, string inDBFQDN, int inDBPort)
            : base(inAPPName, inDBFQDN, inDBPort.ToString(), INIBCLDB.DBName, INIBCLDB.ConnectionTimeoutSeconds, INIBCLDB.MaxPoolSize, INIBCLDB.DBUser, INIBCLDB.DBPassword)
        {
            this.CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
        }
    }
}
