/*
 * Wraps an Excel workbook, loaded either from the embedded template or from a file on disk. It
 * holds one Task Define sheet and any number of Step Define and Schedule Define sheets. Sheets are
 * classified by the text in their A1 cell, not by sheet name, and this happens the first time any
 * of the three sheet properties is read, filling all three together. The GetNew methods hand out
 * the first sheet whose A4 cell is empty and rename it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;

namespace lorrevia.com.LB4.Common
{
    public class TaskDefineWorkBook : DisposeBase
    {
        private WorkBook m_WorkBook;
        public WorkBook WorkBook { get { return m_WorkBook; } }

        public const String c_SheetName_TaskDefine = "Task Define";
        private WorkSheet m_TaskWorkSheet;
        /// <summary>
        /// Lazy: reading any of these properties triggers doGetWorkSheet, which sets all three at
        /// once.
        /// </summary>
        public WorkSheet TaskWorkSheet { get { if (m_TaskWorkSheet == null) { doGetWorkSheet(); } return m_TaskWorkSheet; } }

        private WorkSheet[] m_StepWorkSheets;
        public WorkSheet[] StepWorkSheets { get { if (m_StepWorkSheets == null) { doGetWorkSheet(); } return m_StepWorkSheets; } }

        private WorkSheet[] m_ScheduleWorkSheets;
        public WorkSheet[] ScheduleWorkSheets { get { if (m_ScheduleWorkSheets == null) { doGetWorkSheet(); } return m_ScheduleWorkSheets; } }

        public const String c_SheetName_StepDefine_Template = "Step Define Template";
        public const String c_SheetName_ScheduleDefine_Template = "Schedule Define Template";

        /// <summary>
        /// Every sheet must be one of the three kinds, and an A1 value that matches none throws. If
        /// several sheets say Task Define, the last one wins. When this method throws, the arrays
        /// stay null, so the next property read scans again.
        /// </summary>
        private void doGetWorkSheet()
        {
            m_TaskWorkSheet = null;

            List<WorkSheet> stepWorkSheetList = new List<WorkSheet>();
            List<WorkSheet> scheduleWorkSheetList = new List<WorkSheet>();

            foreach(WorkSheet workSheet in WorkBook.WorkSheets)
            {
                String sheetName = workSheet.GetCell("A1").Value_String;
                if (sheetName == c_SheetName_TaskDefine)
                {
                    m_TaskWorkSheet = workSheet;
                }
                else if (sheetName == "Step Define")
                {
                    stepWorkSheetList.Add(workSheet);
                }
                else if (sheetName == "Schedule Define")
                {
                    scheduleWorkSheetList.Add(workSheet);
                }
                else
                {
                    throw new UserException("Invalid Worksheet : " + workSheet.SheetName);
                }
            }

            if (m_TaskWorkSheet == null)
            {
                throw new UserException("Task Sheet Not Found");
            }

            this.m_StepWorkSheets = stepWorkSheetList.ToArray();
            this.m_ScheduleWorkSheets = scheduleWorkSheetList.ToArray();
        }

        public WorkSheet GetNewStepWorkSheet(String inStepCD)
        {
            foreach (WorkSheet workSheet in StepWorkSheets)
            {
                // A blank A4 marks an unused sheet. Renaming does not fill A4, so calling again
                // before A4 is written returns the same sheet.
                if (String.IsNullOrEmpty(workSheet.GetCell("A4").Value_String))
                {
                    workSheet.SheetName = "Step Define " + inStepCD;
                    return workSheet;
                }           
            }
            throw new UserException("Step WorkSheet Empty");
        }

        public WorkSheet GetNewScheduleWorkSheet()
        {
            for (int scheduleIndex = 0; scheduleIndex < this.ScheduleWorkSheets.Length; scheduleIndex++)
            {
                WorkSheet workSheet = this.ScheduleWorkSheets[scheduleIndex];
                if (String.IsNullOrEmpty(workSheet.GetCell("A4").Value_String))
                {
                    // Named from its position among the schedule sheets, padded to three digits:
                    // the first is "#001" and the twelfth is "#012".
                    workSheet.SheetName = "Schedule Define #" + (scheduleIndex + 1).ToString("000");
                    return workSheet;
                }
            }
            throw new UserException("Schedule WorkSheet Empty");
        }

        public TaskDefineWorkBook()
        {
            // doRelease disposes the workbook and clears the field. It checks for null, so it
            // copes with a workbook that was never set.
            AddRelease(doRelease);
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // Loads the blank template from a resource embedded in this assembly under this exact
            // name.
            m_WorkBook = new WorkBook(myAssembly, "lorrevia.com.LB4.Common.TaskDefineTemplate.xlsx");
        }

        public TaskDefineWorkBook(String inFilePath)
        {
            AddRelease(doRelease);
            m_WorkBook = new WorkBook(inFilePath);
        }

        private void doRelease()
        {
            if (m_WorkBook != null)
            {
                m_WorkBook.Dispose();
                m_WorkBook = null;
            }
        }

    }
}
