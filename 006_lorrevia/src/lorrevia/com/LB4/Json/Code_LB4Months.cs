namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Months of a schedule: a comma list of 1 to 12, each once, at least one; sorted.
    /// </summary>
    public static class Code_LB4Months
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            NotNumber,
            OutOfRange,
            Duplicate
        }

        public static CheckResultCode Check(string inText, out string outText, out int[] outMonths)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckNumbers(inText, ',', 1, 12, true, out outText, out outMonths));
        }
    }
}
