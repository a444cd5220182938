namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Days of a monthly schedule: a comma list, each once, at least one; sorted. Monthly1 takes
    /// days of the month (1 to 31), Monthly2 business days of the month (1 to 23).
    /// </summary>
    public static class Code_LB4DayNumbers
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            NotNumber,
            OutOfRange,
            Duplicate
        }

        public enum CheckTypeCode
        {
            Monthly1,
            Monthly2
        }

        public static CheckResultCode Check(string inText, CheckTypeCode inCheckType, out string outText, out int[] outDayNumbers)
        {
            int max = inCheckType == CheckTypeCode.Monthly1 ? 31 : 23;
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckNumbers(inText, ',', 1, max, true, out outText, out outDayNumbers));
        }
    }
}
