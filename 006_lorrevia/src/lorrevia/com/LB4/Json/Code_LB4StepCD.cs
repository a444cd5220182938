namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Step code: 1 to 32 letters, digits or "_", trimmed and upper-cased; an empty cell gives
    /// Empty.
    /// </summary>
    public static class Code_LB4StepCD
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong,
            InvalidChar
        }

        public static CheckResultCode Check(string inStepCD, out string outStepCD)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckCode(inStepCD, out outStepCD));
        }
    }
}
