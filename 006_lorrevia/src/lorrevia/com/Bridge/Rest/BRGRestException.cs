using System;

namespace lorrevia.com.Bridge.Rest
{
    /// <summary>
    /// A failed REST call, carrying the response it got.
    /// </summary>
    [Serializable]
    public class BRGRestException : Exception
    {
        private BRGResultInfo m_BRGResultInfo;
        public BRGResultInfo BRGResultInfo { get { return m_BRGResultInfo; } }

        public BRGRestException(BRGResultInfo inBRGResultInfo, string inMessage) : base(inMessage)
        {
            m_BRGResultInfo = inBRGResultInfo;
        }
    }
}
