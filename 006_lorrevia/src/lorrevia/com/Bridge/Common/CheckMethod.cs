using System.Text.RegularExpressions;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Value checks.
    /// </summary>
    public static class CheckMethod
    {
        /// <summary>
        /// True when inValue matches inPattern; a null value gives false.
        /// </summary>
        public static bool RegularExpression(string inValue, string inPattern, bool inIgnoreCase)
        {
            if (inValue == null)
            {
                return false;
            }
            return Regex.IsMatch(inValue, inPattern, inIgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }
    }
}
