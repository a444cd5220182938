using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Rest;
using lorrevia.com.UCS.Common;

namespace lorrevia.com.UCS.Rest
{
    /// <summary>
    /// One answer of the service. A 400 body {"ErrorCD":"E9202","Description":"..."} is read into
    /// BadRequest_ErrorCD and BadRequest_Description; the exception properties build the error to
    /// throw for this answer.
    /// </summary>
    public class UCSResultInfo : BRGResultInfo
    {
        private string m_ErrorCDText;

        /// <summary>
        /// The error code of a 400 answer; 0 (no code) for any other status or for a code this
        /// build does not know.
        /// </summary>
        public BadRequest_ErrorCD BadRequest_ErrorCD { get; private set; }

        public string BadRequest_Description { get; private set; }

        public UCSResultInfo(HttpStatusCode inHttpStatus, string inContent)
            : base(inHttpStatus, inContent)
        {
            if (inHttpStatus != HttpStatusCode.BadRequest)
            {
                return;
            }
            try
            {
                JObject body = JObject.Parse(inContent);
                m_ErrorCDText = (string)body["ErrorCD"];
                BadRequest_Description = (string)body["Description"];
            }
            catch (JsonReaderException)
            {
                // A 400 without a JSON body keeps no code; the messages then name the status only.
                return;
            }
            BadRequest_ErrorCD code;
            if (EnumMethod.TryParse<BadRequest_ErrorCD>(m_ErrorCDText, false, out code))
            {
                BadRequest_ErrorCD = code;
            }
        }

        /// <summary>
        /// The failure with its status, error code and description.
        /// </summary>
        public UCSBadRequestException UCSBadRequestException
        {
            get { return new UCSBadRequestException(this, doGetMessage()); }
        }

        /// <summary>
        /// The failure in short, e.g. "400 E9202 : Owner not found" or "404 NotFound".
        /// </summary>
        public UCSBadRequestException UCSBadRequestException_Simple
        {
            get { return new UCSBadRequestException(this, (int)HttpStatus + " " + (m_ErrorCDText == null ? HttpStatus.ToString() : m_ErrorCDText + " : " + BadRequest_Description)); }
        }

        public BRGRestException BRGRestException
        {
            get { return new BRGRestException(this, doGetMessage()); }
        }

        /// <summary>
        /// For example "Rest Error / HttpStatus : 400 BadRequest / ErrorCD : E9202 / Description : Owner not found".
        /// </summary>
        private string doGetMessage()
        {
            string message = "Rest Error / HttpStatus : " + (int)HttpStatus + " " + HttpStatus;
            if (m_ErrorCDText != null)
            {
                message += " / ErrorCD : " + m_ErrorCDText + " / Description : " + BadRequest_Description;
            }
            return message;
        }
    }
}
