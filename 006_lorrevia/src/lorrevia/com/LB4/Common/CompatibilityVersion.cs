namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Compatibility version of this build. The service's version must have the same
    /// VersionFixString (two digits each for major, minor and patch, then "00").
    /// </summary>
    public static class CompatibilityVersion
    {
        public static string VersionString { get { return "1.20.0"; } }
        public static string VersionFixString { get { return "01200000"; } }
    }
}
