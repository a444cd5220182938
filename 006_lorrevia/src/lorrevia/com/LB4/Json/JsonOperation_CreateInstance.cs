using System;
using lorrevia.com.Bridge.Common;
using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Body of POST .../Owners/{OwnerID}/Tasks/{TaskID}/CreateInstance. Null members are left out
    /// of the request; no ScheduleTime means start now. The Additional* texts are in the
    /// LB4_Additionals format.
    /// </summary>
    public class JsonOperation_CreateInstance
    {
        public DateTime? ScheduleTime { get; set; }
        public string AdditionalArguments { get; set; }
        public string AdditionalArgumentsChanges { get; set; }
        public string AdditionalEnvironmentVariables { get; set; }
        public string AdditionalSelectNodes { get; set; }
        public string AdditionalSelectTags { get; set; }
        public string QueryHint { get; set; }

        [JsonIgnore]
        public UTCDateTime ScheduleTime_UTCDateTime
        {
            get { return JsonSettings.GetUTCDateTime(ScheduleTime); }
            set { ScheduleTime = JsonSettings.GetDateTime(value); }
        }
    }
}
