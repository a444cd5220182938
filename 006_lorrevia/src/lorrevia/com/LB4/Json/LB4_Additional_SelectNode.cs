namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// A node added to one step's target nodes: Key = StepCD, Value = NodeCD.
    /// </summary>
    public class LB4_Additional_SelectNode : LB4_Additional
    {
    }
}
