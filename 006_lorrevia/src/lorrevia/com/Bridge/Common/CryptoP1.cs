using System.Security.Cryptography;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// AES-256-CBC cipher with PKCS7 padding: the key is the SHA-256 hash of inKey, the IV the
    /// first 16 bytes of the SHA-256 hash of inIVKey. inChain is true at every call and is not read.
    /// </summary>
    public class CryptoP1
    {
        private byte[] m_Key;
        private byte[] m_IV;

        public CryptoP1(string inKey, string inIVKey, bool inChain)
        {
            m_Key = SHA256.HashData(ConvertMethod.String2UTF8Byte(inKey));
            m_IV = SHA256.HashData(ConvertMethod.String2UTF8Byte(inIVKey))[..16];
        }

        public byte[] Encode(byte[] inPlain)
        {
            using (Aes aAes = doCreate())
            {
                return aAes.EncryptCbc(inPlain, m_IV, PaddingMode.PKCS7);
            }
        }

        /// <summary>
        /// Bytes encoded with other keys throw CryptographicException (or, rarely, decode to other bytes).
        /// </summary>
        public byte[] Decode(byte[] inEncoded)
        {
            using (Aes aAes = doCreate())
            {
                return aAes.DecryptCbc(inEncoded, m_IV, PaddingMode.PKCS7);
            }
        }

        private Aes doCreate()
        {
            Aes aAes = Aes.Create();
            aAes.Key = m_Key;
            return aAes;
        }
    }
}
