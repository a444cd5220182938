/*
 * Thin wrappers over .NET helpers that convert UTF-8 text to and from bytes, a 32-bit integer to
 * and from four big-endian bytes, and bytes to and from Base64 text.
 */
using System;
using System.Buffers.Binary;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Conversions between strings, integers and bytes.
    /// </summary>
    public static class ConvertMethod
    {
        public static byte[] String2UTF8Byte(string inText)
        {
            return Encoding.UTF8.GetBytes(inText);
        }

        public static string UTF8Byte2String(byte[] inBytes)
        {
            return Encoding.UTF8.GetString(inBytes);
        }

        /// <summary>
        /// Four bytes, most significant first.
        /// </summary>
        public static byte[] Int2BigEndianBytes(int inValue)
        {
            byte[] aBytes = new byte[4];
            // Example: 258 (0x00000102) gives the bytes 0, 0, 1, 2.
            BinaryPrimitives.WriteInt32BigEndian(aBytes, inValue);
            return aBytes;
        }

        public static int BigEndianBytes2Int(byte[] inBytes)
        {
            // Reads only the first four bytes; an array shorter than four throws
            // ArgumentOutOfRangeException.
            return BinaryPrimitives.ReadInt32BigEndian(inBytes);
        }

        public static string Byte2Base64(byte[] inBytes)
        {
            return Convert.ToBase64String(inBytes);
        }

        public static byte[] Base642Byte(string inText)
        {
            // Text that is not valid Base64 throws FormatException.
            return Convert.FromBase64String(inText);
        }
    }
}
