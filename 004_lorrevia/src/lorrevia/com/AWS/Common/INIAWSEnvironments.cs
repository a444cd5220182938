/*
 * Loads AWS settings once from AWSEnvironments.ini, in the INI folder given by
 * AWSEnvironments.BRGEnvironments, and exposes them through the INIInstance singleton. Each
 * setting is read with a default value passed to its getter. The Endpoints list falls back to a
 * fixed region table whose lines AWSEndpoint parses.
 */
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class INIAWSEnvironments
    {
        private static INIAWSEnvironments s_INIAWSEnvironments;

        private const string c_EC2_HTTPTimeoutMilliseconds = "EC2_HTTPTimeoutMilliseconds";
        private const string c_S3_HTTPTimeoutMilliseconds = "S3_HTTPTimeoutMilliseconds";
        private const string c_RDS_HTTPTimeoutMilliseconds = "RDS_HTTPTimeoutMilliseconds";

        private const string c_EC2InstanceMetaData_FQDN = "EC2InstanceMetaData_FQDN";
        private const string c_EC2InstanceMetaData_Port = "EC2InstanceMetaData_Port";
        private const string c_EC2InstanceMetaData_SecurityCredentials_URI = "EC2InstanceMetaData_SecurityCredentials_URI";
        private const string c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds = "EC2InstanceMetaData_SecurityCredentials_CycleSeconds";
        private const string c_EC2InstanceMetaData_HTTPTimeoutMilliseconds = "EC2InstanceMetaData_HTTPTimeoutMilliseconds";

        private const string c_Endpoints = "Endpoints";

        /// <summary>
        /// Created on first access and reused afterwards; the constructor is private, so this is
        /// the only way to get an instance and the file is read once.
        /// </summary>
        public static INIAWSEnvironments INIInstance
        {
            get
            {
                if (s_INIAWSEnvironments == null)
                {
                    s_INIAWSEnvironments = new INIAWSEnvironments();
                };
                return s_INIAWSEnvironments;
            }
        }

        public int EC2_HttpTimeoutMilliseconds { get; private set; }
        public int S3_HttpTimeoutMilliseconds { get; private set; }
        public int RDS_HttpTimeoutMilliseconds { get; private set; }

        public string EC2InstanceMetaData_FQDN { get; private set; }
        public int EC2InstanceMetaData_Port { get; private set; }
        public string EC2InstanceMetaData_SecurityCredentials_URI { get; private set; }
        public int EC2InstanceMetaData_SecurityCredentials_CycleSeconds { get; private set; }
        public int EC2InstanceMetaData_HTTPTimeoutMilliseconds { get; private set; }

        public string[] Endpoints { get; private set; }

        private INIAWSEnvironments()
        {
            INIFile tINIFile = new INIFile(AWSEnvironments.BRGEnvironments.INIFileFolderPath, "AWSEnvironments.ini", false, false);

            // Timeouts are in milliseconds, with defaults of 90000 for EC2 and S3 and 120000 for
            // RDS.
            EC2_HttpTimeoutMilliseconds = tINIFile[c_EC2_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            S3_HttpTimeoutMilliseconds = tINIFile[c_S3_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            RDS_HttpTimeoutMilliseconds = tINIFile[c_RDS_HTTPTimeoutMilliseconds].GetIntSingleValue(120000);

            // Instance metadata host, port and credentials path, plus the cycle in seconds
            // (default 150) and the request timeout in milliseconds.
            EC2InstanceMetaData_FQDN = tINIFile[c_EC2InstanceMetaData_FQDN].GetStringSingleValue("169.254.169.254");
            EC2InstanceMetaData_Port= tINIFile[c_EC2InstanceMetaData_Port].GetIntSingleValue(80);
            EC2InstanceMetaData_SecurityCredentials_URI = tINIFile[c_EC2InstanceMetaData_SecurityCredentials_URI].GetStringSingleValue("/latest/meta-data/iam/security-credentials/");
            EC2InstanceMetaData_SecurityCredentials_CycleSeconds = tINIFile[c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds].GetIntSingleValue(150);
            EC2InstanceMetaData_HTTPTimeoutMilliseconds = tINIFile[c_EC2InstanceMetaData_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);

            // When the Endpoints key yields no values, the built-in table replaces it, so
            // AWSEndpoint always has regions to parse.
            Endpoints = tINIFile[c_Endpoints].Params;
            if (Endpoints.Length == 0) { Endpoints = doGetDefaultEndpoints(); };
        }
        /// <summary>
        /// Region table in AWSEndpoint's CSV form. Two-field entries default to S3Standard true and
        /// an s3-&lt;system name&gt;.amazonaws.com endpoint. Osaka and both China regions are
        /// marked False, and us-east-1 and the China regions name their own S3 endpoints.
        /// </summary>
        private string[] doGetDefaultEndpoints()
        {
            return new List<string>{
                "US East (Ohio),us-east-2",
                "US East (N. Virginia),us-east-1,True,s3-external-1.amazonaws.com",
                "US West (N. California),us-west-1",
                "US West (Oregon),us-west-2",
                "Canada (Central),ca-central-1",
                "Asia Pacific (Mumbai),ap-south-1",
                "Asia Pacific (Osaka),ap-northeast-3,False",
                "Asia Pacific (Seoul),ap-northeast-2",
                "Asia Pacific (Singapore),ap-southeast-1",
                "Asia Pacific (Sydney),ap-southeast-2",
                "Asia Pacific (Tokyo),ap-northeast-1",
                "China (Beijing),cn-north-1,False,s3.cn-north-1.amazonaws.com.cn",
                "China (Ningxia),cn-northwest-1,False,s3.cn-northwest-1.amazonaws.com.cn",
                "EU (Frankfurt),eu-central-1",
                "EU (Ireland),eu-west-1",
                "EU (London),eu-west-2",
                "EU (Paris),eu-west-3",
                "South America (Sao Paulo),sa-east-1" }.ToArray();
        }
    }

}
