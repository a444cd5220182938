/*
 * Fills an Excel template embedded in the assembly with one line per DataMember and saves it as a
 * new file. The constructor loads the template, writes owner code and name to A4 and B4 and sets
 * CurrentLine to row 7; EditLine writes the next line each call, and Save runs once after the last
 * one.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.UCS.Json;
using System.Reflection;

namespace LB4ScheduleExport
{
	public class ScheduleWorkBook : DisposeBase
	{
		private WorkBook m_WorkBook;
		public WorkBook WorkBook { get { return m_WorkBook; } }
		private WorkSheet m_WorkSheet;
		public WorkSheet WorkSheet { get { return m_WorkSheet; } }
		public int CurrentLine { get; private set; }
		public ScheduleWorkBook(JsonOwner inJsonOwner)
		{
			AddRelease(new ReleaseMethod(doRelease));
			// If loading or the header writes throw, doRelease frees whatever was opened before
			// rethrowing, since the caller never gets an object to dispose.
			try {
				Assembly aAssembly = Assembly.GetExecutingAssembly();
				m_WorkBook = new WorkBook(aAssembly, "LB4ScheduleExport.ScheduleTemplate.xlsx");
				m_WorkSheet = WorkBook.WorkSheets[0];
				WorkSheet.SetValue_String("A4", inJsonOwner.OwnerCD);
				WorkSheet.SetValue_String("B4", inJsonOwner.OwnerName);
				CurrentLine = 7;
			}
			catch
			{
				doRelease();
				throw;
			}
		}
		private void doRelease()
		{
			// Fields are nulled after disposal, so a second call does nothing.
			if (m_WorkSheet != null)
			{
				m_WorkSheet.Dispose();
				m_WorkSheet = null;
			}
			if (m_WorkBook != null)
			{
				m_WorkBook.Dispose();
				m_WorkBook = null;
			}
		}
		public void EditLine(DataMember inDataMember)
		{
			// Before the values go in, the row at index CurrentLine - 1 is duplicated into a new
			// row below it, so each written line keeps the template's formatting and one copied
			// row is left after the last written line.
			WorkSheet.InsertRowsBelow(CurrentLine - 1, 1);
			WorkSheet.CopyRow(CurrentLine - 1, CurrentLine);

			WorkSheet.SetValue_String("A" + CurrentLine.ToString(), inDataMember.JsonTask.TaskCD);
			WorkSheet.SetValue_String("B" + CurrentLine.ToString(), inDataMember.JsonTask.TaskName);
			WorkSheet.SetValue_String("C" + CurrentLine.ToString(), inDataMember.JsonTask.Enable.ToString());
			WorkSheet.SetValue_String("D" + CurrentLine.ToString(), inDataMember.JsonSchedule.ScheduleName);
			WorkSheet.SetValue_String("E" + CurrentLine.ToString(), inDataMember.JsonSchedule.Enable.ToString());
			WorkSheet.SetValue_String("F" + CurrentLine.ToString(), inDataMember.Time);
			// A null schedule field skips its cell, leaving whatever the copied template row holds
			// in G, I, J or K.
			if (inDataMember.JsonSchedule.CalendarCD != null)
			{
				WorkSheet.SetValue_String("G" + CurrentLine.ToString(), inDataMember.JsonSchedule.CalendarCD);
			}
			WorkSheet.SetValue_String("H" + CurrentLine.ToString(), inDataMember.JsonSchedule.ScheduleType.ToString());
			if (inDataMember.JsonSchedule.WeekTypes!=null)
			{
				WorkSheet.SetValue_String("I" + CurrentLine.ToString(), inDataMember.JsonSchedule.WeekTypes_CSVString);
			}
			if (inDataMember.JsonSchedule.WeekNumbers != null)
			{
				WorkSheet.SetValue_String("J" + CurrentLine.ToString(), inDataMember.JsonSchedule.WeekNumbers_CSVString);
			}
			if (inDataMember.JsonSchedule.DayNumbers != null)
			{
				WorkSheet.SetValue_String("J" + CurrentLine.ToString(), inDataMember.JsonSchedule.DayNumbers_CSVString);
			}
			if (inDataMember.JsonSchedule.Months !=null)
			{
				WorkSheet.SetValue_String("K" + CurrentLine.ToString(), inDataMember.JsonSchedule.Months_CSVString);
			}
			WorkSheet.SetValue_String("L" + CurrentLine.ToString(), inDataMember.JsonSchedule.EditStartDateTime);
			WorkSheet.SetValue_String("M" + CurrentLine.ToString(), inDataMember.JsonSchedule.EditEndDateTime);
			// Advancing after the write keeps CurrentLine on the next empty line; after three
			// calls it is 10.
			CurrentLine += 1;
		}
		public void Save(string inOutputFilePath)
		{
			// Removes the row at index CurrentLine - 1, the spare copy left by the last EditLine,
			// so Save must be called once, after all lines.
			WorkSheet.RemoveRow(CurrentLine - 1);
			WorkBook.SaveAs(inOutputFilePath);
		}
	}
}
