using lorrevia.com.LB4.Json;

namespace lorrevia.com.UCS.Json
{
    /// <summary>
    /// Calendar (GET /api/2014-11-23/Owners/cd@{OwnerCD}/Calendars/cd@{CalendarCD}); its CalendarID
    /// is what a schedule refers to.
    /// </summary>
    public class JsonCalendar
    {
        public string CalendarID { get; set; }

        public static JsonCalendar GetObject(string inText)
        {
            return JsonSettings.GetObject<JsonCalendar>(inText);
        }
    }
}
