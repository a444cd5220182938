/*
 * Tests the Excel wrappers of Bridge.ExcelOperation against ClosedXML. Each test builds a workbook
 * with ClosedXML in a temporary file, changes it through WorkBook or WorkSheetCopy, and saves it.
 * It then reopens the file with ClosedXML to check the result and deletes it in finally.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using lorrevia.com.Bridge.ExcelOperation;
using Xunit;

namespace Enterprise.Tests.Bridge
{
    public class WorkBookTests
    {
        [Fact]
        public void RowInsertCopyRemove_SavedThroughClosedXML()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (XLWorkbook x = new XLWorkbook())
            {
                IXLWorksheet s = x.AddWorksheet("Data");
                s.Cell("A1").Value = "head";
                s.Cell("A2").Value = "template";
                s.Cell("B2").Style.Font.Bold = true;
                s.Cell("B3").Value = "end";
                x.AddWorksheet("Empty");
                x.SaveAs(file);
            }
            try
            {
                using (WorkBook b = new WorkBook(file))
                {
                    // Sheet lookup is expected to ignore case (data for Data), and cells outside
                    // the used range throw CellNotFoundException.
                    WorkSheet w = b["data"];
                    Assert.Equal("head", w["A1"]);
                    Assert.Throws<CellNotFoundException>(() => w.GetCell("C1"));
                    Assert.Throws<CellNotFoundException>(() => w[0, 3]);
                    // Row indexes are zero-based, as the expected results show. Inserting two rows
                    // below template moves end to row 5. The two copies fill rows 3 and 4 with
                    // template and its bold B, and B3 is set to row3. Removing row 2 then leaves
                    // head, template with row3, template with bold B, and end.
                    w.InsertRowsBelow(1, 2);
                    w.CopyRow(1, 2);
                    w.CopyRow(1, 3);
                    w["B3"] = "row3";
                    w.RemoveRow(1);
                    // The copy is disposed at once; only its saved content is checked later.
                    w.CopyTo("Copy").Dispose();
                    // A row and a column past the used range (here of an empty sheet) are new ones.
                    b["Empty"].ExlRows[0].ExlCells[1].Value_String = "new";
                    // Saves back to the same file, which ClosedXML reopens below.
                    b.Save();
                }
                using (XLWorkbook x = new XLWorkbook(file))
                {
                    IXLWorksheet s = x.Worksheet("Data");
                    Assert.Equal(new[] { "head", "template", "template", "" }, new[] { s.Cell("A1").GetString(), s.Cell("A2").GetString(), s.Cell("A3").GetString(), s.Cell("A4").GetString() });
                    Assert.Equal("row3", s.Cell("B2").GetString());
                    Assert.True(s.Cell("B3").Style.Font.Bold);
                    Assert.Equal("end", s.Cell("B4").GetString());
                    Assert.Equal("end", x.Worksheet("Copy").Cell("B4").GetString());
                    Assert.Equal("new", x.Worksheet("Empty").Cell("B1").GetString());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void WorkSheetCopy_CopiesSheetAfterItselfAndSaves()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            using (XLWorkbook x = new XLWorkbook())
            {
                x.AddWorksheet("Base").Cell("A1").Value = "base";
                x.AddWorksheet("Last");
                x.SaveAs(file);
            }
            try
            {
                using (WorkSheetCopy c = new WorkSheetCopy(file))
                {
                    // The expected order is Base, Base (3), Base (2), Last, so this call adds two
                    // copies right after Base with the highest number nearest to it.
                    c.Copy("Base", 2);
                    c.Save();
                    // A sheet name that does not exist throws UserException_Excel.
                    Assert.Throws<UserException_Excel>(() => c.Copy("Missing", 1));
                }
                using (XLWorkbook x = new XLWorkbook(file))
                {
                    Assert.Equal(new[] { "Base", "Base (3)", "Base (2)", "Last" }, x.Worksheets.Select(s => s.Name).ToArray());
                    Assert.Equal("base", x.Worksheet("Base (2)").Cell("A1").GetString());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
