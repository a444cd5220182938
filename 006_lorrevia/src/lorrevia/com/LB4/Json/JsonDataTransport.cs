using System;
using lorrevia.com.Bridge.Common;
using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// One data transport (GET .../Owners/{OwnerID}/Transports/{DataTransportID}): where its
    /// pieces lie in S3 and what it belongs to.
    /// </summary>
    public class JsonDataTransport
    {
        public string DataTransportID { get; set; }
        public string TaskInstanceID { get; set; }
        public string StepInstanceID { get; set; }
        public string TaskCD { get; set; }
        public string StepCD { get; set; }
        public JsonLB4TransportDataTypeCode TransportDataType { get; set; }
        public JsonLB4TransportDirectionTypeCode TransportDirectionType { get; set; }
        public DateTime? TransportEndTime { get; set; }
        /// <summary>
        /// Bytes of the stored ZIP.
        /// </summary>
        public long DataLength { get; set; }
        /// <summary>
        /// True once the data was removed; null counts as not removed.
        /// </summary>
        public bool? DataRemoved { get; set; }
        public int? PieceSizeMB { get; set; }
        /// <summary>
        /// S3 key prefix of the pieces.
        /// </summary>
        public string BaseKey { get; set; }

        [JsonIgnore]
        public UTCDateTime TransportEndTime_UTCDateTime { get { return JsonSettings.GetUTCDateTime(TransportEndTime); } }

        public static JsonDataTransport GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonDataTransport>(inText);
        }
    }
}
