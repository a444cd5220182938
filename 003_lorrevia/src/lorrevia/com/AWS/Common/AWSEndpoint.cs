/*
 * Describes AWS regions parsed from the endpoint strings in INIAWSEnvironments and offers lookups
 * over them. Each string is CSV with a display name, a system name, an optional S3Standard flag
 * and an optional S3 host. Two lazily built static arrays cache all regions and the S3Standard
 * subset, both sorted by system name ignoring case.
 */
using lorrevia.com.Bridge.Common;
using System.Collections.Generic;

namespace lorrevia.com.AWS.Common
{
	public class AWSEndpoint
	{
		private static AWSEndpoint[] s_AWSEndpoints;
		private static AWSEndpoint[] s_AWSEndpoints_S3Standard;
		public static string SystemName_Tokyo { get { return "ap-northeast-1"; } }
		public static string SystemName_Singapore { get { return "ap-southeast-1"; } }

		public static AWSEndpoint[] AWSEndpoints
		{
			get
			{
				if (s_AWSEndpoints == null)
				{
					List<AWSEndpoint> aAWSEndpointList = new List<AWSEndpoint>();
					foreach (string aEndpointString in INIAWSEnvironments.INIInstance.Endpoints)
					{
						aAWSEndpointList.Add(new AWSEndpoint(aEndpointString));
					}
					// The array order comes from Compare, by system name ignoring case, not from
					// the order in the settings.
					aAWSEndpointList.Sort(Compare);
					s_AWSEndpoints = aAWSEndpointList.ToArray();
				}
				return s_AWSEndpoints;
			}
		}
		public static AWSEndpoint[] AWSEndpoints_S3Standard
		{
			get
			{
				if (s_AWSEndpoints_S3Standard == null)
				{
					List<AWSEndpoint> aAWSEndpointList = new List<AWSEndpoint>();
					foreach (string aEndpointString in INIAWSEnvironments.INIInstance.Endpoints)
					{
						// Endpoints in this array are separate instances from those in
						// AWSEndpoints.
						AWSEndpoint aAWSEndpoint = new AWSEndpoint(aEndpointString);
						if (aAWSEndpoint.S3Standard)
						{
							aAWSEndpointList.Add(aAWSEndpoint);
						}
					}
					aAWSEndpointList.Sort(Compare);
					s_AWSEndpoints_S3Standard = aAWSEndpointList.ToArray();
				}
				return s_AWSEndpoints_S3Standard;
			}
		}
		public static AWSEndpoint GetAWSEndpoint(string inRegionSystemName)
		{
			foreach (AWSEndpoint aAWSEndpoint in AWSEndpoints)
			{
				if (string.Compare(aAWSEndpoint.SystemName, inRegionSystemName, true) == 0)
				{
					return aAWSEndpoint;
				}
			}
			return null;
		}
		public static string GetAWSRegionDisplayName(string inRegionSystemName)
		{
			AWSEndpoint aAWSEndpoint = GetAWSEndpoint(inRegionSystemName);
			if (aAWSEndpoint == null)
			{
				// An unknown region falls back to its own system name, so the caller still has
				// something to show.
				return inRegionSystemName;
			}
			return aAWSEndpoint.DisplayName;
		}
		public string DisplayName { get; private set; }
		public string SystemName { get; private set; }
		public string EditedAWSEndpoint { get { return SystemName + "/" + DisplayName; } }
		public bool S3Standard { get; private set; }
		public string S3Endpoint { get; private set; }
		public AWSEndpoint(string inEndpointString)
		{
			CSVString = inEndpointString;
		}
		public string CSVString
		{
			get {
				// The getter always writes all four fields, so a derived S3 host becomes explicit
				// when the string is written back.
				CSV aCSV = new CSV(4);
				aCSV[0] = DisplayName;
				aCSV[1] = SystemName;
				aCSV[2] = S3Standard.ToString();
				aCSV[3] = S3Endpoint;
				return aCSV.Plain;
			}
			private set {
				CSV aCSV = new CSV(value, CSV.StringStyle.Plain);
				DisplayName = aCSV[0];
				SystemName = aCSV[1];
				// A two-field string counts as S3Standard; a third field must read "True" or
				// "False", ignoring case, or bool.Parse throws.
				if (aCSV.Items.Length == 2)
				{
					S3Standard = true;
				}
				else
				{
					S3Standard = bool.Parse(aCSV[2]);
				}
				if (aCSV.Items.Length < 4)
				{
					// Without a fourth field the host is derived: ap-northeast-1 gives
					// s3-ap-northeast-1.amazonaws.com.
					S3Endpoint = "s3-" + SystemName + ".amazonaws.com";
				}
				else
				{
					S3Endpoint = aCSV[3];
				}
			}
		}
		public static int Compare(AWSEndpoint inX, AWSEndpoint inY)
		{
			return string.Compare(inX.SystemName, inY.SystemName, true);
		}
	}
}
