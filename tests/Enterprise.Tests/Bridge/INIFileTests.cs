/*
 * Writes a small INI file to a temporary folder and checks how INIFile reads sections and their
 * values, including the defaults returned for missing, empty and non-numeric entries and for a
 * missing file.
 */
using System;
using System.IO;
using lorrevia.com.Bridge.Common;
using Xunit;

namespace Enterprise.Tests.Bridge
{
    public class INIFileTests
    {
        [Fact]
        public void Values_DefaultsAndParams()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Text before the first section and lines starting with ; are expected to be skipped,
            // values trimmed and blank lines ignored.
            File.WriteAllText(Path.Combine(dir, "a.ini"), "ignored\n; comment\n[BaseURL]\n  http://center:1  \n\n[Endpoints]\nA,a\n;B,b\nC,c\n[Port]\n81\n[Bad]\nx1\n[None]\n");
            try
            {
                INIFile ini = new INIFile(dir, "a.ini", false, false);
                // Section names are expected to match regardless of case.
                Assert.Equal("http://center:1", ini["baseurl"].GetStringSingleValue("d"));
                Assert.Equal(new[] { "A,a", "C,c" }, ini["Endpoints"].Params);
                // With several lines in a section, the first one is the single value.
                Assert.Equal("A,a", ini["Endpoints"].GetStringSingleValue("d"));
                Assert.Equal(81, ini["Port"].GetIntSingleValue(1));
                // x1 is not a number, so the default 7 is expected.
                Assert.Equal(7, ini["Bad"].GetIntSingleValue(7));
                Assert.Equal("d", ini["None"].GetStringSingleValue("d"));
                Assert.Empty(ini["Missing"].Params);
                // A file that does not exist is expected to behave as empty instead of throwing.
                INIFile missing = new INIFile(dir, "none.ini", false, false);
                Assert.Equal(5, missing["Port"].GetIntSingleValue(5));
                Assert.Empty(missing["Endpoints"].Params);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
