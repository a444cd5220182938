/*
 * Describes AWS regions, each parsed from one comma-separated entry of the Endpoints list in
 * INIAWSEnvironments. An entry holds a display name, a system name, an optional S3Standard flag
 * and an optional S3 endpoint host. Two static arrays are built on first access and kept: one with
 * every entry and one with only those whose S3Standard flag is true. Both are sorted by system
 * name, ignoring case. Lookups by system name search the full array; when nothing matches they
 * return null, or the given name itself for display.
 */
using lorrevia.com.Bridge.Common;
using System;
using System.Collections.Generic;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// AWSEndpoint
    /// </summary>
    public class AWSEndpoint
    {
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        // Region
        /// <summary>
        /// Tokyo Region Name
        /// </summary>
        public static string SystemName_Tokyo { get { return "ap-northeast-1"; } }

        /// <summary>
        /// Singapore Region Name
        /// </summary>
        public static string SystemName_Singapore { get { return "ap-southeast-1"; } }


        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        private static AWSEndpoint[] s_AWSEndpoints;
        private static AWSEndpoint[] s_AWSEndpoints_S3Standard;
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// AWSEndpoints
        /// </summary>
        public static AWSEndpoint[] AWSEndpoints
        {
            get
            {
                // Built once and reused, so later changes to the endpoint list are not picked up.
                if (s_AWSEndpoints == null)
                {
                    List<AWSEndpoint> _ListAWSEndpoints = new List<AWSEndpoint>();

                    foreach (string _Endpoint in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        _ListAWSEndpoints.Add(new AWSEndpoint(_Endpoint));
                    }
                    // Compare orders by SystemName ignoring case, so ap-northeast-1 comes before
                    // us-east-1.
                    _ListAWSEndpoints.Sort(Compare);

                    s_AWSEndpoints = _ListAWSEndpoints.ToArray();
                }

                return s_AWSEndpoints;
            }
        }

        /// <summary>
        /// AWSEndpoints_S3Standard
        /// </summary>
        public static AWSEndpoint[] AWSEndpoints_S3Standard
        {
            get
            {
                if (s_AWSEndpoints_S3Standard == null)
                {
                    List<AWSEndpoint> _ListAWSEndpoints = new List<AWSEndpoint>();

                    foreach (string _Endpoint in INIAWSEnvironments.INIInstance.Endpoints)
                    {
                        // Every entry is parsed here as well, so a malformed entry throws from
                        // either property.
                        AWSEndpoint _AWSEndpoint = new AWSEndpoint(_Endpoint);
                        if (_AWSEndpoint.S3Standard)
                        {
                            _ListAWSEndpoints.Add(_AWSEndpoint);
                        }
                    }
                    _ListAWSEndpoints.Sort(Compare);

                    s_AWSEndpoints_S3Standard = _ListAWSEndpoints.ToArray();
                }

                return s_AWSEndpoints_S3Standard;
            }
        }

        /// <summary>
        /// Get AWSEndpoint
        /// </summary>
        /// <param name="inRegionSystemName"></param>
        /// <returns></returns>
        public static AWSEndpoint GetAWSEndpoint(string inRegionSystemName)
        {
            foreach (AWSEndpoint _Endpoint in AWSEndpoints)
            {
                // Case-insensitive, so AP-NORTHEAST-1 finds the ap-northeast-1 entry; the first
                // match in sorted order wins.
                if (string.Compare(_Endpoint.SystemName, inRegionSystemName, true) == 0) return _Endpoint;
            }

            return null;
        }

        /// <summary>
        /// DisplayName 取得
        /// </summary>
        /// <param name="inRegionSystemName"></param>
        /// <returns></returns>
        public static string GetAWSRegionDisplayName(string inRegionSystemName)
        {
            AWSEndpoint _Endpoint = GetAWSEndpoint(inRegionSystemName);
            // Unknown names are shown as given rather than failing.
            if (_Endpoint == null) return inRegionSystemName;

            return _Endpoint.DisplayName;
        }

        /// <summary>
        /// AWS Endpoint Display Name
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// AWS Endpoint System Name
        /// </summary>
        public string SystemName { get; private set; }

        /// <summary>
        /// AWS Endpoint 編集名
        /// </summary>
        public string EditedAWSEndpoint { get { return SystemName + "/" + DisplayName; } }

        /// <summary>
        /// S3 Standad Endpoint
        /// </summary>
        public bool S3Standard { get; private set; }

        /// <summary>
        /// S3 Standad Endpoint
        /// </summary>
        public string S3Endpoint { get; private set; }


        /// <summary>
        /// AWSEndpoint
        /// </summary>
        /// <param name="inEndpointString"></param>
        public AWSEndpoint(string inEndpointString)
        {
            CSVString = inEndpointString;
        }

        /// <summary>
        /// 文字列化
        /// </summary>
        public string CSVString
        {
            get
            {
                // The getter always writes all four fields, with the flag as True or False, which
                // bool.Parse in the setter reads back, so the string round-trips.
                CSV _CSV = new CSV(4);
                _CSV[0] = DisplayName;
                _CSV[1] = SystemName;
                _CSV[2] = S3Standard.ToString();
                _CSV[3] = S3Endpoint;

                return _CSV.Plain;
            }
            private set
            {
                CSV _CSV = new CSV(value, CSV.StringStyle.Plain);

                DisplayName = _CSV[0];
                SystemName = _CSV[1];

                // Two fields mean a standard S3 region. With three or more fields, field 2 must
                // parse as a bool, or bool.Parse throws.
                if (_CSV.Items.Length == 2)
                {
                    S3Standard = true;
                }
                else
                {
                    S3Standard = bool.Parse(_CSV[2]);
                }

                // Without a fourth field, the host is built as "s3-" plus the system name plus a
                // fixed suffix; only a fourth field replaces it.
                if (_CSV.Items.Length < 4)
                {
                    S3Endpoint = "s3-" + SystemName + ".amazonaws.com";
                }
                else
                {
                    S3Endpoint = _CSV[3];
                }
            }
        }

        /// <summary>
        /// AWSEndpoint 比較
        /// </summary>
        /// <param name="inX"></param>
        /// <param name="inY"></param>
        /// <returns></returns>
        public static int Compare(AWSEndpoint inX, AWSEndpoint inY)
        {
            // Used only as the sort order for both arrays, so equal system names in different case
            // sort as equal.
            return string.Compare(inX.SystemName, inY.SystemName, true);
        }
    }
}
