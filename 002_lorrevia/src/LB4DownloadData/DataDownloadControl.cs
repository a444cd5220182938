/*
 * Fetches the owner's storage access info from the API, reserves a unique temporary ZIP path,
 * downloads the transport data into that ZIP with a console progress bar and then unzips it into
 * the output folder. It reads Program.s_MyArguments and Program.s_JsonDataTransport, so both must
 * be set before construction. It also writes the transfer start and end times back to Program for
 * the completion report. The temporary ZIP is deleted by doRelease when the object is disposed or
 * when the constructor fails.
 */
using System;
using System.IO;
using System.Net;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;

namespace LB4DownloadData
{
    /// <summary>
    /// Data Download 操作制御
    /// </summary>
    public class DataDownloadControl : DisposeBase
    {
        // - - - - - - - - - - - - - - - - - - - - - - - -
        // Console Progress 操作
        ConsoleProgress m_ConsoleProgress;
        // - - - - - - - - - - - - - - - - - - - - - - - -


        /// <summary>
        /// Json Access Info
        /// </summary>
        public JsonAccessInfo JsonAccessInfo { get; private set; }

        /// <summary>
        /// ZIP File Info
        /// </summary>
        public FileInfo ZIPFileInfo { get; private set; }


        /// <summary>
        /// 制御初期化
        /// </summary>
        public DataDownloadControl()
        {
            // Registered first, so disposing the object deletes the temporary ZIP no matter how
            // far the rest of the work got.
            AddRelease(doRelease);

            // If anything here throws, the caller never receives the object and cannot dispose it,
            // so the catch runs doRelease itself before rethrowing.
            try
            {
                JsonAccessInfo = doGetJsonAccessInfo();

                // Temper 作成
                string _ZIPFileFullPath = Path.Combine(BRGEnvironments.GetTempFolderPath(), "LB4DataDownload_" + GUID.GetGUID() + ".zip");
                // Only a path is reserved here; no file exists until the download writes it. The
                // GUID keeps two runs from sharing a name.
                ZIPFileInfo = new FileInfo(_ZIPFileFullPath);
            }
            catch
            {
                doRelease();
                throw;
            }
        }

        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Get Json Access Info
        /// </summary>
        /// <returns></returns>
        private JsonAccessInfo doGetJsonAccessInfo()
        {
            // The retry helper calls doAccessInfo with a REST client. Only a BadRequest status is
            // turned into an exception here; any other result goes on to parsing.
            UCSResultInfo _ResultInfo = Program.s_MyArguments.LB4APIControl.CallAPI_RetryControl(doAccessInfo);
            if (_ResultInfo.HttpStatus == HttpStatusCode.BadRequest) throw _ResultInfo.UCSBadRequestException_Simple;

            return JsonAccessInfo.GetObject(_ResultInfo.Content);
        }
        private UCSResultInfo doAccessInfo(UCSRestClient inUCSRestClient)
        {
            string _URL = string.Format("/lb4api/2019-01-10/Owners/{0}/AccessInfo/Data", Program.s_MyArguments.OwnerID);
            return inUCSRestClient.Get(_URL);
        }

        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// 開放
        /// </summary>
        private void doRelease()
        {
            // ZIP File Delete
            if (ZIPFileInfo != null)
            {
                // FileInfo keeps the state it had when it was built, before the download created
                // the file, so Refresh is needed for Exists to be current.
                ZIPFileInfo.Refresh();
                if (ZIPFileInfo.Exists)
                {
                    ZIPFileInfo.Delete();
                }
                // Cleared so that a second release, such as Dispose after the constructor already
                // released, does nothing.
                ZIPFileInfo = null;
            }
        }

        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Transport
        /// </summary>
        public void Transport()
        {
            // One cancel controller is shared by the download and the unzip step.
            CancelControllerSimple _CancelControllerSimple = new CancelControllerSimple();
            using (DataDownload _DataDownload = new DataDownload(_CancelControllerSimple, JsonAccessInfo.AccessKey, JsonAccessInfo.SecretAccessKey,
                    JsonAccessInfo.SystemName, JsonAccessInfo.BucketName))
            {
                // Queue へ Ready
                _DataDownload.Ready(Program.s_MyArguments.OwnerID, Program.s_MyArguments.OwnerCD,
                    Program.s_JsonDataTransport.TaskInstanceID, Program.s_JsonDataTransport.DataTransportID,
                    INILB4API.INIInstance.S3DownloadMaximumBandwidthMbps, Program.s_JsonDataTransport.PieceSizeMB.Value,
                    Program.s_JsonDataTransport.BaseKey, Program.s_JsonDataTransport.DataLength, ZIPFileInfo);
                // The callback reads m_ConsoleProgress, which is only assigned just before
                // Transport runs, so increments are expected only during that call.
                _DataDownload.SetCallBack(doIncrementCallBack);

                // - - - - - - - - - - - - - - - - - - - - - - - -

                Program.s_TransportStartTime = UTCDateTime.NowDateTime;

                // The bar's total is DataLength, and each callback adds its byte count toward it.
                using (m_ConsoleProgress = new ConsoleProgress(false, "Data Download", Program.s_JsonDataTransport.DataLength, false))
                {
                    _DataDownload.Transport();
                }

                // Reached only when Transport returns normally; an exception leaves the end time
                // unset and propagates to Main.
                Program.s_TransportEndTime = UTCDateTime.NowDateTime;
            }

            Console.WriteLine();
            ConsoleCommon.WriteLine(UTCDateTime.NowDateTime.ToDisplayDateTime(true) + " UnZIP Start", ConsoleColor.White);
            // Unpacks the downloaded ZIP into the output folder that MyArguments.CreateFolder
            // prepared before this object was built.
            using (ZIPDecodeControl _ZIPDecodeControl = new ZIPDecodeControl(_CancelControllerSimple, ZIPFileInfo.FullName))
            {
                _ZIPDecodeControl.UnZIP(Program.s_MyArguments.OutputFolderInfo.FullName);
            }
            ConsoleCommon.WriteLine(UTCDateTime.NowDateTime.ToDisplayDateTime(true) + " UnZIP End", ConsoleColor.White);
        }
        /// <summary>
        /// For example, two callbacks of 4,194,304 bytes each move the bar 8,388,608 bytes toward
        /// DataLength.
        /// </summary>
        private void doIncrementCallBack(long inIncrementLength)
        {
            m_ConsoleProgress.AddCurrentCount(inIncrementLength);
        }
    }
}
