/*
 * Converts an access key pair to and from one Base64 credential string. Encoding joins the two
 * keys, encrypts them with CryptoP2 under a GUID key, prefixes that key and a length, encrypts the
 * whole with CryptoP1 under a fixed key and Base64-encodes it; decoding reverses each step.
 */
using lorrevia.com.Bridge.Common;
using System;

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
			// The string is rebuilt from the current keys on every read, not stored.
			get { return GetCredentialString(AccessKey, SecretAccessKey); }
			private set {
				string aAccessKey;
				string aSecretAccessKey;
				SetCredentialString(value, out aAccessKey, out aSecretAccessKey);
				AccessKey = aAccessKey;
				SecretAccessKey = aSecretAccessKey;
			}
		}
		public static string GetCredentialString(string inAccessKey, string inSecretAccessKey)
		{

			string aKey = GUID.GetGUID();
			byte[] aKeyBytes = ConvertMethod.String2UTF8Byte(aKey);
			byte[] aCredentialBytes = doGetCredential(aKey, inAccessKey, inSecretAccessKey);
			byte[] aLengthBytes = ConvertMethod.Int2BigEndianBytes(aCredentialBytes.Length);
			// Layout before the outer encryption is 32 key bytes, a 4-byte big-endian length, then
			// the inner ciphertext; a 40-byte ciphertext gives 76 bytes with length bytes 00 00 00
			// 28.
			byte[] aOutBytes = new byte[32 + 4 + aCredentialBytes.Length];
			// Only the first 32 UTF-8 bytes of the key are stored, so the key string must supply
			// at least 32 bytes or Array.Copy throws, and decoding reads back exactly those 32.
			Array.Copy(aKeyBytes, 0, aOutBytes, 0, 32);
			Array.Copy(aLengthBytes, 0, aOutBytes, 32, 4);
			Array.Copy(aCredentialBytes, 0, aOutBytes, 32 + 4, aCredentialBytes.Length);
			CryptoP1 aCryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
			return ConvertMethod.Byte2Base64(aCryptoP1.Encode(aOutBytes));
		}
		private static byte[] doGetCredential(string inKey, string inAccessKey, string inSecretAccessKey)
		{
			BSTRX aBSTR = new BSTRX(2);
			aBSTR[0] = inAccessKey;
			aBSTR[1] = inSecretAccessKey;
			byte[] aBytes = ConvertMethod.String2UTF8Byte(aBSTR.Plain);
			CryptoP2 aCryptoP2 = new CryptoP2(inKey);
			return aCryptoP2.Encode(aBytes);
		}
		public static void SetCredentialString(string inCredentialString, out string outAccessKey, out string outSecretAccessKey)
		{
			byte[] aEncodedBytes = ConvertMethod.Base642Byte(inCredentialString);
			CryptoP1 aCryptoP1 = new CryptoP1(c_EncodeKey, c_EncodeKey, true);
			byte[] aDecodedBytes = aCryptoP1.Decode(aEncodedBytes);
			// Data no longer than the 36-byte header cannot hold a ciphertext and is rejected.
			if (aDecodedBytes.Length <= (32 + 4))
			{
				throw new UserException("CredentialString Decode Error(Too Short)");
			}
			byte[] aKeyBytes = new byte[32];
			byte[] aLengthBytes = new byte[4];
			Array.Copy(aDecodedBytes, 0, aKeyBytes, 0, 32);
			Array.Copy(aDecodedBytes, 32, aLengthBytes, 0, 4);
			string aKey = ConvertMethod.UTF8Byte2String(aKeyBytes);
			int aLength = ConvertMethod.BigEndianBytes2Int(aLengthBytes);
			byte[] aCredentialBytes = new byte[aLength];
			// A stored length larger than the bytes after the header makes Array.Copy throw.
			Array.Copy(aDecodedBytes, 32 + 4, aCredentialBytes, 0, aLength);
			doSetCredential(aKey, aCredentialBytes, out outAccessKey, out outSecretAccessKey);
		}
		private static void doSetCredential(string inKey, byte[] inCredentialBytes, out string outAccessKey, out string outSecretAccessKey)
		{
			CryptoP2 aCryptoP2 = new CryptoP2(inKey);
			byte[] aBytes = aCryptoP2.Decode(inCredentialBytes);
			string aCredential = ConvertMethod.UTF8Byte2String(aBytes);
			// Element 0 is the access key and element 1 the secret key, matching the order
			// doGetCredential writes.
			BSTRX aBSTR = new BSTRX(aCredential, BSTRX.StringStyle.Plain);
			outAccessKey = aBSTR[0];
			outSecretAccessKey = aBSTR[1];
		}
	}
}
