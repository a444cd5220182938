using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Codec of the additional texts of an instance or schedule (AdditionalArguments and the
    /// like): a CSV list of "Key=Value" items, e.g. STEP01=-v,"STEP02=a,b". Key and value are
    /// trimmed.
    /// </summary>
    public static class LB4_Additionals<T> where T : LB4_Additional, new()
    {
        private const string c_KeyPattern = "^[A-Za-z0-9_]{1,64}$";

        /// <summary>
        /// Decodes the text; empty text gives none. Throws LB4_Additional_DecodeException.
        /// </summary>
        public static T[] GetMembers(string inText)
        {
            string[] items;
            try
            {
                items = new CSV(inText, CSV.StringStyle.Plain).Items;
            }
            catch (FormatException)
            {
                throw new LB4_Additional_DecodeException(JsonCheckException.ReasonCode.Format);
            }
            List<T> members = new List<T>();
            foreach (string item in items)
            {
                if (item.Length == 0)
                {
                    throw new LB4_Additional_DecodeException(JsonCheckException.ReasonCode.Empty);
                }
                int separator = item.IndexOf('=');
                T member = new T();
                member.Key = separator < 0 ? null : item.Substring(0, separator).Trim();
                member.Value = separator < 0 ? null : item.Substring(separator + 1).Trim();
                if (CheckMethod.RegularExpression(member.Key, c_KeyPattern, false) == false)
                {
                    throw new LB4_Additional_DecodeException(JsonCheckException.ReasonCode.Format);
                }
                if (members.Exists(m => m.Key == member.Key && m.Value == member.Value))
                {
                    throw new LB4_Additional_DecodeException(JsonCheckException.ReasonCode.Duplicate);
                }
                members.Add(member);
            }
            return members.ToArray();
        }

        /// <summary>
        /// Encodes the members in the form GetMembers reads; none gives null.
        /// </summary>
        public static string GetString(T[] inMembers)
        {
            if (inMembers == null || inMembers.Length == 0)
            {
                return null;
            }
            return new CSV(Array.ConvertAll(inMembers, m => m.Key + "=" + m.Value)).Plain;
        }
    }
}
