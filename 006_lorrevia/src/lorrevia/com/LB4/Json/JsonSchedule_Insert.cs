namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Schedule as a "Schedule Define" sheet gives it. Dates are local "yyyy/MM/dd", hours local
    /// "HHmm"; no EndDate means no end. WeekTypes (Weekly1/2), WeekNumbers (Weekly2) and
    /// DayNumbers (Monthly1/2) are null for the other schedule types.
    /// </summary>
    public class JsonSchedule_Insert
    {
        public string ScheduleName { get; set; }
        public JsonScheduleTypeCode ScheduleType { get; set; }
        public bool Enable { get; set; }
        public string StartDate { get; set; }
        public string StartHHMM { get; set; }
        public string EndDate { get; set; }
        public string EndHHMM { get; set; }
        public JsonWeekTypeCode[] WeekTypes { get; set; }
        public int[] WeekNumbers { get; set; }
        public int[] DayNumbers { get; set; }
        public JsonHolidayShiftTypeCode HolidayShiftType { get; set; }
        /// <summary>
        /// CalendarID of the holiday calendar (none with NoShift).
        /// </summary>
        public string CalendarKey { get; set; }
        /// <summary>
        /// Time specs as Code_LB4Times checks them ("HH:mm" or "HH:mm-HH:mm/N").
        /// </summary>
        public string[] Times { get; set; }
        public int[] Months { get; set; }
        public string AdditionalArguments { get; set; }
        public string AdditionalArgumentsChanges { get; set; }
        public string AdditionalEnvironmentVariables { get; set; }
        public string AdditionalSelectNodes { get; set; }
        public string AdditionalSelectTags { get; set; }
    }
}
