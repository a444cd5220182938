using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.DB
{
    /// <summary>
    /// The administrative login used to create databases, read from CommonDB.ini of system "BCL":
    /// [AdminUser] (default "sa") and [AdminPassword] (default "").
    /// </summary>
    public class INICommonDB
    {
        private string m_AdminUser;
        private string m_AdminPassword;

        public INICommonDB()
        {
            INIFile aINIFile = new INIFile(new BRGEnvironments("BCL").INIFileFolderPath, "CommonDB.ini", false, false);
            m_AdminUser = aINIFile["AdminUser"].GetStringSingleValue("sa");
            m_AdminPassword = aINIFile["AdminPassword"].GetStringSingleValue(string.Empty);
        }

        /// <summary>
        /// Connection string of the setup connection to the server (its default database).
        /// </summary>
        public string GetDBCreateConnectString(string inAPPName, string inDBFQDN, int inDBPort)
        {
            return DBConnectionSQL.GetConnectStringBuilder(inAPPName, inDBFQDN, inDBPort.ToString(), m_AdminUser, m_AdminPassword).ConnectionString;
        }
    }
}
