namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// One "Key=Value" item of an additional text (see LB4_Additionals). The key is 1 to 64
    /// letters, digits or "_"; the value is any text.
    /// </summary>
    public abstract class LB4_Additional
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
