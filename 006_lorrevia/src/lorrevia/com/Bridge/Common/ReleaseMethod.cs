namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Clean-up callback registered with AddRelease; run once when the owner is disposed.
    /// </summary>
    public delegate void ReleaseMethod();
}
