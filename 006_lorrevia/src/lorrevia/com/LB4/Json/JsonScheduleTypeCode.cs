namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Kind of a schedule.
    /// </summary>
    public enum JsonScheduleTypeCode
    {
        Daily,
        Weekly1,
        Weekly2,
        Monthly1,
        Monthly2,
        Holiday
    }
}
