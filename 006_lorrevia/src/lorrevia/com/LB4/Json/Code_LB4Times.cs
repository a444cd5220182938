using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Times of a schedule: a comma list of time specs, each once, at least one. A spec is "HH:mm"
    /// or "HH:mm-HH:mm/N" (every N minutes from the first time to the second, both included).
    /// Specs are normalised to two-digit hours and minutes, e.g. "9:05" to "09:05".
    /// </summary>
    public static class Code_LB4Times
    {
        public enum CheckResultCode
        {
            OK,
            Empty,
            InvalidFormat,
            OutOfRange,
            Duplicate
        }

        private const string c_SpecPattern = @"^([0-9]{1,2}):([0-9]{2})(-([0-9]{1,2}):([0-9]{2})/([0-9]{1,4}))?$";

        public static CheckResultCode Check(string inText, out string outText, out string[] outTimes)
        {
            outText = string.Empty;
            outTimes = new string[0];
            string[] items;
            try
            {
                items = new CSV(inText, CSV.StringStyle.Plain).Items;
            }
            catch (FormatException)
            {
                return CheckResultCode.InvalidFormat;
            }
            if (items.Length == 0)
            {
                return CheckResultCode.Empty;
            }
            List<string> times = new List<string>();
            foreach (string item in items)
            {
                string spec;
                CheckResultCode result = doParse(item, out spec, out _, out _, out _);
                if (result != CheckResultCode.OK)
                {
                    return result;
                }
                if (times.Contains(spec))
                {
                    return CheckResultCode.Duplicate;
                }
                times.Add(spec);
            }
            outTimes = times.ToArray();
            outText = string.Join(",", outTimes);
            return CheckResultCode.OK;
        }

        /// <summary>
        /// Expands every spec into its single "HH:mm" times, each once and in time order. A spec
        /// that does not parse is kept as it is.
        /// </summary>
        public static string[] ExpandTimes(string[] inTimes)
        {
            SortedSet<string> times = new SortedSet<string>(StringComparer.Ordinal);
            foreach (string spec in inTimes ?? new string[0])
            {
                int start;
                int end;
                int interval;
                if (doParse(spec, out _, out start, out end, out interval) != CheckResultCode.OK)
                {
                    times.Add(spec);
                    continue;
                }
                for (int minutes = start; minutes <= end; minutes += interval)
                {
                    times.Add(doFormat(minutes));
                }
            }
            string[] result = new string[times.Count];
            times.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Reads one spec into its normalised text and its first and last minute of the day with
        /// the interval (a single time: first = last, interval 1).
        /// </summary>
        private static CheckResultCode doParse(string inSpec, out string outSpec, out int outStart, out int outEnd, out int outInterval)
        {
            outSpec = null;
            outInterval = 1;
            outStart = -1;
            outEnd = -1;
            Match match = Regex.Match((inSpec ?? string.Empty).Trim(), c_SpecPattern);
            if (match.Success == false)
            {
                return CheckResultCode.InvalidFormat;
            }
            outStart = doMinutes(match.Groups[1].Value, match.Groups[2].Value);
            outEnd = outStart;
            outSpec = doFormat(outStart);
            if (match.Groups[3].Success)
            {
                outEnd = doMinutes(match.Groups[4].Value, match.Groups[5].Value);
                outInterval = int.Parse(match.Groups[6].Value);
                outSpec += "-" + doFormat(outEnd) + "/" + outInterval.ToString();
                if (outEnd <= outStart || outInterval < 1)
                {
                    return CheckResultCode.OutOfRange;
                }
            }
            return outStart < 0 ? CheckResultCode.OutOfRange : CheckResultCode.OK;
        }

        /// <summary>
        /// Minute of the day, or -1 when the hour or minute is out of range.
        /// </summary>
        private static int doMinutes(string inHour, string inMinute)
        {
            int hour = int.Parse(inHour);
            int minute = int.Parse(inMinute);
            return hour < 24 && minute < 60 ? hour * 60 + minute : -1;
        }

        private static string doFormat(int inMinutes)
        {
            return (inMinutes / 60).ToString("00") + ":" + (inMinutes % 60).ToString("00");
        }
    }
}
