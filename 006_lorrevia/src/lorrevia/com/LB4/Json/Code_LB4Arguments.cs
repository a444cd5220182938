/*
 * Validates step arguments by passing them to Code_Common.CheckText with a limit of 1024, then
 * converting that outcome into this type's CheckResultCode with Code_Common.GetResult.
 */
namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Step arguments: optional, at most 1024 characters, trimmed.
    /// </summary>
    public static class Code_LB4Arguments
    {
        public enum CheckResultCode
        {
            OK,
            TooLong
        }

        public static CheckResultCode Check(string inArguments, out string outArguments)
        {
            // outArguments is assigned by CheckText's out parameter, not by this method.
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckText(inArguments, 1024, false, out outArguments));
        }
    }
}
