using Newtonsoft.Json;

namespace lorrevia.com.Bridge.Json
{
    /// <summary>
    /// The service's answer to GET /lb4api/2019-01-10/CompatibilityVersion.
    /// </summary>
    public class JsonCompatibilityVersion
    {
        /// <summary>
        /// Version for display, e.g. "1.20.0".
        /// </summary>
        public string VersionString { get; set; }

        /// <summary>
        /// Fixed-width form that compatibility is decided on, e.g. "01200000".
        /// </summary>
        public string VersionFixString { get; set; }

        public static JsonCompatibilityVersion GetObject(string inJson)
        {
            return JsonConvert.DeserializeObject<JsonCompatibilityVersion>(inJson);
        }
    }
}
