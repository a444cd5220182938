/*
 * Tests EXEArguments, which parses command-line switches against a table of known switch names and
 * defaults, and its CheckOutputFilePath helper. doParse builds every instance from the same table,
 * so every test depends on its three entries. The file-path test works in a fresh temporary folder
 * and feeds scripted answers through Console.In, then restores both afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using lorrevia.com.Bridge.Common;
using Xunit;

namespace Enterprise.Tests.Bridge
{
    public class EXEArgumentsTests
    {
        private static EXEArguments doParse(params string[] inArgs)
        {
            // Keys are the accepted switches and values their defaults; the tests below expect -o,
            // whose default is null, to be required, while -Of and -et may be left out and then
            // give their defaults.
            Dictionary<string, string> h = new Dictionary<string, string> { { "-o", null }, { "-Of", "" }, { "-et", "True" } };
            return new EXEArguments(h, inArgs);
        }

        [Fact]
        public void Values_DefaultsAndCaseOfSwitchNames()
        {
            // Switches are typed in another case than the table (-O, -of) and looked up in a third
            // (-OF), so matching is expected to ignore case; a value containing a space stays one
            // argument.
            EXEArguments a = doParse("-O", "OWNER01", "-of", "a b.xlsx");
            Assert.Equal("OWNER01", a["-o"]);
            Assert.Equal("a b.xlsx", a["-OF"]);
            Assert.Equal("True", a["-et"]);
            // -t is not in the table, and the indexer is expected to give null rather than throw.
            Assert.Null(a["-t"]);
        }

        /// <summary>
        /// The cases are a missing required -o, an unknown -zz, and -of with no value after it;
        /// each message names the switch.
        /// </summary>
        [Theory]
        [InlineData("Invalid -o", "-of", "x")]
        [InlineData("Invalid -zz", "-o", "A", "-zz", "1")]
        [InlineData("Invalid -of", "-o", "A", "-of")]
        public void Faults_Throw(string inMessage, params string[] inArgs)
        {
            Assert.Equal(inMessage, Assert.Throws<EXEArgumentsErrorException>(() => doParse(inArgs)).Message);
        }

        [Fact]
        public void CheckOutputFilePath_EachMode()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "sub", "out.xlsx");
            EXEArguments a = doParse("-o", "A", "-of", file);
            EXEArguments empty = doParse("-o", "A");
            // empty has no -of value, so the default path decides the result, and a .txt default
            // fails when .xlsx is required.
            Assert.Throws<EXEArgumentsErrorException>(() => empty.CheckOutputFilePath("-of", Path.Combine(dir, "d.txt"), ".xlsx", EXEArguments.OutputExistsModeCode.Error));
            // Missing folder is created; the empty switch takes the default path.
            Assert.Equal(Path.Combine(dir, "d.xlsx"), empty.CheckOutputFilePath("-of", Path.Combine(dir, "d.xlsx"), ".XLSX", EXEArguments.OutputExistsModeCode.Error).FullName);
            // With -of given, the empty default argument plays no part.
            Assert.Equal(file, a.CheckOutputFilePath("-of", "", ".xlsx", EXEArguments.OutputExistsModeCode.Error).FullName);
            Assert.True(Directory.Exists(Path.GetDirectoryName(file)));
            // Creating the file makes the calls below reach the file-exists case of each mode.
            File.WriteAllText(file, "x");
            Assert.Throws<EXEArgumentsErrorException>(() => a.CheckOutputFilePath("-of", "", ".xlsx", EXEArguments.OutputExistsModeCode.Error));
            Assert.Equal(file, a.CheckOutputFilePath("-of", "", ".xlsx", EXEArguments.OutputExistsModeCode.Overwrite).FullName);
            System.IO.TextReader stdin = Console.In;
            try
            {
                // Reply mode reads one answer per call: n cancels with a UserException, y accepts,
                // and the third call finds the input at its end and is expected to throw again.
                Console.SetIn(new StringReader("n\ny\n"));
                Assert.Equal("Cancel Operation", Assert.Throws<UserException>(() => a.CheckOutputFilePath("-of", "", ".xlsx", EXEArguments.OutputExistsModeCode.Reply)).Message);
                Assert.Equal(file, a.CheckOutputFilePath("-of", "", ".xlsx", EXEArguments.OutputExistsModeCode.Reply).FullName);
                Assert.Throws<UserException>(() => a.CheckOutputFilePath("-of", "", ".xlsx", EXEArguments.OutputExistsModeCode.Reply));
            }
            finally
            {
                // Restores the real console input and deletes the temp folder even when an
                // assertion fails.
                Console.SetIn(stdin);
                Directory.Delete(dir, true);
            }
        }
    }
}
