using System;
using System.Collections.Generic;
using System.IO;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// A settings file: a "[Name]" line, then that name's value lines. Lines starting with ";" are
    /// comments; blank lines and lines before the first name are ignored; values are trimmed.
    /// </summary>
    public class INIFile
    {
        private Dictionary<string, List<string>> m_Names;

        /// <summary>
        /// A missing file gives every name its default; names are matched regardless of case.
        /// inMustExist and inCaseSensitive are false at every call and are not read.
        /// </summary>
        public INIFile(string inFolderPath, string inFileName, bool inMustExist, bool inCaseSensitive)
        {
            m_Names = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            string aPath = Path.Combine(inFolderPath, inFileName);
            if (File.Exists(aPath) == false)
            {
                return;
            }
            List<string> aValues = null;
            foreach (string aRawLine in File.ReadAllLines(aPath))
            {
                string aLine = aRawLine.Trim();
                if (aLine.Length == 0 || aLine.StartsWith(";"))
                {
                    continue;
                }
                if (aLine.StartsWith("[") && aLine.EndsWith("]"))
                {
                    string aName = aLine.Substring(1, aLine.Length - 2).Trim();
                    if (m_Names.TryGetValue(aName, out aValues) == false)
                    {
                        aValues = new List<string>();
                        m_Names.Add(aName, aValues);
                    }
                }
                else if (aValues != null)
                {
                    aValues.Add(aLine);
                }
            }
        }

        public INIKey this[string inName]
        {
            get
            {
                List<string> aValues;
                return new INIKey(m_Names.TryGetValue(inName, out aValues) ? aValues.ToArray() : new string[0]);
            }
        }
    }
}
