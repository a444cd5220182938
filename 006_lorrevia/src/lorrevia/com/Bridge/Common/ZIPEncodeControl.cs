using System;
using System.IO;
using System.IO.Compression;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Writes one ZIP file; the file is complete once this object is disposed.
    /// </summary>
    public class ZIPEncodeControl : IDisposable
    {
        private CancelControllerSimple m_CancelController;
        private FileStream m_ZIPStream;

        /// <summary>
        /// Creates (or empties) the ZIP file at inZIPFilePath.
        /// </summary>
        public ZIPEncodeControl(CancelControllerSimple inCancelController, string inZIPFilePath)
        {
            m_CancelController = inCancelController;
            m_ZIPStream = new FileStream(inZIPFilePath, FileMode.Create, FileAccess.Write);
        }

        /// <summary>
        /// Adds everything under inFolderInfo (empty folders included, the folder itself not), with
        /// paths relative to it.
        /// </summary>
        public void ZIP(DirectoryInfo inFolderInfo)
        {
            ZipFile.CreateFromDirectoryAsync(inFolderInfo.FullName, m_ZIPStream, CompressionLevel.Optimal, false, m_CancelController.Token).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            m_ZIPStream.Dispose();
        }
    }
}
