using System;
using System.IO;
using System.Reflection;
using lorrevia.com.AWS.Common;
using lorrevia.com.Bridge.Common;
using Xunit;

namespace Enterprise.Tests.Programs
{
    /// <summary>
    /// 006's copies of AWSCredential and AWSEndpoint (compiled into LB4TaskTemplate).
    /// </summary>
    public class AWSTests
    {
        [Fact]
        public void CredentialString_GivesTheSameKeysBack()
        {
            AWSCredential credential = new AWSCredential(AWSCredential.GetCredentialString("AKIASTANDIN0001", "secret/with+chars="));

            Assert.Equal("AKIASTANDIN0001", credential.AccessKey);
            Assert.Equal("secret/with+chars=", credential.SecretAccessKey);
        }

        [Fact]
        public void ShortCredentialString_IsRefused()
        {
            // 36 bytes: the header alone, encoded with the key of the credential strings.
            string shortString = ConvertMethod.Byte2Base64(new CryptoP1("ENCODE_KEY_PLACEHOLDER", "ENCODE_KEY_PLACEHOLDER", true).Encode(new byte[36]));

            UserException e = Assert.Throws<UserException>(() => new AWSCredential(shortString));
            Assert.Equal("CredentialString Decode Error(Too Short)", e.Message);
        }

        [Fact]
        public void Endpoints_ComeFromTheINIFile_ElseFromTheBuiltInList()
        {
            AWSEndpoint fromINI = Assert.Single(doLoadEndpoints(Path.Combine(ProgramRunner.RepositoryRoot, "stubs", "INI", "AWS")));
            Assert.Equal("us-east-1", fromINI.SystemName);
            Assert.Equal("http://127.0.0.1:5481", fromINI.S3Endpoint);

            string emptyFolder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Assert.Equal(18, doLoadEndpoints(emptyFolder).Length);
            }
            finally
            {
                Directory.Delete(emptyFolder);
            }
        }

        /// <summary>
        /// Drops the settings read so far and points them at inFolder (an absolute system code
        /// is its own INI folder), then reads the endpoints again.
        /// </summary>
        private static AWSEndpoint[] doLoadEndpoints(string inFolder)
        {
            doSetStatic(typeof(AWSEnvironments), "s_BRGEnvironments", new BRGEnvironments(inFolder));
            doSetStatic(typeof(INIAWSEnvironments), "s_INIAWSEnvironments", null);
            doSetStatic(typeof(AWSEndpoint), "s_AWSEndpoints", null);
            return AWSEndpoint.AWSEndpoints;
        }

        private static void doSetStatic(Type inType, string inField, object inValue)
        {
            inType.GetField(inField, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, inValue);
        }
    }
}
