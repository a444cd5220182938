namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Answer of GET .../TaskInstances/{ti}/StepInstances/{si}/DataUpload: the new transport.
    /// </summary>
    public class JsonDataUploadStart_Result
    {
        public string DataTransportID { get; set; }

        public static JsonDataUploadStart_Result GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonDataUploadStart_Result>(inText);
        }
    }
}
