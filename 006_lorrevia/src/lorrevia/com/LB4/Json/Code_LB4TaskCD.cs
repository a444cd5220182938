namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Task code: 1 to 32 letters, digits or "_", trimmed and upper-cased.
    /// </summary>
    public static class Code_LB4TaskCD
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong,
            InvalidChar
        }

        public static CheckResultCode Check(string inTaskCD, out string outTaskCD)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckCode(inTaskCD, out outTaskCD));
        }
    }
}
