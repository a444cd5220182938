/*
 * Deserializes one step instance from JSON text through JsonSettings.GetObject, holding its IDs,
 * codes, status and last status update time. StatusUpdateTime_UTCDateTime is a read-only view
 * marked JsonIgnore that converts the nullable time through JsonSettings.GetUTCDateTime, so it
 * never appears in serialized JSON.
 */
using System;
using lorrevia.com.Bridge.Common;
using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// One run of a step (GET .../Owners/{OwnerID}/StepInstances/{StepInstanceID}).
    /// </summary>
    public class JsonStepInstance
    {
        public string StepInstanceID { get; set; }
        public string TaskInstanceID { get; set; }
        public string TaskCD { get; set; }
        public string StepCD { get; set; }
        public JsonStepStatusCode StepStatus { get; set; }
        public DateTime? StatusUpdateTime { get; set; }
        /// <summary>
        /// Whether the step may upload data.
        /// </summary>
        public bool DataUpload { get; set; }

        [JsonIgnore]
        public UTCDateTime StatusUpdateTime_UTCDateTime { get { return JsonSettings.GetUTCDateTime(StatusUpdateTime); } }

        public static JsonStepInstance GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonStepInstance>(inText);
        }
    }
}
