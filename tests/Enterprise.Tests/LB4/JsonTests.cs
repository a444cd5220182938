/*
 * Checks that JSON from the service reads into the Json classes, and that request bodies write
 * times as ISO 8601 UTC and leave null members out. It also checks that the comma-separated cell
 * texts of LB4_Additionals and JsonVariable parse and print back to the same text. Each test
 * writes its JSON with single quotes, turns it into real JSON with doJson, parses it with the
 * type's GetObject or JsonSettings.GetObject, and asserts the typed members. Decode failures are
 * checked by the exception's Reason, not by its message.
 */
using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Json;
using Newtonsoft.Json;
using Xunit;

namespace Enterprise.Tests.LB4
{
    /// <summary>
    /// The service's JSON read into the Json classes, the time and null rules of the request
    /// bodies, and the cell texts that must read back (LB4_Additionals, JsonVariable).
    /// </summary>
    public class JsonTests
    {
        private static string doJson(string inText)
        {
            // Every single quote becomes a double quote, so the JSON literals need no escaping.
            // For the same reason no test value can contain a single quote.
            return inText.Replace('\'', '"');
        }

        [Fact]
        public void Read_TransferRecords()
        {
            // DataLength is larger than int.MaxValue, so asserting 5000000000L shows that the
            // member keeps 64 bits. The enums are read from their names, and a time ending in 'Z'
            // lands in a UTC DateTime.
            JsonDataTransport transport = JsonDataTransport.GetObject(doJson("{'DataTransportID':'D1','TaskInstanceID':'TI1','StepInstanceID':'SI1','TaskCD':'T1','StepCD':'S1','TransportDataType':'Data','TransportDirectionType':'Upload','TransportEndTime':'2026-12-15T09:30:00Z','DataLength':5000000000,'PieceSizeMB':8,'BaseKey':'k/'}"));
            Assert.Equal(JsonLB4TransportDataTypeCode.Data, transport.TransportDataType);
            Assert.Equal(JsonLB4TransportDirectionTypeCode.Upload, transport.TransportDirectionType);
            Assert.Equal(new DateTime(2026, 12, 15, 9, 30, 0, DateTimeKind.Utc), transport.TransportEndTime_UTCDateTime.DateTime);
            Assert.Equal(5000000000L, transport.DataLength);
            // DataRemoved is missing from the JSON and stays null, so it is nullable rather than
            // given a default.
            Assert.Null(transport.DataRemoved);
            Assert.Equal(8, transport.PieceSizeMB.Value);
            Assert.Equal("k/", transport.BaseKey);

            JsonStepInstance step = JsonStepInstance.GetObject(doJson("{'StepInstanceID':'SI1','TaskInstanceID':'TI1','TaskCD':'T1','StepCD':'S1','StepStatus':'Complete','StatusUpdateTime':'2026-01-02T03:04:05Z','DataUpload':true}"));
            Assert.Equal(JsonStepStatusCode.Complete, step.StepStatus);
            // With false, the stored UTC time 03:04:05 is shown unshifted in the form "yyyy/MM/dd
            // HH:mm:ss".
            Assert.Equal("2026/01/02 03:04:05", step.StatusUpdateTime_UTCDateTime.ToDisplayDateTime(false));
            Assert.True(step.DataUpload);
            Assert.Equal("TI1", step.TaskInstanceID);

            // Each GetObject accepts JSON that holds only the member under test, and the other
            // members keep their defaults.
            Assert.Equal(JsonTaskStatusCode.Cancel, JsonTaskInstance.GetObject(doJson("{'TaskStatus':'Cancel'}")).TaskStatus);
            Assert.Equal("D2", JsonDataUploadStart_Result.GetObject(doJson("{'DataTransportID':'D2'}")).DataTransportID);
            Assert.Equal("TI2", JsonOperation_CreateInstance_Result.GetObject(doJson("{'TaskInstanceID':'TI2'}")).TaskInstanceID);
            JsonAccessInfo access = JsonAccessInfo.GetObject(doJson("{'AccessKey':'AK','SecretAccessKey':'SK','SystemName':'us-east-1','BucketName':'b'}"));
            Assert.Equal("AK|SK|us-east-1|b", access.AccessKey + "|" + access.SecretAccessKey + "|" + access.SystemName + "|" + access.BucketName);
        }

        [Fact]
        public void Read_OwnerResources()
        {
            JsonOwner owner = JsonOwner.GetObject(doJson("{'OwnerID':'O1','OwnerCD':'OWNER01','OwnerName':'Owner One'}"));
            Assert.Equal("O1|OWNER01|Owner One", owner.OwnerID + "|" + owner.OwnerCD + "|" + owner.OwnerName);
            JsonAWSCertificate aws = JsonAWSCertificates.GetObject(doJson("{'AWSCertificates':[{'CertificateID':'C1','CertificateName':'aws1'}]}")).AWSCertificates[0];
            Assert.Equal("C1|aws1", aws.CertificateID + "|" + aws.CertificateName);
            JsonAzureCertificate azure = JsonAzureCertificates.GetObject(doJson("{'AzureCertificates':[{'CertificateID':'C2','DisplayName':'az1'}]}")).AzureCertificates[0];
            Assert.Equal("C2|az1", azure.CertificateID + "|" + azure.DisplayName);
            Assert.Equal("CAL1", JsonCalendar.GetObject(doJson("{'CalendarID':'CAL1'}")).CalendarID);
        }

        [Fact]
        public void Read_TaskStepModule()
        {
            JsonTask task = JsonTask.GetObject(doJson("{'TaskID':'T1','TaskCD':'TASK01','TaskName':'n','Enable':true,'SameTaskControl':'Pause','PauseSettingTimeMinutes':30,'TaskBillingType':'Type2','EnvironmentVariables':[{'Name':'A','Value':'1'}]}"));
            Assert.Equal(JsonSameTaskControlCode.Pause, task.SameTaskControl);
            Assert.Equal(JsonTaskBillingTypeCode.Type2, task.TaskBillingType);
            // GetCSVString prints each variable as Name=Value, so the one variable gives "A=1".
            Assert.Equal("A=1", JsonVariable.GetCSVString(task.EnvironmentVariables));

            // The C# "\\r\\n" becomes the JSON escape for a CR LF, so ScriptText_String holds two
            // lines and ScriptText splits them into two array items.
            JsonStep step = JsonSettings.GetObject<JsonStep>(doJson("{'StepCD':'S1','ModuleType':'Script','AgentType':'LinuxAgent','ScriptType':'Linux_Shell','ScriptText_String':'echo 1\\r\\necho 2','AcceptReturnCDs':[0,3],'AccessKeyType':'Azure','RunNodeType':'CenterNode','ShutdownRequest':'StopLB4Agent','PreviousSteps':[{'StepCD':'S0','SelectReturnCDs':[1,2]}]}"));
            Assert.Equal(JsonModuleTypeCode.Script, step.ModuleType);
            Assert.Equal(JsonAgentTypeCode.LinuxAgent, step.AgentType);
            Assert.Equal(JsonScriptTypeCode.Linux_Shell, step.ScriptType);
            Assert.Equal(JsonAccessKeyTypeCode.Azure, step.AccessKeyType);
            Assert.Equal(JsonRunNodeTypeCode.CenterNode, step.RunNodeType);
            Assert.Equal(JsonShutdownRequestCode.StopLB4Agent, step.ShutdownRequest);
            Assert.Equal(new string[] { "echo 1", "echo 2" }, step.ScriptText);
            // AcceptReturnCDsString and SelectReturnCDsString both join their codes with commas,
            // with no spaces.
            Assert.Equal("0,3", step.AcceptReturnCDsString);
            Assert.Equal("S0 1,2", step.PreviousSteps[0].StepCD + " " + step.PreviousSteps[0].SelectReturnCDsString);
            // A step with no script gives an empty ScriptText array, not null.
            Assert.Empty(new JsonStep().ScriptText);

            JsonModule module = JsonModule.GetObject(doJson("{'ModuleID':'M1','ModuleCD':'MOD01','ModuleName':'m','AccessKeyType':'Amazon','RunNodeType':'AgentNode'}"));
            Assert.Equal("M1|MOD01|m|Amazon|AgentNode", module.ModuleID + "|" + module.ModuleCD + "|" + module.ModuleName + "|" + module.AccessKeyType + "|" + module.RunNodeType);
        }

        /// <summary>
        /// That these texts read back from a sheet is checked by TaskDefineSheetTests.
        /// </summary>
        [Fact]
        public void Read_Schedule_DisplayTexts()
        {
            // StartDate and StartHHMM combine into EditStartDateTime, with "0905" shown as
            // "09:05". Members missing from the JSON (EndDate, DayNumbers) read back as "" rather
            // than null, matching what an empty cell holds.
            JsonSchedule schedule = JsonSettings.GetObject<JsonSchedule[]>(doJson("[{'ScheduleName':'s','ScheduleType':'Weekly2','StartDate':'2026/04/01','StartHHMM':'0905','WeekTypes':['Monday','Friday'],'WeekNumbers':[1,3],'Months':[1,12],'HolidayShiftType':'Back1','CalendarCD':'CAL01','Times':['09:00','10:00-11:00/30']}]"))[0];
            Assert.Equal(JsonScheduleTypeCode.Weekly2, schedule.ScheduleType);
            Assert.Equal(JsonHolidayShiftTypeCode.Back1, schedule.HolidayShiftType);
            Assert.Equal("Monday,Friday", schedule.WeekTypes_CSVString);
            Assert.Equal("1,3", schedule.WeekNumbers_CSVString);
            Assert.Equal("", schedule.DayNumbers_CSVString);
            Assert.Equal("", schedule.EditEndDateTime);
            Assert.Equal("2026/04/01 09:05", schedule.EditStartDateTime);
            Assert.Equal("09:00,10:00-11:00/30", schedule.Times_CSVString);
            Assert.Equal("1,12", schedule.Months_CSVString);
        }

        [Fact]
        public void Write_TimeAsISO8601UTC_NullLeftOut()
        {
            JsonOperation_CreateInstance create = new JsonOperation_CreateInstance();
            create.ScheduleTime_UTCDateTime = new UTCDateTime(new DateTime(2026, 12, 15, 9, 30, 0, DateTimeKind.Utc));
            create.AdditionalArguments = "S1=-v";
            // With SerializerSettings the UTCDateTime writes under the name ScheduleTime as ISO
            // 8601 with 'Z'. After it is set to null the member is left out, not written as null.
            Assert.Equal(doJson("{'ScheduleTime':'2026-12-15T09:30:00Z','AdditionalArguments':'S1=-v'}"), JsonConvert.SerializeObject(create, JsonSettings.SerializerSettings));
            create.ScheduleTime_UTCDateTime = null;
            Assert.Equal(doJson("{'AdditionalArguments':'S1=-v'}"), JsonConvert.SerializeObject(create, JsonSettings.SerializerSettings));
        }

        [Fact]
        public void Additionals_RoundTrip()
        {
            // GetMembers trims around keys and values and follows CSV quoting, with "" as a quote
            // inside a quoted field, so S2's value a,"b" stays one member. SelectNode allows the
            // key S1 twice and keeps the members' order.
            LB4_Additional_SelectNode[] nodes = LB4_Additionals<LB4_Additional_SelectNode>.GetMembers(" S1 = N1 ,\"S2=a,\"\"b\"\"\", S1=N2");
            Assert.Equal("S1:N1 S2:a,\"b\" S1:N2", string.Join(" ", Array.ConvertAll(nodes, n => n.Key + ":" + n.Value)));
            string text = LB4_Additionals<LB4_Additional_SelectNode>.GetString(nodes);
            // GetString quotes only the member that holds a comma or a quote and doubles its inner
            // quotes, so parsing and printing again gives exactly the same text.
            Assert.Equal("S1=N1,\"S2=a,\"\"b\"\"\",S1=N2", text);
            Assert.Equal(text, LB4_Additionals<LB4_Additional_SelectNode>.GetString(LB4_Additionals<LB4_Additional_SelectNode>.GetMembers(text)));
            // Blank text gives no members, and an empty array gives null text rather than "".
            Assert.Empty(LB4_Additionals<LB4_Additional_Arguments>.GetMembers(" "));
            Assert.Null(LB4_Additionals<LB4_Additional_Arguments>.GetString(new LB4_Additional_Arguments[0]));
        }

        /// <summary>
        /// For Arguments_Change, a missing "=", a key with '-' or an unclosed quote gives Format.
        /// An empty field between commas gives Empty, and keys that are equal after trimming give
        /// Duplicate.
        /// </summary>
        [Theory]
        [InlineData("S1", "Format")]
        [InlineData("S-1=x", "Format")]
        [InlineData("\"S1=x", "Format")]
        [InlineData("S1=x,,S2=y", "Empty")]
        [InlineData("S1=x, S1 = x", "Duplicate")]
        public void Additionals_DecodeErrors(string inText, string inReason)
        {
            LB4_Additional_DecodeException e = Assert.Throws<LB4_Additional_DecodeException>(() => LB4_Additionals<LB4_Additional_Arguments_Change>.GetMembers(inText));
            Assert.Equal(inReason, e.Reason.ToString());
        }

        [Fact]
        public void Variables_CellTextReadsBack()
        {
            // Spaces around names and values are trimmed but inner spaces are kept, so "a b"
            // survives. ThrowsAny on the Format row also accepts a subclass of JsonCheckException.
            JsonVariable[] variables = JsonVariable.GetJsonVariables("PATH=/bin, MODE = a b");
            Assert.Equal("PATH=/bin,MODE=a b", JsonVariable.GetCSVString(variables));
            Assert.Empty(JsonVariable.GetJsonVariables(""));
            Assert.Equal(JsonCheckException.ReasonCode.Duplicate, Assert.Throws<JsonCheckException>(() => JsonVariable.GetJsonVariables("A=1,A=2")).Reason);
            Assert.Equal(JsonCheckException.ReasonCode.Format, Assert.ThrowsAny<JsonCheckException>(() => JsonVariable.GetJsonVariables("A")).Reason);
        }
    }
}
