/*
 * Database connection preconfigured from INIBCLDB. One constructor also takes the host and port
 * from the INI; the other overrides just those two. Both set the command timeout from INIBCLDB
 * after the base constructor has run.
 */
using lorrevia.com.Bridge.DB;

namespace lorrevia.com.BCL.DB
{
    public class BCLDBConnect : DBConnectionSQL
    {
        public BCLDBConnect(string inAPPName) : base(inAPPName,
            INIBCLDB.DBFQDN,
            INIBCLDB.DBPort.ToString(),
            INIBCLDB.DBName,
            INIBCLDB.ConnectionTimeoutSeconds,
            INIBCLDB.MaxPoolSize,
            INIBCLDB.DBUser,
            INIBCLDB.DBPassword)
        {
            this.CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
        }

        public BCLDBConnect(string inAPPName, string inDBFQDN, int inDBPort) : base(inAPPName,
            inDBFQDN,
            inDBPort.ToString(),
            INIBCLDB.DBName,
            INIBCLDB.ConnectionTimeoutSeconds,
            INIBCLDB.MaxPoolSize,
            INIBCLDB.DBUser,
            INIBCLDB.DBPassword)
        {
            this.CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
        }
    }
}
