using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Packs several strings into one: each item is written as its length, a colon and its text
    /// ("3:abc0:"), so any text round-trips. A null item is written as empty.
    /// </summary>
    public class BSTRX
    {
        public enum StringStyle
        {
            Plain
        }

        private string[] m_Items;

        /// <summary>
        /// inCount empty items.
        /// </summary>
        public BSTRX(int inCount)
        {
            m_Items = Enumerable.Repeat(string.Empty, inCount).ToArray();
        }

        /// <summary>
        /// Reads a string made by Plain; throws FormatException for any other text.
        /// </summary>
        public BSTRX(string inPlain, StringStyle inStyle)
        {
            m_Items = doSplit(inPlain);
        }

        public string this[int inIndex]
        {
            get { return m_Items[inIndex]; }
            set { m_Items[inIndex] = value ?? string.Empty; }
        }

        public string Plain
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string aItem in m_Items)
                {
                    sb.Append(aItem.Length).Append(':').Append(aItem);
                }
                return sb.ToString();
            }
        }

        private static string[] doSplit(string inPlain)
        {
            List<string> aItems = new List<string>();
            int aPos = 0;
            while (aPos < inPlain.Length)
            {
                int aColon = inPlain.IndexOf(':', aPos);
                int aLength;
                if (aColon < 0 || int.TryParse(inPlain.AsSpan(aPos, aColon - aPos), out aLength) == false || aLength < 0 || aLength > inPlain.Length - aColon - 1)
                {
                    throw new FormatException("Invalid BSTRX string");
                }
                aItems.Add(inPlain.Substring(aColon + 1, aLength));
                aPos = aColon + 1 + aLength;
            }
            return aItems.ToArray();
        }
    }
}
