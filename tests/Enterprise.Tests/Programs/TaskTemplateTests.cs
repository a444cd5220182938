/*
 * Runs the template program three times: with a new output file, with an existing file answered N,
 * and with a wrong extension. Each run checks the exit code and the file left behind. The first
 * case opens the result with TaskDefineWorkBook and checks its version cell against
 * CompatibilityVersion.
 */
using System;
using System.IO;
using lorrevia.com.LB4.Common;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// LB4TaskTemplate (006) run as a user runs it: the empty task-definition workbook it writes.
    /// </summary>
    public class TaskTemplateTests
    {
        private static string doTempPath(string inExtension)
        {
            // A GUID name gives each test its own file; the caller picks the extension so the
            // extension check can be exercised.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + inExtension);
        }

        [Fact]
        public void OutputFile_OpensAsTaskDefineWorkBookWithTheVersion()
        {
            string path = doTempPath(".xlsx");
            ProgramRunner.Result result = ProgramRunner.Run("006", "LB4TaskTemplate", null, "-of", path);
            Assert.Equal(0, result.ExitCode);
            using (TaskDefineWorkBook book = new TaskDefineWorkBook(path))
            {
                Assert.Equal("Compatibility Version " + CompatibilityVersion.VersionString, book.TaskWorkSheet["G1"]);
                // CheckVersion must also accept the template's task sheet.
                Assert.True(ExcelTask.CheckVersion(book.TaskWorkSheet));
            }
            File.Delete(path);
        }

        [Fact]
        public void ExistingOutputFile_AnsweredN_IsLeftUntouched()
        {
            string path = doTempPath(".xlsx");
            // Plain text content makes any overwrite visible in the comparison below.
            File.WriteAllText(path, "keep");
            ProgramRunner.Result result = ProgramRunner.Run("006", "LB4TaskTemplate", "N\n", "-of", path);
            Assert.Equal(8, result.ExitCode);
            Assert.Equal("keep", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void WrongExtension_Exits8()
        {
            string path = doTempPath(".xls");
            ProgramRunner.Result result = ProgramRunner.Run("006", "LB4TaskTemplate", null, "-of", path);
            Assert.Equal(8, result.ExitCode);
            Assert.Contains("Invalid -of", result.Output);
            // A rejected name must leave no file behind.
            Assert.False(File.Exists(path));
        }
    }
}
