/*
 * Validates an AWS certificate name with the same Code_Common.CheckName used for task, step and
 * schedule names, taken from the LB4.Json namespace, and returns OK, Empty or TooLong.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// AWS certificate name: 1 to 64 characters, trimmed.
    /// </summary>
    public static class Code_AWSCertificateName
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong
        }

        public static CheckResultCode Check(string inCertificateName, out string outCertificateName)
        {
            return Code_Common.GetResult<CheckResultCode>(Code_Common.CheckName(inCertificateName, out outCertificateName));
        }
    }
}
