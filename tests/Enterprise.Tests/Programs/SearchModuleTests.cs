using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// LB4SearchModule (004) run against the service stand-in (stubs/start.sh). In its data,
    /// "archive" is in the script of STEP_SCRIPT (TASK01) and STEP_LEGACY (disabled TASK_DISABLED)
    /// and in the arguments of the public step STEP_AZURE, but not in the script STEP_WIN_SCRIPT.
    /// </summary>
    public class SearchModuleTests
    {
        /// <summary>
        /// Runs the program for OWNER01 with the space-separated inArguments.
        /// </summary>
        private static ProgramRunner.Result doRun(string inArguments)
        {
            return ProgramRunner.Run("004", "LB4SearchModule", null, ("-o OWNER01 " + inArguments).Trim().Split(' '));
        }

        /// <summary>
        /// The StepCDs a successful run lists, in order.
        /// </summary>
        private static string[] doListSteps(string inArguments)
        {
            ProgramRunner.Result result = doRun(inArguments);
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Complete!", result.Output);
            return Regex.Matches(result.Output, "StepCD    :(\\w+)").Select(match => match.Groups[1].Value).ToArray();
        }

        [Fact]
        public void ScriptType_ListsOnlyMatchingScriptStepsOfEnabledTasks()
        {
            Assert.Equal(new[] { "STEP_SCRIPT" }, doListSteps("-mt Script -r archive"));
        }

        [Fact]
        public void TaskEnableCheckFalse_AlsoListsDisabledTasks()
        {
            Assert.Equal(new[] { "STEP_SCRIPT", "STEP_LEGACY" }, doListSteps("-mt Script -r archive -te False"));
        }

        [Theory]
        [InlineData("", "Arguments Empty -mt -r")]
        [InlineData("-mt Batch", "Invalid -mt")]
        public void BadArguments_ExitWith8(string inArguments, string inMessage)
        {
            ProgramRunner.Result result = doRun(inArguments);
            Assert.Equal(8, result.ExitCode);
            Assert.Contains(inMessage, result.Output);
        }
    }
}
