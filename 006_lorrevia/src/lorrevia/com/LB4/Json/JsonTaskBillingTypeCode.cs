namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Billing type of a task.
    /// </summary>
    public enum JsonTaskBillingTypeCode
    {
        Type1,
        Type2
    }
}
