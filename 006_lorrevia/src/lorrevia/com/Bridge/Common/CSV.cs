using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// A comma-separated list of items. An item holding a comma, a quote or outer spaces is
    /// written in double quotes with its quotes doubled; unquoted items are trimmed when read.
    /// </summary>
    public class CSV
    {
        public enum StringStyle
        {
            Plain
        }

        private string[] m_Items;

        /// <summary>
        /// inCount empty items.
        /// </summary>
        public CSV(int inCount)
        {
            m_Items = Enumerable.Repeat(string.Empty, inCount).ToArray();
        }

        public CSV(string[] inItems)
        {
            m_Items = (string[])inItems.Clone();
        }

        /// <summary>
        /// Splits the text; empty or blank text gives no items. Throws FormatException for an
        /// unclosed quote or text after a closing quote.
        /// </summary>
        public CSV(string inText, StringStyle inStyle)
        {
            m_Items = doSplit(inText ?? string.Empty);
        }

        public string this[int inIndex]
        {
            get { return m_Items[inIndex]; }
            set { m_Items[inIndex] = value; }
        }

        public string[] Items { get { return (string[])m_Items.Clone(); } }

        public string Plain { get { return string.Join(",", m_Items.Select(doQuote)); } }

        private static string doQuote(string inItem)
        {
            string aItem = inItem ?? string.Empty;
            if (aItem.IndexOfAny(new char[] { ',', '"' }) < 0 && aItem.Trim() == aItem)
            {
                return aItem;
            }
            return "\"" + aItem.Replace("\"", "\"\"") + "\"";
        }

        private static string[] doSplit(string inText)
        {
            List<string> aItems = new List<string>();
            if (inText.Trim().Length == 0)
            {
                return aItems.ToArray();
            }
            int aPos = 0;
            while (true)
            {
                StringBuilder aQuoted = null;
                int aStart = aPos;
                while (aPos < inText.Length && char.IsWhiteSpace(inText[aPos]))
                {
                    aPos++;
                }
                if (aPos < inText.Length && inText[aPos] == '"')
                {
                    aQuoted = new StringBuilder();
                    aPos = doReadQuoted(inText, aPos + 1, aQuoted);
                    aStart = aPos;
                }
                int aComma = inText.IndexOf(',', aPos);
                string aRest = (aComma < 0 ? inText.Substring(aStart) : inText.Substring(aStart, aComma - aStart)).Trim();
                if (aQuoted != null && aRest.Length != 0)
                {
                    throw new FormatException("Invalid CSV : " + inText);
                }
                aItems.Add(aQuoted == null ? aRest : aQuoted.ToString());
                if (aComma < 0)
                {
                    return aItems.ToArray();
                }
                aPos = aComma + 1;
            }
        }

        /// <summary>
        /// Reads a quoted item from just after its opening quote; returns the position after the
        /// closing quote.
        /// </summary>
        private static int doReadQuoted(string inText, int inPos, StringBuilder outItem)
        {
            int aPos = inPos;
            while (true)
            {
                if (aPos >= inText.Length)
                {
                    throw new FormatException("Invalid CSV : " + inText);
                }
                if (inText[aPos] == '"')
                {
                    if (aPos + 1 >= inText.Length || inText[aPos + 1] != '"')
                    {
                        return aPos + 1;
                    }
                    aPos++;
                }
                outItem.Append(inText[aPos]);
                aPos++;
            }
        }
    }
}
