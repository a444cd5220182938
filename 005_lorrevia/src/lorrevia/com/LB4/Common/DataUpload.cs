using System.IO;
using Amazon.S3.Model;
using lorrevia.com.AWS.Common;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Uploads a local file to S3 in pieces of PieceSizeMB, one object per piece, with the S3
    /// endpoint and timeout that this part's AWS settings give for the region.
    /// </summary>
    public class DataUpload : DataTransportBase
    {
        public DataUpload(CancelControllerSimple inCancelController, string inAccessKey, string inSecretAccessKey, string inRegionSystemName, string inBucketName)
            : base(inCancelController, inAccessKey, inSecretAccessKey, inRegionSystemName, inBucketName, AWSEndpoint.GetAWSEndpoint(inRegionSystemName)?.S3Endpoint, INIAWSEnvironments.INIInstance.S3_HttpTimeoutMilliseconds)
        {
        }

        /// <summary>
        /// Sends the pieces in order; each is reported to the callback once it is stored.
        /// </summary>
        protected override void doTransport()
        {
            byte[] aBuffer = new byte[PieceLength];
            using (FileStream aStream = DataFileInfo.OpenRead())
            {
                for (int loop = 0; loop < PieceCount; loop++)
                {
                    int aLength = aStream.ReadAtLeast(aBuffer, aBuffer.Length, false);
                    PutObjectRequest aRequest = new PutObjectRequest
                    {
                        BucketName = BucketName,
                        Key = GetPieceKey(loop),
                        InputStream = new MemoryStream(aBuffer, 0, aLength),
                    };
                    S3Client.PutObjectAsync(aRequest, Token).GetAwaiter().GetResult();
                    doTransported(aLength);
                }
            }
        }
    }
}
