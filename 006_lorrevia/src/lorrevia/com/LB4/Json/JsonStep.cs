using System;
using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Stored step (items of .../Tasks/{TaskID}/Steps): the definition with the resolved module and
    /// the links from previous steps. ScriptText_String holds the plain script text here.
    /// </summary>
    public class JsonStep : JsonStep_Insert
    {
        public string ModuleID { get; set; }
        public JsonAccessKeyTypeCode AccessKeyType { get; set; }
        public JsonRunNodeTypeCode RunNodeType { get; set; }
        public JsonStep_RelayInfo[] PreviousSteps { get; set; }

        /// <summary>
        /// The script's lines (none without a script).
        /// </summary>
        [JsonIgnore]
        public string[] ScriptText
        {
            get
            {
                if (ScriptText_String == null)
                {
                    return new string[0];
                }
                return ScriptText_String.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            }
        }

        [JsonIgnore]
        public string AcceptReturnCDsString { get { return JsonSettings.GetCSVString(AcceptReturnCDs); } }
    }
}
