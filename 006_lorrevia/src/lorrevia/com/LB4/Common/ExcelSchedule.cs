/*
 * Converts one schedule between a worksheet and the JSON schedule objects. SetExcel writes a
 * JsonSchedule into fixed cells, and GetJson reads those cells back into a new
 * JsonSchedule_Insert, checking each one as it goes. Both directions share the cell address and
 * display-text constants, so the text SetExcel writes is the text GetJson accepts. GetJson fills
 * the object field by field in a fixed order, because some readers branch on the schedule type or
 * holiday shift already stored. An invalid cell raises ExcelErrorException naming the field and
 * the sheet, and that exception ends the read.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Json;
using lorrevia.com.UCS.Json;
using lorrevia.com.UCS.Rest;
using System;
using System.Collections.Generic;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// スケジュールファイルクラス
    /// </summary>
    public class ExcelSchedule : ExcelSheetBase
    {
        /*
         * Cell定義
         */
        private const string c_Cell_ScheduleName = "A4";
        /// <summary>
        /// SetExcel and GetJson both use each address, so moving a field on the sheet only needs
        /// its constant changed here. SetExcel writes every one of these cells. Cells the schedule
        /// type does not use are written as empty text.
        /// </summary>
        private const string c_Cell_ScheduleType = "D4";
        private const string c_Cell_Enable = "G4";
        private const string c_Cell_StartScheduleTime = "A7";
        private const string c_Cell_EndScheduleTime = "D7";
        private const string c_Cell_DayOfWeek = "A10";
        private const string c_Cell_WeekOfMonth = "A13";
        private const string c_Cell_DayOfMonth = "A16";
        private const string c_Cell_HolidayShift = "A19";
        private const string c_Cell_CalendarCode = "A22";
        private const string c_Cell_ScheduleTime = "A25";
        private const string c_Cell_ScheduleMonth = "A28";
        private const string c_Cell_ArgumentsForAdd = "A31";
        private const string c_Cell_ArgumentsForChange = "A34";
        private const string c_Cell_EnvironmentVariablesForAdd = "A37";
        private const string c_Cell_NodeCodeForAdd = "A40";
        private const string c_Cell_TagForAdd = "A43";

        /*
         * 入力時の共通値
         */
        private const string c_EnumValue_Daily = "Daily";
        /// <summary>
        /// Schedule type texts. GetJson compares them with ordinal ==, so a cell matches only if
        /// case, spelling and spacing are exact.
        /// </summary>
        private const string c_EnumValue_Weekly1 = "Weekly1";
        private const string c_EnumValue_Weekly2 = "Weekly2";
        private const string c_EnumValue_Monthly1 = "Monthly1";
        private const string c_EnumValue_Monthly2 = "Monthly2";
        private const string c_EnumValue_Holiday = "Holiday";

        /// <summary>
        /// Holiday shift texts. GetJson compares the whole string, bracketed part included, so a
        /// cell holding only "Skip" is rejected.
        /// </summary>
        private const string c_EnumValue_NoShift = "NoShift [D/W1/W2/M1]";
        private const string c_EnumValue_Skip = "Skip [D/W1/W2/M1]";
        private const string c_EnumValue_Back1 = "Back1 [W1/W2/M1]";
        private const string c_EnumValue_Back2 = "Back2 [W1/W2/M1]";
        private const string c_EnumValue_Next1 = "Next1 [W1/W2/M1]";
        private const string c_EnumValue_Next2 = "Next2 [W1/W2/M1]";

        /// <summary>
        /// Short day names for the Day of Week cell. "All" is also used in the Week of Month cell,
        /// where it stands for all five week numbers instead of all seven days.
        /// </summary>
        private const string c_Week_Sun = "Sun";
        private const string c_Week_Mon = "Mon";
        private const string c_Week_Tue = "Tue";
        private const string c_Week_Wed = "Wed";
        private const string c_Week_Thu = "Thu";
        private const string c_Week_Fri = "Fri";
        private const string c_Week_Sat = "Sat";
        private const string c_Week_All = "All";

        private const string c_RemovedMessage = @"#Removed";


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExcelSchedule(UCSRestClient inUCSRestClient, string inOwnerCD) : base(inUCSRestClient, inOwnerCD)
        {
        }

        /// <summary>
        /// Jsonデータをセットする
        /// </summary>
        /// <param name="inJsonSchedule"></param>
        public void SetExcel(WorkSheet inWorkSheet, JsonSchedule inJsonSchedule)
        {
            // Every cell is assigned, including those the schedule type does not use. A sheet that
            // earlier held a different schedule therefore keeps no stale values.
            inWorkSheet[c_Cell_ScheduleName] = inJsonSchedule.ScheduleName;
            inWorkSheet[c_Cell_ScheduleType] = doSetExcelScheduleType(inJsonSchedule);
            // Enable is written as TRUE or FALSE. doGetJsonEnable reads it back with
            // bool.TryParse, which ignores case.
            inWorkSheet[c_Cell_Enable] = inJsonSchedule.Enable.ToString().ToUpper();
            // GetJson reads this text back with UTCDateTime.TryParse and splits the result into
            // StartDate and StartHHMM.
            inWorkSheet[c_Cell_StartScheduleTime] = inJsonSchedule.EditStartDateTime;
            // With no end date the end cell is emptied; GetJson reads an empty end cell as no end
            // date.
            if (inJsonSchedule.EndDate != null)
            {
                inWorkSheet[c_Cell_EndScheduleTime] = inJsonSchedule.EditEndDateTime;
            }
            else
            {
                inWorkSheet[c_Cell_EndScheduleTime] = string.Empty;
            }
            // The helpers below return empty text for schedule types that do not use their cell.
            // They follow the same type tests that the matching GetJson readers use to skip those
            // cells.
            inWorkSheet[c_Cell_DayOfWeek] = doSetExcelDayOfWeek(inJsonSchedule);
            inWorkSheet[c_Cell_WeekOfMonth] = doSetExcelWeekOfMonth(inJsonSchedule);
            inWorkSheet[c_Cell_DayOfMonth] = doSetExcelDayOfMonth(inJsonSchedule);
            inWorkSheet[c_Cell_HolidayShift] = doSetExcelHolidayShift(inJsonSchedule);
            // The calendar code is left empty for NoShift. doGetJsonCalendarCD does not read this
            // cell in that case.
            inWorkSheet[c_Cell_CalendarCode] = doSetExcelCalendarCD(inJsonSchedule);
            // Times and months are written as CSV strings for every type. Code_LB4Times.Check and
            // Code_LB4Months.Check parse them back on read.
            inWorkSheet[c_Cell_ScheduleTime] = inJsonSchedule.Times_CSVString;
            inWorkSheet[c_Cell_ScheduleMonth] = inJsonSchedule.Months_CSVString;
            // The additional values are written as stored. On read, each one goes through
            // LB4_Additionals parsing and re-encoding.
            inWorkSheet[c_Cell_ArgumentsForAdd] = inJsonSchedule.AdditionalArguments;
            inWorkSheet[c_Cell_ArgumentsForChange] = inJsonSchedule.AdditionalArgumentsChanges;
            inWorkSheet[c_Cell_EnvironmentVariablesForAdd] = inJsonSchedule.AdditionalEnvironmentVariables;
            inWorkSheet[c_Cell_NodeCodeForAdd] = inJsonSchedule.AdditionalSelectNodes;
            inWorkSheet[c_Cell_TagForAdd] = inJsonSchedule.AdditionalSelectTags;
        }

        /// <summary>
        /// スケジュール型区分を出力
        /// </summary>
        /// <param name="inJsonSchedule">JSON Schedule</param>
        private string doSetExcelScheduleType(JsonSchedule inJsonSchedule)
        {
            if (inJsonSchedule.ScheduleType == JsonScheduleTypeCode.Daily)
            {
                return c_EnumValue_Daily;
            }
            else if (inJsonSchedule.ScheduleType == JsonScheduleTypeCode.Weekly1)
            {
                return c_EnumValue_Weekly1;
            }
            else if (inJsonSchedule.ScheduleType == JsonScheduleTypeCode.Weekly2)
            {
                return c_EnumValue_Weekly2;
            }
            else if (inJsonSchedule.ScheduleType == JsonScheduleTypeCode.Monthly1)
            {
                return c_EnumValue_Monthly1;
            }
            else if (inJsonSchedule.ScheduleType == JsonScheduleTypeCode.Monthly2)
            {
                return c_EnumValue_Monthly2;
            }
            else
            {
                // Holiday and any type code not matched above both end here and get the Holiday
                // text.
                return c_EnumValue_Holiday;
            }
        }

        /// <summary>
        /// Weekdayのセル値を出力
        /// </summary>
        /// <param name="inJsonSchedule">JSON Schedule</param>
        /// <returns>Weekdayのセル値</returns>
        private string doSetExcelDayOfWeek(JsonSchedule inJsonSchedule)
        {
            // Only Weekly1 and Weekly2 use this cell. Every other type gets empty text, and
            // doGetJsonDayOfWeek never reads the cell for those types.
            if (inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Weekly1 && inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Weekly2)
            {
                return string.Empty;
            }
            // An array of exactly seven entries is written as All. doGetJsonDayOfWeek expands All
            // back into Sunday through Saturday.
            if (inJsonSchedule.WeekTypes.Length == 7)
            {
                return c_Week_All;
            }
            // Otherwise each code is mapped to its short name, in the order of the WeekTypes
            // array.
            List<string> list = new List<string>();
            foreach (JsonWeekTypeCode wkCode in inJsonSchedule.WeekTypes)
            {
                if (wkCode == JsonWeekTypeCode.Sunday)
                {
                    list.Add(c_Week_Sun);
                }
                else if (wkCode == JsonWeekTypeCode.Monday)
                {
                    list.Add(c_Week_Mon);
                }
                else if (wkCode == JsonWeekTypeCode.Tuesday)
                {
                    list.Add(c_Week_Tue);
                }
                else if (wkCode == JsonWeekTypeCode.Wednesday)
                {
                    list.Add(c_Week_Wed);
                }
                else if (wkCode == JsonWeekTypeCode.Thursday)
                {
                    list.Add(c_Week_Thu);
                }
                else if (wkCode == JsonWeekTypeCode.Friday)
                {
                    list.Add(c_Week_Fri);
                }
                else
                {
                    // Saturday and any code not matched above are both written as Sat.
                    list.Add(c_Week_Sat);
                }
            }
            // The names are joined in CSV's plain style, the same style doGetJsonDayOfWeek uses to
            // split the cell. For example, Monday and Friday become the items Mon and Fri.
            CSV csv = new CSV(list.ToArray());
            return csv.Plain;
        }

        /// <summary>
        /// Week of Monthのセル値を出力
        /// </summary>
        /// <param name="inJsonSchedule">JSON Schedule</param>
        /// <returns>Week of Monthのセル値</returns>
        private string doSetExcelWeekOfMonth(JsonSchedule inJsonSchedule)
        {
            // Only Weekly2 uses the week-of-month cell, which matches the single type accepted by
            // doGetJsonWeekOfMonth.
            if (inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Weekly2)
            {
                return string.Empty;
            }
            // Five week numbers are written as All. doGetJsonWeekOfMonth turns All back into 1, 2,
            // 3, 4, 5.
            if (inJsonSchedule.WeekNumbers.Length == 5)
            {
                return c_Week_All;
            }
            return inJsonSchedule.WeekNumbers_CSVString;
        }

        /// <summary>
        /// Dayのセル値を出力
        /// </summary>
        /// <param name="inJsonSchedule">JSON Schedule</param>
        /// <returns>Dayのセル値</returns>
        private string doSetExcelDayOfMonth(JsonSchedule inJsonSchedule)
        {
            // Both monthly types write day numbers. doGetJsonDayOfMonth validates them with a
            // different check mode for each type.
            if (inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Monthly1 && inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Monthly2)
            {
                return string.Empty;
            }
            return inJsonSchedule.DayNumbers_CSVString;
        }

        /// <summary>
        /// Holiday Shiftのセル値を出力
        /// </summary>
        /// <param name="inJsonSchedule">JSON Schedule</param>
        /// <returns>Holiday Shiftのセル値</returns>
        private string doSetExcelHolidayShift(JsonSchedule inJsonSchedule)
        {
            // Monthly2 and Holiday get empty text. doGetJsonHolidayShift assigns Skip and
            // AllHoliday to those types itself and never reads this cell for them.
            if (inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Daily && inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Weekly1 && inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Weekly2 && inJsonSchedule.ScheduleType != JsonScheduleTypeCode.Monthly1)
            {
                return string.Empty;
            }
            if (inJsonSchedule.HolidayShiftType == JsonHolidayShiftTypeCode.NoShift)
            {
                return c_EnumValue_NoShift;
            }
            else if (inJsonSchedule.HolidayShiftType == JsonHolidayShiftTypeCode.Skip)
            {
                return c_EnumValue_Skip;
            }
            else if (inJsonSchedule.HolidayShiftType == JsonHolidayShiftTypeCode.Back1)
            {
                return c_EnumValue_Back1;
            }
            else if (inJsonSchedule.HolidayShiftType == JsonHolidayShiftTypeCode.Back2)
            {
                return c_EnumValue_Back2;
            }
            else if (inJsonSchedule.HolidayShiftType == JsonHolidayShiftTypeCode.Next1)
            {
                return c_EnumValue_Next1;
            }
            else
            {
                // Next2 and any shift code not matched above end here.
                return c_EnumValue_Next2;
            }
        }

        /// <summary>
        /// Calendar Codeのセル値を出力
        /// </summary>
        /// <param name="inJsonSchedule">JSON Schedule</param>
        /// <returns>Calendar Codeのセル値</returns>
        private string doSetExcelCalendarCD(JsonSchedule inJsonSchedule)
        {
            // The code is omitted only for NoShift. Every other shift writes CalendarCD, including
            // the Skip or AllHoliday that GetJson assigns to Monthly2 and Holiday schedules.
            if (inJsonSchedule.HolidayShiftType == JsonHolidayShiftTypeCode.NoShift)
            {
                return string.Empty;
            }
            return inJsonSchedule.CalendarCD;
        }

        /*
         * ExcelからJSON
         */

        /// <summary>
        /// Excelファイルを読込んでJsonオブジェクトを返す
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <returns>LB4 Json Schedule</returns>
        public JsonSchedule_Insert GetJson(WorkSheet inWorkSheet)
        {
            // A blank schedule name marks the sheet as holding no schedule. In that case null is
            // returned before any other cell is checked, so callers must handle a null result.
            if (string.IsNullOrEmpty(inWorkSheet[c_Cell_ScheduleName]))
            {
                return null;
            }
            // The readers run in dependency order. The type is stored before the day-of-week,
            // week-of-month, day-of-month and holiday-shift readers, because each of them tests
            // it. The holiday shift is stored before the calendar reader, which skips NoShift.
            // Reordering these calls would make those tests see unset values.
            JsonSchedule_Insert jsonSchedule = new JsonSchedule_Insert();
            doGetJsonScheduleName(inWorkSheet, jsonSchedule);
            doGetJsonScheduleType(inWorkSheet, jsonSchedule);
            doGetJsonEnable(inWorkSheet, jsonSchedule);
            doGetJsonStartDateTime(inWorkSheet, jsonSchedule);
            doGetJsonEndDateTime(inWorkSheet, jsonSchedule);
            doGetJsonDayOfWeek(inWorkSheet, jsonSchedule);
            doGetJsonWeekOfMonth(inWorkSheet, jsonSchedule);
            doGetJsonDayOfMonth(inWorkSheet, jsonSchedule);
            doGetJsonHolidayShift(inWorkSheet, jsonSchedule);
            doGetJsonCalendarCD(inWorkSheet, jsonSchedule);
            doGetJsonScheduleTime(inWorkSheet, jsonSchedule);
            doGetJsonScheduleMonth(inWorkSheet, jsonSchedule);
            doGetJsonArgumentsForAdd(inWorkSheet, jsonSchedule);
            doGetJsonArgumentsForChange(inWorkSheet, jsonSchedule);
            doGetJsonEnvironmentVariablesForAdd(inWorkSheet, jsonSchedule);
            doGetJsonNodeCodeForAdd(inWorkSheet, jsonSchedule);
            doGetJsonTagForAdd(inWorkSheet, jsonSchedule);
            return jsonSchedule;
        }

        /// <summary>
        /// ScheduleNameを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonScheduleName(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string wkScheduleName;
            // Code_LB4ScheduleName.Check validates the cell and returns the value to store through
            // wkScheduleName. Any result other than OK becomes an ExcelErrorException carrying the
            // result's name.
            Code_LB4ScheduleName.CheckResultCode wkResult = Code_LB4ScheduleName.Check(inWorkSheet[c_Cell_ScheduleName], out wkScheduleName);
            switch (wkResult)
            {
                case Code_LB4ScheduleName.CheckResultCode.OK:
                    break;
                default:
                    throw new ExcelErrorException(@"Schedule Name", wkResult.ToString(), inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.ScheduleName = wkScheduleName;
        }

        /// <summary>
        /// ScheduleTypeを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonScheduleType(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            // The text must equal one of the six type constants exactly. No trimming or case
            // folding is done, so "daily" fails.
            string wkScheduleType = inWorkSheet[c_Cell_ScheduleType];
            if (wkScheduleType == c_EnumValue_Daily)
            {
                inJsonSchedule_Insert.ScheduleType = JsonScheduleTypeCode.Daily;
            }
            else if (wkScheduleType == c_EnumValue_Weekly1)
            {
                inJsonSchedule_Insert.ScheduleType = JsonScheduleTypeCode.Weekly1;
            }
            else if (wkScheduleType == c_EnumValue_Weekly2)
            {
                inJsonSchedule_Insert.ScheduleType = JsonScheduleTypeCode.Weekly2;
            }
            else if (wkScheduleType == c_EnumValue_Monthly1)
            {
                inJsonSchedule_Insert.ScheduleType = JsonScheduleTypeCode.Monthly1;
            }
            else if (wkScheduleType == c_EnumValue_Monthly2)
            {
                inJsonSchedule_Insert.ScheduleType = JsonScheduleTypeCode.Monthly2;
            }
            else if (wkScheduleType == c_EnumValue_Holiday)
            {
                inJsonSchedule_Insert.ScheduleType = JsonScheduleTypeCode.Holiday;
            }
            else
            {
                throw new ExcelErrorException(@"Schedule Type", inWorkSheet.SheetName);
            }
        }

        /// <summary>
        /// Enableを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonEnable(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            bool wkEnable;
            // bool.TryParse ignores case, so TRUE (as written by SetExcel), True and true all
            // pass. Empty text, 1 or YES throw.
            if (!bool.TryParse(inWorkSheet[c_Cell_Enable], out wkEnable))
            {
                throw new ExcelErrorException(@"Enable", inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.Enable = wkEnable;
        }

        /// <summary>
        /// StartDayを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonStartDateTime(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            UTCDateTime wkScheduleDateTime;
            // The start time is required. After parsing, it is stored as two fields: a date from
            // SaveLocalDate and an hours-minutes value from SaveLocalHourMinute.
            if (!UTCDateTime.TryParse(inWorkSheet[c_Cell_StartScheduleTime], true, out wkScheduleDateTime))
            {
                throw new ExcelErrorException(@"Start Schedule Time", inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.StartDate = wkScheduleDateTime.SaveLocalDate;
            inJsonSchedule_Insert.StartHHMM = wkScheduleDateTime.SaveLocalHourMinute;
        }

        /// <summary>
        /// EndDayを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonEndDateTime(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string wkScheduleDateTime = inWorkSheet[c_Cell_EndScheduleTime];
            // Returning here leaves EndDate and EndHHMM as the new JsonSchedule_Insert started,
            // without any parse attempt.
            if (string.IsNullOrEmpty(wkScheduleDateTime))
            {
                return;
            }
            UTCDateTime wkDateTime;
            // Non-empty end text is parsed the same way as the start cell and stored as the same
            // date and hour-minute pair.
            if (!UTCDateTime.TryParse(wkScheduleDateTime, true, out wkDateTime))
            {
                throw new ExcelErrorException(@"End Schedule Time", inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.EndDate = wkDateTime.SaveLocalDate;
            inJsonSchedule_Insert.EndHHMM = wkDateTime.SaveLocalHourMinute;
        }

        /// <summary>
        /// DayOfWeekを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonDayOfWeek(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            // The cell is read before the type test, but its content matters only for Weekly1 and
            // Weekly2. Leftover text under other types causes no error.
            string wkDayOfWeek = inWorkSheet[c_Cell_DayOfWeek];
            if (inJsonSchedule_Insert.ScheduleType != JsonScheduleTypeCode.Weekly1 && inJsonSchedule_Insert.ScheduleType != JsonScheduleTypeCode.Weekly2)
            {
                return;
            }
            // The cell is split in plain CSV style. An item list of length zero is rejected as
            // Empty.
            CSV wkItems = new CSV(wkDayOfWeek, CSV.StringStyle.Plain);
            if (wkItems.Items.Length == 0)
            {
                throw new ExcelErrorException(@"Day of Week", @"Empty", inWorkSheet.SheetName);
            }
            List<JsonWeekTypeCode> wkWeekTypes = new List<JsonWeekTypeCode>();
            bool wkAllFlag = false;
            // Each item must be All or one of the seven short names. All may appear once and may
            // sit beside day names, which are still validated and checked for repeats.
            foreach (string item in wkItems.Items)
            {
                if (item == c_Week_All)
                {
                    if (wkAllFlag)
                    {
                        throw new ExcelErrorException(@"Day of Week", @"Duplicate All", inWorkSheet.SheetName);
                    }
                    wkAllFlag = true;
                }
                else if (item == c_Week_Sun)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Sunday);
                }
                else if (item == c_Week_Mon)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Monday);
                }
                else if (item == c_Week_Tue)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Tuesday);
                }
                else if (item == c_Week_Wed)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Wednesday);
                }
                else if (item == c_Week_Thu)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Thursday);
                }
                else if (item == c_Week_Fri)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Friday);
                }
                else if (item == c_Week_Sat)
                {
                    wkWeekTypes.Add(JsonWeekTypeCode.Saturday);
                }
                else
                {
                    throw new ExcelErrorException(@"Day of Week", @"Invalid Item " + item, inWorkSheet.SheetName);
                }
            }
            // 重複チェック
            wkWeekTypes.Sort(delegate (JsonWeekTypeCode inX, JsonWeekTypeCode inY)
            {
                // Subtracting the enum values sorts the days by their numeric value. As a result,
                // the stored array follows enum order, not the order typed in the cell.
                return inX - inY;
            });
            // After sorting, equal days sit next to each other, so comparing neighbours finds
            // repeats. For example, Mon, Wed, Mon sorts to Mon, Mon, Wed, and the loop throws
            // "Duplicate Monday".
            for (int idx = 1; idx < wkWeekTypes.Count; idx++)
            {
                if (wkWeekTypes[idx - 1] == wkWeekTypes[idx])
                {
                    throw new ExcelErrorException(@"Day of Week", @"Duplicate " + wkWeekTypes[idx], inWorkSheet.SheetName);
                }
            }
            // 出力
            if (wkAllFlag)
            {
                // All overrides the listed days and stores the full Sunday-to-Saturday set. For
                // example, "All,Mon" gives all seven days.
                inJsonSchedule_Insert.WeekTypes = new JsonWeekTypeCode[] { JsonWeekTypeCode.Sunday, JsonWeekTypeCode.Monday, JsonWeekTypeCode.Tuesday, JsonWeekTypeCode.Wednesday, JsonWeekTypeCode.Thursday, JsonWeekTypeCode.Friday, JsonWeekTypeCode.Saturday };
            }
            else
            {
                // Without All, only the listed days are stored, already sorted and free of
                // repeats.
                inJsonSchedule_Insert.WeekTypes = wkWeekTypes.ToArray();
            }
        }

        /// <summary>
        /// WeekOfMonthを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonWeekOfMonth(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            // Like the day-of-week reader, this reads the cell first but uses it only for Weekly2.
            string wkWeekOfMonth = inWorkSheet[c_Cell_WeekOfMonth];
            if (inJsonSchedule_Insert.ScheduleType != JsonScheduleTypeCode.Weekly2)
            {
                return;
            }
            // An item list of length zero for a Weekly2 schedule is rejected as Empty.
            CSV wkItems = new CSV(wkWeekOfMonth, CSV.StringStyle.Plain);
            if (wkItems.Items.Length == 0)
            {
                throw new ExcelErrorException(@"Week of Month", @"Empty", inWorkSheet.SheetName);
            }
            List<int> wkWeekNumbers = new List<int>();
            bool wkAllFlag = false;
            foreach (string item in wkItems.Items)
            {
                // All is allowed once. The continue skips the numeric parse for it.
                if (item == c_Week_All)
                {
                    if (wkAllFlag)
                    {
                        throw new ExcelErrorException(@"DayOfWeek", @"Duplicate All", inWorkSheet.SheetName);
                    }
                    wkAllFlag = true;
                    continue;
                }
                int wkValue;
                // int.TryParse uses the default integer style, so surrounding spaces or a leading
                // sign are accepted, but text such as 1.5 or "first" throws.
                if (!int.TryParse(item, out wkValue))
                {
                    throw new ExcelErrorException(@"Week of Month", @"Invalid Item " + item, inWorkSheet.SheetName);
                }
                // Only week numbers 1 to 5 are accepted. Both 0 and 6 are rejected as invalid
                // items.
                if (wkValue < 1)
                {
                    throw new ExcelErrorException(@"Week of Month", @"Invalid Item " + item, inWorkSheet.SheetName);
                }
                if (wkValue > 5)
                {
                    throw new ExcelErrorException(@"Week of Month", @"Invalid Item " + item, inWorkSheet.SheetName);
                }
                wkWeekNumbers.Add(wkValue);
            }
            // 重複チェック
            wkWeekNumbers.Sort(delegate (int inX, int inY)
            {
                // Because the values are confined to 1 to 5, the subtraction cannot overflow. For
                // example, 2, 4, 2 sorts to 2, 2, 4, and the loop below throws "Duplicate 2".
                return inX - inY;
            });
            for (int idx = 1; idx < wkWeekNumbers.Count; idx++)
            {
                if (wkWeekNumbers[idx - 1] == wkWeekNumbers[idx])
                {
                    throw new ExcelErrorException(@"Week of Month", @"Duplicate " + wkWeekNumbers[idx], inWorkSheet.SheetName);
                }
            }
            // 出力
            if (wkAllFlag)
            {
                // All stores 1 through 5 no matter which numbers were listed beside it.
                inJsonSchedule_Insert.WeekNumbers = new int[] { 1, 2, 3, 4, 5 };
            }
            else
            {
                inJsonSchedule_Insert.WeekNumbers = wkWeekNumbers.ToArray();
            }
        }

        /// <summary>
        /// DayOfMonthを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonDayOfMonth(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string wkDayNumbers = inWorkSheet[c_Cell_DayOfMonth];
            Code_LB4DayNumbers.CheckTypeCode wkCheckTypeCode;
            // The check mode follows the schedule type. Any non-monthly type returns before the
            // cell is validated.
            if (inJsonSchedule_Insert.ScheduleType == JsonScheduleTypeCode.Monthly1)
            {
                wkCheckTypeCode = Code_LB4DayNumbers.CheckTypeCode.Monthly1;
            }
            else if (inJsonSchedule_Insert.ScheduleType == JsonScheduleTypeCode.Monthly2)
            {
                wkCheckTypeCode = Code_LB4DayNumbers.CheckTypeCode.Monthly2;
            }
            else
            {
                return;
            }
            int[] wkDayNumberList;
            // Code_LB4DayNumbers.Check validates the text under the chosen mode and returns the
            // parsed day numbers. Any result other than OK becomes the error detail.
            Code_LB4DayNumbers.CheckResultCode wkResult = Code_LB4DayNumbers.Check(wkDayNumbers, wkCheckTypeCode, out wkDayNumbers, out wkDayNumberList);
            switch (wkResult)
            {
                case Code_LB4DayNumbers.CheckResultCode.OK:
                    break;
                default:
                    throw new ExcelErrorException(@"Day of Month", wkResult.ToString(), inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.DayNumbers = wkDayNumberList;
        }

        /// <summary>
        /// HolidayShiftを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonHolidayShift(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            // Monthly2 always gets Skip and Holiday always gets AllHoliday, without reading the
            // cell. This is why SetExcel leaves the cell blank for those types.
            if (inJsonSchedule_Insert.ScheduleType == JsonScheduleTypeCode.Monthly2)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.Skip;
                return;
            }
            else if (inJsonSchedule_Insert.ScheduleType == JsonScheduleTypeCode.Holiday)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.AllHoliday;
                return;
            }
            // Other types need the cell to equal one of the six shift texts exactly, including the
            // bracketed part. An empty cell throws.
            string holidayShift = inWorkSheet[c_Cell_HolidayShift];
            if (holidayShift == c_EnumValue_NoShift)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.NoShift;
            }
            else if (holidayShift == c_EnumValue_Skip)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.Skip;
            }
            else if (holidayShift == c_EnumValue_Back1)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.Back1;
            }
            else if (holidayShift == c_EnumValue_Back2)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.Back2;
            }
            else if (holidayShift == c_EnumValue_Next1)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.Next1;
            }
            else if (holidayShift == c_EnumValue_Next2)
            {
                inJsonSchedule_Insert.HolidayShiftType = JsonHolidayShiftTypeCode.Next2;
            }
            else
            {
                throw new ExcelErrorException(@"Holiday Shift", inWorkSheet.SheetName);
            }
        }

        /// <summary>
        /// CalendarCDを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonCalendarCD(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string wkCalendarCD = inWorkSheet[c_Cell_CalendarCode];
            // NoShift needs no calendar, so the cell is ignored and CalendarKey stays unset. Any
            // other shift requires a valid code, including the Skip and AllHoliday that were
            // forced for Monthly2 and Holiday.
            if (inJsonSchedule_Insert.HolidayShiftType == JsonHolidayShiftTypeCode.NoShift)
            {
                return;
            }
            // Code_CalendarCD.Check validates the text and writes the value to use back into
            // wkCalendarCD. The lookup below uses that returned value.
            Code_CalendarCD.CheckResultCode wkResult = Code_CalendarCD.Check(wkCalendarCD, out wkCalendarCD);
            switch (wkResult)
            {
                case Code_CalendarCD.CheckResultCode.OK:
                    break;
                default:
                    throw new ExcelErrorException(@"Calendar Code", wkResult.ToString(), inWorkSheet.SheetName);
            }
            // GetCalendar comes from ExcelSheetBase. A null result fails the read as Not Found.
            JsonCalendar wkJsonCalendar = GetCalendar(wkCalendarCD);
            if (wkJsonCalendar == null)
            {
                throw new ExcelErrorException(@"Calendar Code", @"Not Found", inWorkSheet.SheetName);
            }
            // The JSON stores the calendar's ID as CalendarKey, not the code typed in the cell.
            // SetExcel writes CalendarCD, so this lookup is what links the two.
            inJsonSchedule_Insert.CalendarKey = wkJsonCalendar.CalendarID;
        }

        /// <summary>
        /// ScheduleTimeを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonScheduleTime(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string wkScheduleTime = inWorkSheet[c_Cell_ScheduleTime];
            string[] wkTimes;
            // Unlike the weekly and monthly cells, times are read for every schedule type. Check
            // returns the parsed times as a string array, and any result other than OK throws.
            Code_LB4Times.CheckResultCode wkResult = Code_LB4Times.Check(wkScheduleTime, out wkScheduleTime, out wkTimes);
            switch (wkResult)
            {
                case Code_LB4Times.CheckResultCode.OK:
                    break;
                default:
                    throw new ExcelErrorException(@"Schedule Time", wkResult.ToString(), inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.Times = wkTimes;
        }

        /// <summary>
        /// ScheduleMonthを取得
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonScheduleMonth(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string wkScheduleMonth = inWorkSheet[c_Cell_ScheduleMonth];
            int[] wkMonths;
            // Months are also read for every type. Check returns them as an int array.
            Code_LB4Months.CheckResultCode wkResult = Code_LB4Months.Check(wkScheduleMonth, out wkScheduleMonth, out wkMonths);
            switch (wkResult)
            {
                case Code_LB4Months.CheckResultCode.OK:
                    break;
                default:
                    throw new ExcelErrorException(@"Schedule Month", wkResult.ToString(), inWorkSheet.SheetName);
            }
            inJsonSchedule_Insert.Months = wkMonths;
        }

        /// <summary>
        /// Arguments for Addを抽出。
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonArgumentsForAdd(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string jsonArgumentCSVString = inWorkSheet[c_Cell_ArgumentsForAdd];
            try
            {
                // The cell is parsed into typed members and then turned back into a string with
                // GetString. The stored value is therefore the re-encoded form of what GetMembers
                // accepted, not the raw cell text. A decode failure's Reason becomes the error
                // detail.
                LB4_Additional_Arguments[] lb4Additional_Arguments = LB4_Additionals<LB4_Additional_Arguments>.GetMembers(jsonArgumentCSVString);
                inJsonSchedule_Insert.AdditionalArguments = LB4_Additionals<LB4_Additional_Arguments>.GetString(lb4Additional_Arguments);
            }
            catch (LB4_Additional_DecodeException ex)
            {
                throw new ExcelErrorException(@"Argument for Add", ex.Reason.ToString(), inWorkSheet.SheetName);
            }
        }

        /// <summary>
        /// Arguments for changeを抽出する
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonArgumentsForChange(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string jsonArgumentCSVString = inWorkSheet[c_Cell_ArgumentsForChange];
            try
            {
                // This uses the same parse-and-re-encode steps as Arguments for Add, with the
                // change member type. The result is stored in AdditionalArgumentsChanges, the
                // property SetExcel writes to this cell.
                LB4_Additional_Arguments_Change[] lb4Additional_Arguments_Changes = LB4_Additionals<LB4_Additional_Arguments_Change>.GetMembers(jsonArgumentCSVString);
                inJsonSchedule_Insert.AdditionalArgumentsChanges = LB4_Additionals<LB4_Additional_Arguments_Change>.GetString(lb4Additional_Arguments_Changes);
            }
            catch (LB4_Additional_DecodeException ex)
            {
                throw new ExcelErrorException(@"Argument for Change", ex.Reason.ToString(), inWorkSheet.SheetName);
            }
        }

        /// <summary>
        /// environment variables for addを抽出。
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonEnvironmentVariablesForAdd(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string jsonEnvironmentVariableNameAndValues = inWorkSheet[c_Cell_EnvironmentVariablesForAdd];
            try
            {
                // The environment variable cell goes through the same member parse and re-encode
                // steps. Any LB4_Additional_DecodeException is reported under Environment
                // Variables for Add.
                LB4_Additional_EnvironmentVariable[] lb4Additional_EnvironmentVariables = LB4_Additionals<LB4_Additional_EnvironmentVariable>.GetMembers(jsonEnvironmentVariableNameAndValues);
                inJsonSchedule_Insert.AdditionalEnvironmentVariables = LB4_Additionals<LB4_Additional_EnvironmentVariable>.GetString(lb4Additional_EnvironmentVariables);
            }
            catch (LB4_Additional_DecodeException ex)
            {
                throw new ExcelErrorException(@"Environment Variables for Add", ex.Reason.ToString(), inWorkSheet.SheetName);
            }
        }

        /// <summary>
        /// node code for addを抽出。
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonNodeCodeForAdd(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string jsonNodeCodes = inWorkSheet[c_Cell_NodeCodeForAdd];
            try
            {
                // Node codes are parsed as select-node members and re-encoded into
                // AdditionalSelectNodes.
                LB4_Additional_SelectNode[] lb4Additional_SelectNodes = LB4_Additionals<LB4_Additional_SelectNode>.GetMembers(jsonNodeCodes);
                inJsonSchedule_Insert.AdditionalSelectNodes = LB4_Additionals<LB4_Additional_SelectNode>.GetString(lb4Additional_SelectNodes);
            }
            catch (LB4_Additional_DecodeException ex)
            {
                throw new ExcelErrorException(@"Node Code for Add", ex.Reason.ToString(), inWorkSheet.SheetName);
            }
        }


        /// <summary>
        /// tag for addを抽出。
        /// </summary>
        /// <param name="inWorkSheet">入力シート</param>
        /// <param name="inJsonSchedule_Insert">LB4 JsonSchedule</param>
        private void doGetJsonTagForAdd(WorkSheet inWorkSheet, JsonSchedule_Insert inJsonSchedule_Insert)
        {
            string jsonTags = inWorkSheet[c_Cell_TagForAdd];
            try
            {
                // Tags are parsed as select-tag members and re-encoded into AdditionalSelectTags.
                // This is the last reader GetJson calls.
                LB4_Additional_SelectTag[] lb4Additional_SelectTags = LB4_Additionals<LB4_Additional_SelectTag>.GetMembers(jsonTags);
                inJsonSchedule_Insert.AdditionalSelectTags = LB4_Additionals<LB4_Additional_SelectTag>.GetString(lb4Additional_SelectTags);
            }
            catch (LB4_Additional_DecodeException ex)
            {
                throw new ExcelErrorException(@"Tag forAdd", ex.Reason.ToString(), inWorkSheet.SheetName);
            }
        }
    }
}
