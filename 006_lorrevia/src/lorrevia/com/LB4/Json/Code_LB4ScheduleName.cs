/*
 * Validates a schedule name with the shared Code_Common.CheckName and converts the outcome into
 * OK, Empty or TooLong; the checked text comes back through outScheduleName.
 */
namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Schedule name: 1 to 64 characters, trimmed.
    /// </summary>
    public static class Code_LB4ScheduleName
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong
        }

        public static CheckResultCode Check(string inScheduleName, out string outScheduleName)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckName(inScheduleName, out outScheduleName));
        }
    }
}
