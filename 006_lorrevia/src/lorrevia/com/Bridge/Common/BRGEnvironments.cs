using System;
using System.IO;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Where one system's settings live: INIFileFolderPath is the INI root plus the system code.
    /// The INI root is the folder named by the environment variable BRG_INI_FOLDER, else the folder
    /// "INI" beside the executable.
    /// </summary>
    public class BRGEnvironments
    {
        private const string c_INIFolderVariable = "BRG_INI_FOLDER";

        private string m_INIFileFolderPath;
        public string INIFileFolderPath { get { return m_INIFileFolderPath; } }

        public BRGEnvironments(string inSystemCD)
        {
            string aRoot = Environment.GetEnvironmentVariable(c_INIFolderVariable);
            if (string.IsNullOrEmpty(aRoot))
            {
                aRoot = Path.Combine(AppContext.BaseDirectory, "INI");
            }
            m_INIFileFolderPath = Path.Combine(aRoot, inSystemCD);
        }

        /// <summary>
        /// The system's temporary folder.
        /// </summary>
        public static string GetTempFolderPath()
        {
            return Path.GetTempPath();
        }
    }
}
