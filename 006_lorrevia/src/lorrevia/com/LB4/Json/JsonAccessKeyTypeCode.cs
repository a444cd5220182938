namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Cloud certificate a module needs (None: no certificate).
    /// </summary>
    public enum JsonAccessKeyTypeCode
    {
        None,
        Amazon,
        Azure
    }
}
