using lorrevia.com.Bridge.Rest;

namespace lorrevia.com.UCS.Rest
{
    /// <summary>
    /// A failed service call (a 400 or another unexpected status). It is a BRGRestException, not a
    /// UserException, so the programs exit with 12 on it.
    /// </summary>
    public class UCSBadRequestException : BRGRestException
    {
        public UCSBadRequestException(UCSResultInfo inUCSResultInfo, string inMessage)
            : base(inUCSResultInfo, inMessage)
        {
        }
    }
}
