namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Stored task definition (items of .../Tasks, GET .../Tasks/cd@{TaskCD}): the definition plus
    /// its ID.
    /// </summary>
    public class JsonTask : JsonTask_Insert
    {
        public string TaskID { get; set; }

        public static JsonTask GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonTask>(inText);
        }
    }
}
