/*
 * Round-trips task definitions through the workbook. Task, steps and schedules are read from the
 * local service on port 5480 and written into a new TaskDefineWorkBook with the Excel* classes'
 * SetExcel. The book is saved to a temp file, reopened and read back with GetJson. Service objects
 * and read-back objects are both reduced by doFields to the JSON of their members that hold a
 * value, read through the insert request type. Two more facts check that a bad schedule time names
 * the item and the sheet, and that writing a schedule again with no end date clears the end cell.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.LB4
{
    /// <summary>
    /// The task-definition sheets against the LB4 service stand-in (stubs/start.sh): TASK01 of
    /// OWNER01 written into the embedded template, saved, reopened and read back.
    /// </summary>
    public class TaskDefineSheetTests
    {
        private const string c_OwnerCD = "OWNER01";
        /// <summary>
        /// "cd@" addresses an owner or task by its code rather than its ID; the Steps and Schedules
        /// collections are reached through the TaskID.
        /// </summary>
        private const string c_Tasks = "/lb4api/2019-01-10/Owners/cd@OWNER01/Tasks/";
        private static readonly UCSRestClient s_Client = new UCSRestClient("http://127.0.0.1:5480");

        /// <summary>
        /// TASK01 has a step of each module type and a schedule of each type; TASK_AZURE adds an
        /// Azure certificate, an agent-node public module and Windows steps.
        /// </summary>
        [Theory]
        [InlineData("TASK01")]
        [InlineData("TASK_AZURE")]
        public void Task_WrittenToSheets_ReadsBackTheServiceValues(string inTaskCD)
        {
            JsonTask task = JsonTask.GetObject(s_Client.Get(c_Tasks + "cd@" + inTaskCD).Content);
            JsonStep[] steps = JsonMembers<JsonStep>.GetMembers(s_Client, c_Tasks + task.TaskID + "/Steps");
            JsonSchedule[] schedules = JsonMembers<JsonSchedule>.GetMembers(s_Client, c_Tasks + task.TaskID + "/Schedules");
            // The Excel helpers are made once and reused for every sheet, each one bound to the
            // client and the owner code.
            ExcelStep excelStep = new ExcelStep(s_Client, c_OwnerCD);
            ExcelStepRelay excelStepRelay = new ExcelStepRelay(s_Client, c_OwnerCD);
            ExcelSchedule excelSchedule = new ExcelSchedule(s_Client, c_OwnerCD);
            // A GUID file name keeps runs from sharing a file. The file is deleted only when the
            // whole round trip has passed.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (TaskDefineWorkBook book = new TaskDefineWorkBook())
            {
                new ExcelTask(s_Client, c_OwnerCD).SetExcel(book.TaskWorkSheet, task);
                foreach (JsonStep step in steps)
                {
                    WorkSheet sheet = book.GetNewStepWorkSheet(step.StepCD);
                    excelStep.SetExcel(sheet, step);
                    excelStepRelay.SetExcel(sheet, step);
                    // The password is never written by SetExcel: the user types it.
                    if (step.AccessKeyType != JsonAccessKeyTypeCode.None)
                    {
                        step.AccessKeyPassword = step.AccessKeyType == JsonAccessKeyTypeCode.Amazon ? "aws-pass" : "azure-pass";
                        // The same text goes into the step object and into cell D11, so the
                        // expected step and the step read back agree on the password.
                        sheet["D11"] = step.AccessKeyPassword;
                    }
                }
                foreach (JsonSchedule schedule in schedules)
                {
                    excelSchedule.SetExcel(book.GetNewScheduleWorkSheet(), schedule);
                }
                // The book is saved and reopened through its path constructor, so values must
                // survive the file and not only the in-memory cells.
                book.WorkBook.SaveAs(path);
            }
            using (TaskDefineWorkBook book = new TaskDefineWorkBook(path))
            {
                // Calling doFields<JsonTask_Insert> reads only the properties declared on
                // JsonTask_Insert, so only the members a task request carries are compared.
                Assert.Equal(doFields<JsonTask_Insert>(task), doFields(new ExcelTask(s_Client, c_OwnerCD).GetJson(book.TaskWorkSheet)));
                // Unfilled template sheets have an empty A4 and are skipped. The remaining sheets
                // must keep the service's step order, since they are matched by index.
                WorkSheet[] stepSheets = book.StepWorkSheets.Where(sheet => sheet["A4"] != "").ToArray();
                Assert.Equal(steps.Length, stepSheets.Length);
                for (int i = 0; i < steps.Length; i++)
                {
                    JsonStep step = steps[i];
                    // The sheet gives the module as ModuleKey taken from the module ID, so the
                    // expected step is set the same way.
                    step.ModuleKey = step.ModuleID;
                    // A sheet gives the script as a step request carries it: Base64 of its UTF-8 bytes.
                    step.ScriptText_String = step.ScriptText_String == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(step.ScriptText_String));
                    Assert.Equal(doFields<JsonStep_Insert>(step), doFields(excelStep.GetJson(stepSheets[i])));
                    // Each relay is expected as "cd@previous codes cd@this": read back, relays
                    // name both steps by code and point from each previous step to the sheet's own
                    // step.
                    string[] relays = step.PreviousSteps.Select(previous => "cd@" + previous.StepCD + " " + previous.SelectReturnCDsString + " cd@" + step.StepCD).ToArray();
                    Assert.Equal(relays, excelStepRelay.GetJson(stepSheets[i]).Select(relay => relay.PreviousStepKey + " " + string.Join(",", relay.SelectReturnCDs) + " " + relay.NextStepKey));
                }
                WorkSheet[] scheduleSheets = book.ScheduleWorkSheets.Where(sheet => sheet["A4"] != "").ToArray();
                // Schedules are compared in order, as sequences of doFields texts.
                Assert.Equal(schedules.Select(schedule => doFields<JsonSchedule_Insert>(schedule)), scheduleSheets.Select(sheet => doFields(excelSchedule.GetJson(sheet))));
            }
            File.Delete(path);
        }

        [Fact]
        public void BadScheduleTime_NamesTheItemAndTheSheet()
        {
            JsonTask task = JsonTask.GetObject(s_Client.Get(c_Tasks + "cd@TASK01").Content);
            JsonSchedule schedule = JsonMembers<JsonSchedule>.GetMembers(s_Client, c_Tasks + task.TaskID + "/Schedules")[0];
            ExcelSchedule excelSchedule = new ExcelSchedule(s_Client, c_OwnerCD);
            using (TaskDefineWorkBook book = new TaskDefineWorkBook())
            {
                WorkSheet sheet = book.GetNewScheduleWorkSheet();
                excelSchedule.SetExcel(sheet, schedule);
                // An hour of 25 cannot be read. The error names the item "Schedule Time" and the
                // first schedule sheet, "Schedule Define #001".
                sheet["A25"] = "25:00";
                ExcelErrorException error = Assert.Throws<ExcelErrorException>(() => excelSchedule.GetJson(sheet));
                Assert.StartsWith("Invalid Item : Schedule Time / Reason : ", error.Message);
                Assert.EndsWith(" / Sheet : Schedule Define #001", error.Message);
            }
        }

        [Fact]
        public void ScheduleWithoutEndDate_ClearsTheEndCell()
        {
            JsonTask task = JsonTask.GetObject(s_Client.Get(c_Tasks + "cd@TASK01").Content);
            // The schedule must have an end date, so the first SetExcel fills the end cell and the
            // second one has to clear it. Otherwise GetJson would read back the old date.
            JsonSchedule schedule = JsonMembers<JsonSchedule>.GetMembers(s_Client, c_Tasks + task.TaskID + "/Schedules").First(item => item.EndDate != null);
            ExcelSchedule excelSchedule = new ExcelSchedule(s_Client, c_OwnerCD);
            using (TaskDefineWorkBook book = new TaskDefineWorkBook())
            {
                WorkSheet sheet = book.GetNewScheduleWorkSheet();
                excelSchedule.SetExcel(sheet, schedule);
                schedule.EndDate = null;
                schedule.EndHHMM = null;
                excelSchedule.SetExcel(sheet, schedule);
                Assert.Null(excelSchedule.GetJson(sheet).EndDate);
            }
        }

        /// <summary>
        /// The properties of T that hold a value (null, "" and empty arrays left out: a cell cannot
        /// tell them apart), as JSON text.
        /// </summary>
        private static string doFields<T>(T inItem)
        {
            JObject fields = new JObject();
            foreach (var property in typeof(T).GetProperties())
            {
                object value = property.GetValue(inItem);
                // Null, "" and empty arrays are skipped on both sides, so a member the service
                // leaves null and a cell read back as "" compare equal.
                if (value != null && value as string != "" && !(value is Array array && array.Length == 0))
                {
                    // Both sides use the same T, so reflection lists the properties in the same
                    // order and the texts line up.
                    fields[property.Name] = JToken.FromObject(value);
                }
            }
            // JObject.ToString indents its output, so a failed Assert.Equal shows the members one
            // per line.
            return fields.ToString();
        }
    }
}
