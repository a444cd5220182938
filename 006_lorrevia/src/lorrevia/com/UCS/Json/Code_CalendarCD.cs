using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Calendar code: 1 to 32 letters, digits or "_", trimmed and upper-cased.
    /// </summary>
    public static class Code_CalendarCD
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong,
            InvalidChar
        }

        public static CheckResultCode Check(string inCalendarCD, out string outCalendarCD)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckCode(inCalendarCD, out outCalendarCD));
        }
    }
}
