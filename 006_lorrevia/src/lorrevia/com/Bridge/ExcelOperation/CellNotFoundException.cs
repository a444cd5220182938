using System;

namespace lorrevia.com.Bridge.ExcelOperation
{
    /// <summary>
    /// A cell outside the sheet's used range was asked for.
    /// </summary>
    [Serializable]
    public class CellNotFoundException : UserException_Excel
    {
        public CellNotFoundException(string inMessage) : base(inMessage) { }

        /// <summary>
        /// Zero-based column and row, as WorkSheet.GetCell takes them.
        /// </summary>
        public CellNotFoundException(int inCol, int inRow) : base("Cell Not Found : Col=" + inCol + ",Row=" + inRow) { }
    }
}
