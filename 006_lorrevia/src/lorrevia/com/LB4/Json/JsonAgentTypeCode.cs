namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Operating system of the agent that runs a script or local file.
    /// </summary>
    public enum JsonAgentTypeCode
    {
        WindowsAgent,
        LinuxAgent
    }
}
