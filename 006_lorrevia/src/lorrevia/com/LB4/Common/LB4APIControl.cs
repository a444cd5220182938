using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Runs service calls with retries: a connection failure, a timeout or a 5xx answer is tried
    /// again, APIRetryCount times at most, APIRetryIntervalMilliseconds apart (INILB4API).
    /// </summary>
    public class LB4APIControl
    {
        private UCSRestClient m_UCSRestClient;
        /// <summary>
        /// The client for direct calls, without retries.
        /// </summary>
        public UCSRestClient UCSRestClient { get { return m_UCSRestClient; } }

        public LB4APIControl(UCSRestClient inUCSRestClient)
        {
            m_UCSRestClient = inUCSRestClient;
        }

        /// <summary>
        /// Returns the first 200 or 400 answer; any other answer below 500 is thrown at once, and when
        /// the retries run out the last failure is thrown. inCallBack may run several times, so it
        /// builds its request on each call.
        /// </summary>
        public UCSResultInfo CallAPI_RetryControl(Func<UCSRestClient, UCSResultInfo> inCallBack)
        {
            for (int retry = 0; ; retry++)
            {
                bool lastTry = retry >= INILB4API.INIInstance.APIRetryCount;
                try
                {
                    UCSResultInfo resultInfo = inCallBack(m_UCSRestClient);
                    if (resultInfo.HttpStatus == HttpStatusCode.OK || resultInfo.HttpStatus == HttpStatusCode.BadRequest)
                    {
                        return resultInfo;
                    }
                    if (lastTry || resultInfo.HttpStatus < HttpStatusCode.InternalServerError)
                    {
                        throw resultInfo.UCSBadRequestException;
                    }
                }
                // HttpClient reports its timeout as a TaskCanceledException.
                catch (Exception e) when ((e is HttpRequestException || e is TaskCanceledException) && lastTry == false)
                {
                }
                Thread.Sleep(INILB4API.INIInstance.APIRetryIntervalMilliseconds);
            }
        }
    }
}
