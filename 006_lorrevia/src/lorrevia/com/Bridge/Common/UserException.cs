using System;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// An error caused by the user's input or choice; the programs end with exit code 8 for it.
    /// </summary>
    [Serializable]
    public class UserException : Exception
    {
        public UserException(string inMessage) : base(inMessage) { }

        /// <summary>
        /// Text printed for an unexpected exception: "Type : Message" for it and each inner
        /// exception, one per line.
        /// </summary>
        public static string GetExceptionMessage(Exception inException)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = inException; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.Append(e.GetType().FullName).Append(" : ").Append(e.Message);
            }
            return sb.ToString();
        }
    }
}
