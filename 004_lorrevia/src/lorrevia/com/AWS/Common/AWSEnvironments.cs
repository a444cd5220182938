/*
 * Creates one BRGEnvironments for the system code AWS on first access and reuses it;
 * INIAWSEnvironments takes its INI folder path from it.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSEnvironments
    {

        private static BRGEnvironments s_BRGEnvironments;

        public static string SystemCD { get => "AWS"; }

        public static BRGEnvironments BRGEnvironments
        {
            get
            {
                if (s_BRGEnvironments == null)
                {
                    s_BRGEnvironments = new BRGEnvironments(SystemCD);
                };
                return s_BRGEnvironments;
            }
        }

    }

}
