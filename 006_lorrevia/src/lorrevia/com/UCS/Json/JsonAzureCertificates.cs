/*
 * Wraps the AzureCertificates array of a list response, so the whole body parses into
 * JsonAzureCertificate items in one call.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Azure certificate list (GET /api/2014-11-23/Owners/cd@{OwnerCD}/AzureCertificates).
    /// </summary>
    public class JsonAzureCertificates
    {
        public JsonAzureCertificate[] AzureCertificates { get; set; }

        public static JsonAzureCertificates GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonAzureCertificates>(inText);
        }
    }
}
