/*
 * Opens SQL connections to the BCL database with name, credentials, pool size and timeouts from
 * INIBCLDB; the second constructor overrides only host and port.
 */
using lorrevia.com.BCL.DB;
using lorrevia.com.Bridge.DB;

namespace lorrevia.com.BCL.DB
{
	public class BCLDBConnect : DBConnectionSQL
	{
		public BCLDBConnect(string inAPPName)
			: base(inAPPName, INIBCLDB.DBFQDN, INIBCLDB.DBPort.ToString(), INIBCLDB.DBName, INIBCLDB.ConnectionTimeoutSeconds, INIBCLDB.MaxPoolSize, INIBCLDB.DBUser, INIBCLDB.DBPassword)
		{
			// The command timeout comes from its own INIBCLDB setting, separate from the
			// connection timeout.
			CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
		}
		public BCLDBConnect(string inAPPName, string inDBFQDN, int inDBPort)
			: base(inAPPName, inDBFQDN, inDBPort.ToString(), INIBCLDB.DBName, INIBCLDB.ConnectionTimeoutSeconds, INIBCLDB.MaxPoolSize, INIBCLDB.DBUser, INIBCLDB.DBPassword)
		{
			CommandTimeout = INIBCLDB.CommandTimeoutSeconds;
		}
	}
}
