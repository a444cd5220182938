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

        /// <summary>
        /// Builds a credential from the plain key pair; CredentialString then encodes it on each
        /// read.
        /// </summary>
        public AWSCredential(string inAccessKey, string inSecretAccessKey)
        {
            this.AccessKey = inAccessKey;
            this.SecretAccessKey = inSecretAccessKey;
        }

        /// <summary>
        /// Decodes an encoded string into the key pair; a malformed string throws from the private
        /// setter.
        /// </summary>
        public AWSCredential(string inCredentialString)
        {
            this.CredentialString = inCredentialString;
        }


        //CredentialStringの取得
        public string CredentialString
        {
            // A fresh GUID is used on every read, so two reads of the same keys give different
            // strings that both decode to the same pair.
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
            // Layout before the outer encode: 32 bytes of GUID text, a 4-byte big-endian payload
            // length, then the payload. A 40-byte payload gives 76 bytes.
            string k1str = GUID.GetGUID();
            byte[] k1 = ConvertMethod.String2UTF8Byte(k1str);

            byte[] credential = doGetCredential(k1str, inAccessKey, inSecretAccessKey);

            byte[] k2 = ConvertMethod.Int2BigEndianBytes(credential.Length);

            byte[] basebytes = new byte[36 + credential.Length];
            // Only the first 32 bytes of the GUID text are copied, so the GUID string must be at
            // least 32 UTF-8 bytes.
            Array.Copy(k1, 0, basebytes, 0, 32);
            Array.Copy(k2, 0, basebytes, 32, 4);
            Array.Copy(credential, 0, basebytes, 36, credential.Length);

            // The same fixed key must be used in SetCredentialString, or decoding fails.
            CryptoP1 c = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            return ConvertMethod.Byte2Base64(c.Encode(basebytes));
        }
        /// <summary>
        /// The inner payload is encrypted with the per-call GUID string as its key, which is the
        /// same text stored in the first 32 bytes.
        /// </summary>
        private static byte[] doGetCredential(string inKey, string inAccessKey, string inSecretAccessKey)
        {
            BSTRX s = new BSTRX(2);
            s[0] = inAccessKey;
            s[1] = inSecretAccessKey;
            byte[] plain = ConvertMethod.String2UTF8Byte(s.Plain);
            CryptoP2 c = new CryptoP2(inKey);
            return c.Encode(plain);
        }


        //CredentialStringのセット
        public static void SetCredentialString(string inCredentialString, out string outAccessKey, out string outSecretAccessKey)
        {
            byte[] basebytes = ConvertMethod.Base642Byte(inCredentialString);
            CryptoP1 c = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            byte[] plain = c.Decode(basebytes);
            // At least one payload byte is required after the 36-byte header.
            if (plain.Length <= 36)
            {
                throw new UserException("CredentialString Decode Error(Too Short)");
            }

            byte[] k1 = new byte[32];
            byte[] k2 = new byte[4];

            Array.Copy(plain, 0, k1, 0, 32);
            Array.Copy(plain, 32, k2, 0, 4);
            string k1str = ConvertMethod.UTF8Byte2String(k1);
            // The length prefix is not checked against the remaining bytes; a value larger than
            // the rest makes Array.Copy throw.
            int k2int = ConvertMethod.BigEndianBytes2Int(k2);

            byte[] credential = new byte[k2int];
            Array.Copy(plain, 36, credential, 0, k2int);

            doSetCredential(k1str, credential, out outAccessKey, out outSecretAccessKey);
        }
        private static void doSetCredential(string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey)
        {
            CryptoP2 c = new CryptoP2(inKey);
            byte[] plain = c.Decode(inCredentialBytes);
            // Item order must match doGetCredential: access key first, then secret key.
            BSTRX s = new BSTRX(ConvertMethod.UTF8Byte2String(plain), BSTRX.StringStyle.Plain);
            outAccessKey = s[0];
            outSecretAccessKey = s[1];
        }






    }
}
