/*
 * Supplies the "AWS" system code and a BRGEnvironments built from it, which is created on first
 * access and cached; INIAWSEnvironments uses it to find the folder that holds AWSEnvironments.ini.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSEnvironments
    {
        public static string SystemCD
        {
            get
            {
                return "AWS";
            }
        }

        private static BRGEnvironments s_BRGEnvironments = null;
        public static BRGEnvironments BRGEnvironments
        {
            get
            {
                if ( s_BRGEnvironments == null )
                {
                    s_BRGEnvironments = new BRGEnvironments( SystemCD );
                }

                return s_BRGEnvironments;
            }
        }
    }
}
