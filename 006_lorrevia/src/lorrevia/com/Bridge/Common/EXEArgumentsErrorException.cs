using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// An invalid, missing or unknown command-line switch; a UserException, so it ends with exit
    /// code 8.
    /// </summary>
    [Serializable]
    public class EXEArgumentsErrorException : UserException
    {
        public EXEArgumentsErrorException(string inMessage) : base(inMessage) { }
    }
}
