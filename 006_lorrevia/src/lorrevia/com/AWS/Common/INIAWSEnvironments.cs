/*
 * Loads AWS settings from AWSEnvironments.ini, in the folder given by
 * AWSEnvironments.BRGEnvironments, and exposes them as read-only properties. The first access to
 * INIInstance runs the private constructor, and later accesses reuse the same object. Each value
 * is read under a fixed key with a built-in default. When the file supplies no endpoints, a
 * built-in region table is used instead, and AWSEndpoint parses these endpoint strings.
 */
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class INIAWSEnvironments
    {
        private static INIAWSEnvironments s_INIAWSEnvironments;
        /// <summary>
        /// Each constant is the key looked up in the INI file, so these strings must match the
        /// file's entry names.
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


        public static INIAWSEnvironments INIInstance
        {
            get
            {
                if (s_INIAWSEnvironments == null)
                {
                    s_INIAWSEnvironments = new INIAWSEnvironments();
                }
                return s_INIAWSEnvironments;
            }
        }


        public int EC2_HttpTimeoutMilliseconds
        {
            get;
            private set;
        }
        public int S3_HttpTimeoutMilliseconds
        {
            get;
            private set;
        }
        public int RDS_HttpTimeoutMilliseconds
        {
            get;
            private set;
        }

        public string EC2InstanceMetaData_FQDN
        {
            get;
            private set;
        }
        public int EC2InstanceMetaData_Port
        {
            get;
            private set;
        }
        public string EC2InstanceMetaData_SecurityCredentials_URI
        {
            get;
            private set;
        }
        public int EC2InstanceMetaData_SecurityCredentials_CycleSeconds
        {
            get;
            private set;
        }
        public int EC2InstanceMetaData_HTTPTimeoutMilliseconds
        {
            get;
            private set;
        }
        public string[] Endpoints
        {
            get;
            private set;
        }


        private INIAWSEnvironments()
        {
            INIFile ini = new INIFile(AWSEnvironments.BRGEnvironments.INIFileFolderPath, "AWSEnvironments.ini", false, false);


            // Defaults are in milliseconds: 90 000 for EC2, S3 and the metadata request, and 120
            // 000 for RDS.
            this.EC2_HttpTimeoutMilliseconds = ini[c_EC2_HTTPTimeoutMilliseconds].GetIntSingleValue(90 * 1000);
            this.S3_HttpTimeoutMilliseconds = ini[c_S3_HTTPTimeoutMilliseconds].GetIntSingleValue(90 * 1000);
            this.RDS_HttpTimeoutMilliseconds = ini[c_RDS_HTTPTimeoutMilliseconds].GetIntSingleValue(120 * 1000);

            // The metadata defaults give the host, port 80 and the credentials path for the EC2
            // instance metadata service. The credentials cycle defaults to 150 seconds.
            this.EC2InstanceMetaData_FQDN = ini[c_EC2InstanceMetaData_FQDN].GetStringSingleValue("169.254.169.254");
            this.EC2InstanceMetaData_Port = ini[c_EC2InstanceMetaData_Port].GetIntSingleValue(80);
            this.EC2InstanceMetaData_SecurityCredentials_URI = ini[c_EC2InstanceMetaData_SecurityCredentials_URI].GetStringSingleValue("/latest/meta-data/iam/security-credentials/");
            this.EC2InstanceMetaData_SecurityCredentials_CycleSeconds = ini[c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds].GetIntSingleValue(150);
            this.EC2InstanceMetaData_HTTPTimeoutMilliseconds = ini[c_EC2InstanceMetaData_HTTPTimeoutMilliseconds].GetIntSingleValue(90 * 1000);

            // Endpoints from the file replace the built-in table entirely; the defaults are used
            // when the key yields no values.
            this.Endpoints = ini[c_Endpoints].Params;
            if (this.Endpoints.Length == 0)
            {
                this.Endpoints = doGetDefaultEndpoints();
            }
        }

        /// <summary>
        /// Each entry is a display name, a system name, an optional S3Standard flag and an optional
        /// S3 endpoint. Of these 18 entries, Osaka and the two China entries set S3Standard to
        /// False. N. Virginia and the China entries give their own S3 endpoint, and the rest get
        /// the derived one.
        /// </summary>
        private string[] doGetDefaultEndpoints()
        {
            return new List<string>() {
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
                "South America (Sao Paulo),sa-east-1"
                }.ToArray();
        }


    }
}
