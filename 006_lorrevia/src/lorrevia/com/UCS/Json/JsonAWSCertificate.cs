/*
 * Holds one AWS certificate's ID and name from a response body; GetObject leaves the parsing to
 * JsonSettings.GetObject, like the other Json classes.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// AWS certificate (GET /api/2014-11-23/Owners/cd@{OwnerCD}/AWSCertificates/{CertificateID}).
    /// </summary>
    public class JsonAWSCertificate
    {
        public string CertificateID { get; set; }
        public string CertificateName { get; set; }

        public static JsonAWSCertificate GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonAWSCertificate>(inText);
        }
    }
}
