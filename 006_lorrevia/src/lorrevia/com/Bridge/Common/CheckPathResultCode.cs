namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Result of FileControl.CheckFolderPath.
    /// </summary>
    public enum CheckPathResultCode
    {
        OK,
        /// <summary>
        /// No path was given, the path is malformed, or it names an existing file.
        /// </summary>
        Invalid,
    }
}
