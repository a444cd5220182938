using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// The one place of the service's JSON wire format: enums by name, date-times as ISO 8601 UTC,
    /// null members omitted. Every Json class reads and writes through these settings.
    /// </summary>
    public static class JsonSettings
    {
        private static readonly JsonSerializerSettings m_Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            Converters = new List<JsonConverter> { new StringEnumConverter() }
        };

        /// <summary>
        /// Settings for JsonConvert.SerializeObject / DeserializeObject.
        /// </summary>
        public static JsonSerializerSettings SerializerSettings { get { return m_Settings; } }

        /// <summary>
        /// Reads one object (or array) of type T from JSON text.
        /// </summary>
        public static T GetObject<T>(string inText)
        {
            return JsonConvert.DeserializeObject<T>(inText, m_Settings);
        }

        /// <summary>
        /// Wraps a JSON time field; null stays null.
        /// </summary>
        internal static UTCDateTime GetUTCDateTime(DateTime? inDateTime)
        {
            return inDateTime.HasValue ? new UTCDateTime(inDateTime.Value) : null;
        }

        /// <summary>
        /// Unwraps a UTCDateTime into a JSON time field; null stays null.
        /// </summary>
        internal static DateTime? GetDateTime(UTCDateTime inUTCDateTime)
        {
            return inUTCDateTime == null ? (DateTime?)null : inUTCDateTime.DateTime;
        }

        /// <summary>
        /// Comma list of the items (enums by name) for display and sheet cells; null gives "".
        /// </summary>
        internal static string GetCSVString<T>(T[] inItems)
        {
            return inItems == null ? string.Empty : string.Join(",", inItems);
        }
    }
}
