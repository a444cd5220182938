/*
 * Duplicates worksheets through Excel's automation interface rather than ClosedXML. The
 * constructor starts an Excel application, opens the file and keeps its Worksheets collection.
 * Copy repeats a named sheet, and Save writes the workbook back to the file it was opened from.
 * Disposal releases the COM objects from the sheets up to the application and closes the workbook
 * without saving.
 */
using System;
#pragma warning disable 0219

using Microsoft;
using Microsoft.Office;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;

namespace lorrevia.com.Bridge.ExcelOperation
{
	/// <summary>
	/// WorkSheetが提供する操作対象制御機能。
	/// </summary>
	/// <remarks>
	/// WorkSheetはIDisposableネ継承して実装されているため、
	/// このクラスのインスタンスはDisposeしなければなりません。
	/// </remarks>
	/// <seealso cref="WorkSheet"></seealso>
	public class WorkSheetCopy : DisposeBase_Excel
	{
		private Microsoft.Office.Interop.Excel.Application  m_ExcelApplication = null;
		private Microsoft.Office.Interop.Excel.Workbooks  m_ExcelWorkbooks = null;
		private Microsoft.Office.Interop.Excel.Workbook  m_ExcelWorkbook = null;
		private Microsoft.Office.Interop.Excel.Sheets  m_ExcelSheets = null;



		internal Microsoft.Office.Interop.Excel.Application  ExcelApplication { get { return m_ExcelApplication; } }
		internal Microsoft.Office.Interop.Excel.Workbooks  ExcelWorkbooks { get { return m_ExcelWorkbooks; } }
		internal Microsoft.Office.Interop.Excel.Workbook  ExcelWorkbook { get { return m_ExcelWorkbook; } }
		internal Microsoft.Office.Interop.Excel.Sheets  ExcelSheets { get { return m_ExcelSheets; } }





		public WorkSheetCopy( string inFilePath )
		{
			AddRelease( doRelease ) ;

			m_ExcelApplication = new  Microsoft.Office.Interop.Excel.Application();
			m_ExcelWorkbooks = m_ExcelApplication.Workbooks;
			// Only the path is given; Type.Missing leaves every other Open option at its default.
			m_ExcelWorkbook = m_ExcelWorkbooks.Open( inFilePath , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing , Type.Missing );
			m_ExcelSheets = m_ExcelWorkbook.Worksheets;
		}


		private void doRelease()
		{
			if( m_ExcelSheets != null )
			{
				// Each sheet object from the enumeration is released as well as the collection
				// itself.
				foreach( object  aSheet in m_ExcelSheets )
				{
					doReleaseComObject( aSheet );
				}
				doReleaseComObject( m_ExcelSheets );
				m_ExcelSheets = null;
			}
			if( m_ExcelWorkbook != null )
			{
				// Closing with false discards unsaved changes, so Save must be called before
				// Dispose.
				m_ExcelWorkbook.Close( false , Type.Missing , Type.Missing );
				doReleaseComObject( m_ExcelWorkbook );
				m_ExcelWorkbook = null;
			}
			if( m_ExcelWorkbooks != null )
			{
				doReleaseComObject( m_ExcelWorkbooks );
				m_ExcelWorkbooks = null;
			}
			if( m_ExcelApplication != null )
			{
				doReleaseComObject( m_ExcelApplication );
				m_ExcelApplication = null;
			}
		}

		/// <summary>
		/// Releases a COM object; an object that is not one (the interop stand-in's, where no Excel
		/// is installed) is left to the garbage collector.
		/// </summary>
		private static void  doReleaseComObject( object  inObject )
		{
			if( System.Runtime.InteropServices.Marshal.IsComObject( inObject ) )
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject( inObject );
			}
		}

		/// <summary>
		/// Each pass places a new copy right after the base sheet, so with a count of 3 the copies
		/// sit directly after it, newest first. A count of 0 or less copies nothing.
		/// </summary>
		public void  Copy( string  inBaseSheetName , int  inCopyCount )
		{
			Microsoft.Office.Interop.Excel.Worksheet  aWorksheet = doGetExcelWorksheet( inBaseSheetName );
			for( int  loop = 0 ; loop < inCopyCount ; loop++ )
			{
				aWorksheet.Copy( Type.Missing , aWorksheet );
			}
		}

		private Microsoft.Office.Interop.Excel.Worksheet  doGetExcelWorksheet( string  inSheetName )
		{
			// Names are compared with ==, so case matters here, unlike WorkBook.GetWorkSheet.
			foreach( Microsoft.Office.Interop.Excel.Worksheet  aWorksheet in m_ExcelSheets )
			{
				if( aWorksheet.Name == inSheetName )
				{
					return aWorksheet;
				}
			}
			throw(new UserException_Excel("Worksheet Not Found : "+inSheetName));
		}

		public void  Save()
		{
			// The workbook is saved to the file opened in the constructor.
			m_ExcelWorkbook.Save();
		}
	}
}
