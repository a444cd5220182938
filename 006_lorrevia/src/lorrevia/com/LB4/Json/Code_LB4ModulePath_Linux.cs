namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Local file path on a Linux agent: absolute ("/..."), at most 1024 characters, no control
    /// characters.
    /// </summary>
    public static class Code_LB4ModulePath_Linux
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong,
            NotAbsolute,
            InvalidChar
        }

        public static CheckResultCode Check(string inModulePath, out string outModulePath)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckPath(inModulePath, 1024, "^/", @"[\x00-\x1F]", out outModulePath));
        }
    }
}
