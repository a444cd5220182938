// Stands in for the LB4 job-scheduling service's REST API: the data store, loaded from data.json
// and changed in memory only.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LB4Center
{
    /// <summary>
    /// The stand-in's data: owners with their tasks (steps, schedules), modules, certificates,
    /// calendars, task and step instances and transports; public modules, the compatibility version
    /// and the S3 access info. Records carry the fields of the answers they give; the lists below
    /// and the certificates' CredentialPassword are the store's own and never answered.
    /// </summary>
    public class Store
    {
        private static readonly string[] s_OwnerLists = { "Tasks", "Modules", "AWSCertificates", "AzureCertificates", "Calendars", "TaskInstances", "StepInstances", "Transports" };
        private static readonly Regex s_CodeSyntax = new Regex("^[A-Za-z0-9_]+$");
        private static readonly Regex s_IDSyntax = new Regex("^[0-9A-Fa-f]{32}$");

        private JObject m_Data;

        public Store(string inDataFilePath)
        {
            m_Data = Parse(File.ReadAllText(inDataFilePath));
        }

        public JToken this[string inName] { get { return m_Data[inName]; } }

        /// <summary>
        /// Reads JSON text, keeping date-time strings exactly as written.
        /// </summary>
        public static JObject Parse(string inJson)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(inJson)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        public static string NewID()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        public static string Now()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        /// <summary>
        /// A copy of inItem without the named members.
        /// </summary>
        public static JObject Out(JObject inItem, params string[] inHidden)
        {
            JObject copy = (JObject)inItem.DeepClone();
            foreach (string name in inHidden)
            {
                copy.Remove(name);
            }
            return copy;
        }

        /// <summary>
        /// The member of inList whose ID is inKey, or whose code is the part after "cd@" (when
        /// inCDName is given). A key of bad syntax raises inSyntaxCD, an unknown one inNotFoundCD
        /// (null = 404).
        /// </summary>
        public static JObject Find(JToken inList, string inKey, string inIDName, string inCDName, string inSyntaxCD, string inNotFoundCD, string inWhat)
        {
            bool byCode = inCDName != null && inKey.StartsWith("cd@");
            string value = byCode ? inKey.Substring(3) : inKey;
            if ((byCode ? s_CodeSyntax : s_IDSyntax).IsMatch(value) == false)
            {
                throw new CenterException(inSyntaxCD, "Invalid " + inWhat + " key : " + inKey);
            }
            JObject found = (inList ?? new JArray()).Children<JObject>()
                .FirstOrDefault(item => string.Equals((string)item[byCode ? inCDName : inIDName], value, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                throw new CenterException(inNotFoundCD, inWhat + " not found");
            }
            return found;
        }

        /// <summary>
        /// The list inName of inItem (an owner or a task), added empty when the data has none.
        /// </summary>
        public static JArray List(JObject inItem, string inName)
        {
            if (inItem[inName] == null)
            {
                inItem[inName] = new JArray();
            }
            return (JArray)inItem[inName];
        }

        public JObject Owner(string inKey)
        {
            return Find(m_Data["Owners"], inKey, "OwnerID", "OwnerCD", "E9201", "E9202", "Owner");
        }

        public static JObject OwnerOut(JObject inOwner)
        {
            return Out(inOwner, s_OwnerLists);
        }

        public static JObject Task(JObject inOwner, string inKey)
        {
            return Find(inOwner["Tasks"], inKey, "TaskID", "TaskCD", "E9601", "E9602", "Task");
        }

        public static JObject TaskInstance(JObject inOwner, string inID)
        {
            return Find(inOwner["TaskInstances"], inID, "TaskInstanceID", null, null, null, "TaskInstance");
        }

        public static JObject StepInstance(JObject inOwner, string inID)
        {
            return Find(inOwner["StepInstances"], inID, "StepInstanceID", null, null, null, "StepInstance");
        }

        public static JObject Transport(JObject inOwner, string inID)
        {
            return Find(inOwner["Transports"], inID, "DataTransportID", null, null, null, "Transport");
        }

        /// <summary>
        /// The step instance inID of the task instance inTaskInstanceID (404 when it belongs to
        /// another one).
        /// </summary>
        public static JObject StepInstance(JObject inOwner, string inTaskInstanceID, string inID)
        {
            JObject stepInstance = StepInstance(inOwner, inID);
            if (string.Equals((string)stepInstance["TaskInstanceID"], inTaskInstanceID, StringComparison.OrdinalIgnoreCase) == false)
            {
                throw new CenterException(null, "StepInstance not found in TaskInstance");
            }
            return stepInstance;
        }

        /// <summary>
        /// The task instance answer, with the code of its task.
        /// </summary>
        public static JObject TaskInstanceOut(JObject inOwner, JObject inTaskInstance)
        {
            JObject answer = Out(inTaskInstance);
            answer["TaskCD"] = Task(inOwner, (string)inTaskInstance["TaskID"])["TaskCD"];
            return answer;
        }

        /// <summary>
        /// inItem (a step instance or a transport) with the TaskCD and StepCD of its step; with
        /// inDataUpload also whether that step allows a data upload.
        /// </summary>
        public static JObject WithStepCodes(JObject inOwner, JObject inItem, bool inDataUpload)
        {
            JObject stepInstance = inItem["StepID"] != null ? inItem : StepInstance(inOwner, (string)inItem["StepInstanceID"]);
            JObject task = Task(inOwner, (string)TaskInstance(inOwner, (string)stepInstance["TaskInstanceID"])["TaskID"]);
            JObject step = Find(task["Steps"], (string)stepInstance["StepID"], "StepID", null, null, null, "Step");
            JObject answer = Out(inItem);
            answer["TaskCD"] = task["TaskCD"];
            answer["StepCD"] = step["StepCD"];
            if (inDataUpload)
            {
                answer["DataUpload"] = step["DataUpload"];
            }
            return answer;
        }

        /// <summary>
        /// The public module or the owner's private module inKey (E9622 when there is none).
        /// </summary>
        public JObject Module(JObject inOwner, bool inPublic, string inKey)
        {
            return Find(inPublic ? m_Data["PublicModules"] : inOwner["Modules"], inKey, "ModuleID", "ModuleCD", "E9622", "E9622", "Module");
        }

        /// <summary>
        /// The certificate inID of the owner's list inListName; a CredentialPassword, when given,
        /// must match (E6006).
        /// </summary>
        public static JObject Certificate(JObject inOwner, string inListName, string inID, string inPassword)
        {
            JObject certificate = Find(inOwner[inListName], inID, "CertificateID", null, "E6002", "E6002", "Certificate");
            if (string.IsNullOrEmpty(inPassword) == false && inPassword != (string)certificate["CredentialPassword"])
            {
                throw new CenterException("E6006", "CredentialPassword unmatch");
            }
            return Out(certificate, "CredentialPassword");
        }
    }
}
