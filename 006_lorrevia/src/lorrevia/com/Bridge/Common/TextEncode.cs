namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Text encodings that TextReader reads; each name is the encoding's registered name.
    /// </summary>
    public enum TextEncode
    {
        Shift_JIS
    }
}
