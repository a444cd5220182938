/*
 * Request body sent when a data download finishes, holding its start and end times as nullable
 * DateTime values for Json.NET. The _UTCDateTime properties are marked JsonIgnore and convert to
 * and from UTCDateTime through JsonSettings. Callers can set either form, and the JSON output
 * carries only the DateTime fields.
 */
using System;
using lorrevia.com.Bridge.Common;
using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Body of POST .../TaskInstances/{ti}/StepInstances/{si}/DataDownload/{DataTransportID}: when
    /// the transfer ran.
    /// </summary>
    public class JsonDataDownloadComplete
    {
        public DateTime? TransportStartTime { get; set; }
        public DateTime? TransportEndTime { get; set; }

        [JsonIgnore]
        public UTCDateTime TransportStartTime_UTCDateTime
        {
            get { return JsonSettings.GetUTCDateTime(TransportStartTime); }
            set { TransportStartTime = JsonSettings.GetDateTime(value); }
        }

        [JsonIgnore]
        public UTCDateTime TransportEndTime_UTCDateTime
        {
            get { return JsonSettings.GetUTCDateTime(TransportEndTime); }
            set { TransportEndTime = JsonSettings.GetDateTime(value); }
        }
    }
}
