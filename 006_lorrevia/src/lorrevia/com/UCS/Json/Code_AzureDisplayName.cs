/*
 * Validates an Azure certificate display name with the shared Code_Common.CheckName from the
 * LB4.Json namespace and returns OK, Empty or TooLong.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Azure certificate display name: 1 to 64 characters, trimmed.
    /// </summary>
    public static class Code_AzureDisplayName
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong
        }

        public static CheckResultCode Check(string inDisplayName, out string outDisplayName)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckName(inDisplayName, out outDisplayName));
        }
    }
}
