namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Arguments appended to one step's arguments: Key = StepCD, Value = the arguments.
    /// </summary>
    public class LB4_Additional_Arguments : LB4_Additional
    {
    }
}
