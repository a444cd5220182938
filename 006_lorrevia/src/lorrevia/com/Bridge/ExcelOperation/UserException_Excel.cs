using System;

/*
.NET FrameworkでSystem.Exceptionクラスを継承したカスタム例外クラスを作成し、ここに格納します。
*/
namespace lorrevia.com.Bridge.ExcelOperation
{
	/// <summary>
	/// Excel操作において発生するコーディングミス/コンボ起因の例外です
	/// </summary>
	[Serializable]
	public class  UserException_Excel : Exception
	{
		/// <summary>
		/// UserException_Excel コンストラクタ
		/// </summary>
		public UserException_Excel( string inMessage ) : base( inMessage ) { }
		/// <summary>
		/// UserException_Excel コンストラクタ(InnerException あり)
		/// </summary>
		public UserException_Excel( string inMessage , Exception inException ) : base( inMessage , inException ) { }
	}
}
