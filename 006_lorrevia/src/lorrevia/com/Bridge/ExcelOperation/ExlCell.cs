/*
 * Wraps one ClosedXML cell and exposes its value through typed properties, each a direct
 * pass-through to the IXLCell getters and setters. It also gives access to formulas, the number
 * format and copying. The single release step drops the IXLCell reference, so any member used
 * after disposal dereferences null. ExlCells creates these on demand and disposes them when it is
 * released itself.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ClosedXML;
using ClosedXML.Excel;

namespace lorrevia.com.Bridge.ExcelOperation
{
	/// <summary>
	/// ExlCellsが提供する操作対象制御機能。
	/// </summary>
	/// <remarks>
	/// ExlCellsはIDisposableネ継承して実装されているため、
	/// このクラスのインスタンスはDisposeしなければなりません。
	/// </remarks>
	/// <seealso cref="ExlCells"></seealso>
	public class ExlCell : DisposeBase_Excel
	{
		/// <summary>
		/// ExlCellがどのExlCellsにあるかを取得します
		/// </summary>
		public ExlCells  ExlCells { get; private set; }

		/// <summary>
		/// Excel操作エンジンのセルオブジェクトを取得します。
		/// </summary>
		internal IXLCell  IXLCell { get; private set; }



		internal ExlCell( ExlCells  inExlCells , IXLCell  inIXLCell )
		{
			// The release step is registered before the fields are set, so it is in place for the
			// whole lifetime of the object.
			AddRelease( doRelease ) ;

			ExlCells = inExlCells;
			IXLCell = inIXLCell;
		}

		private void doRelease()
		{
			// Only the reference is cleared; the underlying cell stays with its worksheet.
			IXLCell = null;
		}



		/// <summary>
		/// Cellに入っている値のデータ種別
		/// </summary>
		public CellDataTypeCode  CellDataType
		{
			get
			{
				// The checks cover four ClosedXML data types in turn. Any other type falls through
				// to TimeSpan.
				if( IXLCell.DataType == XLDataType.Text )
				{
					return CellDataTypeCode.String;
				}
				if( IXLCell.DataType == XLDataType.Number )
				{
					return CellDataTypeCode.Number;
				}
				if( IXLCell.DataType == XLDataType.Boolean )
				{
					return CellDataTypeCode.Boolean;
				}
				if( IXLCell.DataType == XLDataType.DateTime )
				{
					return CellDataTypeCode.DateTime;
				}
				return CellDataTypeCode.TimeSpan;
			}
		}



		/// <summary>
		/// Cellに入っている値を、文字列で取得/設定します
		/// </summary>
		/// <remarks>Cellに格納されているデータがstring型ではない場合、例外InvalidOperationExceptionになります</remarks>
		public string  Value_String
		{
			get
			{
				return IXLCell.GetString();
			}
			set
			{
				// The generic SetValue stores the value under the C# type given, so the setter
				// picks the stored cell type.
				IXLCell.SetValue<string>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、ブール値で取得/設定します
		/// </summary>
		/// <remarks>Cellに格納されているデータがbool型ではない場合、例外InvalidOperationExceptionになります</remarks>
		public bool  Value_Bool
		{
			get
			{
				return IXLCell.GetBoolean();
			}
			set
			{
				IXLCell.SetValue<bool>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、日付で取得/設定します
		/// </summary>
		/// <remarks>Cellに格納されているデータがDateTime型ではない場合、例外InvalidOperationExceptionになります</remarks>
		public DateTime  Value_DateTime
		{
			get
			{
				return IXLCell.GetDateTime();
			}
			set
			{
				IXLCell.SetValue<DateTime>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、時刻で取得/設定します
		/// </summary>
		/// <remarks>Cellに格納されているデータがTimeSpanではない場合、例外InvalidOperationExceptionになります</remarks>
		public TimeSpan  Value_TimeSpan
		{
			get
			{
				return IXLCell.GetTimeSpan();
			}
			set
			{
				IXLCell.SetValue<TimeSpan>( value );
			}
		}



		// 数値を扱う場合はあえて全部の型に対応させていない(桁数が増える問題があるため個別に対応させる必要がある)

		/// <summary>
		/// Cellに入っている値を、整数で取得/設定します
		/// </summary>
		public int  Value_Int
		{
			get
			{
				// GetValue<int> leaves the conversion from the stored value to ClosedXML; the same
				// holds for the long, double, float and decimal getters below.
				return IXLCell.GetValue<int>();
			}
			set
			{
				IXLCell.SetValue<int>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、整数(LONG)で取得/設定します
		/// </summary>
		public long  Value_Long
		{
			get
			{
				return IXLCell.GetValue<long>();
			}
			set
			{
				IXLCell.SetValue<long>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、倍精度浮動小数点で取得/設定します
		/// </summary>
		public double  Value_Double
		{
			get
			{
				return IXLCell.GetValue<double>();
			}
			set
			{
				IXLCell.SetValue<double>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、単精度浮動小数点で取得/設定します
		/// </summary>
		public float  Value_Float
		{
			get
			{
				return IXLCell.GetValue<float>();
			}
			set
			{
				IXLCell.SetValue<float>( value );
			}
		}

		/// <summary>
		/// Cellに入っている値を、decimal型で取得/設定します
		/// </summary>
		/// <remarks>Cellに格納されているデータが通貨型ではない場合、動作はまだ確認していません</remarks>
		public decimal  Value_Decimal
		{
			get
			{
				return IXLCell.GetValue<decimal>();
			}
			set
			{
				IXLCell.SetValue<decimal>( value );
			}
		}



		// 数式は個別に対応させた方がかっこいいじゃん

		/// <summary>
		/// 計算式を「A1」形式で取得または設定します
		/// </summary>
		public string  Value_FormulaA1
		{
			get
			{
				return IXLCell.FormulaA1;
			}
			set
			{
				// A formula set here goes to ClosedXML as text in A1 notation; FormulaR1C1 below
				// is the relative notation of the same cell formula.
				IXLCell.FormulaA1 = value;
			}
		}

		/// <summary>
		/// 計算式を「R1C1」形式で取得または設定します
		/// </summary>
		public string  Value_FormulaR1C1
		{
			get
			{
				return IXLCell.FormulaR1C1;
			}
			set
			{
				IXLCell.FormulaR1C1 = value;
			}
		}

		/// <summary>
		/// このセルのStyle.NumberFormat.Formatを取得または設定します
		/// </summary>
		public string  Format
		{
			get
			{
				return IXLCell.Style.NumberFormat.Format;
			}
			set
			{
				// SetFormat changes only this cell's number format, not its value.
				IXLCell.Style.NumberFormat.SetFormat( value );
			}
		}



		/// <summary>
		/// このセルのコンテンツと書式を指定したセルにコピーします
		/// </summary>
		public void  CopyTo( ExlCell  inExlCell )
		{
			// Both this cell and the target must still be live, because disposal sets IXLCell to
			// null.
			IXLCell.CopyTo( inExlCell.IXLCell );
		}
	}
}
