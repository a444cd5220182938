/*
 * Holds an HTTP status code and a response body; the constructor sets both once and read-only
 * properties expose them.
 */
using System.Net;

namespace lorrevia.com.Bridge.Rest
{
    /// <summary>
    /// The status and body of one REST response.
    /// </summary>
    public class BRGResultInfo
    {
        private HttpStatusCode m_HttpStatus;
        /// <summary>
        /// Stored exactly as given, since the constructor does no check on it.
        /// </summary>
        private string m_Content;

        public BRGResultInfo(HttpStatusCode inHttpStatus, string inContent)
        {
            m_HttpStatus = inHttpStatus;
            m_Content = inContent;
        }

        public HttpStatusCode HttpStatus { get { return m_HttpStatus; } }

        public string Content { get { return m_Content; } }
    }
}
