/*
 * Fetches upload access information from the API, zips the input folder into a temporary file and
 * uploads that file in pieces through DataUpload, using the keys, system name and bucket name that
 * were fetched. The constructor gets the access info and picks a unique temp ZIP path. Transport
 * builds the ZIP, uploads it and writes the size, base key, timestamps and piece figures into
 * Program's static fields, which the completion request reads afterwards. The temp ZIP is deleted
 * by doRelease, which is registered with DisposeBase and also runs if construction fails, so
 * Transport must be called before the object is disposed.
 */
using System;
using System.IO;
using System.Net;

using lorrevia.com.Bridge.Common;

using lorrevia.com.LB4.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;

namespace LB4UploadData
{
    public class DataUploadControl : DisposeBase
    {
        /// <summary>
        /// Set once by the constructor from the AccessInfo/Data response; Transport takes its
        /// access keys, system name and bucket name from here.
        /// </summary>
        public JsonAccessInfo JsonAccessInfo { get; private set; }
        public FileInfo ZIPFileInfo { get; private set; }

        public DataUploadControl()
        {
            // Registered before any work is done, so disposal removes the ZIP; doRelease tolerates
            // a null ZIPFileInfo, so it is harmless if the constructor fails early.
            AddRelease( new ReleaseMethod( doRelease ) );

            try
            {
                JsonAccessInfo = doGetJsonAccessInfo();

                // The GUID in the name keeps separate runs from sharing a file; only the path is
                // chosen here, and the file itself is written later by ZIPEncodeControl.
                string filePath = Path.Combine( BRGEnvironments.GetTempFolderPath(), "LB4DataUpload_" + GUID.GetGUID() + ".zip" );

                ZIPFileInfo = new FileInfo( filePath );
            }
            catch
            {
                // A failing constructor hands no object to the caller, so nothing else could
                // Dispose it; release here, then rethrow the original exception.
                doRelease();

                throw;
            }
        }

        private JsonAccessInfo doGetJsonAccessInfo()
        {
            // CallAPI_RetryControl calls doAccessInfo with a REST client; a 400 response is thrown
            // as its simple exception, and any other content is parsed as JsonAccessInfo.
            UCSResultInfo ucsResultInfo = Program.s_MyArguments.LB4APIControl.CallAPI_RetryControl( doAccessInfo );

            if ( ucsResultInfo.HttpStatus == HttpStatusCode.BadRequest )
            {
                throw ucsResultInfo.UCSBadRequestException_Simple;
            }
            
            return JsonAccessInfo.GetObject( ucsResultInfo.Content );
        }
        private UCSResultInfo doAccessInfo( UCSRestClient inUCSRestClient )
        {
            string requestUri = string.Format( "/lb4api/2019-01-10/Owners/{0}/AccessInfo/Data", Program.s_MyArguments.OwnerID );

            return inUCSRestClient.Get( requestUri );
        }

        private void doRelease()
        {
            if ( ZIPFileInfo != null )
            {
                // FileInfo caches state from when it was created, so Refresh is needed for Exists
                // to see a ZIP written later; nulling the field afterwards makes a second release
                // a no-op.
                ZIPFileInfo.Refresh();

                if ( ZIPFileInfo.Exists )
                {
                    ZIPFileInfo.Delete();
                }

                ZIPFileInfo = null;
            }
        }

        /// <summary>
        /// Assigned in Transport just before the upload runs and read by doIncrementCallBack while
        /// it runs.
        /// </summary>
        private ConsoleProgress m_ConsoleProgress;

        public void Transport()
        {
            var cancelController = new CancelControllerSimple();

            Console.WriteLine();

            ConsoleCommon.WriteLine( UTCDateTime.NowDateTime.ToDisplayDateTime( true ) + " ZIP Start", ConsoleColor.White );
            using ( var zipEncodeControl = new ZIPEncodeControl( cancelController, ZIPFileInfo.FullName ) )
            {
                zipEncodeControl.ZIP( Program.s_MyArguments.InputFolderInfo );
            }
            ConsoleCommon.WriteLine( UTCDateTime.NowDateTime.ToDisplayDateTime( true ) + " ZIP End", ConsoleColor.White );

            // Refresh so Length reflects the finished ZIP rather than the state cached when the
            // FileInfo was made.
            ZIPFileInfo.Refresh();
            Program.s_TransportSize = ZIPFileInfo.Length;

            // A new base key for each run; it goes to Ready and is later reported in the
            // completion request.
            Program.s_BaseKey = GUID.GetGUID();

            using ( var dataUpload = new DataUpload( cancelController, JsonAccessInfo.AccessKey, JsonAccessInfo.SecretAccessKey, JsonAccessInfo.SystemName, JsonAccessInfo.BucketName ) )
            {
                dataUpload.Ready( Program.s_MyArguments.OwnerID, Program.s_MyArguments.OwnerCD, Program.s_JsonStepInstance.TaskInstanceID, Program.s_DataTransportID, INILB4API.INIInstance.S3UploadMaximumBandwidthMbps, INILB4API.INIInstance.S3UploadPieceSizeMB_Data, Program.s_BaseKey, Program.s_TransportSize, ZIPFileInfo );

                dataUpload.SetCallBack( doIncrementCallBack );

                // Taken after zipping and Ready, so the recorded start and end times cover only
                // the transfer.
                Program.s_TransportStartTime = UTCDateTime.NowDateTime;

                using ( m_ConsoleProgress = new ConsoleProgress( false, "Data Upload", ZIPFileInfo.Length, false ) )
                {
                    dataUpload.Transport();
                }

                Program.s_TransportEndTime = UTCDateTime.NowDateTime;

                Program.s_PieceCount = dataUpload.PieceCount;
                Program.s_PieceSizeMB = dataUpload.PieceSizeMB;
            }
        }

        /// <summary>
        /// Receives byte increments from DataUpload and advances the console bar, whose total is
        /// the ZIP length.
        /// </summary>
        private void doIncrementCallBack( long inIncrementLength )
        {
            m_ConsoleProgress.AddCurrentCount( inIncrementLength );
        }
    }
}
