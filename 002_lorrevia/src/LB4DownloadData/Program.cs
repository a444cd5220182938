/*
 * Console entry point that downloads one data transport. It parses the arguments, fetches the
 * transport record from the API and checks that it is downloadable data. It then shows the
 * record's details, asks for confirmation, prepares the output folder and runs DataDownloadControl
 * to download and unzip. After a successful transfer it posts a completion record carrying the
 * start and end times. The static fields hold state that DataDownloadControl reads and writes, so
 * they must be filled in this order. A UserException ends with exit code 8, any other exception
 * with 12.
 */
using System;
using System.Net;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;

namespace LB4DownloadData
{
    class Program
    {
        /// <summary>
        /// 実行時引数
        /// </summary>
        public static MyArguments s_MyArguments;

        /// <summary>
        /// Json Data Transport
        /// </summary>
        public static JsonDataTransport s_JsonDataTransport;

        /// <summary>
        /// 転送開始
        /// </summary>
        public static UTCDateTime s_TransportStartTime;
        /// <summary>
        /// 転送終了
        /// </summary>
        public static UTCDateTime s_TransportEndTime;


        /// <summary>
        /// Main
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            try
            {
                ConsoleCommon.WriteLine("*** Download Transport Data ***", ConsoleColor.Magenta);

                s_MyArguments = new MyArguments();

                Console.WriteLine();
                ConsoleCommon.WriteLine("OwnerCD : " + s_MyArguments.OwnerCD, ConsoleColor.White);

                // Must run before DataDownloadControl is built, since that control reads this
                // record for its IDs, piece size and data length.
                s_JsonDataTransport = doGetDataTransport();
                ConsoleCommon.WriteLine("TaskCD  : " + s_JsonDataTransport.TaskCD, ConsoleColor.White);
                ConsoleCommon.WriteLine("StepCD  : " + s_JsonDataTransport.StepCD, ConsoleColor.White);
                ConsoleCommon.WriteLine("Create  : " + s_JsonDataTransport.TransportEndTime_UTCDateTime.ToDisplayDateTime(true), ConsoleColor.White);
                ConsoleCommon.WriteLine("Size    : " + FileControl.EditFileSizeExtension(s_JsonDataTransport.DataLength), ConsoleColor.White);

                // Index 0 is 'Y'; nothing is created on disk until the user agrees.
                if (ConsoleCommon.WriteReadKey_Index("Download Go? [Y/N]", new char[] { 'Y', 'N' }, true) != 0) throw new UserException("Cancel Operation");

                s_MyArguments.CreateFolder();
                // The using block deletes the temporary ZIP even when Transport throws.
                using (DataDownloadControl _DataDownloadControl = new DataDownloadControl())
                {
                    _DataDownloadControl.Transport();
                }

                // Reached only when both download and unzip succeed, so a failed transfer is never
                // reported as complete.
                doCompleteDownload();

                Console.WriteLine();
                ConsoleCommon.WriteLine("Complete!", ConsoleColor.Cyan);
            }
            catch (UserException _Error)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(_Error.Message, ConsoleColor.Red);
                // Exit code 8 marks user-facing stops, such as a declined prompt or a rejected
                // transport; all other failures use 12 below.
                Environment.ExitCode = 8;
            }
            catch (Exception ex)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(UserException.GetExceptionMessage(ex), ConsoleColor.Red);
                Environment.ExitCode = 12;
            }
        }


        // - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Json Data Transport 取得
        /// </summary>
        /// <returns></returns>
        private static JsonDataTransport doGetDataTransport()
        {
            // Passes the overload below, the one taking a UCSRestClient, as the call the retry
            // helper makes. Only BadRequest becomes an exception here.
            UCSResultInfo _ResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl(doGetDataTransport);
            if (_ResultInfo.HttpStatus == HttpStatusCode.BadRequest) throw _ResultInfo.UCSBadRequestException_Simple;

            JsonDataTransport _Result = JsonDataTransport.GetObject(_ResultInfo.Content);
            // The record must be of data type, in the Upload direction and not removed; a null
            // DataRemoved counts as not removed.
            if (_Result.TransportDataType != JsonLB4TransportDataTypeCode.Data) throw new UserException("Data Not Found (Data Type Error)");
            if (_Result.TransportDirectionType != JsonLB4TransportDirectionTypeCode.Upload) throw new UserException("Data Not Found (Direction Type Error)");
            if (_Result.DataRemoved.HasValue)
            {
                if (_Result.DataRemoved.Value) throw new UserException("Data Removed");
            }

            return _Result;
        }
        private static UCSResultInfo doGetDataTransport(UCSRestClient inUCSRestClient)
        {
            string _URL = string.Format("/lb4api/2019-01-10/Owners/{0}/Transports/{1}", s_MyArguments.OwnerID, s_MyArguments.TransportID);
            return inUCSRestClient.Get(_URL);
        }

        // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Complete Download
        /// </summary>
        private static void doCompleteDownload()
        {
            UCSResultInfo _ResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl(doCompleteDownload);
            if (_ResultInfo.HttpStatus == HttpStatusCode.BadRequest) throw _ResultInfo.UCSBadRequestException_Simple;
        }
        private static UCSResultInfo doCompleteDownload(UCSRestClient inUCSRestClient)
        {
            JsonDataDownloadComplete _JsonDataDownloadComplete = new JsonDataDownloadComplete();
            // The times come from DataDownloadControl.Transport. The body is rebuilt on each call,
            // so a retried call sends the same values.
            _JsonDataDownloadComplete.TransportStartTime_UTCDateTime = s_TransportStartTime;
            _JsonDataDownloadComplete.TransportEndTime_UTCDateTime = s_TransportEndTime;

            // Besides the task instance and data transport IDs, the URL needs the step instance ID
            // from the fetched record.
            string _URL = string.Format("/lb4api/2019-01-10/Owners/{0}/TaskInstances/{1}/StepInstances/{2}/DataDownload/{3}",
                s_MyArguments.OwnerID, s_JsonDataTransport.TaskInstanceID, s_JsonDataTransport.StepInstanceID, s_JsonDataTransport.DataTransportID);
            return  inUCSRestClient.Post(_URL, _JsonDataDownloadComplete);
        }
    }
}
