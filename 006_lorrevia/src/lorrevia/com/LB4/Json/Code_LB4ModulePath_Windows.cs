namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Local file path on a Windows agent: absolute (X:\... or \\server\...), at most 260
    /// characters, none of &lt;&gt;"|?* or control characters, no ":" past the drive.
    /// </summary>
    public static class Code_LB4ModulePath_Windows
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
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckPath(inModulePath, 260, @"^([A-Za-z]:\\|\\\\)", @"[<>""|?*\x00-\x1F]|^.{2,}:", out outModulePath));
        }
    }
}
