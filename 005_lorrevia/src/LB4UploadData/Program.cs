/*
 * Console entry point that uploads the data of a completed step. Main reads the arguments and
 * finds and checks the step instance, going through the transport record when only -tid was given.
 * It asks for confirmation, calls the DataUpload start endpoint to get a data transport ID, runs
 * DataUploadControl to zip and upload the folder, then posts a completion record. The static
 * fields carry state between these steps: each is set by an earlier step and read by a later
 * request builder, so the order in Main must be kept. A UserException ends the run with exit code
 * 8, and any other exception with 12.
 */
using System;

using lorrevia.com.AWS.Common;
using lorrevia.com.Bridge.Common;

using lorrevia.com.LB4.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;

namespace LB4UploadData
{
    class Program
    {
        /// <summary>
        /// Set first in Main; every request builder reads OwnerID and the IDs from it.
        /// </summary>
        public static MyArguments s_MyArguments;
        public static JsonStepInstance s_JsonStepInstance;

        /// <summary>
        /// Returned by doStartUpload; DataUploadControl passes it to Ready, and doCompleteUpload
        /// puts it in the completion URI.
        /// </summary>
        public static string s_DataTransportID;

        /// <summary>
        /// These and the piece and time fields below are filled by DataUploadControl.Transport and
        /// become the JsonDataUploadComplete body.
        /// </summary>
        public static string s_BaseKey;
        public static long s_TransportSize;

        public static int s_PieceCount;
        public static int s_PieceSizeMB;
        public static UTCDateTime s_TransportStartTime;
        public static UTCDateTime s_TransportEndTime;

        static void Main( string[] args )
        {
            try
            {
                ConsoleCommon.WriteLine( "*** Upload Transport Data ***", ConsoleColor.Magenta );

                s_MyArguments = new MyArguments();

                Console.WriteLine();
                ConsoleCommon.WriteLine( "OwnerCD : " + s_MyArguments.OwnerCD, ConsoleColor.White );

                doGetStepInstance();

                ConsoleCommon.WriteLine( "TaskCD   : " + s_JsonStepInstance.TaskCD, ConsoleColor.White );
                ConsoleCommon.WriteLine( "StepCD   : " + s_JsonStepInstance.StepCD, ConsoleColor.White );
                ConsoleCommon.WriteLine( "Complete : " + s_JsonStepInstance.StatusUpdateTime_UTCDateTime.ToDisplayDateTime( true ), ConsoleColor.White );

                // WriteReadKey_Index returns the index of the pressed key in the array, so any
                // result other than 0 ('Y') cancels through a UserException and exit code 8.
                if ( ConsoleCommon.WriteReadKey_Index( "Upload Go? [Y/N]", new char[] { 'Y', 'N' }, true ) != 0 )
                {
                    throw new UserException( "Cancel Operation" );
                }

                s_DataTransportID = doStartUpload();

                // Disposing after Transport deletes the temp ZIP; completion is posted only after
                // this block, so an upload that throws never reaches doCompleteUpload.
                using ( var dataUploadControl = new DataUploadControl() )
                {
                    dataUploadControl.Transport();
                }

                doCompleteUpload();

                Console.WriteLine();
                ConsoleCommon.WriteLine( "Complete!", ConsoleColor.Cyan );
            }
            catch ( UserException ex )
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine( ex.Message, ConsoleColor.Red );

                // 8 marks expected, user-facing failures; the other handler below uses 12 for
                // everything else.
                Environment.ExitCode = 8;
            }
            catch ( Exception ex )
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine( UserException.GetExceptionMessage( ex ), ConsoleColor.Red );

                Environment.ExitCode = 12;
            }
        }

        /// <summary>
        /// StepInstanceID must be known before the step request, and s_JsonStepInstance must be set
        /// before doGetTaskInstance builds its URI from TaskInstanceID.
        /// </summary>
        private static void doGetStepInstance()
        {
            // Only -tid was given: the transport record supplies the step instance ID, which is
            // written back into the arguments for the step request.
            if ( string.IsNullOrEmpty( s_MyArguments.StepInstanceID ) )
            {
                s_MyArguments.StepInstanceID = doGetDataTransport().StepInstanceID;
            }

            UCSResultInfo ucsResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl( doGetStepInstance );

            if ( ucsResultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest )
            {
                throw ucsResultInfo.UCSBadRequestException_Simple;
            }

            s_JsonStepInstance = JsonStepInstance.GetObject( ucsResultInfo.Content );


            // The step must allow data upload and must have the Complete status; otherwise the
            // message names the reason.
            if ( s_JsonStepInstance.DataUpload == false )
            {
                throw new UserException( "Step Data Upload Not Allowed" );
            }

            if ( s_JsonStepInstance.StepStatus != JsonStepStatusCode.Complete )
            {
                throw new UserException( "Step Status Error (" + s_JsonStepInstance.StepStatus.ToString() + ")" );
            }


            UCSResultInfo taskResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl( doGetTaskInstance );

            if ( taskResultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest )
            {
                throw taskResultInfo.UCSBadRequestException_Simple;
            }

            var jsonTaskInstance = JsonTaskInstance.GetObject( taskResultInfo.Content );

            // Only a task whose status is Abort or Cancel passes; any other status is reported in
            // the message.
            if ( jsonTaskInstance.TaskStatus != JsonTaskStatusCode.Abort && jsonTaskInstance.TaskStatus != JsonTaskStatusCode.Cancel )
            {
                throw new UserException( "Task Status Error (" + jsonTaskInstance.TaskStatus.ToString() + ")" );
            }
        }
        /// <summary>
        /// Loads the transport named by -tid and accepts it only if its data type is Data and its
        /// direction is Upload; any other value is reported as not found.
        /// </summary>
        private static JsonDataTransport doGetDataTransport()
        {
            UCSResultInfo ucsResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl( doGetDataTransport );

            if ( ucsResultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest )
            {
                throw ucsResultInfo.UCSBadRequestException_Simple;
            }

            JsonDataTransport jsonDataTransport = JsonDataTransport.GetObject( ucsResultInfo.Content );

            if ( jsonDataTransport.TransportDataType != JsonLB4TransportDataTypeCode.Data )
            {
                throw new UserException( "Data Not Found (Data Type Error)" );
            }

            if ( jsonDataTransport.TransportDirectionType != JsonLB4TransportDirectionTypeCode.Upload )
            {
                throw new UserException( "Data Not Found (Direction Type Error)" );
            }

            return jsonDataTransport;
        }
        /// <summary>
        /// This overload is the callback handed to CallAPI_RetryControl; the parameterless method
        /// of the same name wraps it, and the delegate type selects this overload.
        /// </summary>
        private static UCSResultInfo doGetDataTransport( UCSRestClient inUCSRestClient )
        {
            string requestUri = string.Format( "/lb4api/2019-01-10/Owners/{0}/Transports/{1}", s_MyArguments.OwnerID, s_MyArguments.TransportID );

            return inUCSRestClient.Get( requestUri );
        }
        private static UCSResultInfo doGetStepInstance( UCSRestClient inUCSRestClient )
        {
            string requestUri = string.Format( "/lb4api/2019-01-10/Owners/{0}/StepInstances/{1}", s_MyArguments.OwnerID, s_MyArguments.StepInstanceID );

            return inUCSRestClient.Get( requestUri );
        }
        private static UCSResultInfo doGetTaskInstance( UCSRestClient inUCSRestClient )
        {
            string requestUri = string.Format( "/lb4api/2019-01-10/Owners/{0}/TaskInstances/{1}", s_MyArguments.OwnerID, s_JsonStepInstance.TaskInstanceID );

            return inUCSRestClient.Get( requestUri );
        }

        /// <summary>
        /// Opens the upload on the server; the returned DataTransportID identifies this upload in
        /// the later completion call.
        /// </summary>
        private static string doStartUpload()
        {
            UCSResultInfo ucsResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl( doStartUpload );

            if ( ucsResultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest )
            {
                throw ucsResultInfo.UCSBadRequestException_Simple;
            }

            return JsonDataUploadStart_Result.GetObject( ucsResultInfo.Content ).DataTransportID;
        }
        private static UCSResultInfo doStartUpload( UCSRestClient inUCSRestClient )
        {
            string requestUri = string.Format( "/lb4api/2019-01-10/Owners/{0}/TaskInstances/{1}/StepInstances/{2}/DataUpload", s_MyArguments.OwnerID, s_JsonStepInstance.TaskInstanceID, s_JsonStepInstance.StepInstanceID );

            return inUCSRestClient.Get( requestUri );
        }

        private static void doCompleteUpload()
        {
            UCSResultInfo ucsResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl( doCompleteUpload );

            if ( ucsResultInfo.HttpStatus == System.Net.HttpStatusCode.BadRequest )
            {
                throw ucsResultInfo.UCSBadRequestException_Simple;
            }
        }
        /// <summary>
        /// The body is built from the statics that DataUploadControl.Transport fills, so this must
        /// run after Transport.
        /// </summary>
        private static UCSResultInfo doCompleteUpload( UCSRestClient inUCSRestClient )
        {
            string requestUri = string.Format( "/lb4api/2019-01-10/Owners/{0}/TaskInstances/{1}/StepInstances/{2}/DataUpload/{3}", s_MyArguments.OwnerID, s_JsonStepInstance.TaskInstanceID, s_JsonStepInstance.StepInstanceID, s_DataTransportID );

            var jsonDataUploadComplete = new JsonDataUploadComplete();
            jsonDataUploadComplete.TransportStartTime_UTCDateTime = s_TransportStartTime;
            jsonDataUploadComplete.TransportEndTime_UTCDateTime = s_TransportEndTime;
            jsonDataUploadComplete.TransportLength = s_TransportSize;
            jsonDataUploadComplete.DataUploadBaseKey = s_BaseKey;
            jsonDataUploadComplete.DataUploadPieceCount = s_PieceCount;
            jsonDataUploadComplete.DataUploadPieceSizeMB = s_PieceSizeMB;

            return inUCSRestClient.Post( requestUri, jsonDataUploadComplete );
        }
    }
}
