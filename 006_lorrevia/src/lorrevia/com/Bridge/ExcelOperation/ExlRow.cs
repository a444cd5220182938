/*
 * Wraps one ClosedXML row and builds its ExlCells collection on first access. Disposal disposes
 * that collection, which disposes every cell wrapper it created, then drops the IXLRow reference.
 */
using ClosedXML;
using ClosedXML.Excel;

namespace lorrevia.com.Bridge.ExcelOperation
{
	/// <summary>
	/// ExlRowsが提供する操作対象制御機能。
	/// </summary>
	/// <remarks>
	/// ExlRowsはIDisposableネ継承して実装されているため、
	/// このクラスのインスタンスはDisposeしなければなりません。
	/// </remarks>
	/// <seealso cref="ExlRows"></seealso>
	public class ExlRow : DisposeBase_Excel
	{
		private ExlCells  m_ExlCells = null;



		/// <summary>
		/// ExlRowがどのExlRowsにあるかを取得します
		/// </summary>
		public ExlRows  ExlRows { get; private set; }

		/// <summary>
		/// Excel操作エンジンの行オブジェクトを取得します。
		/// </summary>
		internal IXLRow  IXLRow { get; private set; }


		internal ExlRow( ExlRows  inExlRows , IXLRow  inIXLRow )
		{
			AddRelease( doRelease ) ;

			ExlRows = inExlRows;
			IXLRow = inIXLRow;
		}


		private void doRelease()
		{
			if( m_ExlCells != null )
			{
				m_ExlCells.Dispose();
				m_ExlCells = null;
			}
			if( IXLRow != null )
			{
				IXLRow = null;
			}
		}





		/// <summary>
		/// 列番号[0…]でExlCellを取得します
		/// </summary>
		public ExlCells  ExlCells
		{
			get
			{
				if( m_ExlCells == null )
				{
					// The cell array is sized from the sheet's CellCount at this moment.
					m_ExlCells = new ExlCells( this );
				}
				return m_ExlCells;
			}
		}
	}
}
