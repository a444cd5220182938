namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// How a schedule moves off a calendar holiday.
    /// </summary>
    public enum JsonHolidayShiftTypeCode
    {
        NoShift,
        Skip,
        Back1,
        Back2,
        Next1,
        Next2,
        AllHoliday
    }
}
