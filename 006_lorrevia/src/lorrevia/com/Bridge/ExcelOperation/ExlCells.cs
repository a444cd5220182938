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
	public class ExlCells : DisposeBase_Excel
	{
		private ExlCell[]  m_ExlCells = null;

		/// <summary>
		/// ExlCellsがどのRowにあるかを取得します
		/// </summary>
		public ExlRow  ExlRow { get; private set; }







		internal ExlCells( ExlRow  inExlRow )
		{
			AddRelease( doRelease ) ;

			ExlRow = inExlRow;
			// The array size comes from the sheet's used column count at the time the row's cells
			// are first created; a later column enlarges it on first access.
			m_ExlCells = new ExlCell[this.ExlRow.ExlRows.WorkSheet.CellCount];
		}

		private void doRelease()
		{
			if( m_ExlCells != null )
			{
				foreach( ExlCell  aCell in m_ExlCells )
				{
					if( aCell != null )
					{
						aCell.Dispose();
					}
				}
				m_ExlCells = null;
			}
		}





		/// <summary>
		/// シートの列数を返します
		/// </summary>
		public int  Length { get { return (m_ExlCells.Length); } }

		/// <summary>
		/// 列番号[0…]でExlCellを取得します
		/// </summary>
		public ExlCell  this[int inCol]
		{
			get
			{
				// Wrappers are created lazily and cached, so the same index always returns the
				// same ExlCell instance.
				if( m_ExlCells.Length <= inCol )
				{
					System.Array.Resize( ref m_ExlCells , inCol + 1 );
				}
				if( m_ExlCells[inCol] == null )
				{
					// Index is zero based while ClosedXML is one based; column 0 maps to Cell(1).
					m_ExlCells[inCol] = new ExlCell( this , ExlRow.IXLRow.Cell(inCol+1) );
				}
				return m_ExlCells[inCol];
			}
		}
	}
}
