using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Rest
{
    /// <summary>
    /// Calls the service at its base URL: GET, GET with query values and POST of a JSON body. Every
    /// answer, a 400 included, comes back as a UCSResultInfo; only a failed connection throws.
    /// </summary>
    public class UCSRestClient
    {
        private HttpClient m_HttpClient = new HttpClient();
        private string m_BaseURL;

        /// <summary>
        /// inBaseURL is the scheme, host and port (and any path prefix), e.g. "http://127.0.0.1:5480".
        /// </summary>
        public UCSRestClient(string inBaseURL)
        {
            m_BaseURL = inBaseURL.TrimEnd('/');
        }

        public UCSResultInfo Get(string inURL)
        {
            return doSend(new HttpRequestMessage(HttpMethod.Get, m_BaseURL + inURL));
        }

        /// <summary>
        /// Sends inArguments as URL-encoded query values; an empty dictionary sends no query.
        /// </summary>
        public UCSResultInfo Get(string inURL, Dictionary<string, string> inArguments)
        {
            if (inArguments.Count == 0)
            {
                return Get(inURL);
            }
            return Get(inURL + "?" + string.Join("&", inArguments.Select(item => Uri.EscapeDataString(item.Key) + "=" + Uri.EscapeDataString(item.Value))));
        }

        /// <summary>
        /// Serialises inJsonObject with the settings the Json classes share (enums by name, nulls
        /// omitted, ISO UTC times).
        /// </summary>
        public UCSResultInfo Post(string inURL, object inJsonObject)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, m_BaseURL + inURL);
            request.Content = new StringContent(JsonConvert.SerializeObject(inJsonObject, JsonSettings.SerializerSettings), Encoding.UTF8, "application/json");
            return doSend(request);
        }

        private UCSResultInfo doSend(HttpRequestMessage inRequest)
        {
            using (inRequest)
            using (HttpResponseMessage response = m_HttpClient.Send(inRequest))
            {
                return new UCSResultInfo(response.StatusCode, response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
        }
    }
}
