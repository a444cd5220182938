/*
 * Packs an access key and a secret access key into one Base64 string and unpacks it again. Packing
 * joins the two keys with BSTRX and encrypts them with CryptoP2 under a per-call GUID key. It then
 * prefixes that key and the ciphertext length, encrypts the whole block with CryptoP1 under the
 * class constant and Base64-encodes it. Unpacking reverses these steps in the opposite order. An
 * instance holds only the plain keys, and CredentialString is recomputed from them on every read.
 */
using System;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.AWS.Common
{
    //アクセスキーIDとシークレットアクセスキーを、単一の文字列にエンコードして扱うクラス。
    public class AWSCredential
    {
        //CredentialStringの暗号化で使用する共通キー
        private const string c_EncodeKey = "ENCODE_KEY_PLACEHOLDER";


        public string AccessKey { get; set; }
        public string SecretAccessKey { get; set; }

        public AWSCredential(string inAccessKey, string inSecretAccessKey)
        {
            this.AccessKey = inAccessKey;
            this.SecretAccessKey = inSecretAccessKey;
        }

        public AWSCredential(string inCredentialString)
        {
            // The string is decoded at once, so a malformed credential string throws from the
            // constructor rather than later.
            this.CredentialString = inCredentialString;
        }


        //CredentialStringの取得
        public string CredentialString
        {
            get
            {
                return GetCredentialString(this.AccessKey, this.SecretAccessKey);
            }
            private set
            {
                string accessKey;
                string secretAccessKey;

                SetCredentialString(value, out accessKey, out secretAccessKey);

                this.AccessKey = accessKey;
                this.SecretAccessKey = secretAccessKey;
            }
        }


        //CredentialStringの作成
        public static string GetCredentialString(string inAccessKey, string inSecretAccessKey)
        {
            string key = GUID.GetGUID();
            byte[] keyBytes = ConvertMethod.String2UTF8Byte(key);

            byte[] credential = doGetCredential(key, inAccessKey, inSecretAccessKey);

            byte[] lengthBytes = ConvertMethod.Int2BigEndianBytes(credential.Length);

            // The layout is 32 key bytes, then 4 big-endian length bytes, then the ciphertext. For
            // a 48-byte ciphertext the block is 84 bytes and the length field is 00 00 00 30.
            byte[] packedBytes = new byte[36 + credential.Length];
            // Exactly 32 key bytes are stored here and read back in SetCredentialString, so the
            // round trip relies on the GUID string's UTF-8 form being 32 bytes long.
            Array.Copy(keyBytes, 0, packedBytes, 0, 32);
            Array.Copy(lengthBytes, 0, packedBytes, 32, 4);
            Array.Copy(credential, 0, packedBytes, 36, credential.Length);

            CryptoP1 cryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            return ConvertMethod.Byte2Base64(cryptoP1.Encode(packedBytes));
        }
        private static byte[] doGetCredential(string inKey, string inAccessKey, string inSecretAccessKey)
        {
            BSTRX bstrx = new BSTRX(2);
            bstrx[0] = inAccessKey;
            bstrx[1] = inSecretAccessKey;
            byte[] plain = ConvertMethod.String2UTF8Byte(bstrx.Plain);
            CryptoP2 cryptoP2 = new CryptoP2(inKey);
            return cryptoP2.Encode(plain);
        }


        //CredentialStringのセット
        public static void SetCredentialString(string inCredentialString, out string outAccessKey, out string outSecretAccessKey)
        {
            byte[] encodedBytes = ConvertMethod.Base642Byte(inCredentialString);
            CryptoP1 cryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            byte[] packedBytes = cryptoP1.Decode(encodedBytes);
            // A block of 36 bytes or fewer has a header but no ciphertext, so it is rejected as
            // too short.
            if (packedBytes.Length <= 36)
            {
                throw new UserException("CredentialString Decode Error(Too Short)");
            }

            byte[] keyBytes = new byte[32];
            byte[] lengthBytes = new byte[4];

            Array.Copy(packedBytes, 0, keyBytes, 0, 32);
            Array.Copy(packedBytes, 32, lengthBytes, 0, 4);
            string key = ConvertMethod.UTF8Byte2String(keyBytes);
            int length = ConvertMethod.BigEndianBytes2Int(lengthBytes);

            byte[] credential = new byte[length];
            // If the stored length is larger than the bytes after the header, Array.Copy throws
            // instead of reading past the block.
            Array.Copy(packedBytes, 36, credential, 0, length);

            doSetCredential(key, credential, out outAccessKey, out outSecretAccessKey);
        }
        private static void doSetCredential(string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey)
        {
            CryptoP2 cryptoP2 = new CryptoP2(inKey);
            byte[] plain = cryptoP2.Decode(inCredentialBytes);
            BSTRX bstrx = new BSTRX(ConvertMethod.UTF8Byte2String(plain), BSTRX.StringStyle.Plain);
            outAccessKey = bstrx[0];
            outSecretAccessKey = bstrx[1];
        }






    }
}
