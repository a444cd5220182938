using System;
using System.IO.Compression;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Reads one ZIP file, which stays open until this object is disposed.
    /// </summary>
    public class ZIPDecodeControl : IDisposable
    {
        private CancelControllerSimple m_CancelController;
        private ZipArchive m_ZipArchive;

        public ZIPDecodeControl(CancelControllerSimple inCancelController, string inZIPFilePath)
        {
            m_CancelController = inCancelController;
            m_ZipArchive = ZipFile.OpenRead(inZIPFilePath);
        }

        /// <summary>
        /// Extracts every entry into the existing folder inFolderPath, keeping the paths of the
        /// entries; an entry whose file already exists there, or whose path leads out of the
        /// folder, throws IOException.
        /// </summary>
        public void UnZIP(string inFolderPath)
        {
            m_ZipArchive.ExtractToDirectoryAsync(inFolderPath, false, m_CancelController.Token).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            m_ZipArchive.Dispose();
        }
    }
}
