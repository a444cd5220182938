/*
 * Converts one step definition between a JsonStep object and fixed cells of a worksheet, in both
 * directions. SetExcel writes the shared fields, then branches on the module type so that each of
 * the public, private, script and local-file helpers writes only the cells that apply to that
 * type. GetJson reads the same cells back into a JsonStep_Insert in the same branched order. Each
 * field is validated on the way in, and the first bad cell raises ExcelErrorException naming the
 * field and the sheet. Module and certificate names are resolved through lookup helpers on the
 * base class, so reading or writing a public module step needs the REST client passed to the
 * constructor.
 */
using System;
using lorrevia.com.Bridge;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.Bridge.Json;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;
using lorrevia.com.UCS.Json;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// The cell addresses and display texts below are the only link between the two directions, so
    /// a change to either must keep SetExcel and GetJson in step; the constructor only passes the
    /// REST client and owner CD on to ExcelSheetBase.
    /// </summary>
    public class ExcelStep : ExcelSheetBase
    {
        /// <summary>
        /// Cell addresses sit in three columns (A, D, G) on every third row from 4 to 50; the H
        /// cells beside the argument, environment, node and tag lists hold their lock-add flags.
        /// StepCD is internal so other classes can read the cell that marks a sheet as holding a
        /// step.
        /// </summary>
        internal const string c_Cell_StepCD = "A4";
        const string c_Cell_StepName = "D4";
        const string c_Cell_ModuleType = "G4";
        const string c_Cell_ModuleCD = "A7";
        const string c_Cell_AgentType = "D7";
        const string c_Cell_ShutdownRequest = "G7";
        const string c_Cell_CertificateName = "A10";
        /// <summary>
        /// SetExcel never writes this cell. GetJson needs it filled whenever the chosen public
        /// module uses an Amazon or Azure access key, so a sheet exported and then imported
        /// unchanged fails there.
        /// </summary>
        const string c_Cell_CertificatePassword = "D11";
        const string c_Cell_LocalFilePath = "A13";
        const string c_Cell_ScriptType = "A16";
        const string c_Cell_Script = "A19";
        const string c_Cell_Arguments = "A26";
        const string c_Cell_Arguments_LockAdd = "H26";
        const string c_Cell_EnvironmentVariables = "A29";
        const string c_Cell_EnvironmentVariables_LockAdd = "H29";
        const string c_Cell_SuccessReturnCD = "A32";
        const string c_Cell_SuccessStdoutReg = "D32";
        const string c_Cell_FailStdoutReg = "G32";
        const string c_Cell_CheckStdErr = "A35";
        const string c_Cell_DataDownload = "D35";
        const string c_Cell_DataUpload = "G35";
        const string c_Cell_TargetNode = "A38";
        const string c_Cell_TargetNode_LockAdd = "H38";
        const string c_Cell_TargetTag = "A41";
        const string c_Cell_TargetTag_LockAdd = "H41";
        const string c_Cell_StartPendingTime = "A44";
        const string c_Cell_WaitingTimeout = "A47";
        const string c_Cell_WaitingTimeoutRepeat = "D47";
        const string c_Cell_RunningTimeout = "A50";
        const string c_Cell_RunningTimeoutRepeat = "D50";
        /// <summary>
        /// Display texts that SetExcel writes and GetJson matches with ==, which is exact and
        /// case-sensitive. If one is edited, cells still holding the previous text no longer parse
        /// and throw ExcelErrorException.
        /// </summary>
        const string c_EnumValue_PublicModule = "Public Module";
        const string c_EnumValue_PrivateModule = "Private Module";
        const string c_EnumValue_Script = "Script";
        const string c_EnumValue_LocalFile = "Local File";
        const string c_EnumValue_Windows = "Windows";
        const string c_EnumValue_Linux = "Linux";
        const string c_EnumValue_None = "None";
        const string c_EnumValue_Shutdown = "Shutdown";
        const string c_EnumValue_Restart = "Restart";
        const string c_EnumValue_StopAgent = "Stop Agent";
        const string c_EnumValue_WindowsBatFile = "Windows Bat File";
        const string c_EnumValue_WindowsScriptHost_JS = "Windows Script Host(JS)";
        const string c_EnumValue_WindowsScriptHost_VB = "Windows Script Host(VB)";
        const string c_EnumValue_WindowsPowerShell = "Windows Power Shell";
        const string c_EnumValue_LinuxShell = "Linux Shell Script";
        /// <summary>
        /// Written in place of a module code or certificate name when the stored ID no longer
        /// resolves to an object.
        /// </summary>
        const string c_RemovedMessage = "#Removed";

        /**************************************************************************************/
        /// <summary>
        /// Step定義エクセル関連クラスを初期化する.
        /// </summary>
        /// <param name="inUCSRestClient">UCSRest通信クラスのインスタンス</param>
        /// <param name="inOwnerCD">オーナーCD</param>
        public ExcelStep(UCSRestClient inUCSRestClient, string inOwnerCD) : base(inUCSRestClient, inOwnerCD) { }
        /**************************************************************************************/
        /// <summary>
        /// 取得したStep定義JSONをエクセルに展開する.
        /// </summary>
        /// <param name="inWorkSheet">Step定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したStep定義情報</param>
        public void SetExcel(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // 共通のStep定義情報を展開する
            inWorkSheet[c_Cell_StepCD] = inJsonStep.StepCD;
            inWorkSheet[c_Cell_StepName] = inJsonStep.StepName;
            // The module type cell is always written, even for types the mapping does not name;
            // doSetExcelModuleType sends any unlisted type to "Local File", matching the final
            // else branch below.
            inWorkSheet[c_Cell_ModuleType] = doSetExcelModuleType(inJsonStep);
            inWorkSheet[c_Cell_Arguments] = inJsonStep.Arguments;
            // bool.ToString gives "True" or "False"; doGetJsonCheckArguments_LockAdd reads it back
            // with Boolean.TryParse, which ignores case, so the value round-trips.
            inWorkSheet[c_Cell_Arguments_LockAdd] = inJsonStep.LockAdd_Arguments.ToString();
            // The variables are flattened to one CSV string here; doGetJsonEnvironmentVariables
            // parses the trimmed cell back with JsonVariable.GetJsonVariables.
            inWorkSheet[c_Cell_EnvironmentVariables] = JsonVariable.GetCSVString(inJsonStep.EnvironmentVariables);
            inWorkSheet[c_Cell_EnvironmentVariables_LockAdd] = inJsonStep.LockAdd_EnvironmentVariables.ToString();
            // The five minute values are written as integers through SetValue_Int; the getters
            // read them back as cell text and run them through the Code_ checkers.
            inWorkSheet.SetValue_Int(c_Cell_StartPendingTime, inJsonStep.StartPendingTimeMinutes);
            inWorkSheet.SetValue_Int(c_Cell_WaitingTimeout, inJsonStep.WaitingTimeoutMinutes_1st);
            inWorkSheet.SetValue_Int(c_Cell_WaitingTimeoutRepeat, inJsonStep.WaitingTimeoutMinutes_Repeat);
            inWorkSheet.SetValue_Int(c_Cell_RunningTimeout, inJsonStep.RunningTimeoutMinutes_1st);
            inWorkSheet.SetValue_Int(c_Cell_RunningTimeoutRepeat, inJsonStep.RunningTimeoutMinutes_Repeat);

            // Step定義の情報を展開する
            if(inJsonStep.ModuleType == JsonModuleTypeCode.Public)
            {
                // Only this branch looks up certificates, and only this branch can skip the
                // run-info cells.
                doSetExcelPublicModule(inWorkSheet, inJsonStep);
            }
            else if(inJsonStep.ModuleType == JsonModuleTypeCode.Private)
            {
                // Private modules write the module code and run info but no certificate or result
                // cells.
                doSetExcelPrivateModule(inWorkSheet, inJsonStep);
            }
            else if(inJsonStep.ModuleType == JsonModuleTypeCode.Script)
            {
                // Script and local-file steps are the only ones that write the agent type and the
                // result cells.
                doSetExcelScript(inWorkSheet, inJsonStep);
            }
            else
            {
                // Reached for LocalFile and also for any other module type value, since no further
                // test is made.
                doSetExcelLocalFile(inWorkSheet, inJsonStep);
            }

        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONのモジュール種別をエクセル用に変換する.
        /// </summary>
        /// <param name="inJsonStep">Step定義JSON</param>
        /// <returns>エクセルに展開するモジュール種別を表す文字列</returns>
        string doSetExcelModuleType(JsonStep inJsonStep)
        {
            // Any type other than Public, Private or Script maps to "Local File", so this method
            // never fails.
            if(inJsonStep.ModuleType == JsonModuleTypeCode.Public)
            {
                return c_EnumValue_PublicModule;
            }
            else if(inJsonStep.ModuleType == JsonModuleTypeCode.Private)
            {
                return c_EnumValue_PrivateModule;
            }
            else if(inJsonStep.ModuleType == JsonModuleTypeCode.Script)
            {
                return c_EnumValue_Script;
            }
            return c_EnumValue_LocalFile;
        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONがパブリック汎用モジュールの場合に、エクセルに展開する. 
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したステップ定義情報</param>
        void doSetExcelPublicModule(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // The module is fetched by its stored ModuleID; if the lookup returns null,
            // doSetExcelModuleCD writes the removed marker instead of a code.
            inWorkSheet[c_Cell_ModuleCD] = doSetExcelModuleCD(GetJsonPublicModule(inJsonStep.ModuleID));
            // Only the Amazon and Azure key types touch the certificate cell; for any other value
            // the cell is left as it was.
            switch(inJsonStep.AccessKeyType)
            {
                case JsonAccessKeyTypeCode.Amazon:
                    JsonAWSCertificate jsonAWSCert = GetAWSCertificateFromID(inJsonStep.AccessKeyID);
                    // A null lookup result means the certificate ID no longer resolves, so the
                    // marker is written in place of the name.
                    if(jsonAWSCert == null)
                    {
                        inWorkSheet[c_Cell_CertificateName] = c_RemovedMessage;
                    }
                    else
                    {
                        inWorkSheet[c_Cell_CertificateName] = jsonAWSCert.CertificateName;
                    }
                    break;
                case JsonAccessKeyTypeCode.Azure:
                    JsonAzureCertificate jsonAzureCert = GetAzureCertificateFromID(inJsonStep.AccessKeyID);
                    if(jsonAzureCert == null)
                    {
                        inWorkSheet[c_Cell_CertificateName] = c_RemovedMessage;
                    }
                    else
                    {
                        // For Azure the shown name is DisplayName, which GetJson later checks with
                        // Code_AzureDisplayName.
                        inWorkSheet[c_Cell_CertificateName] = jsonAzureCert.DisplayName;
                    }
                    break;
            }
            // Here the choice rests on the step's own RunNodeType, whereas GetJson makes the same
            // choice from the RunNodeType of the module it looks up.
            if(inJsonStep.RunNodeType != JsonRunNodeTypeCode.CenterNode)
            {
                doSetExcelRunInfo(inWorkSheet, inJsonStep);
            }
        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONがプライベート汎用モジュールの場合に、エクセルに展開する. 
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したステップ定義情報</param>
        void doSetExcelPrivateModule(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // Unlike the public branch, private modules always write run info, whatever their run
            // node type.
            inWorkSheet[c_Cell_ModuleCD] = doSetExcelModuleCD(GetJsonPrivateModule(inJsonStep.ModuleID));
            doSetExcelRunInfo(inWorkSheet, inJsonStep);
        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONがスクリプトの場合に、エクセルに展開する. 
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したステップ定義情報</param>
        void doSetExcelScript(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // The agent type is written before the script type; GetJson rejects a pair where a
            // Windows agent has the Linux shell type or a Linux agent has a Windows type.
            inWorkSheet[c_Cell_AgentType] = doSetExcelAgentType(inJsonStep);
            inWorkSheet[c_Cell_ScriptType] = doSetExcelScriptType(inJsonStep);
            // The text is written from ScriptText_String, the same property doGetJsonScript fills
            // from the checked cell value.
            inWorkSheet[c_Cell_Script] = inJsonStep.ScriptText_String;
            doSetExcelRunInfo(inWorkSheet, inJsonStep);
            doSetExcelResultInfo(inWorkSheet, inJsonStep);
        }
        /// <summary>
        /// Script types other than the four Windows ones, Linux_Shell included, all map to "Linux
        /// Shell Script".
        /// </summary>
        string doSetExcelScriptType(JsonStep inJsonStep)
        {
            if (inJsonStep.ScriptType == JsonScriptTypeCode.Windows_BatFile) return c_EnumValue_WindowsBatFile;
            else if (inJsonStep.ScriptType == JsonScriptTypeCode.Windows_ScriptHost_JS) return c_EnumValue_WindowsScriptHost_JS;
            else if (inJsonStep.ScriptType == JsonScriptTypeCode.Windows_ScriptHost_VB) return c_EnumValue_WindowsScriptHost_VB;
            else if (inJsonStep.ScriptType == JsonScriptTypeCode.Windows_PowerShell) return c_EnumValue_WindowsPowerShell;
            return c_EnumValue_LinuxShell;
        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONがローカルファイルの場合に、エクセルに展開する. 
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したステップ定義情報</param>
        void doSetExcelLocalFile(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // The path is written as stored; on import it is checked by the Windows or Linux path
            // checker, chosen by the agent type cell.
            inWorkSheet[c_Cell_AgentType] = doSetExcelAgentType(inJsonStep);
            inWorkSheet[c_Cell_LocalFilePath] = inJsonStep.ModulePath;
            doSetExcelRunInfo(inWorkSheet, inJsonStep);
            doSetExcelResultInfo(inWorkSheet, inJsonStep);
        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONのモジュールCDをエクセル用に変換する.
        /// </summary>
        /// <param name="inJsonModule">Step定義JSON</param>
        /// <returns>エクセルに展開するモジュールCDを表す文字列</returns>
        string doSetExcelModuleCD(JsonModule inJsonModule)
        {
            // Null comes from a lookup that found no module for the stored ID.
            if (inJsonModule == null)
            {
                return c_RemovedMessage;
            }
            else
            {
                return inJsonModule.ModuleCD;
            }
        }
        /**************************************************************************************/
        /// <summary>
        /// Step定義JSONのエージェント種別をエクセル用に変換する.
        /// </summary>
        /// <param name="inJsonStep">Step定義JSON</param>
        /// <returns>エクセルに展開するエージェント種別を表す文字列</returns>
        string doSetExcelAgentType(JsonStep inJsonStep)
        {
            // Any agent type other than WindowsAgent is shown as "Linux".
            if(inJsonStep.AgentType == JsonAgentTypeCode.WindowsAgent)
            {
                return c_EnumValue_Windows;
            }
            return c_EnumValue_Linux;
        }
        /**************************************************************************************/
        /// <summary>
        /// エージェントのシャットダウン指示、ターゲットノード、ターゲットタグをエクセルに展開する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したステップ定義情報</param>
        void doSetExcelRunInfo(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // Writes shutdown, target nodes, target tags and their two lock-add flags; the four
            // import branches read the same five cells through matching getters.
            inWorkSheet[c_Cell_ShutdownRequest] = doSetExcelShutdownRequest(inJsonStep);
            inWorkSheet[c_Cell_TargetNode] = doSetExcelTargetNodeCD(inJsonStep);
            inWorkSheet[c_Cell_TargetNode_LockAdd] = inJsonStep.LockAdd_TargetNodeCDs.ToString();
            inWorkSheet[c_Cell_TargetTag] = doSetExcelTargetTag(inJsonStep);
            inWorkSheet[c_Cell_TargetTag_LockAdd] = inJsonStep.LockAdd_TargetTags.ToString();
        }
        /// <summary>
        /// None, Shutdown and Restart map by name; every other value, StopLB4Agent included, is
        /// shown as "Stop Agent".
        /// </summary>
        string doSetExcelShutdownRequest(JsonStep inJsonStep)
        {
            if(inJsonStep.ShutdownRequest == JsonShutdownRequestCode.None) return c_EnumValue_None;
            else if (inJsonStep.ShutdownRequest == JsonShutdownRequestCode.Shutdown) return c_EnumValue_Shutdown;
            else if (inJsonStep.ShutdownRequest == JsonShutdownRequestCode.Restart) return c_EnumValue_Restart;
            return c_EnumValue_StopAgent;
        }
        string doSetExcelTargetNodeCD(JsonStep inJsonStep)
        {
            // Node codes are joined into one CSV string; doGetJsonTargetNode splits and checks
            // them again on import.
            return JsonCheckCommon.GetTargetNodeCDs_CSVString(inJsonStep.TargetNodeCDs);
        }
        string doSetExcelTargetTag(JsonStep inJsonStep)
        {
            return JsonCheckCommon.GetTargetTags_CSVString(inJsonStep.TargetTags);
        }
        /**************************************************************************************/
        /// <summary>
        /// 汎用モジュールJSONの終了コード、キーメッセージをエクセルに展開する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報をセットするシート</param>
        /// <param name="inJsonStep">JSONとして取得したステップ定義情報</param>
        void doSetExcelResultInfo(WorkSheet inWorkSheet, JsonStep inJsonStep)
        {
            // The return codes are written from their string form; on import the cell is parsed
            // into an int array by Code_LB4ReturnCDs.
            inWorkSheet[c_Cell_SuccessReturnCD] = inJsonStep.AcceptReturnCDsString;
            inWorkSheet[c_Cell_SuccessStdoutReg] = inJsonStep.CompleteExpression;
            inWorkSheet[c_Cell_FailStdoutReg] = inJsonStep.AbortExpression;
            // ToUpper turns "True" into "TRUE" for the three check-box style cells;
            // Boolean.TryParse accepts either case when they are read back.
            inWorkSheet[c_Cell_CheckStdErr] = inJsonStep.CheckStandardErrorOutput.ToString().ToUpper();
            inWorkSheet[c_Cell_DataDownload] = inJsonStep.DataDownload.ToString().ToUpper();
            inWorkSheet[c_Cell_DataUpload] = inJsonStep.DataUpload.ToString().ToUpper();
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルからStep定義JSONを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSON</returns>
        public JsonStep_Insert GetJson(WorkSheet inWorkSheet)
        {
            // ステップ定義情報がなければ空を返す
            if(String.IsNullOrEmpty(inWorkSheet[c_Cell_StepCD])) return null;

            // 共通のステップ定義情報を展開する.
            JsonStep_Insert jsonStep = new JsonStep_Insert();
            // Each getter throws on its first invalid cell, so errors surface in this order: code,
            // name, module type, arguments, environment, timeouts, then the fields of the module
            // branch.
            jsonStep.StepCD = doGetJsonStepCD(inWorkSheet);
            jsonStep.StepName = doGetJsonStepName(inWorkSheet);
            // The module type must be parsed before branching; unknown text throws here, so the
            // final else below is reached only for LocalFile.
            jsonStep.ModuleType = doGetJsonModuleType(inWorkSheet);
            jsonStep.Arguments = doGetJsonArguments(inWorkSheet);
            // The lock-add cells must parse as booleans; an empty cell fails TryParse and throws.
            jsonStep.LockAdd_Arguments = doGetJsonCheckArguments_LockAdd(inWorkSheet);
            jsonStep.EnvironmentVariables = doGetJsonEnvironmentVariables(inWorkSheet);
            jsonStep.LockAdd_EnvironmentVariables = doGetJsonCheckEnvironmentVariables_LockAdd(inWorkSheet);
            // All five timing fields are required; each getter throws rather than falling back to
            // a default.
            jsonStep.StartPendingTimeMinutes = doGetJsonStartPendingTime(inWorkSheet);
            jsonStep.WaitingTimeoutMinutes_1st = doGetJsonWaitingTimeout(inWorkSheet);
            jsonStep.WaitingTimeoutMinutes_Repeat = doGetJsonWaitingTimeoutRepeat(inWorkSheet);
            jsonStep.RunningTimeoutMinutes_1st = doGetJsonRunningTimeout(inWorkSheet);
            jsonStep.RunningTimeoutMinutes_Repeat = doGetJsonRunningTimeoutRepeat(inWorkSheet);

            // ステップ定義の情報を展開する.
            if(jsonStep.ModuleType == JsonModuleTypeCode.Public)
            {
                // Each branch fills only its own fields on jsonStep; fields of other branches keep
                // the defaults of JsonStep_Insert.
                doGetJsonPublicModule(inWorkSheet, jsonStep);
            }else if(jsonStep.ModuleType == JsonModuleTypeCode.Private)
            {
                doGetJsonPrivateModule(inWorkSheet, jsonStep);
            }else if (jsonStep.ModuleType == JsonModuleTypeCode.Script)
            {
                doGetJsonScript(inWorkSheet, jsonStep);
            }
            else
            {
                doGetJsonLocalFile(inWorkSheet, jsonStep);
            }

            // Reached only when every cell checked so far passed; a sheet with an empty step code
            // cell returned null earlier instead.
            return jsonStep;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのステップCDを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのステップCD</returns>
        string doGetJsonStepCD(WorkSheet inWorkSheet)
        {
            string stepCD;
            // Code_LB4StepCD.Check both validates the raw cell and produces the value to store
            // through its out parameter; any result other than OK becomes an ExcelErrorException
            // carrying the result name.
            Code_LB4StepCD.CheckResultCode result = Code_LB4StepCD.Check(inWorkSheet[c_Cell_StepCD], out stepCD);
            if (result != Code_LB4StepCD.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Step Code", result.ToString(), inWorkSheet.SheetName);
            }
            return stepCD;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのステップ名を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのステップ名</returns>
        string doGetJsonStepName(WorkSheet inWorkSheet)
        {
            string stepName;
            // Same check-then-throw pattern as the step code, with Code_LB4StepName as the
            // validator.
            Code_LB4StepName.CheckResultCode result = Code_LB4StepName.Check(inWorkSheet[c_Cell_StepName], out stepName);
            if (result != Code_LB4StepName.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Step Name", result.ToString(), inWorkSheet.SheetName);
            }
            return stepName;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのモジュール種別を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの機能モジュール種別</returns>
        JsonModuleTypeCode doGetJsonModuleType(WorkSheet inWorkSheet)
        {
            // Matching is exact text against the display constants; leading or trailing spaces or
            // a different case fall through to the throw.
            if(inWorkSheet[c_Cell_ModuleType] == c_EnumValue_PublicModule)
            {   // パブリック汎用モジュールの場合.
                return JsonModuleTypeCode.Public;
            }        
            else if(inWorkSheet[c_Cell_ModuleType] == c_EnumValue_PrivateModule)
            {   // プライベート汎用モジュールの場合.
                return JsonModuleTypeCode.Private;
            }
            else if (inWorkSheet[c_Cell_ModuleType] == c_EnumValue_Script)
            {   // スクリプトの場合.
                return JsonModuleTypeCode.Script;
            }
            else if(inWorkSheet[c_Cell_ModuleType] == c_EnumValue_LocalFile)
            {   // ローカルファイルの場合.
                return JsonModuleTypeCode.LocalFile;
            }
            // This overload takes no reason text, unlike the checker-based getters.
            throw new ExcelErrorException("Module Type", inWorkSheet.SheetName);
        }

        string doGetJsonArguments(WorkSheet inWorkSheet)
        {
            string arguments;
            // The stored arguments are the checker's output, not the raw cell text.
            Code_LB4Arguments.CheckResultCode result = Code_LB4Arguments.Check(inWorkSheet[c_Cell_Arguments], out arguments);
            if (result != Code_LB4Arguments.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Arguments", result.ToString(), inWorkSheet.SheetName);
            }
            return arguments;
        }

        JsonVariable[] doGetJsonEnvironmentVariables(WorkSheet inWorkSheet)
        {
            try
            {
                // The cell is trimmed first; a JsonCheckException from the parser is rethrown as
                // ExcelErrorException with its Reason, so callers see only one exception type.
                return JsonVariable.GetJsonVariables(inWorkSheet[c_Cell_EnvironmentVariables].Trim());
            }
            catch(JsonCheckException exc)
            {
                throw new ExcelErrorException("Environment Variables", exc.Reason.ToString(), inWorkSheet.SheetName);
            }
        }

        int doGetJsonStartPendingTime(WorkSheet inWorkSheet)
        {
            int timeMinutes;
            // Start pending time has its own checker, Code_LB4StartPendingTimeMinutes, while the
            // four timeout cells share Code_LB4TimeoutMinutes.
            Code_LB4StartPendingTimeMinutes.CheckResultCode result = Code_LB4StartPendingTimeMinutes.Check(inWorkSheet[c_Cell_StartPendingTime], out timeMinutes);
            if (result != Code_LB4StartPendingTimeMinutes.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Start Pending Time", result.ToString(), inWorkSheet.SheetName);
            }
            return timeMinutes;
        }

        int doGetJsonWaitingTimeout(WorkSheet inWorkSheet)
        {
            int timeMinutes;
            // The four timeout getters differ only in the cell read and the field label used in
            // the error.
            Code_LB4TimeoutMinutes.CheckResultCode result = Code_LB4TimeoutMinutes.Check(inWorkSheet[c_Cell_WaitingTimeout], out timeMinutes);
            if (result != Code_LB4TimeoutMinutes.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Waiting Timeout", result.ToString(), inWorkSheet.SheetName);
            }
            return timeMinutes;
        }

        int doGetJsonWaitingTimeoutRepeat(WorkSheet inWorkSheet)
        {
            int timeMinutes;
            Code_LB4TimeoutMinutes.CheckResultCode result = Code_LB4TimeoutMinutes.Check(inWorkSheet[c_Cell_WaitingTimeoutRepeat], out timeMinutes);
            if (result != Code_LB4TimeoutMinutes.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Waiting Timeout Repeat", result.ToString(), inWorkSheet.SheetName);
            }
            return timeMinutes;
        }

        int doGetJsonRunningTimeout(WorkSheet inWorkSheet)
        {
            int timeMinutes;
            Code_LB4TimeoutMinutes.CheckResultCode result = Code_LB4TimeoutMinutes.Check(inWorkSheet[c_Cell_RunningTimeout], out timeMinutes);
            if (result != Code_LB4TimeoutMinutes.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Running Timeout", result.ToString(), inWorkSheet.SheetName);
            }
            return timeMinutes;
        }

        int doGetJsonRunningTimeoutRepeat(WorkSheet inWorkSheet)
        {
            int timeMinutes;
            Code_LB4TimeoutMinutes.CheckResultCode result = Code_LB4TimeoutMinutes.Check(inWorkSheet[c_Cell_RunningTimeoutRepeat], out timeMinutes);
            if (result != Code_LB4TimeoutMinutes.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Running Timeout Repeat", result.ToString(), inWorkSheet.SheetName);
            }
            return timeMinutes;
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONの情報を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <param name="inJsonStep_Insert">情報をセットするステップ定義JSON</param>
        void doGetJsonPublicModule(WorkSheet inWorkSheet, JsonStep_Insert inJsonStep_Insert)
        {
            string moduleCD = doGetJsonModuleCD(inWorkSheet);
            // The lookup key is the checked module code prefixed with "cd@", whereas SetExcel
            // looks the module up by its stored ID.
            JsonModule jsonModule = GetJsonPublicModule("cd@" + moduleCD);
            if(jsonModule == null)
            {
                // A well-formed code that matches no public module is rejected here.
                throw new ExcelErrorException("Module Code", "Not Found", inWorkSheet.SheetName);
            }
            // The step stores the module's ID, not the code typed in the sheet.
            inJsonStep_Insert.ModuleKey = jsonModule.ModuleID;
            // Whether a certificate is needed depends on the fetched module's AccessKeyType, not
            // on anything in the sheet; key types other than Amazon and Azure set no AccessKeyID.
            if(jsonModule.AccessKeyType == JsonAccessKeyTypeCode.Amazon)
            {
                // The password is checked first, so a missing password is reported before any
                // problem with the certificate name.
                string password = inWorkSheet.GetValue_String(c_Cell_CertificatePassword);
                if(String.IsNullOrEmpty(password))
                {
                    throw new ExcelErrorException("Certificate Password", "Not Specified", inWorkSheet.SheetName);
                }
                // The name is validated, then resolved together with the password; a null result
                // covers both an unknown name and a wrong password.
                string certName = doGetJsonAWSCertificateName(inWorkSheet);
                JsonAWSCertificate jsonCert = GetAWSCertificateFromName(certName, password);
                if(jsonCert == null)
                {
                    throw new ExcelErrorException("Certificate Name", "Not Found or Password Unmatch", inWorkSheet.SheetName);
                }
                // Both the resolved ID and the password as typed go into the insert object.
                inJsonStep_Insert.AccessKeyID = jsonCert.CertificateID;
                inJsonStep_Insert.AccessKeyPassword = password;
            }
            else if(jsonModule.AccessKeyType == JsonAccessKeyTypeCode.Azure)
            {
                string password = inWorkSheet.GetValue_String(c_Cell_CertificatePassword);
                if (String.IsNullOrEmpty(password))
                {
                    throw new ExcelErrorException("Certificate Password", "Not Specified", inWorkSheet.SheetName);
                }
                // Azure reads the same certificate cell but validates it as a display name with
                // its own checker.
                string certName = doGetJsonAzureDisplayName(inWorkSheet);
                JsonAzureCertificate jsonCert = GetAzureCertificateFromName(certName, password);
                if (jsonCert == null)
                {
                    throw new ExcelErrorException("Certificate Name", "Not Found or Password Unmatch", inWorkSheet.SheetName);
                }
                inJsonStep_Insert.AccessKeyID = jsonCert.CertificateID;
                inJsonStep_Insert.AccessKeyPassword = password;
            }
            // For a CenterNode module the shutdown, node and tag fields are neither read nor
            // validated, so anything in those cells is ignored.
            if(jsonModule.RunNodeType != JsonRunNodeTypeCode.CenterNode)
            {
                inJsonStep_Insert.ShutdownRequest = doGetJsonShutdownRequest(inWorkSheet);
                inJsonStep_Insert.TargetNodeCDs = doGetJsonTargetNode(inWorkSheet);
                inJsonStep_Insert.TargetTags = doGetJsonTargetTag(inWorkSheet);
                inJsonStep_Insert.LockAdd_TargetNodeCDs = doGetJsonCheckTargetNode_LockAdd(inWorkSheet);
                inJsonStep_Insert.LockAdd_TargetTags = doGetJsonCheckTargetTag_LockAdd(inWorkSheet);
            }
        }
        void doGetJsonPrivateModule(WorkSheet inWorkSheet, JsonStep_Insert inJsonStep_Insert)
        {
            string moduleCD = doGetJsonModuleCD(inWorkSheet);
            // Same "cd@" lookup as the public branch, but with no certificate handling and no run
            // node test.
            JsonModule jsonModule = GetJsonPrivateModule("cd@" + moduleCD);
            if(jsonModule == null)
            {
                throw new ExcelErrorException("Module Code", "Not Found", inWorkSheet.SheetName);
            }
            inJsonStep_Insert.ModuleKey = jsonModule.ModuleID;
            // Private modules always read the five run-info cells.
            inJsonStep_Insert.ShutdownRequest = doGetJsonShutdownRequest(inWorkSheet);
            inJsonStep_Insert.TargetNodeCDs = doGetJsonTargetNode(inWorkSheet);
            inJsonStep_Insert.TargetTags = doGetJsonTargetTag(inWorkSheet);
            inJsonStep_Insert.LockAdd_TargetNodeCDs = doGetJsonCheckTargetNode_LockAdd(inWorkSheet);
            inJsonStep_Insert.LockAdd_TargetTags = doGetJsonCheckTargetTag_LockAdd(inWorkSheet);
        }
        void doGetJsonScript(WorkSheet inWorkSheet, JsonStep_Insert inJsonStep_Insert)
        {
            inJsonStep_Insert.AgentType = doGetJsonAgentType(inWorkSheet);
            inJsonStep_Insert.ScriptType = doGetJsonScriptType(inWorkSheet);
            // Worked case: agent "Windows" with script type "Linux Shell Script" fails the first
            // test; agent "Linux" with "Windows Power Shell" fails the second; Windows with a
            // Windows type or Linux with Linux shell passes both.
            if (inJsonStep_Insert.AgentType == JsonAgentTypeCode.WindowsAgent
                && inJsonStep_Insert.ScriptType == JsonScriptTypeCode.Linux_Shell) throw new ExcelErrorException("Script Type", "Unmatch Agent Type", inWorkSheet.SheetName);
            if (inJsonStep_Insert.AgentType != JsonAgentTypeCode.WindowsAgent
                && inJsonStep_Insert.ScriptType != JsonScriptTypeCode.Linux_Shell) throw new ExcelErrorException("Script Type", "Unmatch Agent Type", inWorkSheet.SheetName);
            // The script text is validated only after the agent and script types agree.
            inJsonStep_Insert.ScriptText_String = doGetJsonScriptText(inWorkSheet);
            inJsonStep_Insert.ShutdownRequest = doGetJsonShutdownRequest(inWorkSheet);
            inJsonStep_Insert.TargetNodeCDs = doGetJsonTargetNode(inWorkSheet);
            inJsonStep_Insert.TargetTags = doGetJsonTargetTag(inWorkSheet);
            inJsonStep_Insert.LockAdd_TargetNodeCDs = doGetJsonCheckTargetNode_LockAdd(inWorkSheet);
            inJsonStep_Insert.LockAdd_TargetTags = doGetJsonCheckTargetTag_LockAdd(inWorkSheet);
            // Script steps also take the result cells: return codes, the two stdout expressions
            // and the three flags.
            doGetJsonResultInfo(inWorkSheet, inJsonStep_Insert);
        }
        void doGetJsonLocalFile(WorkSheet inWorkSheet, JsonStep_Insert inJsonStep_Insert)
        {
            inJsonStep_Insert.AgentType = doGetJsonAgentType(inWorkSheet);
            // The agent type picks the validator: Windows paths go through
            // Code_LB4ModulePath_Windows, and Linux, the only other value doGetJsonAgentType
            // returns, through Code_LB4ModulePath_Linux.
            if(inJsonStep_Insert.AgentType == JsonAgentTypeCode.WindowsAgent)
            {
                inJsonStep_Insert.ModulePath = doGetJsonModulePath_Windows(inWorkSheet);
            }
            else
            {
                inJsonStep_Insert.ModulePath = doGetJsonModulePath_Linux(inWorkSheet);
            }
            inJsonStep_Insert.ShutdownRequest = doGetJsonShutdownRequest(inWorkSheet);
            inJsonStep_Insert.TargetNodeCDs = doGetJsonTargetNode(inWorkSheet);
            inJsonStep_Insert.TargetTags = doGetJsonTargetTag(inWorkSheet);
            inJsonStep_Insert.LockAdd_TargetNodeCDs = doGetJsonCheckTargetNode_LockAdd(inWorkSheet);
            inJsonStep_Insert.LockAdd_TargetTags = doGetJsonCheckTargetTag_LockAdd(inWorkSheet);
            // Local-file steps take the same result cells as script steps.
            doGetJsonResultInfo(inWorkSheet, inJsonStep_Insert);
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONの汎用モジュールCDを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの汎用モジュールCD</returns>
        string doGetJsonModuleCD(WorkSheet inWorkSheet)
        {
            string moduleCD;
            // The code in the cell is checked for form only; whether it names a module is decided
            // by the caller's lookup.
            Code_LB4ModuleCD.CheckResultCode result = Code_LB4ModuleCD.Check(inWorkSheet[c_Cell_ModuleCD], out moduleCD);
            if (result != Code_LB4ModuleCD.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Module Code", result.ToString(), inWorkSheet.SheetName);
            }
            return moduleCD;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのAWSの認証情報名を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのAWSの認証情報名</returns>
        string doGetJsonAWSCertificateName(WorkSheet inWorkSheet)
        {
            string certName;
            // The checked name is what GetAWSCertificateFromName receives together with the
            // password.
            Code_AWSCertificateName.CheckResultCode result = Code_AWSCertificateName.Check(inWorkSheet[c_Cell_CertificateName], out certName);
            if (result != Code_AWSCertificateName.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Certificate Name", result.ToString(), inWorkSheet.SheetName);
            }
            return certName;
        }

        string doGetJsonAzureDisplayName(WorkSheet inWorkSheet)
        {
            string certName;
            // Reads the same A10 cell as the Amazon branch, so one cell serves both key types.
            Code_AzureDisplayName.CheckResultCode result = Code_AzureDisplayName.Check(inWorkSheet[c_Cell_CertificateName], out certName);
            if (result != Code_AzureDisplayName.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Certificate Name", result.ToString(), inWorkSheet.SheetName);
            }
            return certName;
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのエージェント種別を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのエージェント種別</returns>
        JsonAgentTypeCode doGetJsonAgentType(WorkSheet inWorkSheet)
        {
            // Only the exact texts "Windows" and "Linux" are accepted; everything else throws.
            if(inWorkSheet[c_Cell_AgentType] == c_EnumValue_Windows)
            {   // Windowsエージェントの場合.
                return JsonAgentTypeCode.WindowsAgent;
            }
            else if(inWorkSheet[c_Cell_AgentType] == c_EnumValue_Linux)
            {   // Linuxエージェントの場合.
                return JsonAgentTypeCode.LinuxAgent;
            }
            throw new ExcelErrorException("Agent Type", inWorkSheet.SheetName);
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのモジュールパスを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのモジュールパス</returns>
        string doGetJsonModulePath_Windows(WorkSheet inWorkSheet)
        {
            string modulePath;
            // The checked path, not the raw cell text, is stored as ModulePath.
            Code_LB4ModulePath_Windows.CheckResultCode result = Code_LB4ModulePath_Windows.Check(inWorkSheet[c_Cell_LocalFilePath], out modulePath);
            if (result != Code_LB4ModulePath_Windows.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Local File Path", result.ToString(), inWorkSheet.SheetName);
            }
            return modulePath;
        }
        string doGetJsonModulePath_Linux(WorkSheet inWorkSheet)
        {
            string modulePath;
            Code_LB4ModulePath_Linux.CheckResultCode result = Code_LB4ModulePath_Linux.Check(inWorkSheet[c_Cell_LocalFilePath], out modulePath);
            if(result != Code_LB4ModulePath_Linux.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Local File Path", result.ToString(), inWorkSheet.SheetName);
            }
            return modulePath;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのシャットダウン指示を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのシャットダウン指示</returns>
        JsonShutdownRequestCode doGetJsonShutdownRequest(WorkSheet inWorkSheet)
        {
            // Four texts are accepted; "Stop Agent" maps to StopLB4Agent, the value SetExcel shows
            // as "Stop Agent" through its fallback.
            if(inWorkSheet[c_Cell_ShutdownRequest] == c_EnumValue_None)
            {
                return JsonShutdownRequestCode.None;
            }
            else if(inWorkSheet[c_Cell_ShutdownRequest] == c_EnumValue_Shutdown)
            {
                return JsonShutdownRequestCode.Shutdown;
            }
            else if(inWorkSheet[c_Cell_ShutdownRequest] == c_EnumValue_Restart)
            {
                return JsonShutdownRequestCode.Restart;
            }
            else if(inWorkSheet[c_Cell_ShutdownRequest] == c_EnumValue_StopAgent)
            {
                return JsonShutdownRequestCode.StopLB4Agent;
            }
            throw new ExcelErrorException("Shutdown Request", inWorkSheet.SheetName);
        }
        /**************************************************************************************/
        /// <summary>
        /// ステップ定義エクセルから、ターゲットノードのCSV文字列を取り出し、配列に分割します。
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義ワークシートのオブジェクト</param>
        /// <returns>ターゲットノード配列</returns>
        string[] doGetJsonTargetNode(WorkSheet inWorkSheet)
        {
            try
            {
                // The trimmed CSV cell is split and checked by JsonCheckCommon; its
                // JsonCheckException is turned into ExcelErrorException with the Reason text.
                return JsonCheckCommon.CheckTargetNodeCDs(inWorkSheet[c_Cell_TargetNode].Trim());
            }
            catch (JsonCheckException exc)
            {
                throw new ExcelErrorException("Target Node", exc.Reason.ToString(), inWorkSheet.SheetName);
            }
        }
        /**************************************************************************************/
        /// <summary>
        /// ステップ定義エクセルから、ターゲットタグのCSV文字列を取り出し、配列に分割します。
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義ワークシートのオブジェクト</param>
        /// <returns>ターゲットタグ配列</returns>
        string[] doGetJsonTargetTag(WorkSheet inWorkSheet)
        {
            try
            {
                // Same translation as target nodes, using the tag checker.
                return JsonCheckCommon.CheckTargetTags(inWorkSheet[c_Cell_TargetTag].Trim());
            }
            catch (JsonCheckException exc)
            {
                throw new ExcelErrorException("Target Tag", exc.Reason.ToString(), inWorkSheet.SheetName);
            }
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのスクリプトタイプ種別を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのスクリプトタイプ</returns>
        JsonScriptTypeCode doGetJsonScriptType(WorkSheet inWorkSheet)
        {
            var scriptTypeContent = inWorkSheet[c_Cell_ScriptType];
            // All five script type texts are matched exactly; an unmatched value throws instead of
            // defaulting to Linux shell as SetExcel's mapping does.
            if (scriptTypeContent == c_EnumValue_WindowsBatFile) return JsonScriptTypeCode.Windows_BatFile;
            else if (scriptTypeContent == c_EnumValue_WindowsScriptHost_JS) return JsonScriptTypeCode.Windows_ScriptHost_JS;
            else if (scriptTypeContent == c_EnumValue_WindowsScriptHost_VB) return JsonScriptTypeCode.Windows_ScriptHost_VB;
            else if (scriptTypeContent == c_EnumValue_WindowsPowerShell) return JsonScriptTypeCode.Windows_PowerShell;
            else if (scriptTypeContent == c_EnumValue_LinuxShell) return JsonScriptTypeCode.Linux_Shell;
            throw new ExcelErrorException("Script Type", inWorkSheet.SheetName);
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONのスクリプトを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONのスクリプト（Base64文字列）</returns>
        string doGetJsonScriptText(WorkSheet inWorkSheet)
        {
            string base64String;
            // The checker's out value, held in base64String, becomes ScriptText_String on the
            // step.
            Code_LB4ScriptText.CheckResultCode result = Code_LB4ScriptText.Check(inWorkSheet[c_Cell_Script], out base64String);
            if (result != Code_LB4ScriptText.CheckResultCode.OK)
            {
                // The field label reused here is the "Script" display text.
                throw new ExcelErrorException(c_EnumValue_Script, result.ToString(), inWorkSheet.SheetName);
            }
            return base64String;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルからステップ定義JSONの汎用モジュールの終了コード、キーメッセージを取得する. 
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <param name="inJsonStep_Insert">情報をセットするステップ定義JSON</param>
        void doGetJsonResultInfo(WorkSheet inWorkSheet, JsonStep_Insert inJsonStep_Insert)
        {
            // The return codes and the three flags are validated; the two stdout expressions are
            // copied as they are.
            inJsonStep_Insert.AcceptReturnCDs = doGetJsonSuccessReturnCD(inWorkSheet);
            inJsonStep_Insert.CompleteExpression = doGetJsonSuccessStdoutReg(inWorkSheet);
            inJsonStep_Insert.AbortExpression = doGetJsonFailStdoutReg(inWorkSheet);
            inJsonStep_Insert.CheckStandardErrorOutput = doGetJsonCheckStdError(inWorkSheet);
            inJsonStep_Insert.DataDownload = doGetJsonDataDownload(inWorkSheet);
            inJsonStep_Insert.DataUpload = doGetJsonDataUpload(inWorkSheet);
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルから成功時の終了コードを配列化して取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの成功時終了コード配列</returns>
        int[] doGetJsonSuccessReturnCD(WorkSheet inWorkSheet)
        {
            string successReturnCDCommaText;
            int[] successReturnCDArray;
            // The cell is checked with ',' as the separator; the checker also returns a comma
            // text, which is discarded, and only the int array is kept.
            Code_LB4ReturnCDs.CheckResultCode result = Code_LB4ReturnCDs.Check(inWorkSheet[c_Cell_SuccessReturnCD],',',out successReturnCDCommaText, out successReturnCDArray);
            if (result != Code_LB4ReturnCDs.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Success Return CD", result.ToString(), inWorkSheet.SheetName);
            }
            return successReturnCDArray;
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルから成功時の終了メッセージを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの成功時終了メッセージ</returns>
        string doGetJsonSuccessStdoutReg(WorkSheet inWorkSheet)
        {
            // Returned as read from the cell, with no checking and no trimming.
            return inWorkSheet[c_Cell_SuccessStdoutReg];
        }
        /**************************************************************************************/
        /// <summary>
        /// エクセルから異常時の終了メッセージを取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの異常時終了メッセージ</returns>
        string doGetJsonFailStdoutReg(WorkSheet inWorkSheet)
        {
            // Like the success expression, copied with no checking.
            return inWorkSheet[c_Cell_FailStdoutReg];
        }

        bool doGetJsonCheckArguments_LockAdd(WorkSheet inWorkSheet)
        {
            bool lockAdd;
            // Boolean.TryParse accepts "True" or "False" in any case, so the "True"/"False" text
            // SetExcel writes reads back; an empty cell or other text throws.
            if(!Boolean.TryParse(inWorkSheet[c_Cell_Arguments_LockAdd], out lockAdd))
            {
                throw new ExcelErrorException("Check Supress addition Arguments", inWorkSheet.SheetName);
            }
            return lockAdd;
        }

        bool doGetJsonCheckEnvironmentVariables_LockAdd(WorkSheet inWorkSheet)
        {
            bool lockAdd;
            if(!Boolean.TryParse(inWorkSheet[c_Cell_EnvironmentVariables_LockAdd],out lockAdd))
            {
                throw new ExcelErrorException("Check Supress addition Environment Variables", inWorkSheet.SheetName);
            }
            return lockAdd;
        }

        bool doGetJsonCheckTargetNode_LockAdd(WorkSheet inWorkSheet)
        {
            bool lockAdd;
            if (!Boolean.TryParse(inWorkSheet[c_Cell_TargetNode_LockAdd], out lockAdd))
            {
                throw new ExcelErrorException("Check Supress addition Target Node", inWorkSheet.SheetName);
            }
            return lockAdd;
        }

        bool doGetJsonCheckTargetTag_LockAdd(WorkSheet inWorkSheet)
        {
            bool lockAdd;
            if (!Boolean.TryParse(inWorkSheet[c_Cell_TargetTag_LockAdd], out lockAdd))
            {
                throw new ExcelErrorException("Check Supress addition Target Tag", inWorkSheet.SheetName);
            }
            return lockAdd;
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルから標準エラー検査の有無を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの標準エラー検査の有無</returns>
        bool doGetJsonCheckStdError(WorkSheet inWorkSheet)
        {
            bool check;
            // Reads the "TRUE"/"FALSE" text SetExcel writes after ToUpper; case does not matter to
            // TryParse.
            if (!Boolean.TryParse(inWorkSheet[c_Cell_CheckStdErr], out check))
            {
                throw new ExcelErrorException("Check StdErr", inWorkSheet.SheetName);
            }
            return check;
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルから入力データダウンロードの有無を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの入力データダウンロードの有無</returns>
        bool doGetJsonDataDownload(WorkSheet inWorkSheet)
        {
            bool download;
            // An empty or non-boolean cell is an error, not false.
            if (!Boolean.TryParse(inWorkSheet[c_Cell_DataDownload], out download))
            {
                throw new ExcelErrorException("Data Download", inWorkSheet.SheetName);
            }
            return download;
        }

        /**************************************************************************************/
        /// <summary>
        /// エクセルから出力データアップロードの有無を取得する.
        /// </summary>
        /// <param name="inWorkSheet">ステップ定義情報を取得するシート</param>
        /// <returns>エクセルから作成したステップ定義JSONの出力データアップロードの有無</returns>
        bool doGetJsonDataUpload(WorkSheet inWorkSheet)
        {
            bool upload;
            // Same rule as the download flag: only text Boolean.TryParse accepts gets through.
            if (!Boolean.TryParse(inWorkSheet[c_Cell_DataUpload], out upload))
            {
                throw new ExcelErrorException("Data Upload", inWorkSheet.SheetName);
            }
            return upload;
        }
    }
}
