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

            byte[] ts = new byte[32 + 4 + tCredential.Length];
            Array.Copy(tKeyBytes, 0, ts, 0, 32);
            Array.Copy(tCredentialLengthBE, 0, ts, 32, 4);
            Array.Copy(tCredential, 0, ts, 36, tCredential.Length);

            CryptoP1 tC = new CryptoP1(c_EncodeKey, c_EncodeKey, true);

            return ConvertMethod.Byte2Base64(tC.Encode(ts));

        }

        private static byte[] doGetCredential(string inKey, string inAccessKey, string inSecretAccessKey)
        {
            BSTRX x = new BSTRX(2) { [0] = inAccessKey, [1] = inSecretAccessKey };
            byte[] b = ConvertMethod.String2UTF8Byte(x.Plain);
            CryptoP2 c = new CryptoP2(inKey);
            return c.Encode(b);
        }

        public static void SetCredentialString(string inCredentialString, out string outAccessKey, out string outSecretAccessKey)
        {
            byte[] b = ConvertMethod.Base642Byte(inCredentialString);
            CryptoP1 c = new CryptoP1(c_EncodeKey, c_EncodeKey, true);

            byte[] t = c.Decode(b);
            if (t.Length <= 36)
            {
                throw new UserException("CredentialString Decode Error(Too Short)");
            }

            byte[] tKeyBytes = new byte[32];
            byte[] tCredentialLengthBEBytes = new byte[4];
            Array.Copy(t, 0, tKeyBytes, 0, 32);
            Array.Copy(t, 32, tCredentialLengthBEBytes, 0, 4);
            string tKey = ConvertMethod.UTF8Byte2String(tKeyBytes);
            int tLength = ConvertMethod.BigEndianBytes2Int(tCredentialLengthBEBytes);

            byte[] x = new byte[tLength];
            Array.Copy(t, 36, x, 0, tLength);
            doSetCredential(tKey, x, out outAccessKey, out outSecretAccessKey);

        }

        private static void doSetCredential(string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey)
        {
            CryptoP2 c = new CryptoP2(inKey);
            BSTRX x = new BSTRX(ConvertMethod.UTF8Byte2String(c.Decode(inCredentialBytes)), BSTRX.StringStyle.Plain);

            outAccessKey = x[0];
            outSecretAccessKey = x[1];

        }


    }

}
