namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Waiting or running timeout of a step: whole minutes from 1 to 10080 (one week).
    /// </summary>
    public static class Code_LB4TimeoutMinutes
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            NotNumber,
            OutOfRange
        }

        public static CheckResultCode Check(string inText, out int outMinutes)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckMinutes(inText, 1, 10080, out outMinutes));
        }
    }
}
