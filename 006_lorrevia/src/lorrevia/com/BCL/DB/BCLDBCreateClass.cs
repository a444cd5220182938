/*
 * Creates the BCL database from three SQL scripts embedded in the assembly. CreateDB fills each
 * script's placeholders with the INI database name, the data and log file paths, the size settings
 * and the user credentials. It then runs the database, user and table scripts one after another on
 * a single connection. The sizes come from static settings, which must be set before CreateDB is
 * called to take effect.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Reflection;
using System.IO;
using lorrevia.com.Bridge.DB;
using lorrevia.com.Bridge.Common;
using TextReader = lorrevia.com.Bridge.Common.TextReader;

namespace lorrevia.com.BCL.DB
{
    public class BCLDBCreateClass
    {
        private static int s_DBSizeMB = 1024;
        private static int s_DBLogSizeMB = 512;

        /// <summary>
        /// Sizes are in megabytes, 1024 and 512 by default, and are shared by every caller because
        /// they are static.
        /// </summary>
        public static int DBSizeMB { get { return s_DBSizeMB; } set { s_DBSizeMB = value; } }
        public static int DBLosSizeMB { get { return s_DBLogSizeMB; } set { s_DBLogSizeMB = value; } }


        public static void CreateDB(string inFolderPath)
        {
            string dbpath = Path.Combine(inFolderPath, INIBCLDB.DBName + ".mdf");
            string logpath = Path.Combine(inFolderPath, INIBCLDB.DBName + "_log.ldf");
            
            StringBuilder dbsql = GetSQL("lorrevia.com.BCL.DB.CreateDB.sql", INIBCLDB.DBName, dbpath, s_DBSizeMB.ToString(), logpath, s_DBLogSizeMB.ToString(), INIBCLDB.DBUser, INIBCLDB.DBPassword);
            StringBuilder usersql = GetSQL("lorrevia.com.BCL.DB.CreateUser.sql", INIBCLDB.DBName, dbpath, s_DBSizeMB.ToString(), logpath, s_DBLogSizeMB.ToString(), INIBCLDB.DBUser, INIBCLDB.DBPassword);
            StringBuilder tblsql = GetSQL("lorrevia.com.BCL.DB.CreateTBL.sql", INIBCLDB.DBName, dbpath, s_DBSizeMB.ToString(), logpath, s_DBLogSizeMB.ToString(), INIBCLDB.DBUser, INIBCLDB.DBPassword);

            INICommonDB ini = new INICommonDB();
            using (SqlConnection cn = new SqlConnection(ini.GetDBCreateConnectString("BCLDBCreateClass", INIBCLDB.DBFQDN, INIBCLDB.DBPort)))
            {
                cn.Open();

                // Each script runs as a single command. If one throws, the later scripts do not
                // run, and the using block still closes the connection.
                new SqlCommand(dbsql.ToString(), cn).ExecuteNonQuery();
                new SqlCommand(usersql.ToString(), cn).ExecuteNonQuery();
                new SqlCommand(tblsql.ToString(), cn).ExecuteNonQuery();
            }
        }
        private static StringBuilder GetSQL(string inResource, string inDBName, string inDBPath, string inDBSize, string inLogPath, string inLogSize, string inUserName, string inPassword)
        {
            StringBuilder sb = new StringBuilder();
            using (TextReader tr = new TextReader(Assembly.GetExecutingAssembly(), inResource, TextEncode.Shift_JIS))
            {
                while (tr.Read())
                {
                    // Lines are trimmed first, so indentation does not affect the empty, GO and //
                    // checks.
                    string line = tr.Line.Trim();
                    // Every kept line goes through string.Format with the same seven arguments, so
                    // literal braces in the SQL must be doubled or a FormatException is thrown.
                    if(CheckSql(line) == true)
                    {
                        //{0}=DBName
                        //{1}=DBPath
                        //{2}=DBSize
                        //{3}=LogPath
                        //{4}=LogSize
                        //{5}=UserName
                        //{6}=Password
                        sb.Append(string.Format(line, inDBName, inDBPath, inDBSize, inLogPath, inLogSize, inUserName, inPassword) + Environment.NewLine);
                    }
                }
            }
            return sb;
        }
        /// <summary>
        /// Rejects empty lines, lines exactly equal to GO and lines starting with //. Because the
        /// GO separators are dropped, each script is sent as one batch. The GO test is
        /// case-sensitive, so a lowercase go is kept.
        /// </summary>
        private static bool CheckSql(string inSQL)
        {
            if(inSQL.Length == 0)
            {
                return false;
            }
            if(inSQL == "GO")
            {
                return false;
            }
            if(inSQL.StartsWith("//") == true)
            {
                return false;
            }
            return true;
        }


    }
}
