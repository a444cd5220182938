using System;
using System.Linq;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Environment variable of a task or step. In a sheet cell the variables are written as
    /// LB4_Additionals items, NAME=VALUE,NAME2=VALUE2.
    /// </summary>
    public class JsonVariable
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// The variables as cell text; none gives null.
        /// </summary>
        public static string GetCSVString(JsonVariable[] inJsonVariables)
        {
            if (inJsonVariables == null)
            {
                return null;
            }
            return LB4_Additionals<LB4_Additional_EnvironmentVariable>.GetString(Array.ConvertAll(inJsonVariables,
                v => new LB4_Additional_EnvironmentVariable { Key = v.Name, Value = v.Value }));
        }

        /// <summary>
        /// Reads cell text; empty text gives none. Throws JsonCheckException (the decoder's
        /// LB4_Additional_DecodeException among them) for a malformed text, an empty item or a name
        /// given twice.
        /// </summary>
        public static JsonVariable[] GetJsonVariables(string inCSVString)
        {
            LB4_Additional_EnvironmentVariable[] items = LB4_Additionals<LB4_Additional_EnvironmentVariable>.GetMembers(inCSVString);
            if (items.Select(i => i.Key).Distinct().Count() != items.Length)
            {
                throw new JsonCheckException(JsonCheckException.ReasonCode.Duplicate);
            }
            return Array.ConvertAll(items, i => new JsonVariable { Name = i.Key, Value = i.Value });
        }
    }
}
