/*
 * Describes AWS regions read from the INI endpoint list and offers lookups over them. Each entry
 * is a CSV line parsed by the private CSVString setter. The two static arrays are built on first
 * access, one with every entry and one with only the S3Standard entries, both sorted by SystemName
 * ignoring case. Once built, the arrays are kept, so later changes to the INI list are not picked
 * up.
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


        public static string SystemName_Tokyo { get { return "ap-northeast-1"; } }
        public static string SystemName_Singapore { get { return "ap-southeast-1"; } }


        public static AWSEndpoint[] AWSEndpoints
        {
            get
            {
                if (s_AWSEndpoints == null)
                {
                    List<AWSEndpoint> list = new List<AWSEndpoint>();
                    foreach (string endpointString in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        list.Add(new AWSEndpoint(endpointString));
                    }
                    list.Sort(Compare);

                    s_AWSEndpoints = list.ToArray();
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
                    List<AWSEndpoint> list = new List<AWSEndpoint>();
                    foreach (string endpointString in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        AWSEndpoint endpoint = new AWSEndpoint(endpointString);
                        // Entries whose S3Standard is false are left out here; with the built-in
                        // table that removes the Osaka and both China entries.
                        if (endpoint.S3Standard)
                        {
                            list.Add(endpoint);
                        }
                    }
                    list.Sort(Compare);

                    s_AWSEndpoints_S3Standard = list.ToArray();
                }

                return s_AWSEndpoints_S3Standard;
            }
        }
        /// <summary>
        /// Does a linear, case-insensitive search by system name and returns null when no entry
        /// matches.
        /// </summary>
        public static AWSEndpoint GetAWSEndpoint(string inRegionSystemName)
        {
            foreach (AWSEndpoint endpoint in AWSEndpoints)
            {
                if (string.Compare(endpoint.SystemName, inRegionSystemName, true) == 0)
                {
                    return endpoint;
                }
            }

            return null;
        }
        /// <summary>
        /// An unknown region returns the given system name unchanged instead of a display name.
        /// </summary>
        public static string GetAWSRegionDisplayName(string inRegionSystemName)
        {
            AWSEndpoint endpoint = GetAWSEndpoint(inRegionSystemName);
            if (endpoint == null)
            {
                return inRegionSystemName;
            }

            return endpoint.DisplayName;
        }


        public string DisplayName { get; private set; }
        public string SystemName { get; private set; }
        public string EditedAWSEndpoint
        {
            get
            {
                // For example ap-northeast-1/Asia Pacific (Tokyo).
                return this.SystemName + "/" + this.DisplayName;
            }
        }

        public bool S3Standard { get; private set; }
        public string S3Endpoint { get; private set; }


        public AWSEndpoint(string inEndpointString)
        {
            this.CSVString = inEndpointString;
        }
        public string CSVString
        {
            get
            {
                // Always writes all four columns, with S3Standard written as True or False.
                CSV csv = new CSV(4);
                csv[0] = DisplayName;
                csv[1] = SystemName;
                csv[2] = S3Standard.ToString();
                csv[3] = S3Endpoint;

                return csv.Plain;
            }
            private set
            {
                //3列にも対応しておく
                CSV csv = new CSV(value, CSV.StringStyle.Plain);
                this.DisplayName = csv[0];
                this.SystemName = csv[1];

                // With two columns, S3Standard defaults to true. With three or more, the third
                // column must read true or false in any letter case, or bool.Parse throws
                // FormatException.
                if (csv.Items.Length == 2)
                {
                    S3Standard = true;
                }
                else
                {
                    S3Standard = bool.Parse(csv[2]);
                }

                // Without a fourth column the S3 endpoint is built from the system name: the s3-
                // prefix, then for example ap-northeast-1, then the fixed suffix.
                if (csv.Items.Length < 4)
                {
                    this.S3Endpoint = "s3-" + SystemName + ".amazonaws.com";
                }
                else
                {
                    this.S3Endpoint = csv[3];
                }
            }
        }

        /// <summary>
        /// Comparison used by List.Sort that orders entries by SystemName without regard to case.
        /// </summary>
        public static int Compare(AWSEndpoint inX, AWSEndpoint inY)
        {
            return string.Compare(inX.SystemName, inY.SystemName, true);
        }


    }
}
