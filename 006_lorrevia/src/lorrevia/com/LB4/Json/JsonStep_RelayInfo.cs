using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Link from a previous step (JsonStep.PreviousSteps) with the return codes that select it.
    /// </summary>
    public class JsonStep_RelayInfo
    {
        public string StepCD { get; set; }
        public int[] SelectReturnCDs { get; set; }

        [JsonIgnore]
        public string SelectReturnCDsString { get { return JsonSettings.GetCSVString(SelectReturnCDs); } }
    }
}
