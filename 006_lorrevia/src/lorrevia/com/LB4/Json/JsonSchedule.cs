using Newtonsoft.Json;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Stored schedule (items of .../Tasks/{TaskID}/Schedules) with the display texts written to
    /// sheets; each text reads back through the matching Code_LB4* check.
    /// </summary>
    public class JsonSchedule : JsonSchedule_Insert
    {
        public string CalendarCD { get; set; }

        /// <summary>
        /// Start as local "yyyy/MM/dd HH:mm", which UTCDateTime.TryParse(text, true, ...) reads.
        /// </summary>
        [JsonIgnore]
        public string EditStartDateTime { get { return doEditDateTime(StartDate, StartHHMM); } }

        /// <summary>
        /// End as local "yyyy/MM/dd HH:mm"; "" without an end date.
        /// </summary>
        [JsonIgnore]
        public string EditEndDateTime { get { return doEditDateTime(EndDate, EndHHMM); } }

        [JsonIgnore]
        public string WeekTypes_CSVString { get { return JsonSettings.GetCSVString(WeekTypes); } }
        [JsonIgnore]
        public string WeekNumbers_CSVString { get { return JsonSettings.GetCSVString(WeekNumbers); } }
        [JsonIgnore]
        public string DayNumbers_CSVString { get { return JsonSettings.GetCSVString(DayNumbers); } }
        [JsonIgnore]
        public string Months_CSVString { get { return JsonSettings.GetCSVString(Months); } }
        [JsonIgnore]
        public string Times_CSVString { get { return JsonSettings.GetCSVString(Times); } }

        private static string doEditDateTime(string inDate, string inHHMM)
        {
            if (string.IsNullOrEmpty(inDate))
            {
                return string.Empty;
            }
            return inDate + " " + inHHMM.Substring(0, 2) + ":" + inHHMM.Substring(2, 2);
        }
    }
}
