using System;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// An additional text that does not decode. Reason: Format (the list is malformed, an item
    /// has no "=" or its key is invalid), Empty (an item is empty) or Duplicate (an item appears
    /// twice).
    /// </summary>
    [Serializable]
    public class LB4_Additional_DecodeException : JsonCheckException
    {
        public LB4_Additional_DecodeException(ReasonCode inReason) : base(inReason)
        {
        }
    }
}
