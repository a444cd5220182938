/*
 * Builds the task-definition template workbook. The constructor prints a banner and resolves the
 * output path from the command line. Run stamps the version on the task sheet and saves the
 * workbook to that path.
 */
using System;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;

namespace LB4TaskTemplate
{
    public class Exec1 : DisposeBase
    {
        public MyArguments MyArguments { get; private set; }
        public Exec1()
        {
            ConsoleCommon.WriteLine("*** LB4TaskTemplate ***", ConsoleColor.Magenta);
            // Argument parsing happens here, so a bad output path fails before any workbook is
            // built.
            this.MyArguments = new MyArguments();
        }

        public void Run()
        {
            using (TaskDefineWorkBook tDefineBook = new TaskDefineWorkBook())
            {
                ExcelTask.SetVersion(tDefineBook.TaskWorkSheet);
                tDefineBook.WorkBook.SaveAs(this.MyArguments.OutputFileInfo.FullName);
            }

            Console.WriteLine();
            ConsoleCommon.WriteLine("Complete!", ConsoleColor.Cyan);
        }




    }
}
