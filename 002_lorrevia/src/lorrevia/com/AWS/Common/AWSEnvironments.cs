/*
 * Supplies the fixed system code "AWS" and a BRGEnvironments built from it on first access and
 * shared afterwards. INIAWSEnvironments takes its INI folder path from that instance.
 */
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// AWS 環境情報
    /// </summary>
    public class AWSEnvironments
    {
        /// <summary>
        /// System CD 取得
        /// </summary>
        public static string SystemCD { get { return "AWS"; } }


        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
        private static BRGEnvironments s_BRGEnvironments;
        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// BRGEnvironments 取得
        /// </summary>
        public static BRGEnvironments BRGEnvironments
        {
            get
            {
                // Created lazily and kept for the rest of the process.
                if (s_BRGEnvironments == null)
                {
                    s_BRGEnvironments = new BRGEnvironments(SystemCD);
                }

                return s_BRGEnvironments;
            }
        }
    }
}
