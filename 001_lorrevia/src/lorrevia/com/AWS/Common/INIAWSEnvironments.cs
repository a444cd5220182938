/*
 * Loads the AWS settings from AWSEnvironments.ini in the folder given by
 * AWSEnvironments.BRGEnvironments and exposes them as read-only properties. The private
 * constructor is reached only through INIInstance, which creates it once, so every caller shares
 * one copy read on first use. Each setting takes the value under its key or the literal default
 * passed with it. The region list falls back to a fixed set of CSV lines that AWSEndpoint parses.
 */
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class INIAWSEnvironments
    {
        private static INIAWSEnvironments s_INIAWSEnvironments;
        /// <summary>
        /// Created on the first read and reused afterwards; the file is not read again while the
        /// process runs.
        /// </summary>
        public static INIAWSEnvironments INIInstance
        {
            get
            {
                if(s_INIAWSEnvironments == null)
                {
                    s_INIAWSEnvironments = new INIAWSEnvironments();
                }
                return s_INIAWSEnvironments;
            }
        }

        
        private INIAWSEnvironments():base()
        {
            // The literal passed with each key is its default: 90000 ms for the EC2 and S3
            // timeouts and 120000 ms for RDS, plus the metadata host, port, URI, 150-second cycle
            // and 90000 ms metadata timeout below.
            var tINIFile = new INIFile(AWSEnvironments.BRGEnvironments.INIFileFolderPath, "AWSEnvironments.ini", false, false);
            
            EC2_HttpTimeoutMilliseconds = tINIFile[c_EC2_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            S3_HttpTimeoutMilliseconds = tINIFile[c_S3_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            RDS_HttpTimeoutMilliseconds = tINIFile[c_RDS_HTTPTimeoutMilliseconds].GetIntSingleValue(120000);

            EC2InstanceMetaData_FQDN = tINIFile[c_EC2InstanceMetaData_FQDN].GetStringSingleValue("169.254.169.254");
            EC2InstanceMetaData_Port = tINIFile[c_EC2InstanceMetaData_Port].GetIntSingleValue(80);
            EC2InstanceMetaData_SecurityCredentials_URI = tINIFile[c_EC2InstanceMetaData_SecurityCredentials_URI].GetStringSingleValue("/latest/meta-data/iam/security-credentials/");
            EC2InstanceMetaData_SecurityCredentials_CycleSeconds = tINIFile[c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds].GetIntSingleValue(150);
            EC2InstanceMetaData_HTTPTimeoutMilliseconds = tINIFile[c_EC2InstanceMetaData_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
            
            // Endpoints from the file replace the built-in list completely; the defaults are used
            // only when the key yields zero lines and are never merged with configured ones.
            Endpoints = tINIFile[c_Endpoints].Params;
            if(Endpoints.Length == 0)
            {
                Endpoints = doGetDefaultEndpoints();
            }

        }


        private const string c_EC2_HTTPTimeoutMilliseconds = "EC2_HTTPTimeoutMilliseconds";
        public int EC2_HttpTimeoutMilliseconds{get;private set;}

        private const string c_S3_HTTPTimeoutMilliseconds = "S3_HTTPTimeoutMilliseconds";
        public int S3_HttpTimeoutMilliseconds{get;private set;}

        private const string c_RDS_HTTPTimeoutMilliseconds = "RDS_HTTPTimeoutMilliseconds";
        public int RDS_HttpTimeoutMilliseconds{get;private set;}

		//EC2インスタンスメタデータ
        private const string c_EC2InstanceMetaData_FQDN = "EC2InstanceMetaData_FQDN";
        public string EC2InstanceMetaData_FQDN{get;private set;}

        private const string c_EC2InstanceMetaData_Port = "EC2InstanceMetaData_Port";
        public int EC2InstanceMetaData_Port{get;private set;}

        private const string c_EC2InstanceMetaData_SecurityCredentials_URI = "EC2InstanceMetaData_SecurityCredentials_URI";
        public string EC2InstanceMetaData_SecurityCredentials_URI{get;private set;}

        private const string c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds = "EC2InstanceMetaData_SecurityCredentials_CycleSeconds";
        public int EC2InstanceMetaData_SecurityCredentials_CycleSeconds{get;private set;}

        private const string c_EC2InstanceMetaData_HTTPTimeoutMilliseconds = "EC2InstanceMetaData_HTTPTimeoutMilliseconds";
        public int EC2InstanceMetaData_HTTPTimeoutMilliseconds{get;private set;}

		// AWSエンドポイント
        private const string c_Endpoints = "Endpoints";
        public string[] Endpoints{get;private set;}
		/// <summary>
		/// Each line follows AWSEndpoint's CSV form. Two fields keep S3Standard true with an
		/// endpoint of s3-&lt;system&gt;.amazonaws.com, and a third field of False removes the
		/// region from AWSEndpoints_S3Standard. A fourth field sets its own S3 endpoint, as for
		/// us-east-1 and the two China regions. A new array is built on each call.
		/// </summary>
		private string[] doGetDefaultEndpoints()
        {
            return new List<string>()
                   {"US East (Ohio),us-east-2",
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
                    "South America (Sao Paulo),sa-east-1"}.ToArray();
        }
    }
}
