/*
 * Creates the BCL database from three SQL scripts embedded in the assembly. CreateDB builds the
 * data and log file paths and loads each script through GetSQL with the same seven format values.
 * It then runs them in order on one connection: database, user, tables. DBSizeMB and DBLosSizeMB
 * are static, so they must be set before CreateDB to change the sizes it uses.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.DB;
using TextReader = lorrevia.com.Bridge.Common.TextReader;

namespace lorrevia.com.BCL.DB
{
	public class BCLDBCreateClass
	{
		private static int s_DBSizeMB = 1024;
		public static int DBSizeMB
		{
			get
			{
				return s_DBSizeMB;
			}
			set
			{
				s_DBSizeMB = value;
			}
		}

		private static int s_DBLogSizeMB = 512;
		public static int DBLosSizeMB
		{
			get
			{
				return s_DBLogSizeMB;
			}
			set
			{
				s_DBLogSizeMB = value;
			}
		}

		/// <summary>
		/// Files go in inFolderPath and are named after INIBCLDB.DBName, so a database N gives
		/// N.mdf and N_log.ldf. Sizes are passed as text in megabytes, 1024 and 512 unless changed.
		/// Each script runs as one ExecuteNonQuery batch.
		/// </summary>
		public static void CreateDB(string inFolderPath)
		{
			string tDBPath = Path.Combine(inFolderPath, INIBCLDB.DBName + ".mdf");
			string tLogPath = Path.Combine(inFolderPath, INIBCLDB.DBName + "_log.ldf");
			StringBuilder tCreateSQL = GetSQL("lorrevia.com.BCL.DB.CreateDB.sql", INIBCLDB.DBName, tDBPath, s_DBSizeMB.ToString(), tLogPath, s_DBLogSizeMB.ToString(), INIBCLDB.DBUser, INIBCLDB.DBPassword);
			StringBuilder tUserSQL = GetSQL("lorrevia.com.BCL.DB.CreateUser.sql", INIBCLDB.DBName, tDBPath, s_DBSizeMB.ToString(), tLogPath, s_DBLogSizeMB.ToString(), INIBCLDB.DBUser, INIBCLDB.DBPassword);
			StringBuilder tTablesSQL = GetSQL("lorrevia.com.BCL.DB.CreateTBL.sql", INIBCLDB.DBName, tDBPath, s_DBSizeMB.ToString(), tLogPath, s_DBLogSizeMB.ToString(), INIBCLDB.DBUser, INIBCLDB.DBPassword);
			INICommonDB tINICommonDB = new INICommonDB();
			using (SqlConnection tSqlConnection = new SqlConnection(tINICommonDB.GetDBCreateConnectString("BCLDBCreateClass", INIBCLDB.DBFQDN, INIBCLDB.DBPort)))
			{
				tSqlConnection.Open();
				new SqlCommand(tCreateSQL.ToString(), tSqlConnection).ExecuteNonQuery();
				new SqlCommand(tUserSQL.ToString(), tSqlConnection).ExecuteNonQuery();
				new SqlCommand(tTablesSQL.ToString(), tSqlConnection).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Reads the resource as Shift_JIS text line by line, trims each line and keeps only lines
		/// that CheckSql accepts. It then fills {0} to {6} with database name, data path, data
		/// size, log path, log size, user name and password. A literal brace in a script line must
		/// be doubled, or string.Format throws FormatException.
		/// </summary>
		private static StringBuilder GetSQL(string inResource, string inDBName, string inDBPath, string inDBSize, string inLogPath, string inLogSize, string inUserName, string inPassword)
		{
			StringBuilder tSB = new StringBuilder();
			using (TextReader tTextReader = new TextReader(Assembly.GetExecutingAssembly(), inResource, TextEncode.Shift_JIS))
			{
				while (tTextReader.Read())
				{
					string tSQL = tTextReader.Line.Trim();
					if (CheckSql(tSQL))
					{
						tSB.Append(string.Format(tSQL, inDBName, inDBPath, inDBSize, inLogPath, inLogSize, inUserName, inPassword) + Environment.NewLine);
					}
				}
			}
			return tSB;
		}

		/// <summary>
		/// Drops empty lines, lines starting with // and lines that are exactly GO. GO is a batch
		/// separator for client tools, not T-SQL, so SqlCommand cannot run it. The test is
		/// case-sensitive, so a lowercase go is kept.
		/// </summary>
		private static bool CheckSql(string inSQL)
		{
			if (inSQL.Length == 0)
			{
				return false;
			}
			if (inSQL == "GO")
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
