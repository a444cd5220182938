using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Enum helpers.
    /// </summary>
    public static class EnumMethod
    {
        /// <summary>
        /// Parses a member name of T; numbers and combinations that name no member are refused.
        /// </summary>
        public static bool TryParse<T>(string inText, bool inIgnoreCase, out T outValue) where T : struct, Enum
        {
            return Enum.TryParse<T>(inText, inIgnoreCase, out outValue) && Enum.IsDefined(typeof(T), outValue);
        }
    }
}
