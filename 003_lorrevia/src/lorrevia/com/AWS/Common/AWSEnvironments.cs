/*
 * Holds the AWS system code and lazily creates one shared BRGEnvironments for it, whose
 * INIFileFolderPath INIAWSEnvironments uses to locate its settings file.
 */
using lorrevia.com.Bridge.Common;
namespace lorrevia.com.AWS.Common
{
	public class AWSEnvironments
	{
		public static string SystemCD { get { return "AWS"; } }
		private static BRGEnvironments s_BRGEnvironments;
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
	}
}
