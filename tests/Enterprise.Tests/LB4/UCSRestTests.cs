/*
 * Runs UCSRestClient against a local HttpListener that answers one request. The test can see the
 * exact method, path, query and body sent, and it decides the status and body returned.
 * doGetFreeBaseURL picks a port and doListenOnce serves it, returning a task that completes with
 * the request once it has been answered. The tests check how UCSResultInfo reads error codes into
 * exceptions, what a failed connection throws, and CallAPI_RetryControl's retry rule, using a
 * callback that counts its calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.Rest;
using lorrevia.com.LB4.Common;
using lorrevia.com.UCS.Common;
using lorrevia.com.UCS.Rest;
using Xunit;

namespace Enterprise.Tests.LB4
{
    /// <summary>
    /// UCSRestClient against a one-request HTTP listener, UCSResultInfo's reading of answers and
    /// LB4APIControl's retries.
    /// </summary>
    public class UCSRestTests
    {
        /// <summary>
        /// A base URL on 127.0.0.1 and a port that nothing listens on.
        /// </summary>
        private static string doGetFreeBaseURL()
        {
            // Port 0 lets the system choose a free port, which is read and then released for the
            // listener.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// Answers one request with inStatus and inBody; returns the base URL and the request seen
        /// ("METHOD path-and-query body").
        /// </summary>
        private static (string, Task<string>) doListenOnce(HttpStatusCode inStatus, string inBody)
        {
            string baseURL = doGetFreeBaseURL();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseURL + "/");
            listener.Start();
            // GetContext blocks until a request arrives, so it runs on a pool thread while the
            // client sends. The listener is disposed after that one request.
            Task<string> seen = Task.Run(() =>
            {
                using (listener)
                {
                    HttpListenerContext context = listener.GetContext();
                    // A GET has an empty body, which leaves the trailing space in the expected
                    // "GET … ".
                    string request = context.Request.HttpMethod + " " + context.Request.RawUrl + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = (int)inStatus;
                    // Disposing the writer flushes and closes the response stream, which ends the
                    // response the client is waiting for.
                    using (StreamWriter writer = new StreamWriter(context.Response.OutputStream))
                    {
                        writer.Write(inBody);
                    }
                    return request;
                }
            });
            return (baseURL, seen);
        }

        [Fact]
        public async Task Get_SendsArgumentsAsEncodedQuery_AndReturnsA400WithItsErrorCode()
        {
            var (baseURL, seen) = doListenOnce(HttpStatusCode.BadRequest, "{\"ErrorCD\":\"E9202\",\"Description\":\"Owner not found\"}");
            UCSResultInfo result = new UCSRestClient(baseURL).Get("/api/x", new Dictionary<string, string> { { "CredentialPassword", "a b&c" } });

            // The argument goes into the query with its space sent as %20 and its & as %26.
            Assert.Equal("GET /api/x?CredentialPassword=a%20b%26c ", await seen);
            Assert.Equal(HttpStatusCode.BadRequest, result.HttpStatus);
            Assert.Equal(BadRequest_ErrorCD.E9202, result.BadRequest_ErrorCD);
            Assert.Equal("Owner not found", result.BadRequest_Description);

            UCSBadRequestException full = result.UCSBadRequestException;
            UCSBadRequestException simple = result.UCSBadRequestException_Simple;
            // All three exception forms derive from BRGRestException, not UserException, and their
            // messages hold the status, the ErrorCD and the description. The simple form is
            // shorter, and the full form keeps the result itself.
            foreach (Exception e in new Exception[] { full, simple, result.BRGRestException })
            {
                Assert.IsAssignableFrom<BRGRestException>(e);
                Assert.False(e is UserException);
                Assert.Contains("400", e.Message);
                Assert.Contains("E9202", e.Message);
                Assert.Contains("Owner not found", e.Message);
            }
            Assert.True(simple.Message.Length < full.Message.Length);
            Assert.Same(result, full.BRGResultInfo);
        }

        [Fact]
        public async Task Post_SendsEnumsByNameWithoutNulls_AndReturnsOtherStatusesWithoutCode()
        {
            var (baseURL, seen) = doListenOnce(HttpStatusCode.NotFound, "{\"ErrorCD\":\"E9202\"}");
            // A trailing slash on the base and a leading slash on the path still give one slash.
            // The null member is left out and the enum is sent by name.
            UCSResultInfo result = new UCSRestClient(baseURL + "/").Post("/api/y", new { Skipped = (string)null, Status = HttpStatusCode.Accepted });

            Assert.Equal("POST /api/y {\"Status\":\"Accepted\"}", await seen);
            Assert.Equal(HttpStatusCode.NotFound, result.HttpStatus);
            Assert.Equal("{\"ErrorCD\":\"E9202\"}", result.Content);
            // ErrorCD is read only for a 400, so on a 404 it stays 0 even though the body holds a
            // code.
            Assert.Equal((BadRequest_ErrorCD)0, result.BadRequest_ErrorCD);
            Assert.Contains("404", result.UCSBadRequestException.Message);
            Assert.Equal(HttpStatusCode.NotFound, result.BRGRestException.BRGResultInfo.HttpStatus);
        }

        [Fact]
        public void Get_ThrowsWhenNothingListens()
        {
            // A refused connection throws rather than returning a result.
            Assert.ThrowsAny<HttpRequestException>(() => new UCSRestClient(doGetFreeBaseURL()).Get("/"));
        }

        /// <summary>
        /// Needs APIRetryCount of 2 or more (default 3; the stand-ins' LB4API.ini says 2).
        /// </summary>
        [Fact]
        public void CallAPI_RetryControl_CallsAgainAfterA5xxAndATransportFailure_AndReturnsThe400()
        {
            int calls = 0;
            // The sequence is 503, then a thrown HttpRequestException, then 400. The first two are
            // retried, and the 400 is returned as the result without a retry, which makes three
            // calls.
            UCSResultInfo result = new LB4APIControl(null).CallAPI_RetryControl(client =>
            {
                calls++;
                if (calls == 1) return new UCSResultInfo(HttpStatusCode.ServiceUnavailable, "");
                if (calls == 2) throw new HttpRequestException("refused");
                return new UCSResultInfo(HttpStatusCode.BadRequest, "{\"ErrorCD\":\"E9602\",\"Description\":\"d\"}");
            });

            Assert.Equal(3, calls);
            Assert.Equal(BadRequest_ErrorCD.E9602, result.BadRequest_ErrorCD);
        }

        [Fact]
        public void CallAPI_RetryControl_ThrowsTheLastFailureWhenRetriesRunOut()
        {
            int calls = 0;
            HttpRequestException e = Assert.Throws<HttpRequestException>(() => new LB4APIControl(null).CallAPI_RetryControl(client =>
            {
                calls++;
                throw new HttpRequestException("refused " + calls);
            }));

            // Calls equal the first try plus APIRetryCount retries, and the last exception is the
            // one thrown, as its message with the final count shows.
            Assert.Equal(INILB4API.INIInstance.APIRetryCount + 1, calls);
            Assert.Equal("refused " + calls, e.Message);
        }
    }
}
