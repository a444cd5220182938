/*
 * Parses the command line for one output-file switch and resolves it to an .xlsx FileInfo. A
 * time-stamped file on the current user's desktop is passed as the default path.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace LB4TaskTemplate
{
    public class MyArguments
    {
        public EXEArguments EXEArguments { get; private set; }

        //出力ファイル
        private const string c_OutputFilePath = "-of";
        private const string c_OutputFileExtension = ".xlsx";
        public FileInfo OutputFileInfo { get; private set; }

        public MyArguments()
        {
            Dictionary<string, string> tArgumentDictionary = new Dictionary<string, string>();
            // The switch is registered with an empty default value before EXEArguments is built
            // from the dictionary.
            tArgumentDictionary.Add(c_OutputFilePath, string.Empty);
            this.EXEArguments = new EXEArguments(tArgumentDictionary);

            // The extension and the Reply mode for an existing file are handed to EXEArguments,
            // which decides how an existing output file is handled.
            this.OutputFileInfo = this.EXEArguments.CheckOutputFilePath(
                c_OutputFilePath,
                this.doGetDefaultFilePath(),
                c_OutputFileExtension,
                EXEArguments.OutputExistsModeCode.Reply
                );
        }
        
        private string doGetDefaultFilePath()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("TaskDefine_Template_");
            sb.Append(UTCDateTime.NowDateTime.SaveLocalDateTime);
            sb.Append(c_OutputFileExtension);

            // The file name is TaskDefine_Template_, then the local save timestamp, then .xlsx,
            // placed in the Desktop special folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), sb.ToString());
        }

    }
}
