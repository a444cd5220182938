namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Answer of CreateInstance: the new task instance.
    /// </summary>
    public class JsonOperation_CreateInstance_Result
    {
        public string TaskInstanceID { get; set; }

        public static JsonOperation_CreateInstance_Result GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonOperation_CreateInstance_Result>(inText);
        }
    }
}
