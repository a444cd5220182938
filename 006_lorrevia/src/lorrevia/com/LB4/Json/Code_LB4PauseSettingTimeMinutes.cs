namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Pause condition of a task: whole minutes from 0 to 1440 (one day).
    /// </summary>
    public static class Code_LB4PauseSettingTimeMinutes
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
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckMinutes(inText, 0, 1440, out outMinutes));
        }
    }
}
