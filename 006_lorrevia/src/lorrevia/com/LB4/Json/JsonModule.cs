namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Module (GET .../PublicModules/{key} or .../Modules/{key}, key = ModuleID or "cd@" + ModuleCD).
    /// </summary>
    public class JsonModule
    {
        public string ModuleID { get; set; }
        public string ModuleCD { get; set; }
        public string ModuleName { get; set; }
        public JsonAccessKeyTypeCode AccessKeyType { get; set; }
        public JsonRunNodeTypeCode RunNodeType { get; set; }

        public static JsonModule GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonModule>(inText);
        }
    }
}
