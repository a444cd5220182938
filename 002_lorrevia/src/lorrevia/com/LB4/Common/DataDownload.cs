using System.IO;
using Amazon.S3.Model;
using lorrevia.com.AWS.Common;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Downloads the pieces of an uploaded transport from S3 into one local file of DataLength
    /// bytes, with the S3 endpoint and timeout that this part's AWS settings give for the region.
    /// </summary>
    public class DataDownload : DataTransportBase
    {
        public DataDownload(CancelControllerSimple inCancelController, string inAccessKey, string inSecretAccessKey, string inRegionSystemName, string inBucketName)
            : base(inCancelController, inAccessKey, inSecretAccessKey, inRegionSystemName, inBucketName, AWSEndpoint.GetAWSEndpoint(inRegionSystemName)?.S3Endpoint, INIAWSEnvironments.INIInstance.S3_HttpTimeoutMilliseconds)
        {
        }

        /// <summary>
        /// Appends the pieces in order, reporting each block as it is written; a result of another
        /// length than DataLength throws InvalidDataException.
        /// </summary>
        protected override void doTransport()
        {
            byte[] aBuffer = new byte[81920];
            using (FileStream aStream = DataFileInfo.Create())
            {
                for (int loop = 0; loop < PieceCount; loop++)
                {
                    using (GetObjectResponse aResponse = S3Client.GetObjectAsync(BucketName, GetPieceKey(loop), Token).GetAwaiter().GetResult())
                    {
                        int aLength;
                        while ((aLength = aResponse.ResponseStream.ReadAsync(aBuffer, Token).AsTask().GetAwaiter().GetResult()) > 0)
                        {
                            aStream.Write(aBuffer, 0, aLength);
                            doTransported(aLength);
                        }
                    }
                }
                if (aStream.Length != DataLength)
                {
                    throw new InvalidDataException("Data Length Error (" + aStream.Length + " / " + DataLength + ")");
                }
            }
        }
    }
}
