/*
 * Entry point that runs the export and turns any failure into a red console message and a process
 * exit code.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using System;

namespace LB4ScheduleExport
{
	class Program
	{
		static void Main(string[] args)
		{
			try
			{
				new Exec1().Run();
			}
			catch (UserException aUserException)
			{
				Console.WriteLine("");
				ConsoleCommon.WriteLine(aUserException.Message, ConsoleColor.Red);
				// Exit code 8 marks a user-level error; Excel errors and any other exception give
				// 12, and a normal finish leaves 0.
				Environment.ExitCode = 8;
			}
			catch (UserException_Excel aUserException_Excel)
			{
				Console.WriteLine("");
				ConsoleCommon.WriteLine(aUserException_Excel.Message, ConsoleColor.Red);
				Environment.ExitCode = 12;
			}
			catch (Exception aException)
			{
				Console.WriteLine("");
				ConsoleCommon.WriteLine(UserException.GetExceptionMessage(aException), ConsoleColor.Red);
				Environment.ExitCode = 12;
			}
		}
	}
}
