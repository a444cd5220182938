/*
 * Converts an access key pair to a single Base64 string and back. GetCredentialString joins the
 * two keys with BSTRX and encrypts them with CryptoP2 under a key from GUID.GetGUID. It then puts
 * that key and the ciphertext length in front and encrypts the whole block with CryptoP1 under the
 * class constant. SetCredentialString undoes these steps in reverse order.
 */
using System;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    public class AWSCredential
    {

        private const string c_EncodeKey = "ENCODE_KEY_PLACEHOLDER";

        public string AccessKey { get; set; }
        public string SecretAccessKey { get; set; }
        public AWSCredential(string inAccessKey, string inSecretAccessKey)
        {
            AccessKey = inAccessKey;
            SecretAccessKey = inSecretAccessKey;
        }
        public AWSCredential(string inCredentialString)
        {
            CredentialString = inCredentialString;
        }

        /// <summary>
        /// Reading rebuilds the string from the current keys; setting, reachable only through the
        /// string constructor, decodes it and overwrites both keys.
        /// </summary>
        public string CredentialString
        {
            get => GetCredentialString(AccessKey, SecretAccessKey);
            private set
            {
                SetCredentialString(value, out string accessKey, out string secretAccessKey);
                AccessKey = accessKey;
                SecretAccessKey = secretAccessKey;
            }
        }

        public static string GetCredentialString(string inAccessKey, string inSecretAccessKey)
        {
            string tKey = GUID.GetGUID();
            byte[] tKeyBytes = ConvertMethod.String2UTF8Byte(tKey);

            byte[] tCredential = doGetCredential(tKey, inAccessKey, inSecretAccessKey);
            byte[] tCredentialLengthBE = ConvertMethod.Int2BigEndianBytes(tCredential.Length);

            // Layout: bytes 0 to 31 hold the first 32 bytes of the UTF-8 key, 32 to 35 the
            // ciphertext length big-endian, then the ciphertext; a 48-byte ciphertext gives a
            // 84-byte block. Array.Copy throws if the key encodes to fewer than 32 bytes.
            byte[] tPackedBytes = new byte[32 + 4 + tCredential.Length];
            Array.Copy(tKeyBytes, 0, tPackedBytes, 0, 32);
            Array.Copy(tCredentialLengthBE, 0, tPackedBytes, 32, 4);
            Array.Copy(tCredential, 0, tPackedBytes, 36, tCredential.Length);

            CryptoP1 tCryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);

            return ConvertMethod.Byte2Base64(tCryptoP1.Encode(tPackedBytes));

        }

        /// <summary>
        /// The CryptoP2 key travels inside the packed block, so decoding needs only the CryptoP1
        /// constant and the string.
        /// </summary>
        private static byte[] doGetCredential(string inKey, string inAccessKey, string inSecretAccessKey)
        {
            BSTRX tBSTRX = new BSTRX(2) { [0] = inAccessKey, [1] = inSecretAccessKey };
            byte[] tPlainBytes = ConvertMethod.String2UTF8Byte(tBSTRX.Plain);
            CryptoP2 tCryptoP2 = new CryptoP2(inKey);
            return tCryptoP2.Encode(tPlainBytes);
        }

        public static void SetCredentialString(string inCredentialString, out string outAccessKey, out string outSecretAccessKey)
        {
            byte[] tEncodedBytes = ConvertMethod.Base642Byte(inCredentialString);
            CryptoP1 tCryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);

            byte[] tPackedBytes = tCryptoP1.Decode(tEncodedBytes);
            // The first 36 bytes are the fixed header; a block no longer than that holds no
            // ciphertext and is rejected as a UserException.
            if (tPackedBytes.Length <= 36)
            {
                throw new UserException("CredentialString Decode Error(Too Short)");
            }

            byte[] tKeyBytes = new byte[32];
            byte[] tCredentialLengthBEBytes = new byte[4];
            Array.Copy(tPackedBytes, 0, tKeyBytes, 0, 32);
            Array.Copy(tPackedBytes, 32, tCredentialLengthBEBytes, 0, 4);
            // The key is rebuilt from exactly 32 bytes, so CryptoP2 decodes only if encoding used
            // those same 32 bytes as its key.
            string tKey = ConvertMethod.UTF8Byte2String(tKeyBytes);
            int tLength = ConvertMethod.BigEndianBytes2Int(tCredentialLengthBEBytes);

            byte[] tCredential = new byte[tLength];
            Array.Copy(tPackedBytes, 36, tCredential, 0, tLength);
            doSetCredential(tKey, tCredential, out outAccessKey, out outSecretAccessKey);

        }

        private static void doSetCredential(string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey)
        {
            CryptoP2 tCryptoP2 = new CryptoP2(inKey);
            BSTRX tBSTRX = new BSTRX(ConvertMethod.UTF8Byte2String(tCryptoP2.Decode(inCredentialBytes)), BSTRX.StringStyle.Plain);

            // Index 0 is the access key and 1 the secret key, the order doGetCredential wrote them
            // in.
            outAccessKey = tBSTRX[0];
            outSecretAccessKey = tBSTRX[1];

        }


    }

}
