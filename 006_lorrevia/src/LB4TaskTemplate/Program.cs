/*
 * Entry point that runs the template generator and turns failures into a red console message and a
 * process exit code. The code is 8 for UserException and 12 for UserException_Excel or any other
 * exception; it stays at the default 0 when the run completes.
 */
using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.Bridge.ExcelOperation;
using lorrevia.com.LB4.Common;

namespace LB4TaskTemplate
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Exec1 exec = new Exec1();
                exec.Run();
            }
            catch (UserException uex)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(uex.Message, ConsoleColor.Red);
                Environment.ExitCode = 8;
            }
            catch (UserException_Excel uex)
            {
                Console.WriteLine();
                ConsoleCommon.WriteLine(uex.Message, ConsoleColor.Red);
                Environment.ExitCode = 12;
            }
            catch (Exception ex)
            {
                Console.WriteLine();
                // Unexpected exceptions are formatted through UserException.GetExceptionMessage
                // instead of printing their Message directly.
                ConsoleCommon.WriteLine(UserException.GetExceptionMessage(ex), ConsoleColor.Red);
                Environment.ExitCode = 12;
            }
        }

    }
}
