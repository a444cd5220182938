using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// An invalid cell of a task-definition sheet, named by its item, the reason and the sheet.
    /// </summary>
    public class ExcelErrorException : UserException
    {
        public ExcelErrorException(string inItemName, string inSheetName)
            : this(inItemName, "Invalid", inSheetName)
        {
        }

        /// <summary>
        /// For example "Invalid Item : Task Code / Reason : Empty / Sheet : Task Define".
        /// </summary>
        public ExcelErrorException(string inItemName, string inReason, string inSheetName)
            : base("Invalid Item : " + inItemName + " / Reason : " + inReason + " / Sheet : " + inSheetName)
        {
        }
    }
}
