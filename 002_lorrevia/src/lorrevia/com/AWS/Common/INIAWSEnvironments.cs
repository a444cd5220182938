/*
 * Loads AWS settings from AWSEnvironments.ini, found in the INI folder of
 * AWSEnvironments.BRGEnvironments, into one shared instance created on first use of
 * INIAWSEnvironments.INIInstance. The private constructor reads each setting once, passing a
 * default with it. The settings are HTTP timeouts for EC2, S3 and RDS, the instance metadata host,
 * port, credentials path and refresh cycle, and the endpoint list. When the Endpoints section
 * yields no entries, a built-in list is used, so AWSEndpoint has entries to parse even without
 * that section.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// AWS Environments.ini の情報
    /// </summary>
    public class INIAWSEnvironments
    {
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        private static INIAWSEnvironments s_INIAWSEnvironments;

        /// <summary>
        /// These strings are the key names looked up in the INI file, so they must match the keys
        /// written there.
        /// </summary>
        private const string c_EC2_HTTPTimeoutMilliseconds = "EC2_HTTPTimeoutMilliseconds";
        private const string c_S3_HTTPTimeoutMilliseconds = "S3_HTTPTimeoutMilliseconds";
        private const string c_RDS_HTTPTimeoutMilliseconds = "RDS_HTTPTimeoutMilliseconds";
        private const string c_EC2InstanceMetaData_FQDN = "EC2InstanceMetaData_FQDN";
        private const string c_EC2InstanceMetaData_Port = "EC2InstanceMetaData_Port";
        private const string c_EC2InstanceMetaData_SecurityCredentials_URI = "EC2InstanceMetaData_SecurityCredentials_URI";
        private const string c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds = "EC2InstanceMetaData_SecurityCredentials_CycleSeconds";
        private const string c_EC2InstanceMetaData_HTTPTimeoutMilliseconds = "EC2InstanceMetaData_HTTPTimeoutMilliseconds";
        private const string c_Endpoints = "Endpoints";
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// INIAWSEnvironments 取得
        /// </summary>
        public static INIAWSEnvironments INIInstance
        {
            get
            {
                if (s_INIAWSEnvironments == null)
                {
                    // Created on first access and kept, so the INI file is read only once per
                    // process.
                    s_INIAWSEnvironments = new INIAWSEnvironments();
                }

                return s_INIAWSEnvironments;
            }
        }

        /// <summary>
        /// EC2 Http接続 TimeoutMilliseconds
        /// </summary>
        public int EC2_HttpTimeoutMilliseconds { get; private set; }

        /// <summary>
        /// S3 Http接続 TimeoutMilliseconds
        /// </summary>
        public int S3_HttpTimeoutMilliseconds { get; private set; }

        /// <summary>
        /// RDS Http接続 TimeoutMilliseconds
        /// </summary>
        public int RDS_HttpTimeoutMilliseconds { get; private set; }

        /// <summary>
        /// メタフェッチ先IPアドレス
        /// </summary>
        public string EC2InstanceMetaData_FQDN { get; private set; }

        /// <summary>
        /// メタフェッチ先Port
        /// </summary>
        public int EC2InstanceMetaData_Port { get; private set; }

        /// <summary>
        /// セキュリティ証明接続 URI
        /// </summary>
        public string EC2InstanceMetaData_SecurityCredentials_URI { get; private set; }

        /// <summary>
        /// セキュリティ証明更新CycleSeconds
        /// </summary>
        public int EC2InstanceMetaData_SecurityCredentials_CycleSeconds { get; private set; }

        /// <summary>
        /// メタフェッチ先通信接続 TimeoutMilliseconds
        /// </summary>
        public int EC2InstanceMetaData_HTTPTimeoutMilliseconds { get; private set; }

        /// <summary>
        /// AWS EndPoint リスト
        /// </summary>
        public string[] Endpoints { get; private set; }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// INIAWSEnvironments
        /// </summary>
        private INIAWSEnvironments()
        {
            INIFile _INIFile = new INIFile(AWSEnvironments.BRGEnvironments.INIFileFolderPath, "AWSEnvironments.ini", false, false);

            // Timeout defaults are 90000 ms, or 90 seconds, for EC2, S3 and metadata calls, and
            // 120000 ms, or 120 seconds, for RDS.
            EC2_HttpTimeoutMilliseconds = _INIFile[c_EC2_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            S3_HttpTimeoutMilliseconds = _INIFile[c_S3_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            RDS_HttpTimeoutMilliseconds = _INIFile[c_RDS_HTTPTimeoutMilliseconds].GetIntSingleValue(120000);
            EC2InstanceMetaData_FQDN = _INIFile[c_EC2InstanceMetaData_FQDN].GetStringSingleValue("169.254.169.254");
            EC2InstanceMetaData_Port = _INIFile[c_EC2InstanceMetaData_Port].GetIntSingleValue(80);
            EC2InstanceMetaData_SecurityCredentials_URI = _INIFile[c_EC2InstanceMetaData_SecurityCredentials_URI].GetStringSingleValue("/latest/meta-data/iam/security-credentials/");
            // The default refresh cycle is 150 seconds, that is, two and a half minutes.
            EC2InstanceMetaData_SecurityCredentials_CycleSeconds = _INIFile[c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds].GetIntSingleValue(150);
            EC2InstanceMetaData_HTTPTimeoutMilliseconds = _INIFile[c_EC2InstanceMetaData_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            // Each value under Endpoints is one region entry, in the comma-separated format that
            // AWSEndpoint parses.
            Endpoints = _INIFile[c_Endpoints].Params;

            // Endpoints ファイルが消えたの場合の初期値
            if (Endpoints.Length == 0)
            {
                Endpoints = doGetDefaultEndpoints();
            }
        }

        /// <summary>
        /// Setup_Endpoints Default 取得
        /// </summary>
        /// <returns></returns>
        private string[] doGetDefaultEndpoints()
        {
            // Entries have two to four fields: display name, system name, S3Standard flag and S3
            // endpoint host. Eighteen regions are listed. The three marked False (Osaka, Beijing
            // and Ningxia) are left out of AWSEndpoints_S3Standard, and the three entries with a
            // fourth field use that host instead of the built one.
            return new System.Collections.Generic.List<string>()
            {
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
"South America (Sao Paulo),sa-east-1",
            }.ToArray();
        }
    }
}
