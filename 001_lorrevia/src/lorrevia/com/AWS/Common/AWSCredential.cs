/*
 * Holds an access key and secret key pair and converts it to and from a single Base64 credential
 * string. Encoding packs a key from GUID.GetGUID, a four-byte big-endian length and the pair
 * encrypted with CryptoP2 under that key. It then encrypts the whole buffer with CryptoP1 under
 * the class constant and converts it to Base64. Decoding reverses the same steps, so both
 * directions must keep the same offsets and the same CryptoP1 arguments.
 */
using System;
using lorrevia.com.Bridge.Common;
namespace lorrevia.com.AWS.Common
{
    public class AWSCredential
    {
        public string AccessKey{get;set;}

        public string SecretAccessKey{get;set;}

        // 暗号化キー
        private const string c_EncodeKey = "YOUR_ENCODE_KEY";
        
        public AWSCredential(string inAccessKey,string inSecretAccessKey)
        {
            AccessKey = inAccessKey;
            SecretAccessKey = inSecretAccessKey;
        }
        
        /// <summary>
        /// Fills both keys by decoding inCredentialString through the private CredentialString
        /// setter; a string that is too short after decryption throws UserException.
        /// </summary>
        public AWSCredential(string inCredentialString)
        {
            CredentialString = inCredentialString;
        }
        
        /// <summary>
        /// The getter encodes the current keys again on every read instead of returning the string
        /// given to the constructor.
        /// </summary>
        public string CredentialString
        {
            get
            {
                return GetCredentialString(AccessKey,SecretAccessKey);
            }
            private set
            {
                string tAccessKey;
                string tSecretAccessKey;

                SetCredentialString(value,out tAccessKey,out tSecretAccessKey);

                AccessKey = tAccessKey;
                SecretAccessKey = tSecretAccessKey; 
            }
        }
        
        /// <summary>
        /// Before the outer encryption, bytes 0-31 hold the first 32 UTF-8 bytes of the key, bytes
        /// 32-35 the length of the encrypted pair, and the pair follows. For example, a 48-byte
        /// encrypted pair gives an 84-byte buffer whose length field is 00 00 00 30. The key must
        /// encode to at least 32 bytes or Array.Copy throws.
        /// </summary>
        public static string GetCredentialString(string inAccessKey,string inSecretAccessKey)
        {
            var tKey = GUID.GetGUID();
            var tKeyBytes = ConvertMethod.String2UTF8Byte(tKey);
            var tCredentialsBytes = doGetCredential(tKey,inAccessKey, inSecretAccessKey);
            var tCredentialsLengthBytes = ConvertMethod.Int2BigEndianBytes(tCredentialsBytes.Length);
            var tAllBytes = new byte[32 + 4 + tCredentialsBytes.Length];
            Array.Copy(tKeyBytes,0,tAllBytes,0,32);
            Array.Copy(tCredentialsLengthBytes,0,tAllBytes,32,4);
            Array.Copy(tCredentialsBytes,0,tAllBytes,36,tCredentialsBytes.Length);

            var tCryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            var tCredentialAllBytes = tCryptoP1.Encode(tAllBytes);


            return ConvertMethod.Byte2Base64(tCredentialAllBytes);
        }
		
        /// <summary>
        /// Puts the two keys into a two-item BSTRX, takes its Plain text as UTF-8 and encrypts it
        /// with CryptoP2 keyed by inKey. SetCredentialString later recovers that key from the first
        /// 32 bytes.
        /// </summary>
        private static byte[] doGetCredential(string inKey,string inAccessKey, string inSecretAccessKey)
        {
            var tBSTRX = new BSTRX(2);
            tBSTRX[0] = inAccessKey;
            tBSTRX[1] = inSecretAccessKey;
            var tPlainBytes = ConvertMethod.String2UTF8Byte(tBSTRX.Plain); 
            var tCryptoP2 = new CryptoP2(inKey);
            return tCryptoP2.Encode(tPlainBytes);
        }


        /// <summary>
        /// Base64-decodes, decrypts with CryptoP1, then splits at the fixed offsets 32 and 36. A
        /// result of 36 bytes or fewer leaves no room for a pair and is rejected.
        /// </summary>
        public static void SetCredentialString(string inCredentialString,out string outAccessKey,out string outSecretAccessKey)
        {
            var tCredentialAllBytes = ConvertMethod.Base642Byte(inCredentialString);
            var tCryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            var tAllBytes = tCryptoP1.Decode(tCredentialAllBytes);
            if(tAllBytes.Length <= 36)
            {
                throw new UserException("CredentialString Decode Error(Too Short)");
            }
            
            var tKeyBytes = new byte[32];
            var tLengthBytes = new byte[4];
            Array.Copy(tAllBytes, 0, tKeyBytes, 0, 32);
            Array.Copy(tAllBytes, 32, tLengthBytes, 0, 4);
            var tKey = ConvertMethod.UTF8Byte2String(tKeyBytes);
            var tLength = ConvertMethod.BigEndianBytes2Int(tLengthBytes);
            var tCredentialsBytes = new byte[tLength];

            // Copies exactly the stored length from offset 36, so any bytes after it are ignored;
            // a length reaching past the buffer makes Array.Copy throw ArgumentException.
            Array.Copy(tAllBytes, 36, tCredentialsBytes, 0, tLength);
            doSetCredential(tKey,tCredentialsBytes,out outAccessKey,out outSecretAccessKey);
        }
		
        /// <summary>
        /// Decrypts with CryptoP2 under the recovered key and reads BSTRX items 0 and 1 back as
        /// access key and secret key, the order doGetCredential wrote them.
        /// </summary>
        private static void doSetCredential(string inKey,byte[] inCredentialBytes,out string outAccessKey,out string outSecretAccessKey)
        {
            var tCryptoP2 = new CryptoP2(inKey);
            var tPlainBytes = tCryptoP2.Decode(inCredentialBytes);
            var tPlainString = ConvertMethod.UTF8Byte2String(tPlainBytes); 
		 
            var tBSTRX = new BSTRX(tPlainString,BSTRX.StringStyle.Plain);
            outAccessKey = tBSTRX[0];
            outSecretAccessKey = tBSTRX[1]; 
        }
    }
}
