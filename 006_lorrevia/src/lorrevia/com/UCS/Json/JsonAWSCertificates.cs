/*
 * Wraps the AWSCertificates array of a list response, so one JsonSettings.GetObject call parses
 * the whole body into JsonAWSCertificate items.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// AWS certificate list (GET /api/2014-11-23/Owners/cd@{OwnerCD}/AWSCertificates).
    /// </summary>
    public class JsonAWSCertificates
    {
        public JsonAWSCertificate[] AWSCertificates { get; set; }

        public static JsonAWSCertificates GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonAWSCertificates>(inText);
        }
    }
}
