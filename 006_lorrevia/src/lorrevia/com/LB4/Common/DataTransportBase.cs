using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Amazon;
using Amazon.S3;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// What DataUpload and DataDownload share: the S3 client, the transport's figures given to
    /// Ready, the key of each piece, and the byte count reported to the callback and held to the
    /// bandwidth limit. A derived class moves the pieces in doTransport.
    /// </summary>
    public abstract class DataTransportBase : DisposeBase
    {
        private CancelControllerSimple m_CancelController;
        private AmazonS3Client m_S3Client;
        private string m_BucketName;
        private string m_OwnerID;
        private string m_TaskInstanceID;
        private string m_DataTransportID;
        private string m_BaseKey;
        private int m_MaximumBandwidthMbps;
        private Action<long> m_CallBack;
        private long m_TransportedLength;
        private Stopwatch m_Stopwatch;

        /// <summary>
        /// inS3Endpoint and inTimeoutMilliseconds come from the derived class's part settings for
        /// the region: an endpoint ("host" or "scheme://host:port") is used with path-style
        /// addressing; null uses the region's standard endpoint.
        /// </summary>
        protected DataTransportBase(CancelControllerSimple inCancelController, string inAccessKey, string inSecretAccessKey, string inRegionSystemName, string inBucketName, string inS3Endpoint, int inTimeoutMilliseconds)
        {
            AddRelease(doRelease);
            m_CancelController = inCancelController;
            m_BucketName = inBucketName;
            AmazonS3Config aConfig = new AmazonS3Config { Timeout = TimeSpan.FromMilliseconds(inTimeoutMilliseconds) };
            if (inS3Endpoint == null)
            {
                aConfig.RegionEndpoint = RegionEndpoint.GetBySystemName(inRegionSystemName);
            }
            else
            {
                aConfig.ServiceURL = inS3Endpoint.Contains("://") ? inS3Endpoint : "https://" + inS3Endpoint;
                aConfig.AuthenticationRegion = inRegionSystemName;
                aConfig.ForcePathStyle = true;
            }
            m_S3Client = new AmazonS3Client(inAccessKey, inSecretAccessKey, aConfig);
        }

        private void doRelease()
        {
            m_S3Client.Dispose();
        }

        /// <summary>
        /// Number of pieces of DataLength bytes (the last one may be shorter); set by Ready.
        /// </summary>
        public int PieceCount { get; private set; }
        public int PieceSizeMB { get; private set; }
        protected long DataLength { get; private set; }
        /// <summary>
        /// The local file: read by an upload, written by a download.
        /// </summary>
        protected FileInfo DataFileInfo { get; private set; }
        protected AmazonS3Client S3Client { get { return m_S3Client; } }
        protected string BucketName { get { return m_BucketName; } }
        protected CancellationToken Token { get { return m_CancelController.Token; } }
        protected int PieceLength { get { return PieceSizeMB * 1024 * 1024; } }

        /// <summary>
        /// Sets what Transport moves. inOwnerCD is not part of the keys: codes can be renamed,
        /// IDs cannot. inMaximumBandwidthMbps 0 = no limit.
        /// </summary>
        public void Ready(string inOwnerID, string inOwnerCD, string inTaskInstanceID, string inDataTransportID, int inMaximumBandwidthMbps, int inPieceSizeMB, string inBaseKey, long inDataLength, FileInfo inDataFileInfo)
        {
            m_OwnerID = inOwnerID;
            m_TaskInstanceID = inTaskInstanceID;
            m_DataTransportID = inDataTransportID;
            m_MaximumBandwidthMbps = inMaximumBandwidthMbps;
            PieceSizeMB = inPieceSizeMB;
            m_BaseKey = inBaseKey;
            DataLength = inDataLength;
            DataFileInfo = inDataFileInfo;
            PieceCount = (int)((inDataLength + PieceLength - 1) / PieceLength);
        }

        /// <summary>
        /// inCallBack gets each count of bytes moved; the counts of one Transport add up to
        /// DataLength.
        /// </summary>
        public void SetCallBack(Action<long> inCallBack)
        {
            m_CallBack = inCallBack;
        }

        public void Transport()
        {
            m_TransportedLength = 0;
            m_Stopwatch = Stopwatch.StartNew();
            doTransport();
        }

        protected abstract void doTransport();

        /// <summary>
        /// "OwnerID/TaskInstanceID/DataTransportID/BaseKey/00000", numbered from 0.
        /// </summary>
        protected string GetPieceKey(int inIndex)
        {
            return string.Format("{0}/{1}/{2}/{3}/{4:00000}", m_OwnerID, m_TaskInstanceID, m_DataTransportID, m_BaseKey, inIndex);
        }

        /// <summary>
        /// Reports inLength bytes moved, then waits while the bytes so far are ahead of the
        /// bandwidth limit (megabits per second).
        /// </summary>
        protected void doTransported(long inLength)
        {
            m_TransportedLength += inLength;
            m_CallBack?.Invoke(inLength);
            if (m_MaximumBandwidthMbps > 0)
            {
                long aWait = m_TransportedLength * 8 / (m_MaximumBandwidthMbps * 1000L) - m_Stopwatch.ElapsedMilliseconds;
                if (aWait > 0 && Token.WaitHandle.WaitOne((int)aWait))
                {
                    Token.ThrowIfCancellationRequested();
                }
            }
        }
    }
}
