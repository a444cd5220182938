/*
 * Holds one BRGEnvironments for the AWS system code, created on first access and reused
 * afterwards. INIAWSEnvironments takes its INI folder path from it.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSEnvironments
    {
        private static BRGEnvironments s_BRGEnvironments;

        public static string SystemCD { get { return "AWS"; } }
        public static BRGEnvironments BRGEnvironments
        {
            get
            {
                if (s_BRGEnvironments == null)
                {
                    s_BRGEnvironments = new BRGEnvironments(SystemCD);
                }
                return s_BRGEnvironments;
            }
        }
        public AWSEnvironments() { }
    }
}
