using System;
using System.Collections.Generic;
using System.Globalization;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// The rules the Code_* validators share. Each validator passes the result on as its own
    /// CheckResultCode of the same name (GetResult).
    /// </summary>
    internal static class Code_Common
    {
        internal enum ResultCode
        {
            OK,
            Empty,
            TooLong,
            InvalidChar,
            NotNumber,
            OutOfRange,
            Duplicate,
            NotAbsolute
        }

        private const int c_CodeMaxLength = 32;
        private const int c_NameMaxLength = 64;

        internal static T GetResult<T>(ResultCode inResult) where T : struct, Enum
        {
            return Enum.Parse<T>(inResult.ToString());
        }

        /// <summary>
        /// A code: 1 to 32 upper-case letters, digits or "_" after trimming; lower case is
        /// raised.
        /// </summary>
        internal static ResultCode CheckCode(string inText, out string outCode)
        {
            ResultCode result = CheckText(inText, c_CodeMaxLength, true, out outCode);
            outCode = outCode.ToUpperInvariant();
            if (result == ResultCode.OK && CheckMethod.RegularExpression(outCode, "^[A-Z0-9_]+$", false) == false)
            {
                return ResultCode.InvalidChar;
            }
            return result;
        }

        /// <summary>
        /// A name: 1 to 64 characters after trimming.
        /// </summary>
        internal static ResultCode CheckName(string inText, out string outName)
        {
            return CheckText(inText, c_NameMaxLength, true, out outName);
        }

        /// <summary>
        /// Trimmed text of at most inMaxLength characters; null reads as "".
        /// </summary>
        internal static ResultCode CheckText(string inText, int inMaxLength, bool inRequired, out string outText)
        {
            outText = (inText ?? string.Empty).Trim();
            if (outText.Length == 0 && inRequired)
            {
                return ResultCode.Empty;
            }
            return outText.Length > inMaxLength ? ResultCode.TooLong : ResultCode.OK;
        }

        /// <summary>
        /// A whole number of minutes from inMin to inMax.
        /// </summary>
        internal static ResultCode CheckMinutes(string inText, int inMin, int inMax, out int outMinutes)
        {
            outMinutes = 0;
            string text = (inText ?? string.Empty).Trim();
            return text.Length == 0 ? ResultCode.Empty : doCheckNumber(text, inMin, inMax, out outMinutes);
        }

        /// <summary>
        /// A list of whole numbers from inMin to inMax split by inSeparator, each once; they come
        /// back in ascending order, also as text. Empty text is OK (none) unless inRequired.
        /// </summary>
        internal static ResultCode CheckNumbers(string inText, char inSeparator, int inMin, int inMax, bool inRequired, out string outText, out int[] outNumbers)
        {
            outNumbers = new int[0];
            outText = (inText ?? string.Empty).Trim();
            if (outText.Length == 0)
            {
                return inRequired ? ResultCode.Empty : ResultCode.OK;
            }
            List<int> numbers = new List<int>();
            foreach (string item in outText.Split(inSeparator))
            {
                int number;
                ResultCode result = doCheckNumber(item.Trim(), inMin, inMax, out number);
                if (result != ResultCode.OK)
                {
                    return result;
                }
                if (numbers.Contains(number))
                {
                    return ResultCode.Duplicate;
                }
                numbers.Add(number);
            }
            numbers.Sort();
            outNumbers = numbers.ToArray();
            outText = string.Join(inSeparator.ToString(), outNumbers);
            return ResultCode.OK;
        }

        private static ResultCode doCheckNumber(string inText, int inMin, int inMax, out int outNumber)
        {
            if (int.TryParse(inText, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out outNumber) == false)
            {
                return ResultCode.NotNumber;
            }
            return outNumber < inMin || outNumber > inMax ? ResultCode.OutOfRange : ResultCode.OK;
        }

        /// <summary>
        /// A file path of at most inMaxLength characters that matches inAbsolutePattern and does
        /// not match inInvalidPattern.
        /// </summary>
        internal static ResultCode CheckPath(string inText, int inMaxLength, string inAbsolutePattern, string inInvalidPattern, out string outPath)
        {
            ResultCode result = CheckText(inText, inMaxLength, true, out outPath);
            if (result != ResultCode.OK)
            {
                return result;
            }
            if (CheckMethod.RegularExpression(outPath, inAbsolutePattern, false) == false)
            {
                return ResultCode.NotAbsolute;
            }
            return CheckMethod.RegularExpression(outPath, inInvalidPattern, false) ? ResultCode.InvalidChar : ResultCode.OK;
        }
    }
}
