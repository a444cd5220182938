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
	public class ExlRows : DisposeBase_Excel
	{
		private ExlRow[]  m_ExlRows = null;



		/// <summary>
		/// ExlRowsがどのWorkSheetにあるかを取得します
		/// </summary>
		public WorkSheet  WorkSheet { get; private set; }

		/// <summary>
		/// RowCountプロパティと同じだが、internalで実装する
		/// </summary>
		internal int  RowCount { get { return (this.WorkSheet.RowCount); } }

		/// <summary>
		/// CellCountプロパティと同じだが、internalで実装する
		/// </summary>
		internal int  CellCount { get { return (this.WorkSheet.CellCount); } }





		internal ExlRows( WorkSheet  inWorkSheet )
		{
			AddRelease( doRelease ) ;

			WorkSheet = inWorkSheet;
			// Sized from the sheet's RowCount when first created; the sheet discards this object
			// after row inserts and deletes so it is rebuilt at the new size.
			m_ExlRows = new ExlRow[RowCount];
		}


		private void doRelease()
		{
			if( m_ExlRows != null )
			{
				foreach( ExlRow  aRow in m_ExlRows )
				{
					if( aRow != null )
					{
						aRow.Dispose();
					}
				}
				m_ExlRows = null;
			}
		}





		/// <summary>
		/// このシートの行数を返します
		/// </summary>
		public int  Length { get { return (m_ExlRows.Length); } }

		/// <summary>
		/// 行番号[0…]でExlRowを取得します
		/// </summary>
		public ExlRow  this[int inRow]
		{
			get
			{
				// A row past the known ones, such as the one after the last used row, is a new row.
				if( m_ExlRows.Length <= inRow )
				{
					System.Array.Resize( ref m_ExlRows , inRow + 1 );
				}
				if( m_ExlRows[inRow] == null )
				{
					// Row index 0 maps to ClosedXML row 1.
					m_ExlRows[inRow] = new ExlRow( this , this.WorkSheet.IXLWorksheet.Row(inRow+1) );
				}
				return m_ExlRows[inRow];
			}
		}
	}
}
