/*
 * Holds an owner's ID, code and name from the owner response; GetObject hands the text to
 * JsonSettings.GetObject for deserialization.
 */
using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Owner record (GET /lb4api/2019-01-10/Owners/cd@{OwnerCD}).
    /// </summary>
    public class JsonOwner
    {
        public string OwnerID { get; set; }
        public string OwnerCD { get; set; }
        public string OwnerName { get; set; }

        public static JsonOwner GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonOwner>(inText);
        }
    }
}
