using System;
using System.Linq;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.Json
{
    /// <summary>
    /// Checks and CSV forms of a step's target node codes and target tags.
    /// </summary>
    public static class JsonCheckCommon
    {
        /// <summary>
        /// Node codes are upper-case letters, digits and "_".
        /// </summary>
        private const string c_NodeCDPattern = "^[A-Z0-9_]+$";

        /// <summary>
        /// Splits a CSV list of node codes; empty text gives none. Throws JsonCheckException for a
        /// malformed list, an empty item, a code of other characters, or a code given twice.
        /// </summary>
        public static string[] CheckTargetNodeCDs(string inCSVString)
        {
            string[] aItems = doSplit(inCSVString);
            if (aItems.Any(aItem => CheckMethod.RegularExpression(aItem, c_NodeCDPattern, false) == false))
            {
                throw new JsonCheckException(JsonCheckException.ReasonCode.Format);
            }
            return aItems;
        }

        /// <summary>
        /// Splits a CSV list of tags; empty text gives none. Throws JsonCheckException for a
        /// malformed list, an empty item, or a tag given twice.
        /// </summary>
        public static string[] CheckTargetTags(string inCSVString)
        {
            return doSplit(inCSVString);
        }

        /// <summary>
        /// The codes as CSV text; null gives "".
        /// </summary>
        public static string GetTargetNodeCDs_CSVString(string[] inTargetNodeCDs)
        {
            return doJoin(inTargetNodeCDs);
        }

        /// <summary>
        /// The tags as CSV text; null gives "".
        /// </summary>
        public static string GetTargetTags_CSVString(string[] inTargetTags)
        {
            return doJoin(inTargetTags);
        }

        private static string doJoin(string[] inItems)
        {
            return new CSV(inItems ?? new string[0]).Plain;
        }

        private static string[] doSplit(string inCSVString)
        {
            string[] aItems;
            try
            {
                aItems = new CSV(inCSVString, CSV.StringStyle.Plain).Items;
            }
            catch (FormatException)
            {
                throw new JsonCheckException(JsonCheckException.ReasonCode.Format);
            }
            if (aItems.Any(aItem => aItem.Length == 0))
            {
                throw new JsonCheckException(JsonCheckException.ReasonCode.Empty);
            }
            if (aItems.Distinct().Count() != aItems.Length)
            {
                throw new JsonCheckException(JsonCheckException.ReasonCode.Duplicate);
            }
            return aItems;
        }
    }
}
