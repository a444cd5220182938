/*
 * Holds an access key pair and converts it to and from a single Base64 credential string. To
 * encode, a fresh GUID string becomes a per-string key, and the pair is joined with BSTRX and
 * encoded with CryptoP2 under that key. Then the key, a 4-byte big-endian length and the encoded
 * bytes are packed into one buffer, which is encoded with CryptoP1 under c_EncodeKey. Decoding
 * reverses the same steps. A new GUID is used each time, so encoding the same pair twice gives
 * different strings that decode to the same keys.
 */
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
            // Goes through the private setter, which decodes the string and fills both keys.
            CredentialString = inCredentialString;
        }

        private const string c_EncodeKey = "ENCODE_KEY_PLACEHOLDER";

        public string CredentialString
        {
            get
            {
                // Computed on every read with a new GUID key, so two reads give different strings.
                return GetCredentialString( AccessKey, SecretAccessKey );
            }
            private set
            {
                string accessKey;
                string secretAccessKey;

                SetCredentialString( value, out accessKey, out secretAccessKey );

                AccessKey = accessKey;
                SecretAccessKey = secretAccessKey;
            }
        }

        public static string GetCredentialString( string inAccessKey, string inSecretAccessKey )
        {
            string key = GUID.GetGUID();

            byte[] keyBytes = ConvertMethod.String2UTF8Byte( key );
            byte[] credentialBytes = doGetCredential( key, inAccessKey, inSecretAccessKey );

            byte[] credentialLengthBytes = ConvertMethod.Int2BigEndianBytes( credentialBytes.Length );

            // Layout: bytes 0-31 hold the key, 32-35 the length and 36 onward the credential; for
            // example, 40 credential bytes give a 76-byte buffer.
            byte[] packedBytes = new byte[36 + credentialBytes.Length];
            // Only the first 32 bytes of the key's UTF-8 form are packed, and the decoder reads
            // the key back from exactly these bytes.
            Array.Copy( keyBytes, 0, packedBytes, 0, 32 );
            Array.Copy( credentialLengthBytes, 0, packedBytes, 32, 4 );
            Array.Copy( credentialBytes, 0, packedBytes, 36, credentialBytes.Length );

            var cryptoP = new CryptoP1( c_EncodeKey, c_EncodeKey, true );

            return ConvertMethod.Byte2Base64( cryptoP.Encode( packedBytes ) );
        }

        private static byte[] doGetCredential( string inKey, string inAccessKey, string inSecretAccessKey )
        {
            // Two items: the access key at index 0 and the secret at index 1, which
            // doSetCredential reads back by the same indexes.
            var bstr = new BSTRX( 2 );
            bstr[0] = inAccessKey;
            bstr[1] = inSecretAccessKey;

            byte[] plainBytes = ConvertMethod.String2UTF8Byte( bstr.Plain );

            var cryptoP = new CryptoP2( inKey );

            return cryptoP.Encode( plainBytes );
        }

        public static void SetCredentialString( string inCredentialString, out string outAccessKey, out string outSecretAccessKey )
        {
            byte[] encodedBytes = ConvertMethod.Base642Byte( inCredentialString );

            var cryptoP = new CryptoP1( c_EncodeKey, c_EncodeKey, true );

            byte[] packedBytes = cryptoP.Decode( encodedBytes );

            // A buffer of 36 bytes or fewer has no credential data after the header.
            if ( packedBytes.Length <= 36 )
            {
                throw new UserException( "CredentialString Decode Error(Too Short)" );
            }

            var keyBytes = new byte[32];
            var credentialLengthBytes = new byte[4];
            Array.Copy( packedBytes, 0, keyBytes, 0, 32 );
            Array.Copy( packedBytes, 32, credentialLengthBytes, 0, 4 );

            string key = ConvertMethod.UTF8Byte2String( keyBytes );
            // The length comes from the header, not the buffer size, so any bytes after 36 +
            // length are ignored.
            int credentialLength = ConvertMethod.BigEndianBytes2Int( credentialLengthBytes );

            var credentialBytes = new byte[credentialLength];
            Array.Copy( packedBytes, 36, credentialBytes, 0, credentialLength );

            doSetCredential( key, credentialBytes, out outAccessKey, out outSecretAccessKey );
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
