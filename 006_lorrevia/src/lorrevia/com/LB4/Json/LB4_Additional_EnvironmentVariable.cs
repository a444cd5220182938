namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// An environment variable given to the instance: Key = its name, Value = its value.
    /// </summary>
    public class LB4_Additional_EnvironmentVariable : LB4_Additional
    {
    }
}
