using System;
using System.Text;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Script text of a script step: 1 to 65536 characters after trimming. Gives the text as
    /// Base64 of its UTF-8 bytes, the form a step request carries.
    /// </summary>
    public static class Code_LB4ScriptText
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            TooLong
        }

        public static CheckResultCode Check(string inScriptText, out string outBase64String)
        {
            string text;
            Code_Common.ResultCode result = Code_Common.CheckText(inScriptText, 65536, true, out text);
            outBase64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            return Code_Common.GetResult<CheckResultCode>(result);
        }
    }
}
