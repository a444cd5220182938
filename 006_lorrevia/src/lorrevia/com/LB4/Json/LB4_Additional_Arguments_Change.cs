namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Arguments that replace one step's arguments: Key = StepCD, Value = the new arguments.
    /// </summary>
    public class LB4_Additional_Arguments_Change : LB4_Additional
    {
    }
}
