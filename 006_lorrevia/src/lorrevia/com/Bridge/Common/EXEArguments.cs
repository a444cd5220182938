using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// The program's command line as "-switch value" pairs, for the switches registered with their
    /// defaults. Switch names are matched regardless of case.
    /// </summary>
    public class EXEArguments
    {
        /// <summary>
        /// What CheckOutputFilePath does when the output file exists: ask the user, overwrite it,
        /// or refuse it.
        /// </summary>
        public enum OutputExistsModeCode
        {
            Reply,
            Overwrite,
            Error
        }

        private Dictionary<string, EXEArgument> m_Arguments = new Dictionary<string, EXEArgument>();

        /// <summary>
        /// Reads the process's arguments. A null default marks a required switch.
        /// </summary>
        public EXEArguments(Dictionary<string, string> inArgumentDictionary) : this(inArgumentDictionary, Environment.GetCommandLineArgs().Skip(1).ToArray())
        {
        }

        /// <summary>
        /// Reads inArgs. Throws EXEArgumentsErrorException("Invalid -x") for an unknown switch, a
        /// switch without a value, or a required switch that is missing.
        /// </summary>
        internal EXEArguments(Dictionary<string, string> inArgumentDictionary, string[] inArgs)
        {
            foreach (KeyValuePair<string, string> aPair in inArgumentDictionary)
            {
                EXEArgument aArgument = new EXEArgument(aPair.Key, aPair.Value);
                m_Arguments.Add(aArgument.ID, aArgument);
            }
            for (int loop = 0; loop < inArgs.Length; loop += 2)
            {
                EXEArgument aArgument;
                if (m_Arguments.TryGetValue(inArgs[loop].ToLower(), out aArgument) == false || loop + 1 >= inArgs.Length)
                {
                    throw new EXEArgumentsErrorException("Invalid " + inArgs[loop]);
                }
                aArgument.IsFound = true;
                aArgument.RealParameter = inArgs[loop + 1];
            }
            foreach (EXEArgument aArgument in m_Arguments.Values)
            {
                if (aArgument.Default == null && aArgument.IsFound == false)
                {
                    throw new EXEArgumentsErrorException("Invalid " + aArgument.ID);
                }
            }
        }

        /// <summary>
        /// The switch's value or its default; null for a switch that was never registered.
        /// </summary>
        public string this[string inID]
        {
            get
            {
                EXEArgument aArgument;
                return m_Arguments.TryGetValue(inID.ToLower(), out aArgument) ? aArgument.Parameter : null;
            }
        }

        /// <summary>
        /// The output file named by the switch, or inDefaultPath when it is empty. The extension
        /// must be inExtension (any case). An existing file is handled by inMode; Reply asks and
        /// throws UserException("Cancel Operation") unless the answer is Y. The file's folder is
        /// created when missing.
        /// </summary>
        public FileInfo CheckOutputFilePath(string inID, string inDefaultPath, string inExtension, OutputExistsModeCode inMode)
        {
            string aPath = this[inID];
            FileInfo aFileInfo = new FileInfo(string.IsNullOrEmpty(aPath) ? inDefaultPath : aPath);
            if (string.Compare(aFileInfo.Extension, inExtension, true) != 0)
            {
                throw new EXEArgumentsErrorException("Invalid " + inID);
            }
            if (aFileInfo.Exists)
            {
                if (inMode == OutputExistsModeCode.Error)
                {
                    throw new EXEArgumentsErrorException("Output File Exists : " + aFileInfo.FullName);
                }
                if (inMode == OutputExistsModeCode.Reply && ConsoleCommon.WriteReadKey_Index(aFileInfo.FullName + " Exists. Overwrite? [Y/N]", new char[] { 'Y', 'N' }, true) != 0)
                {
                    throw new UserException("Cancel Operation");
                }
            }
            aFileInfo.Directory.Create();
            return aFileInfo;
        }
    }
}
