// Stands in for the LB4 job-scheduling service's REST API: serves the URLs that the programs and
// the library call, computing each answer from the data of data.json (changes stay in memory).
// Start: dotnet LB4Center.dll --urls <base URL> [--DataFile path/to/data.json]
// (or the environment variable DataFile; default: data.json beside the program). stubs/start.sh does this.
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LB4Center
{
    public class Program
    {
        private const string c_API = "/lb4api/2019-01-10/Owners/{owner}";
        private const string c_API01 = "/api/2014-11-23/Owners/{owner}";
        private static readonly string[] s_CreateInstanceFields = { "AdditionalArguments", "AdditionalArgumentsChanges", "AdditionalEnvironmentVariables", "AdditionalSelectNodes", "AdditionalSelectTags", "QueryHint" };

        private static Store s_Store;

        public static void Main(string[] inArgs)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(inArgs);
            s_Store = new Store(builder.Configuration["DataFile"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            WebApplication app = builder.Build();

            app.MapGet("/lb4api/2019-01-10/CompatibilityVersion", () => Answer(() => s_Store["CompatibilityVersion"]));
            app.MapGet(c_API, (string owner) => Answer(() => Store.OwnerOut(s_Store.Owner(owner))));
            app.MapGet(c_API + "/Tasks", (string owner) => Answer(() => new JArray(Store.List(s_Store.Owner(owner), "Tasks").Select(task => Store.Out((JObject)task, "Steps", "Schedules")))));
            app.MapGet(c_API + "/Tasks/{task}", (string owner, string task) => Answer(() => Store.Out(Store.Task(s_Store.Owner(owner), task), "Steps", "Schedules")));
            app.MapPost(c_API + "/Tasks/{task}/CreateInstance", (string owner, string task, HttpRequest request) => Answer(() => doCreateInstance(s_Store.Owner(owner), task, request)));
            app.MapGet(c_API + "/Tasks/{task}/Steps", (string owner, string task) => Answer(() => Store.List(Store.Task(s_Store.Owner(owner), task), "Steps")));
            app.MapGet(c_API + "/Tasks/{task}/Schedules", (string owner, string task) => Answer(() => doSchedules(s_Store.Owner(owner), task)));
            app.MapGet(c_API + "/PublicModules/{module}", (string owner, string module) => Answer(() => s_Store.Module(s_Store.Owner(owner), true, module)));
            app.MapGet(c_API + "/Modules/{module}", (string owner, string module) => Answer(() => s_Store.Module(s_Store.Owner(owner), false, module)));
            app.MapGet(c_API + "/AccessInfo/Data", (string owner) => Answer(() => { s_Store.Owner(owner); return s_Store["AccessInfo"]; }));
            app.MapGet(c_API + "/TaskInstances/{id}", (string owner, string id) => Answer(() => { JObject o = s_Store.Owner(owner); return Store.TaskInstanceOut(o, Store.TaskInstance(o, id)); }));
            app.MapGet(c_API + "/StepInstances/{id}", (string owner, string id) => Answer(() => { JObject o = s_Store.Owner(owner); return Store.WithStepCodes(o, Store.StepInstance(o, id), true); }));
            app.MapGet(c_API + "/Transports/{id}", (string owner, string id) => Answer(() => { JObject o = s_Store.Owner(owner); return Store.WithStepCodes(o, Store.Transport(o, id), false); }));
            app.MapGet(c_API + "/TaskInstances/{ti}/StepInstances/{si}/DataUpload", (string owner, string ti, string si) => Answer(() => doStartUpload(s_Store.Owner(owner), ti, si)));
            app.MapPost(c_API + "/TaskInstances/{ti}/StepInstances/{si}/DataUpload/{id}", (string owner, string ti, string si, string id, HttpRequest request) => Answer(() => doCompleteUpload(s_Store.Owner(owner), ti, si, id, request)));
            app.MapPost(c_API + "/TaskInstances/{ti}/StepInstances/{si}/DataDownload/{id}", (string owner, string ti, string si, string id, HttpRequest request) => Answer(() => doCompleteDownload(s_Store.Owner(owner), ti, si, id, request)));
            app.MapGet(c_API01 + "/AWSCertificates", (string owner) => Answer(() => doCertificates(owner, "AWSCertificates")));
            app.MapGet(c_API01 + "/AWSCertificates/{id}", (string owner, string id, HttpRequest request) => Answer(() => Store.Certificate(s_Store.Owner(owner), "AWSCertificates", id, request.Query["CredentialPassword"])));
            app.MapGet(c_API01 + "/AzureCertificates", (string owner) => Answer(() => doCertificates(owner, "AzureCertificates")));
            app.MapGet(c_API01 + "/AzureCertificates/{id}", (string owner, string id, HttpRequest request) => Answer(() => Store.Certificate(s_Store.Owner(owner), "AzureCertificates", id, request.Query["CredentialPassword"])));
            app.MapGet(c_API01 + "/Calendars/{calendar}", (string owner, string calendar) => Answer(() => Store.Find(s_Store.Owner(owner)["Calendars"], calendar, "CalendarID", "CalendarCD", "E4502", "E4502", "Calendar")));

            app.Run();
        }

        /// <summary>
        /// Runs inAnswer on the store (one call at a time) and writes its JSON; a CenterException
        /// becomes a 400 with its error code, or a 404.
        /// </summary>
        private static IResult Answer(Func<JToken> inAnswer)
        {
            try
            {
                lock (s_Store)
                {
                    return Results.Content(inAnswer().ToString(Formatting.None), "application/json");
                }
            }
            catch (CenterException e)
            {
                JObject body = new JObject { ["Description"] = e.Message };
                if (e.ErrorCD != null)
                {
                    body.AddFirst(new JProperty("ErrorCD", e.ErrorCD));
                }
                return Results.Content(body.ToString(Formatting.None), "application/json", null, e.ErrorCD == null ? 404 : 400);
            }
        }

        private static JObject doReadBody(HttpRequest inRequest)
        {
            using (StreamReader reader = new StreamReader(inRequest.Body))
            {
                return Store.Parse(reader.ReadToEndAsync().GetAwaiter().GetResult());
            }
        }

        /// <summary>
        /// {"AWSCertificates":[...]} or {"AzureCertificates":[...]}, without the passwords.
        /// </summary>
        private static JObject doCertificates(string inOwner, string inListName)
        {
            return new JObject { [inListName] = new JArray(Store.List(s_Store.Owner(inOwner), inListName).Select(item => Store.Out((JObject)item, "CredentialPassword"))) };
        }

        /// <summary>
        /// The task's schedules, each with the code of its calendar (CalendarKey holds the ID).
        /// </summary>
        private static JArray doSchedules(JObject inOwner, string inTaskKey)
        {
            return new JArray(Store.List(Store.Task(inOwner, inTaskKey), "Schedules").Select(item =>
            {
                JObject schedule = Store.Out((JObject)item);
                if (schedule["CalendarKey"] != null)
                {
                    schedule["CalendarCD"] = Store.Find(inOwner["Calendars"], (string)schedule["CalendarKey"], "CalendarID", null, null, null, "Calendar")["CalendarCD"];
                }
                return schedule;
            }));
        }

        /// <summary>
        /// Adds a task instance with the request's schedule time (now when absent) and arguments;
        /// a disabled task is refused with E0121.
        /// </summary>
        private static JObject doCreateInstance(JObject inOwner, string inTaskKey, HttpRequest inRequest)
        {
            JObject task = Store.Task(inOwner, inTaskKey);
            if ((bool)task["Enable"] == false)
            {
                throw new CenterException("E0121", "Task " + task["TaskCD"] + " is disabled and creates no instance");
            }
            JObject body = doReadBody(inRequest);
            JObject taskInstance = new JObject
            {
                ["TaskInstanceID"] = Store.NewID(),
                ["TaskID"] = task["TaskID"],
                ["TaskStatus"] = "Waiting",
                ["ScheduleTime"] = body["ScheduleTime"] ?? Store.Now(),
            };
            foreach (string name in s_CreateInstanceFields.Where(name => body[name] != null))
            {
                taskInstance[name] = body[name];
            }
            Store.List(inOwner, "TaskInstances").Add(taskInstance);
            return new JObject { ["TaskInstanceID"] = taskInstance["TaskInstanceID"] };
        }

        /// <summary>
        /// Adds a Data/Upload transport for the step instance and answers its ID and base key.
        /// </summary>
        private static JObject doStartUpload(JObject inOwner, string inTaskInstanceID, string inStepInstanceID)
        {
            JObject stepInstance = Store.StepInstance(inOwner, inTaskInstanceID, inStepInstanceID);
            JObject transport = new JObject
            {
                ["DataTransportID"] = Store.NewID(),
                ["TaskInstanceID"] = stepInstance["TaskInstanceID"],
                ["StepInstanceID"] = stepInstance["StepInstanceID"],
                ["TransportDataType"] = "Data",
                ["TransportDirectionType"] = "Upload",
                ["BaseKey"] = Store.NewID(),
                ["DataRemoved"] = false,
            };
            Store.List(inOwner, "Transports").Add(transport);
            // The upload program does not print the new ID; the log (stubs/run/center.log) does.
            Console.WriteLine("DataUpload: transport " + transport["DataTransportID"] + " of step instance " + stepInstance["StepInstanceID"]);
            return new JObject { ["DataTransportID"] = transport["DataTransportID"], ["BaseKey"] = transport["BaseKey"] };
        }

        /// <summary>
        /// The transport inID of that step instance (404 when it belongs to another one).
        /// </summary>
        private static JObject doGetTransport(JObject inOwner, string inTaskInstanceID, string inStepInstanceID, string inID)
        {
            JObject stepInstance = Store.StepInstance(inOwner, inTaskInstanceID, inStepInstanceID);
            JObject transport = Store.Transport(inOwner, inID);
            if ((string)transport["StepInstanceID"] != (string)stepInstance["StepInstanceID"])
            {
                throw new CenterException(null, "Transport not found in StepInstance");
            }
            return transport;
        }

        /// <summary>
        /// Stores the figures of the finished upload in its transport and answers the transport.
        /// </summary>
        private static JObject doCompleteUpload(JObject inOwner, string inTaskInstanceID, string inStepInstanceID, string inID, HttpRequest inRequest)
        {
            JObject transport = doGetTransport(inOwner, inTaskInstanceID, inStepInstanceID, inID);
            JObject body = doReadBody(inRequest);
            transport["TransportStartTime"] = body["TransportStartTime"];
            transport["TransportEndTime"] = body["TransportEndTime"];
            transport["DataLength"] = body["TransportLength"];
            transport["BaseKey"] = body["DataUploadBaseKey"];
            transport["PieceCount"] = body["DataUploadPieceCount"];
            transport["PieceSizeMB"] = body["DataUploadPieceSizeMB"];
            return Store.WithStepCodes(inOwner, transport, false);
        }

        /// <summary>
        /// Records a finished download in its transport (count and end time) and answers the transport.
        /// </summary>
        private static JObject doCompleteDownload(JObject inOwner, string inTaskInstanceID, string inStepInstanceID, string inID, HttpRequest inRequest)
        {
            JObject transport = doGetTransport(inOwner, inTaskInstanceID, inStepInstanceID, inID);
            JObject body = doReadBody(inRequest);
            transport["DownloadCount"] = (int)(transport["DownloadCount"] ?? 0) + 1;
            transport["LastDownloadTime"] = body["TransportEndTime"] ?? Store.Now();
            return Store.WithStepCodes(inOwner, transport, false);
        }
    }
}
