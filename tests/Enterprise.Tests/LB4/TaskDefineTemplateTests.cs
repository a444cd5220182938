using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Common;
using Xunit;

namespace Enterprise.Tests.LB4
{
    /// <summary>
    /// The embedded TaskDefineTemplate.xlsx: its sheets are found by their A1 markers and every cell
    /// the sheet mappers use lies in each sheet's used range.
    /// </summary>
    public class TaskDefineTemplateTests
    {
        [Fact]
        public void Template_HasTaskSheetAndPoolsCoveringEveryMappedCell()
        {
            using (TaskDefineWorkBook book = new TaskDefineWorkBook())
            {
                // G1 (the version) is checked by TaskTemplateTests through the program.
                Assert.Equal("", book.TaskWorkSheet["A18"]);

                Assert.NotEmpty(book.StepWorkSheets);
                WorkSheet step = book.GetNewStepWorkSheet("STEP01");
                Assert.Equal("Step Define STEP01", step.SheetName);
                step["A4"] = "STEP01";
                Assert.Equal("", step["H50"] + step["D178"]);
                // Reads the previous-step rows 53 to 178.
                Assert.Empty(new ExcelStepRelay(null, "OWNER01").GetJson(step));
                Assert.NotSame(step, book.GetNewStepWorkSheet("STEP02"));

                Assert.NotEmpty(book.ScheduleWorkSheets);
                WorkSheet schedule = book.GetNewScheduleWorkSheet();
                Assert.Equal("Schedule Define #001", schedule.SheetName);
                Assert.Equal("", schedule["G4"] + schedule["A43"]);
            }
        }
    }
}
