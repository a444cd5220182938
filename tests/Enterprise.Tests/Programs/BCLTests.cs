using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using lorrevia.com.BCL.DB;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// 006's copies of the BCL database classes (in LB4TaskTemplate, with the embedded scripts).
    /// CreateDB runs against the SQL Server stand-in.
    /// </summary>
    public class BCLTests
    {
        /// <summary>
        /// CreateDB against the SQL Server stand-in (stubs/start.sh), which writes each batch it
        /// receives to stubs/run/sqlserver.log followed by a "GO" line: the three scripts arrive in
        /// order, filled in from BCLDB.ini and the given folder.
        /// </summary>
        [Fact]
        public void CreateDB_SendsTheDatabaseUserAndTableScriptsInOrder()
        {
            string aLog = Path.Combine(ProgramRunner.RepositoryRoot, "stubs", "run", "sqlserver.log");
            long aStart = new FileInfo(aLog).Length;
            string aFolder = Path.Combine(Path.GetTempPath(), "bcldb");
            string oldRoot = Environment.GetEnvironmentVariable("BRG_INI_FOLDER");
            Environment.SetEnvironmentVariable("BRG_INI_FOLDER", Path.Combine(ProgramRunner.RepositoryRoot, "stubs", "INI"));
            try
            {
                BCLDBCreateClass.CreateDB(aFolder);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRG_INI_FOLDER", oldRoot);
            }

            string aSent;
            using (FileStream aStream = new FileStream(aLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                aStream.Seek(aStart, SeekOrigin.Begin);
                aSent = new StreamReader(aStream).ReadToEnd();
            }
            string[] aBatches = Regex.Split(aSent.Trim(), @"^GO\r?$", RegexOptions.Multiline)
                .Select(b => b.Trim()).Where(b => b.Length > 0).ToArray();
            Assert.Equal(3, aBatches.Length);
            Assert.Contains("CREATE DATABASE [BCLDB]", aBatches[0]);
            Assert.Contains("FILENAME = N'" + Path.Combine(aFolder, "BCLDB.mdf") + "', SIZE = 1024MB", aBatches[0]);
            Assert.Contains("FILENAME = N'" + Path.Combine(aFolder, "BCLDB_log.ldf") + "', SIZE = 512MB", aBatches[0]);
            Assert.StartsWith("CREATE LOGIN [bcluser] WITH PASSWORD = N'bclpassword', DEFAULT_DATABASE = [BCLDB];", aBatches[1]);
            Assert.Contains("CREATE USER [bcluser] FOR LOGIN [bcluser];", aBatches[1]);
            Assert.StartsWith("USE [BCLDB];", aBatches[2]);
            Assert.Contains("CREATE TABLE [dbo].[CostMove]", aBatches[2]);
            Assert.Contains("CREATE TABLE [dbo].[CostPerson]", aBatches[2]);
        }

        [Theory]
        [InlineData("Sales", " Tanaka ", "(Sales)Tanaka")]
        [InlineData("\uFF08Sales\uFF09", "Tanaka", "(Sales)Tanaka")]
        [InlineData("(Sales)", "Tanaka", "(Sales)Tanaka")]
        public void EditPersonName_WrapsTheDepartmentOnce(string inDepartmentName, string inPersonName, string inExpected)
        {
            Assert.Equal(inExpected, CostPerson.EditPersonName(inDepartmentName, inPersonName));
        }
    }
}
