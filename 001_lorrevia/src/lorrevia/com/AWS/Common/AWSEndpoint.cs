/*
 * Describes AWS regions read from INIAWSEnvironments.Endpoints, where each line is CSV text of
 * display name, system name, an optional S3Standard flag and an optional S3 endpoint. Two static
 * arrays are built on first access, one with all endpoints and one with only those where
 * S3Standard is true. Both are sorted by system name ignoring case and then reused. Lookups by
 * system name search the full array. Each instance is read-only after construction and can be
 * written back in the same CSV form.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;
namespace lorrevia.com.AWS.Common
{
    public class AWSEndpoint
    {
        /// <summary>
        /// Built once by the AWSEndpoints getter and kept afterwards, so the endpoint lines are
        /// parsed only on the first read.
        /// </summary>
        private static AWSEndpoint[] s_AWSEndpoints;
        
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
                if(s_AWSEndpoints == null)
                {
                    var tList = new List<AWSEndpoint>();
                    foreach(var tEndpointString in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        tList.Add(new AWSEndpoint(tEndpointString));
                    }
                    tList.Sort(Compare);

                    s_AWSEndpoints = tList.ToArray();
                }
                
                return s_AWSEndpoints;
            }
        }
        

        private static AWSEndpoint[] s_AWSEndpoints_S3Standard;
        /// <summary>
        /// Built the same way as AWSEndpoints but keeps only endpoints whose S3Standard is true;
        /// for example, the default Osaka line ending in False is left out.
        /// </summary>
        public static AWSEndpoint[] AWSEndpoints_S3Standard
        {            
            get
            {
                if(s_AWSEndpoints_S3Standard == null)
                {
                    var tList = new List<AWSEndpoint>();
                    foreach(var tEndpointString in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        var tAWSEndpoint = new AWSEndpoint(tEndpointString);
                        if(tAWSEndpoint.S3Standard)
                        {
                            tList.Add(tAWSEndpoint);
                        }
                    }
                    tList.Sort(Compare);

                    s_AWSEndpoints_S3Standard = tList.ToArray();
                }
                
                return s_AWSEndpoints_S3Standard;
            }
        }
        
        
        /// <summary>
        /// Case-insensitive linear search over the full sorted list, so "AP-NORTHEAST-1" finds the
        /// ap-northeast-1 entry when present; returns null when no system name matches.
        /// </summary>
        public static AWSEndpoint GetAWSEndpoint(string inRegionSystemName)
        {
            foreach(var tAWSEndpoint in AWSEndpoints)
            {
                if(string.Compare(tAWSEndpoint.SystemName,inRegionSystemName,true) == 0)
                {
                    return tAWSEndpoint;
                }
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Returns the input unchanged when the region is unknown, so an unknown code is shown as
        /// given.
        /// </summary>
        public static string GetAWSRegionDisplayName(string inRegionSystemName)
        {
            var tAWSEndpoint = GetAWSEndpoint(inRegionSystemName);
            if(tAWSEndpoint == null)
            {
                return inRegionSystemName;
            }
            return tAWSEndpoint.DisplayName;
        }


        public string DisplayName{get;private set;}

        public string SystemName{get;private set;}
        
        /// <summary>
        /// Joins system and display name with a slash, e.g. "us-west-2/US West (Oregon)".
        /// </summary>
        public string EditedAWSEndpoint
        {
            get
            {
                return SystemName + "/" + DisplayName;
            }
        }

        public bool S3Standard{get;private set;}
        
        public string S3Endpoint{get;private set;}

       
        public AWSEndpoint(string inEndpointString)
        {
            CSVString = inEndpointString;
        }
        
        public string CSVString
        {
            // Always writes all four fields, with S3Standard as True or False, which the setter
            // reads back to the same values.
            get
            {
                var tCSV = new CSV(4);
                tCSV[0] = DisplayName;
                tCSV[1] = SystemName;
                tCSV[2] = S3Standard.ToString();
                tCSV[3] = S3Endpoint;
                
                return tCSV.Plain;
            }
            // With two fields, S3Standard is true and the endpoint is derived. A third field must
            // parse with Boolean.Parse (True or False, any case) or FormatException is thrown, and
            // a fourth field overrides the endpoint. For example, "Asia Pacific
            // (Osaka),ap-northeast-3,False" gives S3Standard false and S3Endpoint
            // s3-ap-northeast-3.amazonaws.com.
            private set
            {
                var tCSV = new CSV(value,CSV.StringStyle.Plain);
                DisplayName = tCSV[0];
                SystemName = tCSV[1];
                if(tCSV.Items.Length == 2)
                {
                    S3Standard = true;
                }
                else
                {
                    S3Standard = Boolean.Parse(tCSV[2]);
                }
                if(tCSV.Items.Length < 4)
                {
                    S3Endpoint = "s3-" + SystemName +".amazonaws.com";
                }
                else
                {
                    S3Endpoint = tCSV[3];
                }

            }
        }
        
        
        /// <summary>
        /// Orders by SystemName ignoring case; both cached lists use it as their Comparison.
        /// </summary>
        public static int Compare(AWSEndpoint inX,AWSEndpoint inY)
        {
            return String.Compare(inX.SystemName,inY.SystemName,true);
        }
    }
}
