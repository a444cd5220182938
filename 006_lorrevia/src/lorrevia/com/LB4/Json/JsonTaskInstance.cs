namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// One run of a task (GET .../Owners/{OwnerID}/TaskInstances/{TaskInstanceID}).
    /// </summary>
    public class JsonTaskInstance
    {
        public JsonTaskStatusCode TaskStatus { get; set; }

        public static JsonTaskInstance GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonTaskInstance>(inText);
        }
    }
}
