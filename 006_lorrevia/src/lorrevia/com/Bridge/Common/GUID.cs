using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// GUIDs as 32 upper-case hexadecimal digits without hyphens.
    /// </summary>
    public static class GUID
    {
        public static string GetGUID()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        /// <summary>
        /// True for exactly 32 upper-case hexadecimal digits; null gives false.
        /// </summary>
        public static bool CheckGUIDString_UnFormat(string inText)
        {
            return CheckMethod.RegularExpression(inText, "^[0-9A-F]{32}$", false);
        }
    }
}
