namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// What a data transport carries.
    /// </summary>
    public enum JsonLB4TransportDataTypeCode
    {
        Data,
        Module
    }
}
