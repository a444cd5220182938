/*
 * Exercises text helpers in Bridge.Common. UTCDateTime parses dates into UTC, GUID checks
 * 32-character hex strings, and BSTRX and CSV round-trip lists of items through text. The tests
 * also cover two Crypto classes and a reader of a Shift_JIS text resource. Every test builds its
 * input inline except the last, which reads a file embedded in this test assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using lorrevia.com.Bridge.Common;
using Xunit;

namespace Enterprise.Tests.Bridge
{
    public class TextCodecTests
    {
        [Theory]
        [InlineData("2026/12/15 09:30", "2026-12-15 09:30:00")]
        [InlineData("2026-12-15 09:30:05", "2026-12-15 09:30:05")]
        [InlineData("2026-12-15T09:30:00Z", "2026-12-15 09:30:00")]
        [InlineData("2026-12-15T18:30:00.5+09:00", "2026-12-15 09:30:00")]
        [InlineData("2026-12-15T09:30", "2026-12-15 09:30:00")]
        public void UTCDateTime_TryParse_Good(string inText, string inUTC)
        {
            // With false, text without an offset is expected to be taken as UTC; with an offset it
            // is converted, e.g. 18:30 at +09:00 becomes 09:30, and the .5 second is not shown by
            // the format.
            Assert.True(UTCDateTime.TryParse(inText, false, out UTCDateTime t));
            Assert.Equal(inUTC, t.DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(DateTimeKind.Utc, t.DateTime.Kind);
        }

        [Theory]
        [InlineData("2026/13/15 09:30")]
        [InlineData(null)]
        public void UTCDateTime_TryParse_Bad(string inText)
        {
            // Month 13 and null both fail, and the out value is expected to be null.
            Assert.False(UTCDateTime.TryParse(inText, true, out UTCDateTime t));
            Assert.Null(t);
        }

        [Fact]
        public void UTCDateTime_TryParse_LocalInput()
        {
            // With true the text is taken as local time: the result is that time converted to UTC,
            // while SaveLocalDate and SaveLocalHourMinute give the local date and HHmm back.
            Assert.True(UTCDateTime.TryParse("2026/12/15 09:30", true, out UTCDateTime t));
            Assert.Equal(new DateTime(2026, 12, 15, 9, 30, 0, DateTimeKind.Local).ToUniversalTime(), t.DateTime);
            Assert.Equal("2026/12/15", t.SaveLocalDate);
            Assert.Equal("0930", t.SaveLocalHourMinute);
        }

        /// <summary>
        /// Only 32 hex digits without dashes pass; 31 characters, a G, or the dashed 36-character
        /// form fail.
        /// </summary>
        [Theory]
        [InlineData(null, false)]
        [InlineData("0123456789ABCDEF0123456789ABCDE", false)]
        [InlineData("0123456789ABCDEF0123456789ABCDEG", false)]
        [InlineData("01234567-89AB-CDEF-0123-456789ABCDEF", false)]
        [InlineData("0123456789ABCDEF0123456789ABCDEF", true)]
        public void GUID_CheckGUIDString_UnFormat(string inText, bool inExpected)
        {
            Assert.Equal(inExpected, GUID.CheckGUIDString_UnFormat(inText));
            // Also checks, once per case, that a freshly generated GUID.GetGUID value passes.
            Assert.True(GUID.CheckGUIDString_UnFormat(GUID.GetGUID()));
        }

        [Fact]
        public void BSTRX_And_CSV_RoundTrip()
        {
            // Items include a comma, quotes, surrounding spaces, an empty item, digits with a
            // colon and non-ASCII text, and each must come back unchanged.
            string[] items = new[] { "a,b", "say \"hi\"", " pad ", "", "12:x", "日本" };
            BSTRX b = new BSTRX(items.Length);
            CSV c = new CSV(items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                b[i] = items[i];
                c[i] = items[i];
            }
            // Rebuilding from the first instance's Plain text returns the items only if encoding
            // and parsing agree.
            BSTRX b2 = new BSTRX(b.Plain, BSTRX.StringStyle.Plain);
            for (int i = 0; i < items.Length; i++)
            {
                Assert.Equal(items[i], b2[i]);
            }
            Assert.Equal(items, new CSV(c.Plain, CSV.StringStyle.Plain).Items);
            // Filling by index and passing the array to the constructor must give the same Plain
            // text.
            Assert.Equal(c.Plain, new CSV(items).Plain);
        }

        [Fact]
        public void CSV_ReadsTypedText()
        {
            // Spaces around items are dropped, a doubled quote inside quotes gives one quote, and
            // a trailing comma adds an empty item; all-blank text gives no items.
            Assert.Equal(new[] { "Mon", "a,\"b", "" }, new CSV(" Mon , \"a,\"\"b\" ,", CSV.StringStyle.Plain).Items);
            Assert.Empty(new CSV("  ", CSV.StringStyle.Plain).Items);
            // An unclosed quote, and BSTRX text that does not match its format, are expected to
            // throw FormatException.
            Assert.Throws<FormatException>(() => new CSV("\"open,x", CSV.StringStyle.Plain));
            Assert.Throws<FormatException>(() => new BSTRX("5:abc", BSTRX.StringStyle.Plain));
        }

        [Fact]
        public void Crypto_RoundTrip()
        {
            byte[] plain = Encoding.UTF8.GetBytes(GUID.GetGUID() + "秘密 data");
            string key = GUID.GetGUID();
            // A second CryptoP1 built with the same arguments must decode the first one's output;
            // CryptoP2 uses a random GUID as its key.
            byte[] e1 = new CryptoP1("k1", "k2", true).Encode(plain);
            byte[] e2 = new CryptoP2(key).Encode(plain);
            Assert.NotEqual(plain, e1);
            Assert.Equal(plain, new CryptoP1("k1", "k2", true).Decode(e1));
            Assert.Equal(plain, new CryptoP2(key).Decode(e2));
            // A different key must not give back the plain bytes; ThrowsAny accepts either Decode
            // throwing or the Assert.Equal failure.
            Assert.ThrowsAny<Exception>(() => Assert.Equal(plain, new CryptoP2(GUID.GetGUID()).Decode(e2)));
        }

        [Fact]
        public void TextReader_ReadsShiftJISResource()
        {
            List<string> lines = new List<string>();
            // The resource name follows the default-namespace-plus-folder naming, so the file must
            // be embedded from the Bridge folder.
            using (lorrevia.com.Bridge.Common.TextReader r = new lorrevia.com.Bridge.Common.TextReader(Assembly.GetExecutingAssembly(), "Enterprise.Tests.Bridge.ShiftJIS.txt", TextEncode.Shift_JIS))
            {
                // Read is used to step one line at a time and return false at the end, with Line
                // holding the current line.
                while (r.Read())
                {
                    lines.Add(r.Line);
                }
            }
            // Both decoded lines must match exactly, including the half-width characters.
            Assert.Equal(new[] { "一行目 テスト", "二行目 ﾃｽﾄ" }, lines);
        }
    }
}
