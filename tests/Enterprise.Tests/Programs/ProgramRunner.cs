/*
 * Starts a built program with the dotnet host and passes its options and INI folder. It feeds the
 * given answers to standard input and returns the exit code with everything written to both output
 * streams. The repository root and build configuration come from the test assembly's own location,
 * so the program is taken from the same configuration the tests were built with.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// Runs one of the suite's built programs as a user does (dotnet Program.dll ...), with the
    /// stand-ins' INI files (stubs/INI) and optional answers on standard input. The stand-ins must
    /// be running (stubs/start.sh).
    /// </summary>
    public static class ProgramRunner
    {
        /// <summary>
        /// Computed once on first use of the class, by walking up from the test binaries to the
        /// folder holding Enterprise.sln.
        /// </summary>
        public static readonly string RepositoryRoot = doFindRoot();

        public class Result
        {
            public int ExitCode;
            public string Output;
        }

        /// <summary>
        /// inPart is the numbered folder ("001"), inProgram the program name.
        /// </summary>
        public static Result Run(string inPart, string inProgram, string inInput, params string[] inArguments)
        {
            // Built from the part number, the program name and the tests' configuration, so the
            // program must already be built in that configuration.
            string aDll = Path.Combine(RepositoryRoot, inPart + "_lorrevia", "src", inProgram, "bin",
                doConfiguration(), "net10.0", inProgram + ".dll");
            var aInfo = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            // ArgumentList passes each argument as a separate item, so values containing spaces
            // stay whole.
            aInfo.ArgumentList.Add(aDll);
            foreach (string aArgument in inArguments)
            {
                aInfo.ArgumentList.Add(aArgument);
            }
            // The program finds its INI files through this environment variable, here pointed at
            // the stubs folder.
            aInfo.Environment["BRG_INI_FOLDER"] = Path.Combine(RepositoryRoot, "stubs", "INI");

            using (Process aProcess = Process.Start(aInfo))
            {
                // Both streams are drained asynchronously before waiting. This way a program that
                // fills one pipe cannot stall while the test waits for it to exit.
                Task<string> aError = aProcess.StandardError.ReadToEndAsync();
                Task<string> aOutput = aProcess.StandardOutput.ReadToEndAsync();
                aProcess.StandardInput.Write(inInput ?? string.Empty);
                // Closing the stream gives the program end of input, so a prompt beyond the
                // supplied answers cannot wait forever.
                aProcess.StandardInput.Close();
                if (!aProcess.WaitForExit(120000))
                {
                    // Kill(true) ends the whole process tree before the timeout is reported.
                    aProcess.Kill(true);
                    throw new TimeoutException(inProgram + " did not end");
                }
                // Standard error is appended after standard output, so tests can find a message
                // from either with Contains.
                return new Result { ExitCode = aProcess.ExitCode, Output = aOutput.Result + aError.Result };
            }
        }

        private static string doConfiguration()
        {
            // The tests run from tests/Enterprise.Tests/bin/<Configuration>/net10.0/.
            return new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        }

        private static string doFindRoot()
        {
            DirectoryInfo aFolder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(aFolder.FullName, "Enterprise.sln")))
            {
                aFolder = aFolder.Parent;
            }
            return aFolder.FullName;
        }
    }
}
