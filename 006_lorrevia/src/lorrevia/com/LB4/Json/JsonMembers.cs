using System.Net;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Reads a whole list from a list URL (.../Tasks, .../Steps, .../Schedules), which answers a
    /// JSON array.
    /// </summary>
    public static class JsonMembers<T>
    {
        /// <summary>
        /// Any answer other than 200 throws the result's UCSBadRequestException.
        /// </summary>
        public static T[] GetMembers(UCSRestClient inUCSRestClient, string inURL)
        {
            UCSResultInfo resultInfo = inUCSRestClient.Get(inURL);
            if (resultInfo.HttpStatus != HttpStatusCode.OK)
            {
                throw resultInfo.UCSBadRequestException;
            }
            return JsonSettings.GetObject<T[]>(resultInfo.Content);
        }
    }
}
