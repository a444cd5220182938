/*
 * Runs each Code_* validator through one string-in, string-out table, so a single theory row can
 * state a validator, its input and the expected result. s_Checks maps a short name to a lambda
 * that calls the validator and passes its result enum and out value to doShow. doShow gives "OK:"
 * plus the normalised output on success, or the enum name otherwise. Validators that yield numbers
 * or arrays turn them into text first, with arrays joined after an "=", so each row checks both
 * the normalised text and the parsed values. doCheck expands the "#N" shorthand before the lookup,
 * and a separate fact covers Code_LB4Times.ExpandTimes.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Json;
using Xunit;

namespace Enterprise.Tests.LB4
{
    /// <summary>
    /// The Code_* validators: each row names a validator, its input and "OK:normalised output" or
    /// the failure it gives.
    /// </summary>
    public class CodeCheckTests
    {
        /// <summary>
        /// The result is matched by its enum name, so one helper serves every validator's own
        /// result enum. Only a member named "OK" counts as success. On a failure the out value is
        /// dropped, so no row asserts what a failing check leaves in it.
        /// </summary>
        private static string doShow<T>(T inResult, string inOutput) where T : Enum
        {
            return inResult.ToString() == "OK" ? "OK:" + inOutput : inResult.ToString();
        }

        /// <summary>
        /// Keys are the first InlineData argument, and an unknown key throws KeyNotFoundException
        /// in doCheck. For list validators the text after "=" is the parsed array: Months "12, 1"
        /// gives the normalised "1,12" and the values 1,12. ReturnCDs is given ';' as its
        /// separator, so "3; -1" comes back as "-1;3" with the values -1,3.
        /// </summary>
        private static readonly Dictionary<string, Func<string, string>> s_Checks = new Dictionary<string, Func<string, string>>
        {
            { "TaskCD", t => doShow(Code_LB4TaskCD.Check(t, out string o), o) },
            { "StepCD", t => doShow(Code_LB4StepCD.Check(t, out string o), o) },
            { "ModuleCD", t => doShow(Code_LB4ModuleCD.Check(t, out string o), o) },
            { "CalendarCD", t => doShow(Code_CalendarCD.Check(t, out string o), o) },
            { "OwnerCD", t => doShow(Code_OwnerCD.Check_All(t, out string o), o) },
            { "TaskName", t => doShow(Code_LB4TaskName.Check(t, out string o), o) },
            { "StepName", t => doShow(Code_LB4StepName.Check(t, out string o), o) },
            { "ScheduleName", t => doShow(Code_LB4ScheduleName.Check(t, out string o), o) },
            { "AWSName", t => doShow(Code_AWSCertificateName.Check(t, out string o), o) },
            { "AzureName", t => doShow(Code_AzureDisplayName.Check(t, out string o), o) },
            { "Description", t => doShow(Code_LB4TaskDescription.Check(t, out string o), o) },
            { "Arguments", t => doShow(Code_LB4Arguments.Check(t, out string o), o) },
            { "Pause", t => doShow(Code_LB4PauseSettingTimeMinutes.Check(t, out int o), o.ToString()) },
            { "Pending", t => doShow(Code_LB4StartPendingTimeMinutes.Check(t, out int o), o.ToString()) },
            { "Timeout", t => doShow(Code_LB4TimeoutMinutes.Check(t, out int o), o.ToString()) },
            { "Months", t => doShow(Code_LB4Months.Check(t, out string o, out int[] n), o + "=" + string.Join(",", n)) },
            { "Monthly1", t => doShow(Code_LB4DayNumbers.Check(t, Code_LB4DayNumbers.CheckTypeCode.Monthly1, out string o, out int[] n), o + "=" + string.Join(",", n)) },
            { "Monthly2", t => doShow(Code_LB4DayNumbers.Check(t, Code_LB4DayNumbers.CheckTypeCode.Monthly2, out string o, out int[] n), o + "=" + string.Join(",", n)) },
            { "ReturnCDs", t => doShow(Code_LB4ReturnCDs.Check(t, ';', out string o, out int[] n), o + "=" + string.Join(",", n)) },
            { "Windows", t => doShow(Code_LB4ModulePath_Windows.Check(t, out string o), o) },
            { "Linux", t => doShow(Code_LB4ModulePath_Linux.Check(t, out string o), o) },
            { "Script", t => doShow(Code_LB4ScriptText.Check(t, out string o), o) },
            { "Times", t => doShow(Code_LB4Times.Check(t, out string o, out string[] n), o + "=" + string.Join("|", n)) },
        };

        /// <summary>
        /// "#N" stands for N letters "a".
        /// </summary>
        private static string doCheck(string inValidator, string inText)
        {
            // A null input stays null because the && short-circuits, so rows such as AzureName
            // null reach the validator unchanged. "#33" becomes 33 letters 'a', which keeps the
            // length-limit rows readable. A non-number after '#' makes int.Parse throw.
            string text = inText != null && inText.StartsWith("#") ? new string('a', int.Parse(inText.Substring(1))) : inText;
            return s_Checks[inValidator](text);
        }

        /// <summary>
        /// Length rows pair a limit with one past it. ModuleCD accepts 32 and rejects 33, and its
        /// accepted text comes back upper-cased, while AWSName keeps its 64 letters in lower case.
        /// Script output is the encoded form of the UTF-8 text, not the input, and Times normalises
        /// "9:05" to "09:05", which is why "09:05,9:05" is a Duplicate.
        /// </summary>
        [Theory]
        [InlineData("TaskCD", " task_01 ", "OK:TASK_01")]
        [InlineData("StepCD", "", "Empty")]
        [InlineData("ModuleCD", "#33", "TooLong")]
        [InlineData("ModuleCD", "#32", "OK:AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA")]
        [InlineData("CalendarCD", "CAL-1", "InvalidChar")]
        [InlineData("OwnerCD", "owner01", "OK:OWNER01")]
        [InlineData("TaskName", " Daily job ", "OK:Daily job")]
        [InlineData("StepName", " ", "Empty")]
        [InlineData("ScheduleName", "#65", "TooLong")]
        [InlineData("AWSName", "#64", "OK:aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa")]
        [InlineData("AzureName", null, "Empty")]
        [InlineData("Description", null, "OK:")]
        [InlineData("Arguments", "#1025", "TooLong")]
        [InlineData("Pause", " 0 ", "OK:0")]
        [InlineData("Pause", "", "Empty")]
        [InlineData("Pending", "1.5", "NotNumber")]
        [InlineData("Pending", "1441", "OutOfRange")]
        [InlineData("Timeout", "0", "OutOfRange")]
        [InlineData("Timeout", "10080", "OK:10080")]
        [InlineData("Months", "12, 1", "OK:1,12=1,12")]
        [InlineData("Months", "", "Empty")]
        [InlineData("Months", "1,,2", "NotNumber")]
        [InlineData("Months", "13", "OutOfRange")]
        [InlineData("Months", "2,2", "Duplicate")]
        [InlineData("Monthly1", "31,5", "OK:5,31=5,31")]
        [InlineData("Monthly2", "24", "OutOfRange")]
        [InlineData("ReturnCDs", "", "OK:=")]
        [InlineData("ReturnCDs", "3; -1", "OK:-1;3=-1,3")]
        [InlineData("Windows", @" C:\tools\run.exe ", @"OK:C:\tools\run.exe")]
        [InlineData("Windows", @"\\srv\share\a.bat", @"OK:\\srv\share\a.bat")]
        [InlineData("Windows", "#261", "TooLong")]
        [InlineData("Windows", @"tools\run.exe", "NotAbsolute")]
        [InlineData("Windows", @"C:\a?.exe", "InvalidChar")]
        [InlineData("Windows", @"C:\a:b.exe", "InvalidChar")]
        [InlineData("Linux", "/opt/run.sh", "OK:/opt/run.sh")]
        [InlineData("Linux", "opt/run.sh", "NotAbsolute")]
        [InlineData("Linux", "/opt/a\u0001.sh", "InvalidChar")]
        [InlineData("Script", "echo 1", "OK:ZWNobyAx")]
        [InlineData("Script", " \n", "Empty")]
        [InlineData("Script", "#65537", "TooLong")]
        [InlineData("Times", " 9:05 , 10:00-11:00/30", "OK:09:05,10:00-11:00/30=09:05|10:00-11:00/30")]
        [InlineData("Times", " ", "Empty")]
        [InlineData("Times", "9", "InvalidFormat")]
        [InlineData("Times", "\"09:00", "InvalidFormat")]
        [InlineData("Times", "24:00", "OutOfRange")]
        [InlineData("Times", "10:00-09:00/5", "OutOfRange")]
        [InlineData("Times", "10:00-11:00/0", "OutOfRange")]
        [InlineData("Times", "09:05,9:05", "Duplicate")]
        public void Check(string inValidator, string inText, string inExpected)
        {
            // Comparing whole strings makes a failure show both the expected and the actual text,
            // including the normalised output.
            Assert.Equal(inExpected, doCheck(inValidator, inText));
        }

        /// <summary>
        /// Each range "start-end/step" in minutes expands to single times: "10:00-10:40/20" gives
        /// 10:00, 10:20 and 10:40.
        /// </summary>
        [Fact]
        public void ExpandTimes_EverySingleTimeOnceInOrder()
        {
            string[] times = Code_LB4Times.ExpandTimes(new string[] { "10:00-10:40/20", "09:05", "10:20" });
            // After merging with "09:05" and the repeated "10:20", the result is sorted and holds
            // each time once.
            Assert.Equal(new string[] { "09:05", "10:00", "10:20", "10:40" }, times);
            // A null list gives an empty array rather than null.
            Assert.Empty(Code_LB4Times.ExpandTimes(null));
        }
    }
}
