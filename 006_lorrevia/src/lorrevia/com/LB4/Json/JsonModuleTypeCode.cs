namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// What a step runs; the names are the values LB4SearchModule's -mt accepts.
    /// </summary>
    public enum JsonModuleTypeCode
    {
        Public,
        Private,
        Script,
        LocalFile
    }
}
