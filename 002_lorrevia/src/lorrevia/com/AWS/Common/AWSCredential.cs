/*
 * Packs an access key and a secret access key into a single Base64 credential string, and unpacks
 * it again. Packing joins the two keys with BSTRX and runs them through CryptoP2 keyed with a
 * fresh GUID string. It then prefixes 32 bytes of that GUID string and a 4-byte big-endian length,
 * passes the whole buffer through CryptoP1 built from the class constant, and Base64-encodes the
 * result. SetCredentialString walks the same layout backwards, and the string constructor uses it
 * to fill both key properties.
 */
using lorrevia.com.Bridge.Common;
using System;

namespace lorrevia.com.AWS.Common
{
    /// <summary>
    /// AWS Credential
    /// </summary>
    public class AWSCredential
    {
        /// <summary>
        /// Both CryptoP1 calls are built from this constant, so packing and unpacking must see the
        /// same value.
        /// </summary>
        private const string c_EncodeKey = "ENCODE_KEY_PLACEHOLDER";


        /// <summary>
        /// アクセスキー ID
        /// </summary>
        public string AccessKey { get; set; }

        /// <summary>
        /// シークレットアクセスキー
        /// </summary>
        public string SecretAccessKey { get; set; }


        /// <summary>
        /// AWS Credential
        /// </summary>
        public AWSCredential(string inAccessKey, string inSecretAccessKey)
        {
            AccessKey = inAccessKey;
            SecretAccessKey = inSecretAccessKey;
        }

        /// <summary>
        /// AWS Credential
        /// </summary>
        public AWSCredential(string inCredentialString)
        {
            CredentialString = inCredentialString;
        }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Credential String
        /// </summary>
        public string CredentialString
        {
            // The getter repacks the current keys on every read rather than keeping the string it
            // was given.
            get { return GetCredentialString(AccessKey, SecretAccessKey); }
            private set
            {
                string _AccessKey;
                string _SecretAccessKey;
                // Unpacks into locals first, so neither property changes if unpacking throws.
                SetCredentialString(value, out _AccessKey, out _SecretAccessKey);
                AccessKey = _AccessKey;
                SecretAccessKey = _SecretAccessKey;
            }
        }

        /// <summary>
        /// Credential String 取得
        /// </summary>
        /// <param name="inAccessKey"></param>
        /// <param name="inSecretAccessKey"></param>
        /// <returns></returns>
        public static string GetCredentialString(string inAccessKey, string inSecretAccessKey)
        {
            string _Key = GUID.GetGUID();
            byte[] _KeyBytes = ConvertMethod.String2UTF8Byte(_Key);

            byte[] _CredentialBytes = doGetCredential(_Key, inAccessKey, inSecretAccessKey);
            byte[] _LenBytes = ConvertMethod.Int2BigEndianBytes(_CredentialBytes.Length);

            // Layout: bytes 0 to 31 hold the key, bytes 32 to 35 the length, and the rest the
            // credential. For example, a 48-byte credential gives an 84-byte buffer with length
            // bytes 00 00 00 30.
            byte[] _ResultBytes = new byte[(32 + 4 + _CredentialBytes.Length)];
            // The copy needs at least 32 bytes in _KeyBytes, so the GUID string must encode to 32
            // or more UTF-8 bytes.
            Array.Copy(_KeyBytes, 0, _ResultBytes, 0, 32);
            Array.Copy(_LenBytes, 0, _ResultBytes, 32, 4);
            Array.Copy(_CredentialBytes, 0, _ResultBytes, (32 + 4), _CredentialBytes.Length);

            CryptoP1 _CryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);

            return ConvertMethod.Byte2Base64(_CryptoP1.Encode(_ResultBytes));
        }

        /// <summary>
        /// Credential 作成
        /// </summary>
        /// <param name="inKey"></param>
        /// <param name="inAccessKey"></param>
        /// <param name="inSecretAccessKey"></param>
        /// <returns></returns>
        private static byte[] doGetCredential(string inKey, string inAccessKey, string inSecretAccessKey)
        {
            // Index 0 holds the access key and index 1 the secret; doSetCredential reads them back
            // by the same indexes.
            BSTRX _BSTRX = new BSTRX(2);
            _BSTRX[0] = inAccessKey;
            _BSTRX[1] = inSecretAccessKey;

            byte[] _PlainBytes = ConvertMethod.String2UTF8Byte(_BSTRX.Plain);

            // doSetCredential rebuilds CryptoP2 from the 32 stored key bytes decoded as UTF-8, so
            // those bytes must reproduce this key string.
            CryptoP2 _CryptoP2 = new CryptoP2(inKey);

            return _CryptoP2.Encode(_PlainBytes);
        }

        /// <summary>
        /// Credential String 展開
        /// </summary>
        /// <param name="outAccessKey"></param>
        /// <param name="outSecretAccessKey"></param>
        public static void SetCredentialString(string inCredentialString, out string outAccessKey, out string outSecretAccessKey)
        {
            byte[] _EncodedBytes = ConvertMethod.Base642Byte(inCredentialString);

            CryptoP1 _CryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
            byte[] _DecodedBytes = _CryptoP1.Decode(_EncodedBytes);

            // At least one credential byte must follow the 36-byte header; shorter input fails
            // with a UserException.
            if (_DecodedBytes.Length <= (32 + 4)) throw new UserException("CredentialString Decode Error(Too Short)");

            byte[] _KeyBytes = new byte[32];
            byte[] _LenBytes = new byte[4];
            Array.Copy(_DecodedBytes, 0, _KeyBytes, 0, 32);
            Array.Copy(_DecodedBytes, 32, _LenBytes, 0, 4);

            string _Key = ConvertMethod.UTF8Byte2String(_KeyBytes);
            // The length is read back from the header. A value larger than the number of bytes
            // that follow makes the Array.Copy below throw.
            int _CredentialSize = ConvertMethod.BigEndianBytes2Int(_LenBytes);
            byte[] _CredentialBytes = new byte[_CredentialSize];
            Array.Copy(_DecodedBytes, (32 + 4), _CredentialBytes, 0, _CredentialSize);

            doSetCredential(_Key, _CredentialBytes, out outAccessKey, out outSecretAccessKey);
        }

        /// <summary>
        /// Credential 展開
        /// </summary>
        /// <param name="inKey"></param>
        /// <param name="inCredentialBytes"></param>
        /// <param name="outAccessKey"></param>
        /// <param name="outSecretAccessKey"></param>
        private static void doSetCredential(string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey)
        {
            CryptoP2 _CryptoP2 = new CryptoP2(inKey);

            BSTRX _BSTRX = new BSTRX(ConvertMethod.UTF8Byte2String(_CryptoP2.Decode(inCredentialBytes)), BSTRX.StringStyle.Plain);

            outAccessKey = _BSTRX[0];
            outSecretAccessKey = _BSTRX[1];
        }
    }
}
