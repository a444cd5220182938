/*
 * Console entry point that creates one instance of a task through the LB4 REST API and prints the
 * new TaskInstanceID. Main parses the arguments into the static s_MyArguments, then hands
 * doCreateInstance to CallAPI_RetryControl, which calls it with a UCSRestClient. doCreateInstance
 * reads the same static field to build the request body and URL, so the field must be set before
 * CallAPI_RetryControl runs. Errors end the process with exit code 8 for a UserException and 12
 * for anything else.
 */
using System;
using System.Net;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Common;
using lorrevia.com.UCS.Rest;

namespace LB4CreateInstance
{
    class Program
	{
        /// <summary>
        /// Shared between Main and doCreateInstance because the delegate passed to
        /// CallAPI_RetryControl receives only the REST client.
        /// </summary>
        public static MyArguments s_MyArguments;

        /// <summary>
        /// メイン
        /// </summary>
        /// <param name="args">引数</param>
        static void Main(string[] args)
        {
            try
            {
                ConsoleCommon.WriteLine("*** Create Instance ***", ConsoleColor.Magenta);
                s_MyArguments = new MyArguments();


                Console.WriteLine();
                ConsoleCommon.WriteLine("OwnerCD  : " + s_MyArguments.OwnerCD, ConsoleColor.White);
                ConsoleCommon.WriteLine("TaskCD   : " + s_MyArguments.TaskCD, ConsoleColor.White);
                ConsoleCommon.WriteLine("TaskName : " + s_MyArguments.TaskName, ConsoleColor.White);


                UCSResultInfo tUCSResultInfo;
                // The request body is built inside the delegate, so each time the controller
                // invokes it the body is built afresh from s_MyArguments.
                tUCSResultInfo = s_MyArguments.LB4APIControl.CallAPI_RetryControl(doCreateInstance);
                // Only HTTP 400 is examined here. Error code E0121 is shown as its description
                // with exit code 8, and any other 400 throws the simple bad-request exception,
                // ending with exit code 12. Every other status goes on to parse Content.
                if (tUCSResultInfo.HttpStatus == HttpStatusCode.BadRequest)
                {
                    if (tUCSResultInfo.BadRequest_ErrorCD == BadRequest_ErrorCD.E0121)
                    {
                        throw new UserException(tUCSResultInfo.BadRequest_Description);
                    }
                    throw tUCSResultInfo.UCSBadRequestException_Simple;
                }

                JsonOperation_CreateInstance_Result tCreateInstance_Result;
                tCreateInstance_Result = JsonOperation_CreateInstance_Result.GetObject(tUCSResultInfo.Content);
                Console.WriteLine();
                ConsoleCommon.WriteLine("TaskInstanceID:" + tCreateInstance_Result.TaskInstanceID, ConsoleColor.White);


                Console.WriteLine();
                ConsoleCommon.WriteLine("Complete!",ConsoleColor.Cyan);

            }
            catch (UserException exUserException)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(exUserException.Message, ConsoleColor.Red);

                // Exit code 8 marks errors raised as UserException, including the E0121 bad
                // request; a run that reaches "Complete!" leaves ExitCode at its default of 0.
                Environment.ExitCode = 8;
            }
            catch (Exception ex)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(UserException.GetExceptionMessage(ex), ConsoleColor.Red);

                Environment.ExitCode = 12;
            }
        }

        /// <summary>
        /// Builds the CreateInstance request from the parsed arguments and posts it to a path built
        /// from OwnerID and TaskID, not the CD values. For example, owner 5 and task 7 fill the
        /// path as .../Owners/5/Tasks/7/CreateInstance.
        /// </summary>
        private static UCSResultInfo doCreateInstance(UCSRestClient inUCSRestClient)
        {
            var tJsonOperation_CreateInstance = new JsonOperation_CreateInstance();
            tJsonOperation_CreateInstance.ScheduleTime_UTCDateTime = s_MyArguments.ScheduleTime;
            tJsonOperation_CreateInstance.AdditionalArguments = s_MyArguments.AdditionalArguments;
            tJsonOperation_CreateInstance.AdditionalArgumentsChanges = s_MyArguments.AdditionalArgumentsChanges;
            tJsonOperation_CreateInstance.AdditionalEnvironmentVariables = s_MyArguments.AdditionalEnvironmentVariables;
            tJsonOperation_CreateInstance.AdditionalSelectNodes = s_MyArguments.AdditionalSelectNodes;
            tJsonOperation_CreateInstance.AdditionalSelectTags = s_MyArguments.AdditionalSelectTags;
            // The other optional fields are assigned even when null, but QueryHint is set only
            // when non-empty and otherwise keeps the request object's own value.
            if (!string.IsNullOrEmpty(s_MyArguments.QueryHint))
            {
                tJsonOperation_CreateInstance.QueryHint = s_MyArguments.QueryHint;
            }
            return inUCSRestClient.Post(string.Format("/lb4api/2019-01-10/Owners/{0}/Tasks/{1}/CreateInstance", s_MyArguments.OwnerID, s_MyArguments.TaskID),tJsonOperation_CreateInstance);
        }
	}
}
