/*
 * Runs the export: constructing it prints a banner and parses the arguments, and Run fetches every
 * row before opening the workbook, writes the rows in order and saves.
 */
using lorrevia.com.Bridge.Common;
using System;

namespace LB4ScheduleExport
{
	public class Exec1 : DisposeBase
	{
		public MyArguments MyArguments { get; private set; }
		public Exec1()
		{
			ConsoleCommon.WriteLine("*** LB4ScheduleExport ***", ConsoleColor.Magenta);
			MyArguments = new MyArguments();
		}
		public void Run()
		{
			DataMember[] aDataMembers = DataMember.GetDataMembers(MyArguments);

			using (ScheduleWorkBook aScheduleWorkBook = new ScheduleWorkBook(MyArguments.JsonOwner))
			{
				foreach (DataMember aDataMember in aDataMembers)
				{
					aScheduleWorkBook.EditLine(aDataMember);
				}
				// Save must run inside the using block, before disposal releases the workbook.
				aScheduleWorkBook.Save(MyArguments.OutputFileInfo.FullName);
			}
			Console.WriteLine("");
			ConsoleCommon.WriteLine("Complete!", ConsoleColor.Cyan);
		}
	}
}
