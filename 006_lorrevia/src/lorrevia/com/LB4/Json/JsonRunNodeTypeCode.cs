namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Where a module runs: on an agent node or on the center itself.
    /// </summary>
    public enum JsonRunNodeTypeCode
    {
        AgentNode,
        CenterNode
    }
}
