using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.DB
{
    /// <summary>
    /// Settings of the BCL database, read once from BCLDB.ini of system "BCL"; each key is named
    /// as its property. DBFQDN has no default host: it must be set in the file.
    /// </summary>
    public static class INIBCLDB
    {
        public static string DBFQDN { get; private set; }
        public static int DBPort { get; private set; }
        public static string DBName { get; private set; }
        public static int ConnectionTimeoutSeconds { get; private set; }
        public static int MaxPoolSize { get; private set; }
        public static string DBUser { get; private set; }
        public static string DBPassword { get; private set; }
        public static int CommandTimeoutSeconds { get; private set; }

        static INIBCLDB()
        {
            INIFile aINIFile = new INIFile(new BRGEnvironments("BCL").INIFileFolderPath, "BCLDB.ini", false, false);
            DBFQDN = aINIFile[nameof(DBFQDN)].GetStringSingleValue(string.Empty);
            DBPort = aINIFile[nameof(DBPort)].GetIntSingleValue(1433);
            DBName = aINIFile[nameof(DBName)].GetStringSingleValue("BCL");
            ConnectionTimeoutSeconds = aINIFile[nameof(ConnectionTimeoutSeconds)].GetIntSingleValue(15);
            MaxPoolSize = aINIFile[nameof(MaxPoolSize)].GetIntSingleValue(100);
            DBUser = aINIFile[nameof(DBUser)].GetStringSingleValue(string.Empty);
            DBPassword = aINIFile[nameof(DBPassword)].GetStringSingleValue(string.Empty);
            CommandTimeoutSeconds = aINIFile[nameof(CommandTimeoutSeconds)].GetIntSingleValue(30);
        }
    }
}
