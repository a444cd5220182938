namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// A tag added to one step's target tags: Key = StepCD, Value = the tag.
    /// </summary>
    public class LB4_Additional_SelectTag : LB4_Additional
    {
    }
}
