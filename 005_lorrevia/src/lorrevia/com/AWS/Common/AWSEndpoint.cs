/*
 * Describes cloud regions parsed from CSV lines: a display name, a system name, whether the region
 * counts as S3 standard, and an S3 host. The two static lists are built from
 * INIAWSEnvironments.Endpoints on first use, sorted case-insensitively by system name and then
 * cached. Lookups by system name search the full list. A line may have two to four fields, and
 * missing trailing fields get defaults.
 */
using System;
using System.Collections.Generic;

using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSEndpoint
    {
        /// <summary>
        /// Lazily filled caches, where null means not yet built; once built they are never rebuilt.
        /// </summary>
        private static AWSEndpoint[] s_AWSEndpoints = null;
        private static AWSEndpoint[] s_AWSEndpoints_S3Standard = null;

        public static string SystemName_Tokyo
        {
            get
            {
                return "ap-northeast-1";
            }
        }
        public static string SystemName_Singapore
        {
            get
            {
                return "ap-southeast-1";
            }
        }

        public static AWSEndpoint[] AWSEndpoints
        {
            get
            {
                if ( s_AWSEndpoints == null )
                {
                    var awsEndpoints = new List<AWSEndpoint>();

                    INIAWSEnvironments iniAWSEnvironments = INIAWSEnvironments.INIInstance;

                    foreach ( string endpointCSVString in iniAWSEnvironments.Endpoints )
                    {
                        var awsEndpoint = new AWSEndpoint( endpointCSVString );
                        awsEndpoints.Add( awsEndpoint );
                    }

                    // Sorted with Compare, so the order follows system names, not the order of
                    // lines in the file.
                    awsEndpoints.Sort( Compare );

                    s_AWSEndpoints = awsEndpoints.ToArray();
                }

                return s_AWSEndpoints;
            }
        }
        public static AWSEndpoint[] AWSEndpoints_S3Standard
        {
            get
            {
                if ( s_AWSEndpoints_S3Standard == null )
                {
                    var awsEndpoints = new List<AWSEndpoint>();

                    INIAWSEnvironments iniAWSEnvironments = INIAWSEnvironments.INIInstance;

                    foreach ( string endpointCSVString in iniAWSEnvironments.Endpoints )
                    {
                        var awsEndpoint = new AWSEndpoint( endpointCSVString );

                        // Keeps only endpoints flagged S3 standard; a line whose third field is
                        // False is left out.
                        if ( awsEndpoint.S3Standard )
                        {
                            awsEndpoints.Add( awsEndpoint );
                        }
                    }

                    awsEndpoints.Sort( Compare );

                    s_AWSEndpoints_S3Standard = awsEndpoints.ToArray();
                }

                return s_AWSEndpoints_S3Standard;
            }
        }

        /// <summary>
        /// Linear, case-insensitive search over the sorted list; returns null when no system name
        /// matches.
        /// </summary>
        public static AWSEndpoint GetAWSEndpoint( string inRegionSystemName )
        {
            foreach ( AWSEndpoint awsEndpoint in AWSEndpoints )
            {
                if ( string.Compare( awsEndpoint.SystemName, inRegionSystemName, true ) == 0 )
                {
                    return awsEndpoint;
                }
            }

            return null;
        }

        public static string GetAWSRegionDisplayName( string inRegionSystemName )
        {
            AWSEndpoint awsEndpoint = GetAWSEndpoint( inRegionSystemName );

            if ( awsEndpoint == null )
            {
                // An unknown name is returned unchanged, so callers always get something to
                // display.
                return inRegionSystemName;
            }

            return awsEndpoint.DisplayName;
        }




        public string DisplayName { get; private set; }
        public string SystemName { get; private set; }

        public string EditedAWSEndpoint
        {
            get
            {
                // For example, "ap-northeast-1/Asia Pacific (Tokyo)" for the Tokyo line of the
                // default list.
                return SystemName + "/" + DisplayName;
            }
        }

        public bool S3Standard { get; private set; }
        public string S3Endpoint { get; private set; }

        public AWSEndpoint( string inEndpointString )
        {
            CSVString = inEndpointString;
        }

        /// <summary>
        /// The getter always writes four fields, so a shorter input line comes back in its full
        /// form.
        /// </summary>
        public string CSVString
        {
            get
            {
                var csv = new CSV( 4 );
                csv[0] = DisplayName;
                csv[1] = SystemName;
                csv[2] = S3Standard.ToString();
                csv[3] = S3Endpoint;

                return csv.Plain;
            }
            private set
            {
                var csv = new CSV( value, CSV.StringStyle.Plain );
                DisplayName = csv[0];
                SystemName = csv[1];

                // With only two fields the region counts as S3 standard; a third field goes
                // through bool.Parse, which throws on anything other than True or False in any
                // case.
                if ( csv.Items.Length == 2 )
                {
                    S3Standard = true;
                }
                else
                {
                    S3Standard = bool.Parse( csv[2] );
                }

                if ( csv.Items.Length < 4 )
                {
                    // The host is derived from the system name, for example "us-west-2" gives
                    // "s3-us-west-2.amazonaws.com".
                    S3Endpoint = "s3-" + SystemName + ".amazonaws.com";
                }
                else
                {
                    S3Endpoint = csv[3];
                }
            }
        }

        public static int Compare( AWSEndpoint inX, AWSEndpoint inY )
        {
            return string.Compare( inX.SystemName, inY.SystemName , true );
        }
    }
}
