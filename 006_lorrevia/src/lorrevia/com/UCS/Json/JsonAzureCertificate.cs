/*
 * Holds one Azure certificate's ID and display name; GetObject leaves the parsing of the response
 * text to JsonSettings.GetObject.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Azure certificate (GET /api/2014-11-23/Owners/cd@{OwnerCD}/AzureCertificates/{CertificateID}).
    /// </summary>
    public class JsonAzureCertificate
    {
        public string CertificateID { get; set; }
        public string DisplayName { get; set; }

        public static JsonAzureCertificate GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonAzureCertificate>(inText);
        }
    }
}
