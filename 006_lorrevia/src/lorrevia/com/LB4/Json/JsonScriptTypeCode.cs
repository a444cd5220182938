namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Kind of script text a script step runs.
    /// </summary>
    public enum JsonScriptTypeCode
    {
        Windows_BatFile,
        Windows_ScriptHost_JS,
        Windows_ScriptHost_VB,
        Windows_PowerShell,
        Linux_Shell
    }
}
