using System;
using System.Globalization;
using System.IO;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// File and folder path helpers.
    /// </summary>
    public static class FileControl
    {
        private static readonly string[] s_SizeUnits = { "Bytes", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Checks that inPath can name a folder and gives its full path in outFolderInfo (null when
        /// not OK). The folder need not exist.
        /// </summary>
        public static CheckPathResultCode CheckFolderPath(string inPath, out DirectoryInfo outFolderInfo)
        {
            outFolderInfo = null;
            if (string.IsNullOrWhiteSpace(inPath))
            {
                return CheckPathResultCode.Invalid;
            }
            DirectoryInfo aFolderInfo;
            try
            {
                aFolderInfo = new DirectoryInfo(Path.GetFullPath(inPath));
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
            {
                return CheckPathResultCode.Invalid;
            }
            if (File.Exists(aFolderInfo.FullName))
            {
                return CheckPathResultCode.Invalid;
            }
            outFolderInfo = aFolderInfo;
            return CheckPathResultCode.OK;
        }

        /// <summary>
        /// A byte count for display in the largest unit of 1024 that keeps it at 1 or more, e.g.
        /// 512 gives "512 Bytes" and 1572864 gives "1.50 MB".
        /// </summary>
        public static string EditFileSizeExtension(long inSize)
        {
            double aSize = inSize;
            int aUnit = 0;
            while (aSize >= 1024 && aUnit < s_SizeUnits.Length - 1)
            {
                aSize /= 1024;
                aUnit++;
            }
            return aSize.ToString(aUnit == 0 ? "0" : "0.00", CultureInfo.InvariantCulture) + " " + s_SizeUnits[aUnit];
        }
    }
}
