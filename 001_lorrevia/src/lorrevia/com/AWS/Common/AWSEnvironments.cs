/*
 * Supplies the system code "AWS" and a BRGEnvironments built from it on first access and reused
 * afterwards; INIAWSEnvironments uses it to locate the folder of AWSEnvironments.ini.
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

        
        private static BRGEnvironments s_BRGEnvironments;
        public static BRGEnvironments BRGEnvironments
        {            
            get
            {
                if(s_BRGEnvironments == null)
                {
                    s_BRGEnvironments = new BRGEnvironments(SystemCD);
                }
                return AWSEnvironments.s_BRGEnvironments;
            }
        }
    }
}
