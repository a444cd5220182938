/*
 * Checks a task name with the shared Code_Common.CheckName rule, returning OK, Empty or TooLong
 * and the checked text in outTaskName.
 */
namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Task name: 1 to 64 characters, trimmed.
    /// </summary>
    public static class Code_LB4TaskName
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong
        }

        public static CheckResultCode Check(string inTaskName, out string outTaskName)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckName(inTaskName, out outTaskName));
        }
    }
}
