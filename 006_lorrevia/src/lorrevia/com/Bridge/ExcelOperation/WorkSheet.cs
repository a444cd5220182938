/*
 * Wraps one ClosedXML worksheet and is the main entry point for reading and writing cells. At
 * construction it records RowCount and CellCount from the last cell of the used range. ExlRows is
 * built from RowCount on demand and creates ExlRow and ExlCells wrappers as rows are touched.
 * Every typed GetValue_ or SetValue_ pair finds its cell through GetCell, by zero-based column and
 * row or by an A1-style ID. Row inserts and removals change RowCount and dispose the whole ExlRows
 * tree, so wrappers obtained earlier are released and later access rebuilds at the new size.
 */
using System;
using System.Collections.Generic;

using ClosedXML;
using ClosedXML.Excel;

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
	public class WorkSheet : DisposeBase_Excel
	{
		/// <summary>
		/// This is null until ExlRows is first read, and null again after every row insert or
		/// removal.
		/// </summary>
		private ExlRows  m_ExlRows = null;



		/// <summary>
		/// WorkSheetが属しているWorkBookを取得します
		/// </summary>
		public WorkBook  WorkBook { get; private set; }
		/// <summary>
		/// WorkSheet操作エンジンのオブジェクトを取得します。
		/// </summary>
		internal IXLWorksheet  IXLWorksheet { get; private set; }

		/// <summary>
		/// このワークブックのワークシート名を取得／設定します
		/// </summary>
		public string  SheetName
		{
			get
			{
				return (IXLWorksheet.Name);
			}
			set
			{
				IXLWorksheet.Name = value;
			}
		}

		/// <summary>
		/// このワークシートの行数を返します
		/// </summary>
		public int  RowCount { get; private set; }

		/// <summary>
		/// このワークシートの列数を返します
		/// </summary>
		public int  CellCount { get; private set; }

		/// <summary>
		/// このワークシートの情報を返します
		/// </summary>
		public ExlRows  ExlRows
		{
			get
			{
				// ExlRows sizes its array from RowCount when it is created, so a rebuild picks up
				// RowCount as it is then.
				if( m_ExlRows == null )
				{
					m_ExlRows = new ExlRows( this );
				}
				return m_ExlRows;
			}
		}



		internal WorkSheet( WorkBook  inWorkBook , IXLWorksheet  inIXLWorksheet )
		{
			AddRelease( doRelease ) ;

			WorkBook = inWorkBook;
			IXLWorksheet = inIXLWorksheet;

			IXLRange aUsedRange = IXLWorksheet.RangeUsed();
			// A sheet with no used cells gets a null range here, and both counts become 0.
			if( aUsedRange == null )
			{
				RowCount = 0;
				CellCount = 0;
			}
			else
			{
				// The counts run from row 1 and column A, not from the start of the used range. A
				// used range B3:D10 gives RowCount 10 and CellCount 4.
				RowCount = aUsedRange.RangeAddress.LastAddress.RowNumber;
				CellCount = aUsedRange.RangeAddress.LastAddress.ColumnNumber;
			}
		}


		/// <summary>
		/// Only the wrappers are released; the IXLWorksheet itself belongs to the workbook and is
		/// not disposed here.
		/// </summary>
		private void doRelease()
		{
			if( m_ExlRows != null )
			{
				m_ExlRows.Dispose();
				m_ExlRows = null;
			}
			if( IXLWorksheet != null )
			{
				IXLWorksheet = null;
			}
		}



		#region RowOperation

		/// <summary>
		/// 指定した行の上に新しい行(１行)を挿入します。
		/// </summary>
		public void  InsertRowsAbove( int  inPointRow )
		{
			InsertRowsAbove( inPointRow , 1 );
		}

		/// <summary>
		/// 指定した行の上に新しい行(１行以上)を挿入します。
		/// </summary>
		public void  InsertRowsAbove( int  inPointRow , int   inNumberOfInsertRow )
		{
			// inPointRow is zero-based and goes through the ExlRows indexer, which grows its array
			// for a row past the known ones.
			this.ExlRows[inPointRow].IXLRow.InsertRowsAbove( inNumberOfInsertRow );
			// RowCount is adjusted by the count inserted rather than read again from the used
			// range.
			RowCount += inNumberOfInsertRow;
			// The ExlRows read above guarantees m_ExlRows is set. Disposing it releases every
			// cached row and cell wrapper, whose indices no longer line up after the shift, and
			// the next ExlRows read rebuilds the tree.
			m_ExlRows.Dispose();
			m_ExlRows = null;
		}

		/// <summary>
		/// 指定した行の下に新しい行(１行)を挿入します。
		/// </summary>
		public void  InsertRowsBelow( int  inPointRow )
		{
			InsertRowsBelow( inPointRow , 1 );
		}

		/// <summary>
		/// 指定した行の下に新しい行(１行以上)を挿入します。
		/// </summary>
		public void  InsertRowsBelow( int  inPointRow , int   inNumberOfInsertRow )
		{
			// This mirrors InsertRowsAbove, with the new rows going below the given zero-based
			// row.
			this.ExlRows[inPointRow].IXLRow.InsertRowsBelow( inNumberOfInsertRow );
			RowCount += inNumberOfInsertRow;
			m_ExlRows.Dispose();
			m_ExlRows = null;
		}

		/// <summary>
		/// 行(1行)をコピーします
		/// </summary>
		/// <remarks>
		/// 値と数式、および書式の設定をコピー先の行の先頭セルを起点にコピーします。
		/// </remarks>
		public void  CopyRow( int  inRow , int  inToRow  )
		{
			// The target is cell (column 0, inToRow) from GetCell, so inToRow must be below
			// ExlRows.Length and the sheet must have at least one column; otherwise this throws
			// CellNotFoundException. The source row goes through the growing indexer. CopyRow(2,
			// 5) copies the third row starting at A6.
			this.ExlRows[inRow].IXLRow.CopyTo( GetCell(0,inToRow).IXLCell );
		}

		/// <summary>
		/// 行(1行)を削除します
		/// </summary>
		public void  RemoveRow( int  inPointRow )
		{
			// Rows below move up one, so the cached wrappers are dropped just as after an insert.
			this.ExlRows[inPointRow].IXLRow.Delete();
			RowCount -= 1;
			m_ExlRows.Dispose();
			m_ExlRows = null;
		}

		#endregion



		#region Read/Write

		/// <summary>
		/// Cell特定の操作オブジェクトを、座標で検索します
		/// </summary>
		public ExlCell  GetCell( int  inCol , int  inRow )
		{
			// Unlike the ExlRows and ExlCells indexers, GetCell never grows its arrays; it rejects
			// coordinates at or past their current lengths. On a sheet used up to D10, GetCell(4,
			// 0) throws. A negative index reaches the array directly and throws
			// IndexOutOfRangeException.
			if( this.ExlRows.Length <= inRow )
			{
				throw(new CellNotFoundException(inCol,inRow));
			}
			ExlRow  aExlRow = this.ExlRows[inRow];
			// The column limit is this row's own ExlCells.Length, which may have grown past
			// CellCount through direct indexer use.
			if( aExlRow.ExlCells.Length <= inCol )
			{
				throw(new CellNotFoundException(inCol,inRow));
			}

			return (aExlRow.ExlCells[inCol]);
		}

		/// <summary>
		/// Cell特定の操作オブジェクトを、A1形式で検索します
		/// </summary>
		public ExlCell  GetCell( string inCellID )
		{
			int  aCol;
			int  aRow;

			// The ID is turned into zero-based numbers first, so both overloads share the same
			// bounds checks.
			doGetCellPoint( inCellID , out aCol , out aRow );
			return GetCell( aCol , aRow );
		}

		private void doGetCellPoint( string inCellID , out int outCol , out int outRow )
		{
			bool  aHasColumn = false;
			bool  aHasRow = false;
			int  aCol = 0;
			int  aRow = 0;
			// Upper-casing lets "ab12" parse the same as "AB12".
			string  aCellID = inCellID.ToUpper();
			foreach( char  aChar in aCellID )
			{
				// Letters map to 0 through 25; any other character gives -1 and is handled as a
				// possible digit.
				int  aIndex = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf( aChar );
				if( aIndex < 0 )
				{
					// A digit that comes before any letter, as in "1A", is rejected.
					if( aHasColumn == false ) { throw(new UserException_Excel("Invalid CellID:"+inCellID)); }

					int  aDigit;
					// Each character is parsed on its own, so a sign, a space or punctuation fails
					// here.
					if( Int32.TryParse( aChar.ToString() , out aDigit ) == false ) { throw(new UserException_Excel("Invalid CellID:"+inCellID)); }
					// Digits build the row in decimal: "12" gives 1, then 1*10+2 = 12.
					aRow = aRow * 10 + aDigit;
					aHasRow = true;
				}
				else
				{
					// A letter after the row digits, as in "A1B", is rejected.
					if( aHasRow ) { throw(new UserException_Excel("Invalid CellID:"+inCellID)); }

					// Columns count in base 26 with A as 1 and no zero digit: "Z" is 26, "AA" is
					// 27, and "AB" is 1*26+2 = 28.
					aCol = aCol * 26 + (aIndex + 1);
					aHasColumn = true;
				}
			}
			// Both results become zero-based: "AB12" gives column 27, row 11. With no digits the
			// row comes out as -1, and an empty string gives -1 for both.
			outCol = aCol - 1;
			outRow = aRow - 1;
		}


		/// <summary>
		/// ExlCellの特に値を、座標で読み書きします
		/// </summary>
		/// <remarks>格納されているセルが文字データ形式以外では動作しません
		/// インデックサは set 演，get 演算子をオーバーロードできます
		/// this メソッドのパラメータと同一の引数をとります
		/// </remarks>
		public string  this[int inCol , int inRow]
		{
			get
			{
				// Coordinates are checked by GetCell before the value is read as a string, so a
				// bad position throws CellNotFoundException.
				return GetCell( inCol , inRow ).Value_String;
			}
			set
			{
				GetCell( inCol , inRow ).Value_String = value;
			}
		}

		/// <summary>
		/// ExlCellの特に値を、A1形式で読み書きします
		/// </summary>
		/// <remarks>格納されているセルが文字データ形式以外では動作しません
		/// インデックサは set 演，get 演算子をオーバーロードできます
		/// this メソッドのパラメータと同一の引数をとります
		/// </remarks>
		public string  this[string inCellID]
		{
			get
			{
				// The A1-style ID is parsed by doGetCellPoint, so a malformed ID throws
				// UserException_Excel before any bounds check.
				return GetCell( inCellID ).Value_String;
			}
			set
			{
				GetCell( inCellID ).Value_String = value;
			}
		}


		/// <summary>
		/// ExlCellの中の文字列を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルが文字データ形式以外では動作しません</remarks>
		public string  GetValue_String( int inCol , int inRow )
		{
			// This is the method form of the [col, row] indexer getter and behaves the same way.
			return GetCell( inCol , inRow ).Value_String;
		}

		/// <summary>
		/// ExlCellの中の文字列を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルが文字データ形式以外では動作しません</remarks>
		public string  GetValue_String( string inCellID )
		{
			return GetCell( inCellID ).Value_String;
		}

		/// <summary>
		/// ExlCellに文字列を直接書き込みます
		/// </summary>
		/// <remarks>格納されているセルが文字データ形式以外では動作しません</remarks>
		public void  SetValue_String( int inCol , int inRow , string inValue )
		{
			// Writing goes through GetCell as well, so it only reaches cells inside the current
			// row and column bounds.
			GetCell( inCol , inRow ).Value_String = inValue;
		}

		/// <summary>
		/// ExlCellに文字列を直接書き込みます
		/// </summary>
		/// <remarks>格納されているセルが文字データ形式以外では動作しません</remarks>
		public void  SetValue_String( string inCellID , string inValue )
		{
			GetCell( inCellID ).Value_String = inValue;
		}



		/// <summary>
		/// ExlCellの中のブール値を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルがBool形式以外では動作しません</remarks>
		public bool  GetValue_Bool( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_Bool, which calls IXLCell.GetBoolean on the
			// resolved cell.
			return GetCell( inCol , inRow ).Value_Bool;
		}

		/// <summary>
		/// ExlCellの中のブール値を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルがBool形式以外では動作しません</remarks>
		public bool  GetValue_Bool( string inCellID )
		{
			return GetCell( inCellID ).Value_Bool;
		}

		/// <summary>
		/// ExlCellにブール値を直接書き込みます
		/// </summary>
		/// <remarks>格納されているセルがBool形式以外では動作しません</remarks>
		public void  SetValue_Bool( int inCol , int inRow , bool inValue )
		{
			GetCell( inCol , inRow ).Value_Bool = inValue;
		}

		/// <summary>
		/// ExlCellにブール値を直接書き込みます
		/// </summary>
		/// <remarks>格納されているセルがBool形式以外では動作しません</remarks>
		public void  SetValue_Bool( string inCellID , bool inValue )
		{
			GetCell( inCellID ).Value_Bool = inValue;
		}



		/// <summary>
		/// ExlCellの中の日付を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルがDateTime形式以外では動作しません</remarks>
		public DateTime  GetValue_DateTime( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_DateTime, which calls IXLCell.GetDateTime.
			return GetCell( inCol , inRow ).Value_DateTime;
		}

		/// <summary>
		/// ExlCellの中の日付を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルがDateTime形式以外では動作しません</remarks>
		public DateTime  GetValue_DateTime( string inCellID )
		{
			return GetCell( inCellID ).Value_DateTime;
		}

		/// <summary>
		/// ExlCellに日付を直接書き込みます
		/// </summary>
		public void  SetValue_DateTime( int inCol , int inRow , DateTime inValue )
		{
			GetCell( inCol , inRow ).Value_DateTime = inValue;
		}

		/// <summary>
		/// ExlCellに日付を直接書き込みます
		/// </summary>
		public void  SetValue_UTCDateTime( string inCellID , DateTime inValue )
		{
			// This is the A1-style counterpart of SetValue_DateTime and passes the value to
			// Value_DateTime as given.
			GetCell( inCellID ).Value_DateTime = inValue;
		}



		/// <summary>
		/// ExlCellの中の時刻を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルがTimeSpan形式以外では動作しません</remarks>
		public TimeSpan  GetValue_TimeSpan( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_TimeSpan, which calls IXLCell.GetTimeSpan.
			return GetCell( inCol , inRow ).Value_TimeSpan;
		}

		/// <summary>
		/// ExlCellの中の時刻を直接読み取ります
		/// </summary>
		/// <remarks>格納されているセルがTimeSpan形式以外では動作しません</remarks>
		public TimeSpan  GetValue_TimeSpan( string inCellID )
		{
			return GetCell( inCellID ).Value_TimeSpan;
		}

		/// <summary>
		/// ExlCellに時刻を直接書き込みます
		/// </summary>
		public void  SetValue_TimeSpan( int inCol , int inRow , TimeSpan inValue )
		{
			GetCell( inCol , inRow ).Value_TimeSpan = inValue;
		}

		/// <summary>
		/// ExlCellに時刻を直接書き込みます
		/// </summary>
		public void  SetValue_TimeSpan( string inCellID , TimeSpan inValue )
		{
			GetCell( inCellID ).Value_TimeSpan = inValue;
		}



		/// <summary>
		/// ExlCellの中の整数値を読み取ります
		/// </summary>
		public int  GetValue_Int( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_Int, whose getter is IXLCell.GetValue<int>.
			return GetCell( inCol , inRow ).Value_Int;
		}

		/// <summary>
		/// ExlCellの中の整数値を読み取ります
		/// </summary>
		public int  GetValue_Int( string inCellID )
		{
			return GetCell( inCellID ).Value_Int;
		}

		/// <summary>
		/// ExlCellに整数値を直接書き込みます
		/// </summary>
		public void  SetValue_Int( int inCol , int inRow , int inValue )
		{
			GetCell( inCol , inRow ).Value_Int = inValue;
		}

		/// <summary>
		/// ExlCellに整数値を直接書き込みます
		/// </summary>
		public void  SetValue_Int( string inCellID , int inValue )
		{
			GetCell( inCellID ).Value_Int = inValue;
		}



		/// <summary>
		/// ExlCellの中の整数値を読み取ります
		/// </summary>
		public long  GetValue_Long( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_Long, whose getter is IXLCell.GetValue<long>.
			return GetCell( inCol , inRow ).Value_Long;
		}

		/// <summary>
		/// ExlCellの中の整数値を読み取ります
		/// </summary>
		public long  GetValue_Long( string inCellID )
		{
			return GetCell( inCellID ).Value_Long;
		}

		/// <summary>
		/// ExlCellに整数値を直接書き込みます
		/// </summary>
		public void  SetValue_Long( int inCol , int inRow , long inValue )
		{
			GetCell( inCol , inRow ).Value_Long = inValue;
		}

		/// <summary>
		/// ExlCellに整数値を直接書き込みます
		/// </summary>
		public void  SetValue_Long( string inCellID , long inValue )
		{
			GetCell( inCellID ).Value_Long = inValue;
		}



		/// <summary>
		/// ExlCellの中の小数点値を読み取ります
		/// </summary>
		public decimal  GetValue_Decimal( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_Decimal, whose getter is IXLCell.GetValue<decimal>.
			return GetCell( inCol , inRow ).Value_Decimal;
		}

		/// <summary>
		/// ExlCellの中の小数点値を読み取ります
		/// </summary>
		public decimal  GetValue_Decimal( string inCellID )
		{
			return GetCell( inCellID ).Value_Decimal;
		}

		/// <summary>
		/// ExlCellの中の小数点値を直接書き込みます
		/// </summary>
		public void  SetValue_Decimal( int inCol , int inRow , decimal inValue )
		{
			GetCell( inCol , inRow ).Value_Decimal = inValue;
		}

		/// <summary>
		/// ExlCellの中の小数点値を直接書き込みます
		/// </summary>
		public void  SetValue_Decimal( string inCellID , decimal inValue )
		{
			GetCell( inCellID ).Value_Decimal = inValue;
		}



		/// <summary>
		/// ExlCellの中の単精度浮動小数点値を読み取ります
		/// </summary>
		public float  GetValue_Float( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_Float, whose getter is IXLCell.GetValue<float>.
			return GetCell( inCol , inRow ).Value_Float;
		}

		/// <summary>
		/// ExlCellの中の単精度浮動小数点値を読み取ります
		/// </summary>
		public float  GetValue_Float( string inCellID )
		{
			return GetCell( inCellID ).Value_Float;
		}

		/// <summary>
		/// ExlCellの中の単精度浮動小数点値を直接書き込みます
		/// </summary>
		public void  SetValue_Float( int inCol , int inRow , float inValue )
		{
			GetCell( inCol , inRow ).Value_Float = inValue;
		}

		/// <summary>
		/// ExlCellの中の単精度浮動小数点値を直接書き込みます
		/// </summary>
		public void  SetValue_Float( string inCellID , float inValue )
		{
			GetCell( inCellID ).Value_Float = inValue;
		}



		/// <summary>
		/// ExlCellの中の倍精度浮動小数点値を読み取ります
		/// </summary>
		public double  GetValue_Double( int inCol , int inRow )
		{
			// This reads through ExlCell.Value_Double, whose getter is IXLCell.GetValue<double>.
			return GetCell( inCol , inRow ).Value_Double;
		}

		/// <summary>
		/// ExlCellの中の倍精度浮動小数点値を読み取ります
		/// </summary>
		public double  GetValue_Double( string inCellID )
		{
			return GetCell( inCellID ).Value_Double;
		}

		/// <summary>
		/// ExlCellの中の倍精度浮動小数点値を直接書き込みます
		/// </summary>
		public void  SetValue_Double( int inCol , int inRow , double inValue )
		{
			GetCell( inCol , inRow ).Value_Double = inValue;
		}

		/// <summary>
		/// ExlCellの中の倍精度浮動小数点値を直接書き込みます
		/// </summary>
		public void  SetValue_Double( string inCellID , double inValue )
		{
			GetCell( inCellID ).Value_Double = inValue;
		}



		/// <summary>
		/// ExlCellの中のFormulaA1を読み取ります
		/// </summary>
		public string  GetValue_FormulaA1( int inCol , int inRow )
		{
			// This returns the cell's formula text in A1 notation from IXLCell.FormulaA1.
			return GetCell( inCol , inRow ).Value_FormulaA1;
		}

		/// <summary>
		/// ExlCellの中のFormulaA1を読み取ります
		/// </summary>
		public string  GetValue_FormulaA1( string inCellID )
		{
			return GetCell( inCellID ).Value_FormulaA1;
		}

		/// <summary>
		/// ExlCellの中のFormulaA1を書き込みます
		/// </summary>
		public void  SetValue_FormulaA1( int inCol , int inRow , string inValue )
		{
			// The formula text is handed to ClosedXML unchanged.
			GetCell( inCol , inRow ).Value_FormulaA1 = inValue;
		}

		/// <summary>
		/// ExlCellの中のFormulaA1を書き込みます
		/// </summary>
		public void  SetValue_FormulaA1( string inCellID , string inValue )
		{
			GetCell( inCellID ).Value_FormulaA1 = inValue;
		}



		/// <summary>
		/// ExlCellの中のR1C1を読み取ります
		/// </summary>
		public string  GetValue_FormulaR1C1( int inCol , int inRow )
		{
			// This returns the cell's formula text in R1C1 notation from IXLCell.FormulaR1C1.
			return GetCell( inCol , inRow ).Value_FormulaR1C1;
		}

		/// <summary>
		/// ExlCellの中のR1C1を読み取ります
		/// </summary>
		public string  GetValue_FormulaR1C1( string inCellID )
		{
			return GetCell( inCellID ).Value_FormulaR1C1;
		}

		/// <summary>
		/// ExlCellの中のR1C1を書き込みます
		/// </summary>
		public void  SetValue_FormulaR1C1( int inCol , int inRow , string inValue )
		{
			GetCell( inCol , inRow ).Value_FormulaR1C1 = inValue;
		}

		/// <summary>
		/// ExlCellの中のR1C1を書き込みます
		/// </summary>
		public void  SetValue_FormulaR1C1( string inCellID , string inValue )
		{
			GetCell( inCellID ).Value_FormulaR1C1 = inValue;
		}
		#endregion



		#region Other

		/// <summary>
		/// このワークシートのすべてのコンテンツ、注釈、書式、および条件付き書式を、
		/// このワークブック内の指名された新しいワークシートにコピーします
		/// </summary>
		public WorkSheet  CopyTo( string inSheetName )
		{
			// The returned wrapper is a separate instance from any held in WorkBook.WorkSheets, so
			// disposing the workbook does not reach it. Its counts come from the copy's own used
			// range.
			IXLWorksheet  aNewIXLWorksheet = IXLWorksheet.CopyTo( inSheetName );
			return new WorkSheet( this.WorkBook , aNewIXLWorksheet );
		}

		/// <summary>
		/// このワークシートのすべてのコンテンツ、注釈、書式、および条件付き書式を、
		/// このワークブック内の指名された新しいワークシートにコピーします
		/// </summary>
		public WorkSheet  CopyTo( string inSheetName , int  inPosition )
		{
			// inPosition is passed to ClosedXML as given, to place the new sheet.
			IXLWorksheet  aNewIXLWorksheet = IXLWorksheet.CopyTo( inSheetName , inPosition );
			return new WorkSheet( this.WorkBook , aNewIXLWorksheet );
		}

		/// <summary>
		/// このワークシートのすべてのコンテンツ、注釈、書式、および条件付き書式を、
		/// 指定したワークブック内の指名された新しいワークシートにコピーします
		/// </summary>
		public WorkSheet  CopyTo( WorkBook  inWorkBook , string inSheetName )
		{
			// The copy lands in the other workbook's XLWorkbook, and the new wrapper's WorkBook is
			// that target workbook.
			IXLWorksheet  aNewIXLWorksheet = IXLWorksheet.CopyTo( inWorkBook.XLWorkbook , inSheetName );
			return new WorkSheet( inWorkBook , aNewIXLWorksheet );
		}

		/// <summary>
		/// このワークシートのすべてのコンテンツ、注釈、書式、および条件付き書式を、
		/// 指定したワークブック内の指名された新しいワークシートにコピーします
		/// </summary>
		public WorkSheet  CopyTo( WorkBook  inWorkBook , string inSheetName , int  inPosition )
		{
			IXLWorksheet  aNewIXLWorksheet = IXLWorksheet.CopyTo( inWorkBook.XLWorkbook , inSheetName , inPosition );
			return new WorkSheet( inWorkBook , aNewIXLWorksheet );
		}

		/// <summary>
		/// ワークシートを保護します
		/// </summary>
		public void  Protect()
		{
			IXLWorksheet.Protect();
		}

		/// <summary>
		/// ワークシートの保護を解除し、数式を再計算します
		/// </summary>
		public void  Unprotect()
		{
			// Formulas are recalculated right after the protection is removed, in the same call.
			IXLWorksheet.Unprotect();
			IXLWorksheet.RecalculateAllFormulas();
		}

		/// <summary>
		/// ワークシート内のすべての数式の値を再計算します
		/// </summary>
		public void  Recalculate()
		{
			// This recalculates without touching protection, unlike Unprotect.
			IXLWorksheet.RecalculateAllFormulas();
		}
		#endregion
	}
}
