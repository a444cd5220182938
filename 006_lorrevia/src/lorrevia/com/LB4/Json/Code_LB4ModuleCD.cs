namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Module code: 1 to 32 letters, digits or "_", trimmed and upper-cased.
    /// </summary>
    public static class Code_LB4ModuleCD
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong,
            InvalidChar
        }

        public static CheckResultCode Check(string inModuleCD, out string outModuleCD)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckCode(inModuleCD, out outModuleCD));
        }
    }
}
