/*
 * Reads the -tid and -of command line options from the base class's EXEArguments and checks that
 * -tid is a GUID string. It resolves the output folder, falling back to a folder named after the
 * transport ID on the desktop. AddArgumentDictionary registers both options with their defaults,
 * and the constructor validates them. Program calls CreateFolder later, only after the user has
 * confirmed the download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;

namespace LB4DownloadData
{
    /// <summary>
    /// 引数クラス
    /// </summary>
    public class MyArguments : MyArgumentsBase2
    {
        // - - - - - - - - - - - - - - - - - - - - - - - -
        // 引数
        private const string c_TransportID = "-tid";                // 必須
        private string m_TransportID;

        private const string c_OutputFolderPath = "-of";             // 出力フォルダ
        private DirectoryInfo m_OutputFolderInfo;


        /// <summary>
        /// Transport ID
        /// </summary>
        public string TransportID { get { return m_TransportID; } }

        /// <summary>
        /// OutputFolderInfo
        /// </summary>
        public DirectoryInfo OutputFolderInfo { get { return m_OutputFolderInfo; } }


        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// 引数
        /// </summary>
        public MyArguments()
        {
            doGetTransportID(EXEArguments[c_TransportID]);
            doGetOutputFolder(EXEArguments[c_OutputFolderPath]);
        }

        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// AddArgumentDictionary
        /// </summary>
        /// <param name="inArgumentDictionary"></param>
        protected override void AddArgumentDictionary(Dictionary<string, string> inArgumentDictionary)
        {
            // 必須情報
            inArgumentDictionary.Add(c_TransportID, null);
            // Registered with an empty string, unlike -tid; an empty value sends doGetOutputFolder
            // to the desktop default.
            inArgumentDictionary.Add(c_OutputFolderPath, string.Empty);
        }

        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Transport ID
        /// </summary>
        private void doGetTransportID(string inValue)
        {
            // Uppercased before the check, so a lowercase GUID is accepted. It is then stored in
            // upper case, which is also the case used for the default folder name.
            m_TransportID = inValue.ToUpper();
            if (GUID.CheckGUIDString_UnFormat(m_TransportID) == false)
            {
                throw new EXEArgumentsErrorException("Invalid -tid");
            }
        }

        /// <summary>
        /// OutputFolder チェック
        /// </summary>
        private void doGetOutputFolder(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                // Null の場合はデフォルトの場所
                string _UserDefaultFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The default folder is a subfolder of the user's desktop named after the
                // uppercased transport ID.
                string _OutputFolderPath = Path.Combine(_UserDefaultFolderPath, TransportID);

                m_OutputFolderInfo = new DirectoryInfo(_OutputFolderPath);
            }
            else
            {
                // CheckFolderPath also fills m_OutputFolderInfo through its out parameter; any
                // result other than OK rejects the option.
                if (FileControl.CheckFolderPath(inValue, out m_OutputFolderInfo) != CheckPathResultCode.OK)
                {
                    throw new EXEArgumentsErrorException("Invalid -of");
                }
            }
        }

        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Folder の検査と 作成
        /// </summary>
        public void CreateFolder()
        {
            // Refreshed because this DirectoryInfo was built when the arguments were parsed,
            // before the user's confirmation.
            m_OutputFolderInfo.Refresh();
            if (m_OutputFolderInfo.Exists)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine("Output Folder Found", ConsoleColor.Yellow);
                // Index 0 is 'Y'; any other answer cancels with a UserException, which Main
                // reports with exit code 8.
                if (ConsoleCommon.WriteReadKey_Index("Remove ? [Y/N]", new char[] { 'Y', 'N' }, true) != 0)
                {
                    throw new UserException("Cancel Operation");
                }

                // The recursive delete removes everything under the existing folder. The Refresh
                // after it updates the object's state before Create makes a fresh, empty folder.
                m_OutputFolderInfo.Delete(true);
                m_OutputFolderInfo.Refresh();
            }

            m_OutputFolderInfo.Create();
        }
    }
}
