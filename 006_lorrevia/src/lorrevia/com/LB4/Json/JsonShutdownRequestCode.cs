namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// What the agent does after the step.
    /// </summary>
    public enum JsonShutdownRequestCode
    {
        None,
        Shutdown,
        Restart,
        StopLB4Agent
    }
}
