/*
 * Creates the BCL database, its login user and its tables by running three SQL scripts embedded in
 * the assembly. Each script is read line by line, filtered and filled in with string.Format from
 * the name, file paths, sizes and credentials, and all three run in order on one connection built
 * from INICommonDB's create-connection string.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.DB;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using TextReader = lorrevia.com.Bridge.Common.TextReader;

namespace lorrevia.com.BCL.DB
{
	public class BCLDBCreateClass
	{
		/// <summary>
		/// Sizes in megabytes for the {2} and {4} placeholders; set them before CreateDB, which
		/// reads them when it builds the scripts.
		/// </summary>
		private static int s_DBSizeMB = 1024;
		public static int DBSizeMB
		{
			get { return s_DBSizeMB; }
			set { s_DBSizeMB = value; }
		}
		private static int s_DBLogSizeMB = 512;
		public static int DBLosSizeMB
		{
			get { return s_DBLogSizeMB; }
			set { s_DBLogSizeMB = value; }
		}
		public static void CreateDB(string inFolderPath)
		{
			// Folder D:\Data with DBName BCL gives D:\Data\BCL.mdf and D:\Data\BCL_log.ldf.
			string aDBPath = Path.Combine(inFolderPath, INIBCLDB.DBName + ".mdf");
			string aLogPath = Path.Combine(inFolderPath, INIBCLDB.DBName + "_log.ldf");

			StringBuilder aCreateDBSQL = GetSQL(
				"lorrevia.com.BCL.DB.CreateDB.sql",
				INIBCLDB.DBName,
				aDBPath,
				s_DBSizeMB.ToString(),
				aLogPath,
				s_DBLogSizeMB.ToString(),
				INIBCLDB.DBUser,
				INIBCLDB.DBPassword);
			StringBuilder aCreateUserSQL = GetSQL(
				"lorrevia.com.BCL.DB.CreateUser.sql",
				INIBCLDB.DBName,
				aDBPath,
				s_DBSizeMB.ToString(),
				aLogPath,
				s_DBLogSizeMB.ToString(),
				INIBCLDB.DBUser,
				INIBCLDB.DBPassword);

			StringBuilder aCreateTBLSQL = GetSQL(
				"lorrevia.com.BCL.DB.CreateTBL.sql",
				INIBCLDB.DBName,
				aDBPath,
				s_DBSizeMB.ToString(),
				aLogPath,
				s_DBLogSizeMB.ToString(),
				INIBCLDB.DBUser,
				INIBCLDB.DBPassword);

			INICommonDB aINICommonDB = new INICommonDB();

			using (SqlConnection aSqlConnection = new SqlConnection(aINICommonDB.GetDBCreateConnectString("BCLDBCreateClass", INIBCLDB.DBFQDN, INIBCLDB.DBPort)))
			{
				// Scripts run database, then user, then tables; if one fails, the earlier ones
				// stay applied.
				aSqlConnection.Open();
				SqlCommand aCreateDBSqlCommand = new SqlCommand(aCreateDBSQL.ToString(), aSqlConnection);
				aCreateDBSqlCommand.ExecuteNonQuery();

				SqlCommand aCreateUserSqlCommand = new SqlCommand(aCreateUserSQL.ToString(), aSqlConnection);
				aCreateUserSqlCommand.ExecuteNonQuery();

				SqlCommand aCreateTBLSqlCommand = new SqlCommand(aCreateTBLSQL.ToString(), aSqlConnection);
				aCreateTBLSqlCommand.ExecuteNonQuery();

			}
		}
		private static StringBuilder GetSQL(string inResource, string inDBName, string inDBPath, string inDBSize, string inLogPath, string inLogSize, string inUserName, string inPassword)
		{
			StringBuilder aSQL = new StringBuilder();
			Assembly aAssembly = Assembly.GetExecutingAssembly();
			using (TextReader aTextReader = new TextReader(aAssembly, inResource, TextEncode.Shift_JIS))
			{
				while (aTextReader.Read())
				{
					string aLine = aTextReader.Line.Trim();
					if (CheckSql(aLine))
					{
						// Placeholders are {0} name, {1} data path, {2} size, {3} log path, {4}
						// log size, {5} user, {6} password, so literal braces in a script must be
						// doubled or string.Format throws; the appended newline keeps a -- comment
						// from swallowing the next line.
						aSQL.Append(string.Format(aLine, inDBName, inDBPath, inDBSize, inLogPath, inLogSize, inUserName, inPassword) + Environment.NewLine);
					}
				}
			}
			return aSQL;
		}
		private static bool CheckSql(string inSQL)
		{
			if (inSQL.Length == 0)
			{
				return false;
			}

			// GO is a client-tool batch separator that SqlCommand does not accept, so it is
			// dropped and each script runs as one batch; the match is exact, so "go" passes
			// through.
			if (inSQL=="GO")
			{
				return false;
			}
			if (inSQL.StartsWith("//"))
			{
				return false;
			}
			return true;
		}
	}
}
