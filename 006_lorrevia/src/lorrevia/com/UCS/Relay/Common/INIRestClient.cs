using System.Collections.Generic;
using System.IO;
using lorrevia.com.Bridge.Common;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.UCS.Relay.Common
{
    /// <summary>
    /// Builds the service client from [BaseURL] of UCSRestClient.ini in the UCS INI folder, or of
    /// the file that -ini names. There is no default URL: a missing setting is a UserException.
    /// </summary>
    public class INIRestClient
    {
        private const string c_INIFilePath = "-ini";
        private const string c_INIFileName = "UCSRestClient.ini";
        private const string c_BaseURL = "BaseURL";

        private UCSRestClient m_UCSRestClient;
        public UCSRestClient UCSRestClient { get { return m_UCSRestClient; } }

        /// <summary>
        /// Registers -ini (default empty: the INI folder's UCSRestClient.ini is used).
        /// </summary>
        public static void SetArgumentDictionary(Dictionary<string, string> inArgumentDictionary)
        {
            inArgumentDictionary.Add(c_INIFilePath, string.Empty);
        }

        public INIRestClient(EXEArguments inEXEArguments)
        {
            string filePath = inEXEArguments[c_INIFilePath];
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Path.Combine(new BRGEnvironments("UCS").INIFileFolderPath, c_INIFileName);
            }
            filePath = Path.GetFullPath(filePath);

            INIFile ini = new INIFile(Path.GetDirectoryName(filePath), Path.GetFileName(filePath), false, false);
            string baseURL = ini[c_BaseURL].GetStringSingleValue(string.Empty);
            if (string.IsNullOrEmpty(baseURL))
            {
                throw new UserException("Not Found [" + c_BaseURL + "] : " + filePath);
            }
            m_UCSRestClient = new UCSRestClient(baseURL);
        }
    }
}
