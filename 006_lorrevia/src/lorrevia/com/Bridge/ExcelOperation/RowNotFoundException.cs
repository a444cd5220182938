/*
 * Exception for a missing row. It derives from CellNotFoundException, so handlers for that type
 * also catch it.
 */
using System;

/*
.NET FrameworkでSystem.Exceptionクラスを継承したカスタム例外クラスを作成し、ここに格納します。
*/
namespace lorrevia.com.Bridge.ExcelOperation
{
	/// <summary>
	/// Rowが見つからない場合に発生する例外です
	/// </summary>
	[Serializable]
	public class  RowNotFoundException : CellNotFoundException
	{
		public RowNotFoundException( string inMessage ) : base( inMessage ) { }
	}
}
