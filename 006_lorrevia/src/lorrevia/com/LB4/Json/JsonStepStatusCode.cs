namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Status of a step instance.
    /// </summary>
    public enum JsonStepStatusCode
    {
        Waiting,
        Running,
        Complete,
        Abort,
        Cancel
    }
}
