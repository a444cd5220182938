namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Direction of a data transport, seen from the step.
    /// </summary>
    public enum JsonLB4TransportDirectionTypeCode
    {
        Upload,
        Download
    }
}
