/*
 * Runs the schedule export with -et True, False and an invalid value, then reads the written
 * workbook back. Expected rows are rebuilt independently from the service's task and schedule JSON
 * through the REST client, in the service's order, and compared with the sheet's rows as strings.
 * doList and doDateTime format arrays and dates the way the sheet's cells are expected to show
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Json;
using lorrevia.com.UCS.Rest;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// LB4ScheduleExport (003) run as a user runs it against the LB4 service stand-in: the rows of
    /// OWNER01's schedules, compared with what the service answers.
    /// </summary>
    public class ScheduleExportTests
    {
        /// <summary>
        /// Addresses the owner by code through cd@ rather than by ID; it serves both for the owner
        /// record and as prefix for its tasks.
        /// </summary>
        private const string c_Owner = "/lb4api/2019-01-10/Owners/cd@OWNER01";
        private static readonly UCSRestClient s_Client = new UCSRestClient("http://127.0.0.1:5480");

        [Fact]
        public void ExpandTimeTrue_WritesOneRowPerSingleTime()
        {
            List<string> rows = doExport("True");
            // With expansion, each schedule yields one row for every entry ExpandTimes returns for
            // its Times.
            Assert.Equal(doExpectedRows(schedule => Code_LB4Times.ExpandTimes(schedule.Times)), rows);
            // Pins one concrete expanded row, so an error shared by the export and the expectation
            // still gets caught.
            Assert.Contains(rows, row => row.StartsWith("TASK01|Daily Batch|True|Weekdays Range|True|09:30|"));
        }

        [Fact]
        public void ExpandTimeFalse_WritesOneRowPerScheduleWithItsTimeList()
        {
            // Without expansion, each schedule gives exactly one row whose time column is its
            // Times joined by commas.
            Assert.Equal(doExpectedRows(schedule => new string[] { string.Join(",", schedule.Times) }), doExport("False"));
        }

        [Fact]
        public void ExpandTimeNotABoolean_Exits8()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            // Null input means standard input is closed at once, so an unexpected prompt cannot
            // hang the run.
            ProgramRunner.Result result = ProgramRunner.Run("003", "LB4ScheduleExport", null, "-o", "OWNER01", "-et", "yes", "-of", path);
            Assert.Equal(8, result.ExitCode);
            Assert.Contains("Invalid -et", result.Output);
            // No file exists afterwards, showing the value is rejected before anything is written.
            Assert.False(File.Exists(path));
        }

        /// <summary>
        /// Exports OWNER01, checks the owner cells and returns the data rows from row 7 to the end
        /// of the used range (so a template row left behind shows up), columns A to M joined by "|".
        /// </summary>
        private static List<string> doExport(string inExpandTime)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            ProgramRunner.Result result = ProgramRunner.Run("003", "LB4ScheduleExport", null, "-o", "OWNER01", "-et", inExpandTime, "-of", path);
            Assert.True(result.ExitCode == 0, result.Output);
            JsonOwner owner = JsonOwner.GetObject(s_Client.Get(c_Owner).Content);
            List<string> rows = new List<string>();
            using (WorkBook book = new WorkBook(path))
            {
                WorkSheet sheet = book.WorkSheets[0];
                Assert.Equal(owner.OwnerCD + "|" + owner.OwnerName, sheet["A4"] + "|" + sheet["B4"]);
                // Zero-based indices: row 6 is sheet row 7, and columns 0 to 12 are A to M.
                for (int row = 6; row < sheet.RowCount; row++)
                {
                    rows.Add(string.Join("|", Enumerable.Range(0, 13).Select(column => sheet[column, row])));
                }
            }
            // Deleted after the using block has closed the workbook.
            File.Delete(path);
            return rows;
        }

        /// <summary>
        /// The rows the service's tasks and schedules give, in its order, with inTimes for column F.
        /// </summary>
        private static List<string> doExpectedRows(Func<JsonSchedule, string[]> inTimes)
        {
            List<string> rows = new List<string>();
            // Tasks, then each task's schedules, are fetched in the service's order, which the
            // exported rows must keep.
            foreach (JsonTask task in JsonMembers<JsonTask>.GetMembers(s_Client, c_Owner + "/Tasks"))
            {
                foreach (JsonSchedule schedule in JsonMembers<JsonSchedule>.GetMembers(s_Client, c_Owner + "/Tasks/" + task.TaskID + "/Schedules"))
                {
                    foreach (string time in inTimes(schedule))
                    {
                        // Thirteen fields, one per column A to M. Column J takes DayNumbers when
                        // present, otherwise WeekNumbers.
                        rows.Add(string.Join("|", task.TaskCD, task.TaskName, task.Enable, schedule.ScheduleName, schedule.Enable, time,
                            schedule.CalendarCD, schedule.ScheduleType, doList(schedule.WeekTypes), doList(schedule.DayNumbers ?? schedule.WeekNumbers),
                            doList(schedule.Months), doDateTime(schedule.StartDate, schedule.StartHHMM), doDateTime(schedule.EndDate, schedule.EndHHMM)));
                    }
                }
            }
            return rows;
        }

        private static string doList(Array inItems)
        {
            // A null array gives an empty cell; otherwise the items are joined with commas, so [1,
            // 15] gives 1,15.
            return inItems == null ? "" : string.Join(",", inItems.Cast<object>());
        }

        private static string doDateTime(string inDate, string inHHMM)
        {
            // A date with 0930 gives the date, a space and 09:30; no date gives an empty cell.
            return inDate == null ? "" : inDate + " " + inHHMM.Insert(2, ":");
        }
    }
}
