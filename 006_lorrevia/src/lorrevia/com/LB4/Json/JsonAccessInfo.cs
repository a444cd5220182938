namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Temporary S3 access of an owner (GET .../Owners/{OwnerID}/AccessInfo/Data): credentials,
    /// region system name and bucket.
    /// </summary>
    public class JsonAccessInfo
    {
        public string AccessKey { get; set; }
        public string SecretAccessKey { get; set; }
        public string SystemName { get; set; }
        public string BucketName { get; set; }

        public static JsonAccessInfo GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonAccessInfo>(inText);
        }
    }
}
