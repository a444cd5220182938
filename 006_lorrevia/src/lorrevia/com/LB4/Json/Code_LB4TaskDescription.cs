/*
 * Checks a task description with the shared text check, capped at 1024 characters, and returns the
 * checked text with OK or TooLong.
 */
namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Task description (remarks): optional, at most 1024 characters, trimmed.
    /// </summary>
    public static class Code_LB4TaskDescription
    {
        public enum CheckResultCode
        {
            OK,
            TooLong
        }

        public static CheckResultCode Check(string inTaskDescription, out string outTaskDescription)
        {
            // GetResult turns the shared result code into this file's enum, which has only OK and
            // TooLong.
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckText(inTaskDescription, 1024, false, out outTaskDescription));
        }
    }
}
