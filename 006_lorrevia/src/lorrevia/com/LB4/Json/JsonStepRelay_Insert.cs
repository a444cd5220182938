namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Link between two steps as a step sheet gives it; both keys are "cd@" + StepCD.
    /// </summary>
    public class JsonStepRelay_Insert
    {
        public string PreviousStepKey { get; set; }
        public int[] SelectReturnCDs { get; set; }
        public string NextStepKey { get; set; }
    }
}
