// Stands in for the Excel COM interop assembly (Microsoft.Office.Interop.Excel), which needs Windows
// and an installed Excel. Only the members WorkSheetCopy calls are here; the work is done through
// ClosedXML: open the file, copy a sheet after itself, save.
using System.Collections;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The Excel application; holds its open workbooks.
    /// </summary>
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    /// <summary>
    /// Opens workbooks; every argument after the file name is ignored.
    /// </summary>
    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            return new Workbook(new XLWorkbook(Filename));
        }
    }

    /// <summary>
    /// An open workbook file.
    /// </summary>
    public class Workbook
    {
        private XLWorkbook m_XLWorkbook;

        internal Workbook(XLWorkbook inXLWorkbook)
        {
            m_XLWorkbook = inXLWorkbook;
        }

        public Sheets Worksheets { get { return new Sheets(m_XLWorkbook); } }

        /// <summary>
        /// Writes the workbook back to the file it was opened from.
        /// </summary>
        public void Save()
        {
            m_XLWorkbook.Save();
        }

        /// <summary>
        /// Closes without saving (WorkSheetCopy passes SaveChanges false); the arguments are ignored.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            m_XLWorkbook.Dispose();
        }
    }

    /// <summary>
    /// The sheets of a workbook, in tab order, as Worksheet objects.
    /// </summary>
    public class Sheets : IEnumerable
    {
        private XLWorkbook m_XLWorkbook;

        internal Sheets(XLWorkbook inXLWorkbook)
        {
            m_XLWorkbook = inXLWorkbook;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IXLWorksheet aSheet in m_XLWorkbook.Worksheets)
            {
                yield return new Worksheet(aSheet);
            }
        }
    }

    /// <summary>
    /// One sheet.
    /// </summary>
    public class Worksheet
    {
        private IXLWorksheet m_IXLWorksheet;

        internal Worksheet(IXLWorksheet inIXLWorksheet)
        {
            m_IXLWorksheet = inIXLWorksheet;
        }

        public string Name { get { return m_IXLWorksheet.Name; } }

        /// <summary>
        /// Copies this sheet right after the After sheet (WorkSheetCopy passes no Before sheet),
        /// named as Excel names copies: "Name (2)", "Name (3)", ...
        /// </summary>
        public void Copy(object Before, object After)
        {
            int aPosition = ((Worksheet)After).m_IXLWorksheet.Position + 1;
            int aNumber = 2;
            while (m_IXLWorksheet.Workbook.Worksheets.Contains(m_IXLWorksheet.Name + " (" + aNumber + ")"))
            {
                aNumber++;
            }
            m_IXLWorksheet.CopyTo(m_IXLWorksheet.Name + " (" + aNumber + ")", aPosition);
        }
    }
}
