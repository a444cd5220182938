namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Status of a task instance.
    /// </summary>
    public enum JsonTaskStatusCode
    {
        Waiting,
        Running,
        Complete,
        Abort,
        Cancel
    }
}
