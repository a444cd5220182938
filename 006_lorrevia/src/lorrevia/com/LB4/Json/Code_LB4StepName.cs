/*
 * Checks a step name with the same Code_Common.CheckName rule as the other names and returns OK,
 * Empty or TooLong, with the checked text in outStepName.
 */
namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Step name: 1 to 64 characters, trimmed.
    /// </summary>
    public static class Code_LB4StepName
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong
        }

        public static CheckResultCode Check(string inStepName, out string outStepName)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckName(inStepName, out outStepName));
        }
    }
}
