/*
 * Loads AWS client settings once from AWSEnvironments.ini in the folder given by
 * AWSEnvironments.BRGEnvironments and exposes them through the INIInstance singleton. Each
 * timeout, metadata host, port, URI and cycle is read with a built-in default handed to the INI
 * reader. The endpoint list falls back to a built-in region list, whose entries AWSEndpoint
 * parses.
 */
using lorrevia.com.Bridge.Common;
using System.Collections.Generic;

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
		public static INIAWSEnvironments INIInstance
		{
			get
			{
				// Created on first access and then reused, so edits to the file after that point
				// do not reach this instance.
				if (s_INIAWSEnvironments == null)
				{
					s_INIAWSEnvironments = new INIAWSEnvironments();
				}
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
		/// <summary>
		/// Private, so INIInstance is the only way to obtain the settings.
		/// </summary>
		private INIAWSEnvironments()
		{
			INIFile aINIFile = new INIFile(AWSEnvironments.BRGEnvironments.INIFileFolderPath, "AWSEnvironments.ini", false, false);
			// These defaults are milliseconds: 90000 is 90 seconds for EC2, S3 and metadata calls,
			// and 120000 is 120 seconds for RDS.
			EC2_HttpTimeoutMilliseconds = aINIFile[c_EC2_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
			S3_HttpTimeoutMilliseconds = aINIFile[c_S3_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
			RDS_HttpTimeoutMilliseconds = aINIFile[c_RDS_HTTPTimeoutMilliseconds].GetIntSingleValue(120000);
			EC2InstanceMetaData_FQDN = aINIFile[c_EC2InstanceMetaData_FQDN].GetStringSingleValue("169.254.169.254");
			EC2InstanceMetaData_Port = aINIFile[c_EC2InstanceMetaData_Port].GetIntSingleValue(80);
			EC2InstanceMetaData_SecurityCredentials_URI = aINIFile[c_EC2InstanceMetaData_SecurityCredentials_URI].GetStringSingleValue("/latest/meta-data/iam/security-credentials/");
			// This cycle is in seconds, 150 by default, unlike the millisecond timeouts.
			EC2InstanceMetaData_SecurityCredentials_CycleSeconds = aINIFile[c_EC2InstanceMetaData_SecurityCredentials_CycleSeconds].GetIntSingleValue(150);
			EC2InstanceMetaData_HTTPTimeoutMilliseconds = aINIFile[c_EC2InstanceMetaData_HTTPTimeoutMilliseconds].GetIntSingleValue(90000);
			Endpoints = aINIFile[c_Endpoints].Params;

			// Endpoints from the file replace the built-in list entirely; the defaults apply only
			// when the file lists none.
			if (Endpoints.Length==0)
			{
				Endpoints = doGetDefaultEndpoints();
			}
		}
		private string[] doGetDefaultEndpoints()
		{
			// Each entry is display name and system name, optionally followed by an S3Standard
			// flag and an S3 host; two-field entries get S3Standard true and an s3-<system
			// name>.amazonaws.com host from AWSEndpoint.
			return new List<string>()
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
				"South America (Sao Paulo),sa-east-1"
			}.ToArray();
		}
	}
}
