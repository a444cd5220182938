using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Owner code (-o): 1 to 32 letters, digits or "_", trimmed and upper-cased.
    /// </summary>
    public static class Code_OwnerCD
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong,
            InvalidChar
        }

        public static CheckResultCode Check_All(string inOwnerCD, out string outOwnerCD)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckCode(inOwnerCD, out outOwnerCD));
        }
    }
}
