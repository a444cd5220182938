/*
 * Lists the steps of an owner's tasks that match command-line filters, by module type and by
 * regular expression, through the LB4 REST API. Main builds MyArguments once and keeps it in the
 * static s_MyArguments, which every later method reads for the owner, the REST client and the
 * filters. doSearch walks the owner's tasks, optionally skipping disabled ones, then fetches each
 * task's steps and sends each step to a search for its module type. Each of those runs a matching
 * check and, on a match, prints the shared header through doShowStep followed by details for that
 * type.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Json;

namespace LB4SearchModule
{
    /// <summary>
    /// Adds the search switches -te, -mt and -r to the options handled by the base class, and
    /// validates them in the constructor so a bad combination stops the program before any API
    /// call.
    /// </summary>
    public class MyArguments : lorrevia.com.LB4.Common.MyArgumentsBase2
    {
        private const string c_TaskEnableCheck = "-te";
        private bool m_TaskEnableCheck;

        private const string c_ModuleType = "-mt";
        private const string c_Regular = "-r";

        public bool TaskEnableCheck { get => m_TaskEnableCheck; }
        /// <summary>
        /// Null means no -mt filter was given, so every module type passes CheckModuleType.
        /// </summary>
        public JsonModuleTypeCode? ModuleType { get; private set; }

        /// <summary>
        /// True when no type filter is set or when the step's type equals the filter; with
        /// ModuleType unset every step passes, with ModuleType Private a LocalFile step gives
        /// false.
        /// </summary>
        public bool CheckModuleType(JsonModuleTypeCode inModuleType)
        {
            if (ModuleType == null)
            {
                return true;
            };
            if (ModuleType == inModuleType)
            {
                return true;
            };
            return false;
        }

        public string RegularExpression { get; private set; }

        public MyArguments() : base()
        {
            // The -te value comes from the switch dictionary, which AddArgumentDictionary seeds
            // with True, so leaving -te out keeps the enable check on; any value that is not a
            // bool stops construction.
            if (!bool.TryParse(EXEArguments[c_TaskEnableCheck], out m_TaskEnableCheck))
            {
                throw new EXEArgumentsErrorException("Invalid -te");
            }

            string tModuleType = EXEArguments[c_ModuleType];
            // An empty -mt means no type filter; any other value must name a JsonModuleTypeCode
            // member or construction fails.
            if (string.IsNullOrEmpty(tModuleType))
            {
                ModuleType = null;
            }
            else
            {
                if (!EnumMethod.TryParse<JsonModuleTypeCode>(tModuleType, true, out JsonModuleTypeCode tModuleTypeCode))
                {
                    throw new EXEArgumentsErrorException("Invalid -mt");
                }
                else
                {
                    ModuleType = tModuleTypeCode;
                };
            };

            RegularExpression = EXEArguments[c_Regular];

            // At least one filter is required: with neither -mt nor -r set, every check below
            // would accept every step.
            if (ModuleType == null && string.IsNullOrEmpty(RegularExpression))
            {
                throw new EXEArgumentsErrorException("Arguments Empty -mt -r");
            };
        }

        /// <summary>
        /// Seeds the switches: -te starts as True, and -mt and -r start empty, which the
        /// constructor reads as no filter.
        /// </summary>
        protected override void AddArgumentDictionary(Dictionary<string, string> inArgumentDictionary)
        {
            inArgumentDictionary.Add(c_TaskEnableCheck, bool.TrueString);

            inArgumentDictionary.Add(c_ModuleType, string.Empty);
            inArgumentDictionary.Add(c_Regular, string.Empty);

        }
    }

    class Program
    {
        /// <summary>
        /// Assigned in Main before doSearch runs; every helper below reads it.
        /// </summary>
        public static MyArguments s_MyArguments;

        static void Main(string[] args)
        {

            // A UserException prints its message and sets exit code 8; any other exception is
            // formatted by UserException.GetExceptionMessage and sets 12. Complete! is printed
            // only when doSearch returns normally.
            try
            {
                ConsoleCommon.WriteLine("*** Search Module ***", ConsoleColor.Magenta);

                s_MyArguments = new MyArguments();

                Console.WriteLine();
                ConsoleCommon.WriteLine("OwnerCD : " + s_MyArguments.OwnerCD, ConsoleColor.White);
                ConsoleCommon.WriteLine("EnableCheck : " + s_MyArguments.TaskEnableCheck.ToString(), ConsoleColor.White);

                if (s_MyArguments.ModuleType != null)
                {
                    ConsoleCommon.WriteLine("ModuleType : " + s_MyArguments.ModuleType.ToString(), ConsoleColor.White);
                }

                if (!string.IsNullOrEmpty(s_MyArguments.RegularExpression))
                {
                    ConsoleCommon.WriteLine("RegularExpression : " + s_MyArguments.RegularExpression, ConsoleColor.White);
                }

                doSearch();

                Console.WriteLine();
                ConsoleCommon.WriteLine("Complete!", ConsoleColor.Cyan);

            }
            catch (UserException eUser)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(eUser.Message, ConsoleColor.Red);
                Environment.ExitCode = 8;

            }
            catch (Exception eSystem)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(UserException.GetExceptionMessage(eSystem), ConsoleColor.Red);
                Environment.ExitCode = 12;
            }
        }

        private static void doSearch()
        {

            foreach (JsonTask jsonTask in JsonMembers<JsonTask>.GetMembers(
                s_MyArguments.LB4APIControl.UCSRestClient,
                string.Format("/lb4api/2019-01-10/Owners/{0}/Tasks", s_MyArguments.OwnerID)))
            {
                // Disabled tasks are searched only when -te is false: Enable false with
                // TaskEnableCheck true skips the task, while TaskEnableCheck false lets every task
                // through.
                if (jsonTask.Enable || !s_MyArguments.TaskEnableCheck)
                {
                    doSearch(jsonTask);
                };
            };
        }

        private static void doSearch(JsonTask inJsonTask)
        {

            foreach (JsonStep jsonStep in JsonMembers<JsonStep>.GetMembers(
                s_MyArguments.LB4APIControl.UCSRestClient,
                string.Format("/lb4api/2019-01-10/Owners/{0}/Tasks/{1}/Steps", s_MyArguments.OwnerID, inJsonTask.TaskID)))
            {
                // Steps that fail the -mt filter are dropped before any module lookup, so no
                // module request is made for them.
                if (!s_MyArguments.CheckModuleType(jsonStep.ModuleType))
                {
                    continue;
                };

                // Public and Private steps need a module fetched by ModuleID; LocalFile steps
                // carry their own path; every other module type is searched as a script step.
                if (jsonStep.ModuleType == JsonModuleTypeCode.Public)
                {
                    doSearch_Public(inJsonTask, jsonStep);
                    continue;
                }
                else if (jsonStep.ModuleType == JsonModuleTypeCode.Private)
                {
                    doSearch_Private(inJsonTask, jsonStep);
                } else if (jsonStep.ModuleType == JsonModuleTypeCode.LocalFile)
                {
                    doSearch_LocalFile(inJsonTask, jsonStep);
                } else
                {
                    doSearch_Script(inJsonTask, jsonStep);
                }
            };
        }

        /// <summary>
        /// Header shared by every match; disabled tasks, which only appear when -te is false, are
        /// marked in red.
        /// </summary>
        private static void doShowStep(JsonTask inJsonTask, JsonStep inJsonStep)
        {
            Console.WriteLine();
            ConsoleCommon.Write("TaskCD    :" + inJsonTask.TaskCD, ConsoleColor.Yellow);
            if (!inJsonTask.Enable)
            {
                ConsoleCommon.Write(" (Disable)", ConsoleColor.Red);
            };
            Console.WriteLine();
            ConsoleCommon.WriteLine("StepCD    :" + inJsonStep.StepCD, ConsoleColor.Yellow);
            ConsoleCommon.WriteLine("ModuleType:" + inJsonStep.ModuleType.ToString(), ConsoleColor.Green);

        }

        /// <summary>
        /// The module is fetched before the check because its code and name are both matched and
        /// printed.
        /// </summary>
        private static void doSearch_Public(JsonTask inJsonTask, JsonStep inJsonStep)
        {
            JsonModule moduleMaster = doGetJsonModule_Public(inJsonStep.ModuleID);
            if (!doCheckPublic(inJsonStep, moduleMaster)) { return; };

            doShowStep(inJsonTask, inJsonStep);
            ConsoleCommon.WriteLine("ModuleCD  :" + moduleMaster.ModuleCD, ConsoleColor.White);
            ConsoleCommon.WriteLine("ModuleName:" + moduleMaster.ModuleName, ConsoleColor.White);
            ConsoleCommon.WriteLine("Arguments :" + inJsonStep.Arguments, ConsoleColor.White);
        }

        /// <summary>
        /// An empty -r accepts every step, since the type filter already ran; otherwise a match in
        /// the module code, module name or step arguments is enough, tried in that order.
        /// </summary>
        private static bool doCheckPublic(JsonStep inJsonStep, JsonModule inJsonModule)
        {
            if (string.IsNullOrEmpty(s_MyArguments.RegularExpression)) { return true; };

            if (CheckMethod.RegularExpression(inJsonModule.ModuleCD, s_MyArguments.RegularExpression, true)) { return true; };
            if (CheckMethod.RegularExpression(inJsonModule.ModuleName, s_MyArguments.RegularExpression, true)) { return true; };
            if (CheckMethod.RegularExpression(inJsonStep.Arguments, s_MyArguments.RegularExpression, true)) { return true; };

            return false;

        }

        /// <summary>
        /// Only a BadRequest response is raised as the client's exception; the content of any other
        /// response goes to JsonModule.GetObject.
        /// </summary>
        private static JsonModule doGetJsonModule_Public(string inModuleID)
        {
            var result = s_MyArguments.LB4APIControl.UCSRestClient.Get(string.Format("/lb4api/2019-01-10/Owners/{0}/PublicModules/{1}", s_MyArguments.OwnerID, inModuleID));
            if (result.HttpStatus == System.Net.HttpStatusCode.BadRequest) { throw result.UCSBadRequestException; };

            return JsonModule.GetObject(result.Content);

        }

        /// <summary>
        /// Same flow as doSearch_Public, but the module comes from the owner's Modules path instead
        /// of PublicModules.
        /// </summary>
        private static void doSearch_Private(JsonTask inJsonTask, JsonStep inJsonStep)
        {
            JsonModule moduleMaster = doGetJsonModule_Private(inJsonStep.ModuleID);
            if (!doCheckPrivate(inJsonStep, moduleMaster)) { return; };

            doShowStep(inJsonTask, inJsonStep);
            ConsoleCommon.WriteLine("ModuleCD  :" + moduleMaster.ModuleCD, ConsoleColor.White);
            ConsoleCommon.WriteLine("ModuleName:" + moduleMaster.ModuleName, ConsoleColor.White);
            ConsoleCommon.WriteLine("Arguments :" + inJsonStep.Arguments, ConsoleColor.White);
        }

        private static bool doCheckPrivate(JsonStep inJsonStep, JsonModule inJsonModule)
        {
            if (string.IsNullOrEmpty(s_MyArguments.RegularExpression)) { return true; };

            if (CheckMethod.RegularExpression(inJsonModule.ModuleCD, s_MyArguments.RegularExpression, true)) { return true; };
            if (CheckMethod.RegularExpression(inJsonModule.ModuleName, s_MyArguments.RegularExpression, true)) { return true; };
            if (CheckMethod.RegularExpression(inJsonStep.Arguments, s_MyArguments.RegularExpression, true)) { return true; };

            return false;

        }

        private static JsonModule doGetJsonModule_Private(string inModuleID)
        {
            var result = s_MyArguments.LB4APIControl.UCSRestClient.Get(string.Format("/lb4api/2019-01-10/Owners/{0}/Modules/{1}", s_MyArguments.OwnerID, inModuleID));
            if (result.HttpStatus == System.Net.HttpStatusCode.BadRequest) { throw result.UCSBadRequestException; };

            return JsonModule.GetObject(result.Content);

        }

        /// <summary>
        /// LocalFile steps need no module request: the step's own ModulePath and Arguments are
        /// matched and printed.
        /// </summary>
        private static void doSearch_LocalFile(JsonTask inJsonTask, JsonStep inJsonStep)
        {
            if (!doCheckLocalFile(inJsonStep)) { return; };

            doShowStep(inJsonTask, inJsonStep);
            ConsoleCommon.WriteLine("ModulePath:" + inJsonStep.ModulePath, ConsoleColor.White);
            ConsoleCommon.WriteLine("Arguments :" + inJsonStep.Arguments, ConsoleColor.White);
        }

        private static bool doCheckLocalFile(JsonStep inJsonStep)
        {
            if (string.IsNullOrEmpty(s_MyArguments.RegularExpression)) { return true; };

            if (CheckMethod.RegularExpression(inJsonStep.ModulePath, s_MyArguments.RegularExpression, true)) { return true; };
            if (CheckMethod.RegularExpression(inJsonStep.Arguments, s_MyArguments.RegularExpression, true)) { return true; };

            return false;

        }

        private static void doSearch_Script(JsonTask inJsonTask, JsonStep inJsonStep)
        {
            if (!doCheckScript(inJsonStep)) { return; };

            doShowStep(inJsonTask, inJsonStep);
            ConsoleCommon.WriteLine("ScriptType:" + inJsonStep.ScriptType.ToString(), ConsoleColor.White);
            ConsoleCommon.WriteLine("Arguments :" + inJsonStep.Arguments, ConsoleColor.White);
        }

        private static bool doCheckScript(JsonStep inJsonStep)
        {
            if (string.IsNullOrEmpty(s_MyArguments.RegularExpression)) { return true; };
            // Each ScriptText line is matched on its own, so a pattern cannot span a line break;
            // the first matching line ends the check, and Arguments is tried only if no line
            // matched.
            foreach (string tLine in inJsonStep.ScriptText)
            {
                if (CheckMethod.RegularExpression(tLine, s_MyArguments.RegularExpression, true)) { return true; };
            }

            if (CheckMethod.RegularExpression(inJsonStep.Arguments, s_MyArguments.RegularExpression, true)) { return true; };

            return false;

        }




    }
}
