using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using lorrevia.com.BCL.DB;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// 006's copies of the BCL database classes (in LB4TaskTemplate, with the embedded scripts).
    /// No SQL Server runs here, so CreateDB is followed as far as the connection.
    /// </summary>
    public class BCLTests
    {
        /// <summary>
        /// All three scripts are read and formatted before the connection opens: a missing resource
        /// or a bad brace would throw FileNotFoundException or FormatException instead of the
        /// SqlException of the "server" here, a local port that hangs up at once (a closed port
        /// would make SqlClient retry for its whole connect timeout).
        /// </summary>
        [Fact]
        public void CreateDB_FormatsAllScriptsBeforeTheConnectionFails()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            server.AcceptSocketAsync().ContinueWith(accept => accept.Result.Close(), TaskContinuationOptions.OnlyOnRanToCompletion);
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "BCL"));
            File.WriteAllText(Path.Combine(root, "BCL", "BCLDB.ini"), "[DBFQDN]\n127.0.0.1\n[DBPort]\n" + ((IPEndPoint)server.LocalEndpoint).Port + "\n");
            string oldRoot = Environment.GetEnvironmentVariable("BRG_INI_FOLDER");
            Environment.SetEnvironmentVariable("BRG_INI_FOLDER", root);
            try
            {
                Assert.Throws<SqlException>(() => BCLDBCreateClass.CreateDB(root));
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRG_INI_FOLDER", oldRoot);
                server.Stop();
                Directory.Delete(root, true);
            }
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
