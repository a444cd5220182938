using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// A value that does not pass a JSON field check; Reason tells why and is shown to the user.
    /// </summary>
    [Serializable]
    public class JsonCheckException : Exception
    {
        /// <summary>
        /// Why a value was refused: Empty (an item is empty), Format (the text or an item is
        /// malformed), Duplicate (an item appears twice).
        /// </summary>
        public enum ReasonCode
        {
            Empty,
            Format,
            Duplicate
        }

        private ReasonCode m_Reason;
        public ReasonCode Reason { get { return m_Reason; } }

        public JsonCheckException(ReasonCode inReason) : base("Json Check Error : " + inReason.ToString())
        {
            m_Reason = inReason;
        }
    }
}
