namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Return codes: a list of whole numbers split by the given separator, each once; sorted. Empty
    /// text is OK and gives none.
    /// </summary>
    public static class Code_LB4ReturnCDs
    {
        public enum CheckResultCode
        {
            OK,
            NotNumber,
            Duplicate
        }

        public static CheckResultCode Check(string inText, char inSeparator, out string outText, out int[] outReturnCDs)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckNumbers(inText, inSeparator, int.MinValue, int.MaxValue, false, out outText, out outReturnCDs));
        }
    }
}
