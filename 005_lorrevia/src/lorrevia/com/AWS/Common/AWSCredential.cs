using System;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSCredential
    {
        public string AccessKey { get; set; }
        public string SecretAccessKey { get; set; }

        public AWSCredential( string inAccessKey, string inSecretAccessKey )
        {
            AccessKey = inAccessKey;
            SecretAccessKey = inSecretAccessKey;
        }
        public AWSCredential( string inCredentialString )
        {
            CredentialString = inCredentialString;
        }

        private const string c_EncodeKey = "ENCODE_KEY_PLACEHOLDER";

        public string CredentialString
        {
            get
            {
                return GetCredentialString( AccessKey, SecretAccessKey );
            }
            private set
            {
                string accessKey1;
                string secretAccessKey1;

                SetCredentialString( value, out accessKey1, out secretAccessKey1 );

                AccessKey = accessKey1;
                SecretAccessKey = secretAccessKey1;
            }
        }

        /// <summary>
        /// Layout before the outer encoding: 32 key bytes, then a 4-byte big-endian length, then
        /// the encoded data. For example, 20 data bytes give a 56-byte buffer.
        /// </summary>
        public static string GetCredentialString( string inAccessKey, string inSecretAccessKey )
        {
            string key = GUID.GetGUID();

            byte[] buffKey = ConvertMethod.String2UTF8Byte( key );
            byte[] buffData = doGetCredential( key, inAccessKey, inSecretAccessKey );

            byte[] buffDataLength = ConvertMethod.Int2BigEndianBytes( buffData.Length );

            byte[] buff = new byte[36 + buffData.Length];
            // Only the first 32 bytes of the key string are copied, so the key must encode to at
            // least 32 UTF-8 bytes.
            Array.Copy( buffKey, 0, buff, 0, 32 );
            Array.Copy( buffDataLength, 0, buff, 32, 4 );
            Array.Copy( buffData, 0, buff, 36, buffData.Length );

            var cryptoP = new CryptoP1( c_EncodeKey, c_EncodeKey, true );

            return ConvertMethod.Byte2Base64( cryptoP.Encode( buff ) );
        }

        /// <summary>
        /// The two values are packed into BSTRX at indexes 0 and 1, which doSetCredential reads
        /// back in the same order.
        /// </summary>
        private static byte[] doGetCredential( string inKey, string inAccessKey, string inSecretAccessKey )
        {
            var bstr = new BSTRX( 2 );
            bstr[0] = inAccessKey;
            bstr[1] = inSecretAccessKey;

            byte[] buff = ConvertMethod.String2UTF8Byte( bstr.Plain );

            var cryptoP = new CryptoP2( inKey );

            return cryptoP.Encode( buff );
        }

        /// <summary>
        /// Reverses GetCredentialString. The stored length, not the buffer size, decides how many
        /// data bytes are read.
        /// </summary>
        public static void SetCredentialString( string inCredentialString, out string outAccessKey, out string outSecretAccessKey )
        {
            byte[] buff = ConvertMethod.Base642Byte( inCredentialString );

            var cryptoP = new CryptoP1( c_EncodeKey, c_EncodeKey, true );

            byte[] buffWork = cryptoP.Decode( buff );

            // The buffer must be longer than the 36-byte header. A length of exactly 36 would
            // carry no data.
            if ( buffWork.Length <= 36 )
            {
                throw new UserException( "CredentialString Decode Error(Too Short)" );
            }

            var buffKey = new byte[32];
            var buffDataLength = new byte[4];
            Array.Copy( buffWork, 0, buffKey, 0, 32 );
            Array.Copy( buffWork, 32, buffDataLength, 0, 4 );

            string key = ConvertMethod.UTF8Byte2String( buffKey );
            int dataLength = ConvertMethod.BigEndianBytes2Int( buffDataLength );

            var buffData = new byte[dataLength];
            // A stored length larger than the bytes that remain makes Array.Copy throw.
            Array.Copy( buffWork, 36, buffData, 0, dataLength );

            doSetCredential( key, buffData, out outAccessKey, out outSecretAccessKey );
        }
        private static void doSetCredential( string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey )
        {
            var cryptoP = new CryptoP2( inKey );

            var bstr = new BSTRX( ConvertMethod.UTF8Byte2String( cryptoP.Decode( inCredentialBytes ) ), BSTRX.StringStyle.Plain );

            outAccessKey = bstr[0];
            outSecretAccessKey = bstr[1];
        }
    }
}
