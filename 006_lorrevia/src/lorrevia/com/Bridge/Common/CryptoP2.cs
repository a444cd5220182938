namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// AES-256-CBC cipher keyed by one string: CryptoP1 with inKey for both the key and the IV.
    /// </summary>
    public class CryptoP2 : CryptoP1
    {
        public CryptoP2(string inKey) : base(inKey, inKey, true) { }
    }
}
