/*
 * Runs the upload and download programs end to end as separate processes and checks their effects
 * from outside. Those effects are the object listing of the storage endpoint on port 5481 and the
 * transport records the service on port 5480 returns. Every test goes through doUpload or
 * doDownload, which fix the owner option and hand off to ProgramRunner. The tests then read state
 * back through doListObjects, doGetTransport and doGetTree. All tests share the owner's key
 * prefix, so what a run stored is measured as the difference between listings taken before and
 * after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// LB4UploadData (005) and LB4DownloadData (002) run against the stand-ins: the service on
    /// 127.0.0.1:5480 (data of stubs/LB4Center/data.json, owner OWNER01) and S3 on 127.0.0.1:5481.
    /// </summary>
    public class DataTransportTests
    {
        /// <summary>
        /// Owner ID used in the storage key prefix and in the service URL path. The programs are
        /// given the owner code OWNER01 instead, so both must name the same owner in the service's
        /// data.
        /// </summary>
        private const string c_OwnerID = "A0000000000000000000000000000001";
        // Step instances: 101 uploads; 102 step without upload; 103 step not Complete;
        // 104 step of a cancelled task (accepted); 105 step of a running task.
        private const string c_StepInstance = "20000000000000000000000000000";
        /// <summary>
        /// Prefix for transport IDs. The refused-download cases append 101 to 103, and one upload
        /// case passes it with -tid alongside -sid.
        /// </summary>
        private const string c_Transport = "30000000000000000000000000000";

        private static readonly HttpClient s_HttpClient = new HttpClient();

        private static ProgramRunner.Result doUpload(string inInput, params string[] inArguments)
        {
            // Prepends -o OWNER01 so callers pass only their own options; inInput is written to
            // the program's standard input as answers to its prompts.
            return ProgramRunner.Run("005", "LB4UploadData", inInput, new[] { "-o", "OWNER01" }.Concat(inArguments).ToArray());
        }

        private static ProgramRunner.Result doDownload(string inInput, string inTransportID, string inOutputFolder)
        {
            return ProgramRunner.Run("002", "LB4DownloadData", inInput, "-o", "OWNER01", "-tid", inTransportID, "-of", inOutputFolder);
        }

        /// <summary>
        /// The owner's objects in the S3 stand-in's bucket: key -> size.
        /// </summary>
        private static Dictionary<string, long> doListObjects()
        {
            // Waits synchronously through .Result. The prefix query limits the listing to keys
            // under this owner's ID followed by a slash.
            XDocument aList = XDocument.Parse(s_HttpClient.GetStringAsync("http://127.0.0.1:5481/lb4-transport?prefix=" + c_OwnerID + "/").Result);
            // Element names in the listing carry the document's default namespace, so lookups must
            // be qualified with it or they find nothing.
            XNamespace aNS = aList.Root.Name.Namespace;
            // One entry per Contents element, mapping its Key to its Size in bytes; ToDictionary
            // would throw if a key appeared twice.
            return aList.Descendants(aNS + "Contents").ToDictionary(item => (string)item.Element(aNS + "Key"), item => (long)item.Element(aNS + "Size"));
        }

        private static JObject doGetTransport(string inTransportID)
        {
            return JObject.Parse(s_HttpClient.GetStringAsync("http://127.0.0.1:5480/lb4api/2019-01-10/Owners/" + c_OwnerID + "/Transports/" + inTransportID).Result);
        }

        /// <summary>
        /// Relative paths of every file and folder under inRoot, sorted.
        /// </summary>
        private static string[] doGetTree(string inRoot)
        {
            // Ordinal ordering makes the input and output trees comparable regardless of culture
            // or the order the file system returns entries. Folders are entries too, so empty ones
            // must survive the round trip.
            return Directory.GetFileSystemEntries(inRoot, "*", SearchOption.AllDirectories).Select(path => Path.GetRelativePath(inRoot, path)).OrderBy(path => path, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void UploadedFolder_IsDownloadedAsTheSameTree()
        {
            // A GUID-named root keeps repeated runs apart; the finally block removes it whatever
            // the outcome.
            string root = Path.Combine(Path.GetTempPath(), "DataTransportTests_" + Guid.NewGuid().ToString("N"));
            string input = Path.Combine(root, "in");
            string output = Path.Combine(root, "out");
            try
            {
                Directory.CreateDirectory(Path.Combine(input, "sub", "deeper"));
                // A folder with no files checks that empty directories also come back after
                // download.
                Directory.CreateDirectory(Path.Combine(input, "empty"));
                File.WriteAllText(Path.Combine(input, "a.txt"), "first file");
                File.WriteAllText(Path.Combine(input, "sub", "deeper", "c.txt"), "third file");
                // Random bytes do not compress, so the ZIP takes three pieces of 1 MB (LB4API.ini).
                byte[] big = new byte[2500000];
                // The fixed seed gives the same bytes on every run, so the piece count is
                // reproducible: 2,500,000 bytes is about 2.38 MB, which needs three 1 MB pieces.
                new Random(6).NextBytes(big);
                File.WriteAllBytes(Path.Combine(input, "sub", "big.bin"), big);
                // Taken before the upload so that objects left by earlier runs are excluded from
                // the new pieces below.
                Dictionary<string, long> before = doListObjects();

                // Y answers the program's confirmation prompt.
                ProgramRunner.Result upload = doUpload("Y\n", "-sid", c_StepInstance + "101", "-if", input);
                Assert.True(upload.ExitCode == 0, upload.Output);

                // Keys: OwnerID/TaskInstanceID/DataTransportID/BaseKey/piece number.
                KeyValuePair<string, long>[] pieces = doListObjects().Where(item => before.ContainsKey(item.Key) == false).OrderBy(item => item.Key, StringComparer.Ordinal).ToArray();
                // Exactly three new objects means the ZIP was split into three pieces; any other
                // count fails here.
                Assert.Equal(3, pieces.Length);
                // All pieces share the first four key segments, so the first piece is enough to
                // find the task instance, the transport and the base key.
                string[] key = pieces[0].Key.Split('/');
                Assert.Equal("10000000000000000000000000000101", key[1]);
                JObject transport = doGetTransport(key[2]);
                Assert.Equal("STEP_SCRIPT", (string)transport["StepCD"]);
                Assert.Equal(key[3], (string)transport["BaseKey"]);
                Assert.Equal(1, (int)transport["PieceSizeMB"]);
                Assert.Equal(3, (int)transport["PieceCount"]);
                // DataLength must equal the summed sizes of the stored pieces, tying the service
                // record to what storage holds.
                Assert.Equal(pieces.Sum(item => item.Value), (long)transport["DataLength"]);

                ProgramRunner.Result download = doDownload("Y\n", key[2], output);
                Assert.True(download.ExitCode == 0, download.Output);
                string[] tree = doGetTree(input);
                // Comparing sorted trees checks every name and folder, including the empty one;
                // file contents are checked next.
                Assert.Equal(tree, doGetTree(output));
                // Only files have bytes to compare, so folders are filtered out; the relative path
                // serves as the failure message.
                foreach (string file in tree.Where(path => File.Exists(Path.Combine(input, path))))
                {
                    Assert.True(File.ReadAllBytes(Path.Combine(input, file)).SequenceEqual(File.ReadAllBytes(Path.Combine(output, file))), file);
                }
                // The successful download above must have raised DownloadCount to exactly 1.
                Assert.Equal(1, (int)doGetTransport(key[2])["DownloadCount"]);

                // The output folder now exists: answering N to its removal keeps it and records nothing.
                ProgramRunner.Result kept = doDownload("Y\nN\n", key[2], output);
                // Exit code 8 is the refusal or cancel code these tests expect from every program.
                Assert.Equal(8, kept.ExitCode);
                Assert.Contains("Cancel Operation", kept.Output);
                Assert.Equal(tree, doGetTree(output));
                // DownloadCount stays at 1, so a declined download is not counted.
                Assert.Equal(1, (int)doGetTransport(key[2])["DownloadCount"]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Each case gives the expected message fragment and the extra options. The case without
        /// options passes an empty params array and must be refused for lacking both -sid and -tid.
        /// </summary>
        [Theory]
        [InlineData("Spacified -sid and -tid", "-sid", c_StepInstance + "101", "-tid", c_Transport + "101")]
        [InlineData("Not Spacified -sid and -tid")]
        [InlineData("Invalid -sid", "-sid", "NOT-A-GUID")]
        [InlineData("Step Data Upload Not Allowed", "-sid", c_StepInstance + "102")]
        [InlineData("Step Status Error (Abort)", "-sid", c_StepInstance + "103")]
        [InlineData("Task Status Error (Running)", "-sid", c_StepInstance + "105")]
        [InlineData("Cancel Operation", "-sid", c_StepInstance + "104")]
        public void RefusedOrDeclinedUpload_ExitsWith8AndSendsNothing(string inMessage, params string[] inArguments)
        {
            // Only the count is compared, so any object added under the owner's prefix during the
            // run fails the test.
            int before = doListObjects().Count;

            // Any existing folder will do: nothing is zipped. The answer (N) is read only by the
            // last case.
            ProgramRunner.Result result = doUpload("N\n", inArguments.Concat(new[] { "-if", Path.Combine(ProgramRunner.RepositoryRoot, "stubs", "INI") }).ToArray());

            Assert.Equal(8, result.ExitCode);
            Assert.Contains(inMessage, result.Output);
            Assert.Equal(before, doListObjects().Count);
        }

        [Theory]
        [InlineData("Data Removed", c_Transport + "101")]
        [InlineData("Data Not Found (Direction Type Error)", c_Transport + "102")]
        [InlineData("Data Not Found (Data Type Error)", c_Transport + "103")]
        [InlineData("Invalid -tid", "NOT-A-GUID")]
        public void RefusedDownload_ExitsWith8WithoutOutput(string inMessage, string inTransportID)
        {
            // The test never creates this folder, so its absence afterwards shows the refused
            // program wrote nothing.
            string output = Path.Combine(Path.GetTempPath(), "DataTransportTests_" + Guid.NewGuid().ToString("N"));

            ProgramRunner.Result result = doDownload("Y\n", inTransportID, output);

            Assert.Equal(8, result.ExitCode);
            Assert.Contains(inMessage, result.Output);
            Assert.False(Directory.Exists(output));
        }
    }
}
