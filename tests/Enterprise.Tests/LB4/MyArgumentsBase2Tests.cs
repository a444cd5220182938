using System;
using System.Collections.Generic;
using System.IO;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;
using Xunit;

namespace Enterprise.Tests.LB4
{
    /// <summary>
    /// MyArgumentsBase2's own checks that fail before any service call.
    /// </summary>
    public class MyArgumentsBase2Tests
    {
        /// <summary>
        /// Parses the test host's command line (its "--switch value" pairs are registered here) with
        /// -o given as the default s_OwnerCD (null keeps it required).
        /// </summary>
        private class TestArguments : MyArgumentsBase2
        {
            internal static string s_OwnerCD;
            internal static string s_INIFilePath;

            protected override void AddArgumentDictionary(Dictionary<string, string> inArgumentDictionary)
            {
                string[] args = Environment.GetCommandLineArgs();
                for (int loop = 1; loop < args.Length; loop += 2)
                {
                    inArgumentDictionary.TryAdd(args[loop], string.Empty);
                }
                inArgumentDictionary["-o"] = s_OwnerCD;
                inArgumentDictionary["-ini"] = s_INIFilePath;
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("BAD CODE!")]
        public void MissingOrInvalidOwner_IsAnArgumentError(string inOwnerCD)
        {
            string iniFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            File.WriteAllText(iniFilePath, "[BaseURL]\nhttp://127.0.0.1:9\n");
            try
            {
                TestArguments.s_OwnerCD = inOwnerCD;
                TestArguments.s_INIFilePath = iniFilePath;
                EXEArgumentsErrorException e = Assert.Throws<EXEArgumentsErrorException>(() => new TestArguments());
                Assert.Equal("Invalid -o", e.Message);
            }
            finally
            {
                File.Delete(iniFilePath);
            }
        }
    }
}
