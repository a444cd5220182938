/*
 * Opens the BCL database through DBConnectionSQL with the name, credentials, timeouts and pool
 * size taken from INIBCLDB. The second constructor uses another host and port instead. Both set
 * CommandTimeout from INIBCLDB after the base constructor has run.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.DB;
namespace lorrevia.com.BCL.DB
{
    public class BCLDBConnect : DBConnectionSQL
    {
        public BCLDBConnect(string inAPPName) : base(inAPPName, INIBCLDB.DBFQDN, INIBCLDB.DBPort.ToString(),  INIBCLDB.DBName,   INIBCLDB.ConnectionTimeoutSeconds , INIBCLDB.MaxPoolSize , INIBCLDB.DBUser , INIBCLDB.DBPassword)
        {
            CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
        }
        
        public BCLDBConnect(string inAPPName,string inDBFQDN,int inDBPort) : base(inAPPName, inDBFQDN,inDBPort.ToString(),  INIBCLDB.DBName,   INIBCLDB.ConnectionTimeoutSeconds , INIBCLDB.MaxPoolSize , INIBCLDB.DBUser , INIBCLDB.DBPassword)
        {
            CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
        }
    }
}
