namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Step definition as a "Step Define" sheet gives it. Which of the module members are set
    /// depends on ModuleType: ModuleKey (Public/Private), AgentType with ScriptType and
    /// ScriptText_String (Script) or ModulePath (LocalFile).
    /// </summary>
    public class JsonStep_Insert
    {
        public string StepCD { get; set; }
        public string StepName { get; set; }
        public JsonModuleTypeCode ModuleType { get; set; }
        public string Arguments { get; set; }
        public bool LockAdd_Arguments { get; set; }
        public JsonVariable[] EnvironmentVariables { get; set; }
        public bool LockAdd_EnvironmentVariables { get; set; }
        public int StartPendingTimeMinutes { get; set; }
        public int WaitingTimeoutMinutes_1st { get; set; }
        public int WaitingTimeoutMinutes_Repeat { get; set; }
        public int RunningTimeoutMinutes_1st { get; set; }
        public int RunningTimeoutMinutes_Repeat { get; set; }
        /// <summary>
        /// ModuleID, or "cd@" + ModuleCD.
        /// </summary>
        public string ModuleKey { get; set; }
        /// <summary>
        /// CertificateID of the AWS or Azure certificate the module needs.
        /// </summary>
        public string AccessKeyID { get; set; }
        public string AccessKeyPassword { get; set; }
        public JsonShutdownRequestCode ShutdownRequest { get; set; }
        public string[] TargetNodeCDs { get; set; }
        public string[] TargetTags { get; set; }
        public bool LockAdd_TargetNodeCDs { get; set; }
        public bool LockAdd_TargetTags { get; set; }
        public JsonAgentTypeCode AgentType { get; set; }
        public JsonScriptTypeCode ScriptType { get; set; }
        /// <summary>
        /// The script: Base64 of its UTF-8 text when sent (as Code_LB4ScriptText gives it), the
        /// plain text when read back in a JsonStep.
        /// </summary>
        public string ScriptText_String { get; set; }
        public string ModulePath { get; set; }
        public int[] AcceptReturnCDs { get; set; }
        /// <summary>
        /// Regular expression on standard output that marks success.
        /// </summary>
        public string CompleteExpression { get; set; }
        /// <summary>
        /// Regular expression on standard output that marks failure.
        /// </summary>
        public string AbortExpression { get; set; }
        public bool CheckStandardErrorOutput { get; set; }
        public bool DataDownload { get; set; }
        public bool DataUpload { get; set; }
    }
}
