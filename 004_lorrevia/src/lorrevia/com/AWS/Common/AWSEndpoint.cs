/*
 * Describes AWS regions parsed from CSV lines of the form
 * DisplayName,SystemName[,S3Standard[,S3Endpoint]] that INIAWSEnvironments supplies. Two static
 * lists, all regions and only those flagged S3Standard, are built on first access, sorted by
 * SystemName and then cached. Lookups by region system name search the full list.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSEndpoint
    {

        private static AWSEndpoint[] s_AWSEndpoints;
        private static AWSEndpoint[] s_AWSEndpoints_S3Standard;

        public static string SystemName_Tokyo { get => "ap-northeast-1"; }
        public static string SystemName_Singapore { get => "ap-southeast-1"; }

        public static AWSEndpoint[] AWSEndpoints
        {
            get
            {
                if (s_AWSEndpoints == null)
                {
                    List<AWSEndpoint> tEndpointList = new List<AWSEndpoint>();

                    foreach (string tEndpoint in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        tEndpointList.Add(new AWSEndpoint(tEndpoint));
                    };
                    tEndpointList.Sort(Compare);

                    s_AWSEndpoints = tEndpointList.ToArray();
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
                    List<AWSEndpoint> tEndpointList = new List<AWSEndpoint>();

                    foreach (string tEndpoint in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        AWSEndpoint tAWSEndpoint = new AWSEndpoint(tEndpoint);
 
                        if (tAWSEndpoint.S3Standard) { tEndpointList.Add(tAWSEndpoint); };
                    };
                    tEndpointList.Sort(Compare);

                    s_AWSEndpoints_S3Standard = tEndpointList.ToArray();
                }
                return s_AWSEndpoints_S3Standard;

            }
        }

        /// <summary>
        /// Case-insensitive linear search over AWSEndpoints; returns null when no region has that
        /// system name.
        /// </summary>
        public static AWSEndpoint GetAWSEndpoint(string inRegionSystemName)
        {
            foreach (AWSEndpoint tAWSEndpoint in AWSEndpoints)
            {
                if (String.Compare(tAWSEndpoint.SystemName, inRegionSystemName, true) == 0)
                {
                    return tAWSEndpoint;
                };
            }

            return null;

        }
        /// <summary>
        /// Falls back to the given system name for an unknown region, so the caller always gets
        /// something to display.
        /// </summary>
        public static string GetAWSRegionDisplayName(string inRegionSystemName)
        {
            AWSEndpoint tAWSEndpoint = GetAWSEndpoint(inRegionSystemName);
            return tAWSEndpoint == null ? inRegionSystemName : tAWSEndpoint.DisplayName;
        }


        public string DisplayName { get; private set; }
        public string SystemName { get; private set; }

        /// <summary>
        /// For example us-west-2/US West (Oregon).
        /// </summary>
        public string EditedAWSEndpoint { get => SystemName + "/" + DisplayName; }

        public bool S3Standard { get; private set; }
        public string S3Endpoint { get; private set; }

        public AWSEndpoint(string inEndpointString)
        {
            CSVString = inEndpointString;
        }

        public string CSVString
        {
            // Writing back always gives four fields, so a two-field input comes back with its
            // filled-in defaults.
            get => new CSV(4) { [0] = DisplayName, [1] = SystemName, [2] = S3Standard.ToString(), [3] = S3Endpoint }.Plain;
            private set
            {
                CSV tCSV = new CSV(value, CSV.StringStyle.Plain);
                DisplayName = tCSV[0];
                SystemName = tCSV[1];
                // A missing third field means S3Standard, and a missing fourth means a derived
                // endpoint. US West (Oregon),us-west-2 gives true and s3-us-west-2.amazonaws.com.
                // Asia Pacific (Osaka),ap-northeast-3,False gives false and
                // s3-ap-northeast-3.amazonaws.com. A third field that is not a bool makes
                // bool.Parse throw.
                if (tCSV.Items.Length == 2)
                {
                    S3Standard = true;
                } else
                {
                    S3Standard = bool.Parse(tCSV[2]);
                };

                if (tCSV.Items.Length < 4)
                {
                    S3Endpoint = "s3-" + SystemName + ".amazonaws.com";
                } else
                {
                    S3Endpoint = tCSV[3];
                };
            }
        }




        /// <summary>
        /// Orders by SystemName ignoring case; both cached lists are sorted with it.
        /// </summary>
        public static int Compare(AWSEndpoint inX, AWSEndpoint inY)
        {

              return String.Compare(inX.SystemName, inY.SystemName, true);
        }

    }

}
