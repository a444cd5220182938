namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// What happens when a task starts while another instance of it still runs.
    /// </summary>
    public enum JsonSameTaskControlCode
    {
        ParallelExec,
        Pause,
        Cancel,
        Retry
    }
}
