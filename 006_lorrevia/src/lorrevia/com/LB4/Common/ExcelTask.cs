/*
 * Maps a task definition between the Task Define worksheet and JSON. Cell addresses and the
 * display strings for enum values are fixed constants, and SetExcel and GetJson share them so that
 * a sheet round-trips. SetExcel writes a JsonTask into those cells. GetJson reads them back into a
 * JsonTask_Insert, validating each field and throwing ExcelErrorException with the sheet name at
 * the first bad one. The static helpers stamp the version in G1 and the export time in A18, and
 * they need no instance.
 */
using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Rest;

namespace lorrevia.com.LB4.Common
{
    public class ExcelTask : ExcelSheetBase
    {
        /// <summary>
        /// Prefix for the version stamp; G1 holds this text followed by
        /// CompatibilityVersion.VersionString.
        /// </summary>
        private const String c_Compatibility = "Compatibility Version ";
        private const String c_Cell_Version = "G1";
        private const String c_Cell_TaskCD = "A4";
        private const String c_Cell_TaskName = "D4";
        private const String c_Cell_Enable = "G4";
        private const String c_Cell_SameTaskControl = "A7";
        private const String c_Cell_PauseCondition = "D7";
        private const String c_Cell_TaskBillingType = "G7";
        private const String c_Cell_Remarks = "A10";
        private const String c_Cell_EnvironmentVariables = "A16";
        private const String c_EnumValue_Type1 = "Type1";
        private const String c_EnumValue_Type2 = "Type2";
        private const String c_EnumValue_ParallelExec = "Parallel Exec";
        private const String c_EnumValue_Pause = "Pause";
        private const String c_EnumValue_Cancel = "Cancel";
        private const String c_EnumValue_Retry = "Retry";

        private const String c_Cell_ExportTime = "A18";

        public ExcelTask(UCSRestClient inUCSRestClient, String inOwnerCD)
            : base(inUCSRestClient, inOwnerCD)
        {

        }

        #region Excel Set Method

        public static void SetVersion(WorkSheet inWorkSheet)
        {
            inWorkSheet[c_Cell_Version] = doGetCompatibilityVersionString();
        }

        private static String doGetCompatibilityVersionString()
        {
            return c_Compatibility + CompatibilityVersion.VersionString;
        }

        /// <summary>
        /// Compares the text exactly with the stamp SetVersion would write. A sheet made by a build
        /// with a different VersionString, or with any extra text in G1, fails the check.
        /// </summary>
        public static Boolean CheckVersion(WorkSheet inWorkSheet)
        {
            if (inWorkSheet[c_Cell_Version] != doGetCompatibilityVersionString())
            {
                return false;
            }
            return true;
        }

        public static void SetExportTime(WorkSheet inWorkSheet, String inExportTime)
        {
            inWorkSheet[c_Cell_ExportTime] = inExportTime;
        }

        public void SetExcel(WorkSheet inWorkSheet, JsonTask inJsonTask)
        {
            inWorkSheet[c_Cell_TaskCD] = inJsonTask.TaskCD;
            inWorkSheet[c_Cell_TaskName] = inJsonTask.TaskName;
            // Boolean.ToString gives "True" or "False", which is written here as "TRUE" or
            // "FALSE". doGetJsonEnable can read these back because Boolean.TryParse ignores case.
            inWorkSheet[c_Cell_Enable] = inJsonTask.Enable.ToString().ToUpper();
            if (inJsonTask.SameTaskControl == JsonSameTaskControlCode.ParallelExec)
            {
                inWorkSheet[c_Cell_SameTaskControl] = c_EnumValue_ParallelExec;
            }
            else if (inJsonTask.SameTaskControl == JsonSameTaskControlCode.Pause)
            {
                inWorkSheet[c_Cell_SameTaskControl] = c_EnumValue_Pause;
            }
            else if (inJsonTask.SameTaskControl == JsonSameTaskControlCode.Cancel)
            {
                inWorkSheet[c_Cell_SameTaskControl] = c_EnumValue_Cancel;
            }
            else
            {
                // Any control code other than the three above, Retry included, is written as
                // Retry.
                inWorkSheet[c_Cell_SameTaskControl] = c_EnumValue_Retry;
            }
            inWorkSheet[c_Cell_PauseCondition] = inJsonTask.PauseSettingTimeMinutes.ToString();
            if (inJsonTask.TaskBillingType == JsonTaskBillingTypeCode.Type1)
            {
                inWorkSheet[c_Cell_TaskBillingType] = c_EnumValue_Type1;
            }
            else
            {
                // Every billing type other than Type1 is written as Type2.
                inWorkSheet[c_Cell_TaskBillingType] = c_EnumValue_Type2;
            }
            inWorkSheet[c_Cell_Remarks] = inJsonTask.TaskDescription;
            // Variables are written as one CSV string, and doGetJsonEnvironmentVariables parses
            // the same format back after trimming.
            inWorkSheet[c_Cell_EnvironmentVariables] = JsonVariable.GetCSVString(inJsonTask.EnvironmentVariables);
        }

        #endregion

        #region Excel Get Method

        /// <summary>
        /// Fields are read in this order and the first invalid one throws. A sheet with a bad task
        /// code therefore reports only that error, even if later cells are also wrong.
        /// </summary>
        public JsonTask_Insert GetJson(WorkSheet inWorkSheet)
        {
            JsonTask_Insert json = new JsonTask_Insert();
            json.TaskCD = GetTaskCD(inWorkSheet);
            json.TaskName = doGetJsonTaskName(inWorkSheet);
            json.Enable = doGetJsonEnable(inWorkSheet);
            json.SameTaskControl = doGetJsonSameTaskControl(inWorkSheet);
            json.PauseSettingTimeMinutes = doGetJsonPauseCondition(inWorkSheet);
            json.TaskBillingType = doGetJsonTaskBillingType(inWorkSheet);
            json.TaskDescription = doGetJsonRemarks(inWorkSheet);
            json.EnvironmentVariables = doGetJsonEnvironmentVariables(inWorkSheet);
            return json;
        }

        /// <summary>
        /// Public and static so callers can read just the task code from a sheet. The value
        /// returned is the one produced by Code_LB4TaskCD.Check, not the raw cell text.
        /// </summary>
        public static String GetTaskCD(WorkSheet inWorkSheet)
        {
            String userEnteredTaskCD;
            var checkResult = Code_LB4TaskCD.Check(inWorkSheet[c_Cell_TaskCD], out userEnteredTaskCD);
            if (checkResult != Code_LB4TaskCD.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Task Code", checkResult.ToString(), inWorkSheet.SheetName);
            }
            return userEnteredTaskCD;
        }

        private String doGetJsonTaskName(WorkSheet inWorkSheet)
        {
            String userEnteredTaskName;
            var checkResult = Code_LB4TaskName.Check(inWorkSheet[c_Cell_TaskName], out userEnteredTaskName);
            if (checkResult != Code_LB4TaskName.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Task Name", checkResult.ToString(), inWorkSheet.SheetName);
            }
            return userEnteredTaskName;
        }

        private Boolean doGetJsonEnable(WorkSheet inWorkSheet)
        {
            Boolean value;
            // Accepts "true" or "false" in any case, which covers the upper-case text SetExcel
            // writes; a blank cell or any other text throws.
            if (Boolean.TryParse(inWorkSheet[c_Cell_Enable], out value) != true)
            {
                throw new ExcelErrorException("Enable", inWorkSheet.SheetName);
            }
            return value;
        }

        private JsonSameTaskControlCode doGetJsonSameTaskControl(WorkSheet inWorkSheet)
        {
            // Matching is exact and case-sensitive against the strings SetExcel writes, so
            // "parallel exec", or "Retry " with a trailing space, is rejected.
            if (inWorkSheet[c_Cell_SameTaskControl] == c_EnumValue_ParallelExec)
            {
                return JsonSameTaskControlCode.ParallelExec;
            }
            else if (inWorkSheet[c_Cell_SameTaskControl] == c_EnumValue_Pause)
            {
                return JsonSameTaskControlCode.Pause;
            }
            else if (inWorkSheet[c_Cell_SameTaskControl] == c_EnumValue_Cancel)
            {
                return JsonSameTaskControlCode.Cancel;
            }
            else if (inWorkSheet[c_Cell_SameTaskControl] == c_EnumValue_Retry)
            {
                return JsonSameTaskControlCode.Retry;
            }
            else
            {
                throw new ExcelErrorException("Same Task Control", inWorkSheet.SheetName);
            }
        }

        private Int32 doGetJsonPauseCondition(WorkSheet inWorkSheet)
        {
            Int32 value;
            var checkResult = Code_LB4PauseSettingTimeMinutes.Check(inWorkSheet[c_Cell_PauseCondition], out value);
            if (checkResult != Code_LB4PauseSettingTimeMinutes.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Pause Condition", checkResult.ToString(), inWorkSheet.SheetName);
            }
            return value;
        }

        private JsonTaskBillingTypeCode doGetJsonTaskBillingType(WorkSheet inWorkSheet)
        {
            // Only the exact texts Type1 and Type2 are accepted. Unlike SetExcel, which falls back
            // to Type2, an unknown value here throws.
            if (inWorkSheet[c_Cell_TaskBillingType] == c_EnumValue_Type1)
            {
                return JsonTaskBillingTypeCode.Type1;
            }
            else if (inWorkSheet[c_Cell_TaskBillingType] == c_EnumValue_Type2)
            {
                return JsonTaskBillingTypeCode.Type2;
            }
            else
            {
                throw new ExcelErrorException("Task Billing Type", inWorkSheet.SheetName);
            }
        }

        private String doGetJsonRemarks(WorkSheet inWorkSheet)
        {
            String value;
            var checkResult = Code_LB4TaskDescription.Check(inWorkSheet[c_Cell_Remarks], out value);
            if (checkResult != Code_LB4TaskDescription.CheckResultCode.OK)
            {
                throw new ExcelErrorException("Remarks", checkResult.ToString(), inWorkSheet.SheetName);
            }
            return value;
        }

        private JsonVariable[] doGetJsonEnvironmentVariables(WorkSheet inWorkSheet)
        {
            try
            {
                // The cell is trimmed before parsing so surrounding whitespace never reaches the
                // parser. A JsonCheckException is reported with its Reason as the detail.
                return JsonVariable.GetJsonVariables(inWorkSheet[c_Cell_EnvironmentVariables].Trim());
            }
            catch (JsonCheckException e)
            {
                throw new ExcelErrorException("Environment Variables", e.Reason.ToString(), inWorkSheet.SheetName);
            }
        }

        #endregion

    }
}
