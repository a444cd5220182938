/*
 * Runs the LB4CreateInstance program through ProgramRunner with command-line arguments and checks
 * its exit code and output. After a good run it reads the new task instance back from the local
 * service, to confirm that the schedule time, the arguments and the task code were stored. Refused
 * runs must exit 8, print their reason and report no instance.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// LB4CreateInstance (001) run against the service stand-in (stubs/start.sh).
    /// </summary>
    public class CreateInstanceTests
    {
        /// <summary>
        /// OwnerID of OWNER01 in stubs/LB4Center/data.json.
        /// </summary>
        private const string c_OwnerURL = "http://127.0.0.1:5480/lb4api/2019-01-10/Owners/A0000000000000000000000000000001";

        [Fact]
        public async Task GoodRun_AddsTheInstanceWithScheduleTimeAndArguments()
        {
            ProgramRunner.Result result = ProgramRunner.Run("001", "LB4CreateInstance", null,
                "-o", "OWNER01", "-t", "TASK01", "-st", "2030/01/02 03:04", "-arg", "STEP_SCRIPT=--verbose");

            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Complete!", result.Output);
            // The program prints the new ID as 32 upper-case hex digits. If it is missing, the
            // capture is empty and NotEmpty fails.
            string id = Regex.Match(result.Output, "TaskInstanceID:([0-9A-F]{32})").Groups[1].Value;
            Assert.NotEmpty(id);
            using (HttpClient client = new HttpClient())
            {
                JObject instance = JObject.Parse(await client.GetStringAsync(c_OwnerURL + "/TaskInstances/" + id));
                // "-st" is read as local time, so both sides are converted to UTC and the check
                // holds in any time zone.
                Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 0, DateTimeKind.Local).ToUniversalTime(), ((DateTime)instance["ScheduleTime"]).ToUniversalTime());
                Assert.Equal("STEP_SCRIPT=--verbose", (string)instance["AdditionalArguments"]);
                Assert.Equal("TASK01", (string)instance["TaskCD"]);
            }
        }

        /// <summary>
        /// Each refusal exits 8 with its message and creates no instance.
        /// </summary>
        [Theory]
        [InlineData("-o OWNER01 -t TASK01 -st 2020-01-01T00:00:00Z", "Invalid -st (in past)")]
        [InlineData("-o OWNER01 -t NO_SUCH_TASK", "Task Not Found")]
        [InlineData("-o OWNER01 -t TASK_DISABLED", "Task TASK_DISABLED is disabled and creates no instance")]
        [InlineData("-t TASK01", "Invalid -o")]
        public void Refused_ExitsWith8(string inArguments, string inMessage)
        {
            // Arguments are split at every space, so no value in these rows may contain one.
            ProgramRunner.Result result = ProgramRunner.Run("001", "LB4CreateInstance", null, inArguments.Split(' '));

            Assert.Equal(8, result.ExitCode);
            Assert.Contains(inMessage, result.Output);
            Assert.DoesNotContain("TaskInstanceID", result.Output);
        }
    }
}
