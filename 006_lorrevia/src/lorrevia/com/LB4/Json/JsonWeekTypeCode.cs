namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Day of the week, in order Sunday (0) to Saturday (6); schedules sort by this value.
    /// </summary>
    public enum JsonWeekTypeCode
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
