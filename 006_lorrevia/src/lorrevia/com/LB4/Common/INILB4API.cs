using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Settings of the service calls, read once from LB4API.ini in the LB4 INI folder; each key
    /// falls back to the default shown when it is absent.
    /// </summary>
    public class INILB4API
    {
        private static INILB4API s_INILB4API;
        private const string c_S3DownloadMaximumBandwidthMbps = "S3DownloadMaximumBandwidthMbps";
        private const string c_S3UploadMaximumBandwidthMbps = "S3UploadMaximumBandwidthMbps";
        private const string c_S3UploadPieceSizeMB_Data = "S3UploadPieceSizeMB_Data";
        private const string c_APIRetryCount = "APIRetryCount";
        private const string c_APIRetryIntervalMilliseconds = "APIRetryIntervalMilliseconds";

        /// <summary>
        /// Lazy singleton without locking, like INIAWSEnvironments.
        /// </summary>
        public static INILB4API INIInstance { get { return s_INILB4API ?? (s_INILB4API = new INILB4API()); } }

        /// <summary>
        /// 0 = no limit.
        /// </summary>
        public int S3DownloadMaximumBandwidthMbps { get; private set; }
        /// <summary>
        /// 0 = no limit.
        /// </summary>
        public int S3UploadMaximumBandwidthMbps { get; private set; }
        /// <summary>
        /// Piece size of data uploads in MB.
        /// </summary>
        public int S3UploadPieceSizeMB_Data { get; private set; }
        /// <summary>
        /// How many times LB4APIControl calls again after a transient failure.
        /// </summary>
        public int APIRetryCount { get; private set; }
        public int APIRetryIntervalMilliseconds { get; private set; }

        private INILB4API()
        {
            INIFile ini = new INIFile(new BRGEnvironments("LB4").INIFileFolderPath, "LB4API.ini", false, false);

            this.S3DownloadMaximumBandwidthMbps = ini[c_S3DownloadMaximumBandwidthMbps].GetIntSingleValue(0);
            this.S3UploadMaximumBandwidthMbps = ini[c_S3UploadMaximumBandwidthMbps].GetIntSingleValue(0);
            this.S3UploadPieceSizeMB_Data = ini[c_S3UploadPieceSizeMB_Data].GetIntSingleValue(5);
            this.APIRetryCount = ini[c_APIRetryCount].GetIntSingleValue(3);
            this.APIRetryIntervalMilliseconds = ini[c_APIRetryIntervalMilliseconds].GetIntSingleValue(1000);
        }
    }
}
