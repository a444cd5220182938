using System;
using System.Globalization;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// A point in time held in UTC, with the text forms the programs show and store.
    /// </summary>
    public class UTCDateTime
    {
        /// <summary>
        /// Accepted input forms; the ISO 8601 ones may carry a zone ("Z", "+09:00").
        /// </summary>
        private static readonly string[] c_ParseFormats = new string[]
        {
            "yyyy/MM/dd HH:mm", "yyyy/MM/dd HH:mm:ss",
            "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss",
            "yyyy-MM-dd'T'HH:mmK", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK"
        };

        private DateTime m_DateTime;

        /// <summary>
        /// A Local value is converted to UTC; Utc and Unspecified values are taken as UTC.
        /// </summary>
        public UTCDateTime(DateTime inDateTime)
        {
            if (inDateTime.Kind == DateTimeKind.Local)
            {
                m_DateTime = inDateTime.ToUniversalTime();
            }
            else
            {
                m_DateTime = DateTime.SpecifyKind(inDateTime, DateTimeKind.Utc);
            }
        }

        public DateTime DateTime { get { return m_DateTime; } }

        public static UTCDateTime NowDateTime { get { return new UTCDateTime(DateTime.UtcNow); } }

        /// <summary>
        /// Reads "yyyy/MM/dd HH:mm[:ss]", "yyyy-MM-dd HH:mm[:ss]" or ISO 8601. Text without a zone
        /// is local time when inLocal is true, else UTC.
        /// </summary>
        public static bool TryParse(string inText, bool inLocal, out UTCDateTime outDateTime)
        {
            outDateTime = null;
            DateTimeStyles aStyles = DateTimeStyles.AdjustToUniversal | (inLocal ? DateTimeStyles.AssumeLocal : DateTimeStyles.AssumeUniversal);
            DateTime aDateTime;
            if (inText == null || DateTime.TryParseExact(inText.Trim(), c_ParseFormats, CultureInfo.InvariantCulture, aStyles, out aDateTime) == false)
            {
                return false;
            }
            outDateTime = new UTCDateTime(aDateTime);
            return true;
        }

        /// <summary>
        /// "yyyy/MM/dd HH:mm:ss" in local time when inLocal is true, else in UTC.
        /// </summary>
        public string ToDisplayDateTime(bool inLocal)
        {
            return (inLocal ? m_DateTime.ToLocalTime() : m_DateTime).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Local "yyyyMMdd_HHmmss", safe in file names.
        /// </summary>
        public string SaveLocalDateTime { get { return doLocal("yyyyMMdd_HHmmss"); } }

        /// <summary>
        /// Local date "yyyy/MM/dd".
        /// </summary>
        public string SaveLocalDate { get { return doLocal("yyyy/MM/dd"); } }

        /// <summary>
        /// Local hour and minute "HHmm".
        /// </summary>
        public string SaveLocalHourMinute { get { return doLocal("HHmm"); } }

        private string doLocal(string inFormat)
        {
            return m_DateTime.ToLocalTime().ToString(inFormat, CultureInfo.InvariantCulture);
        }
    }
}
