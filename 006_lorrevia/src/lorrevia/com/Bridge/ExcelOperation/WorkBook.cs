/*
 * Opens or creates a ClosedXML workbook and owns what hangs off it: the file stream, the
 * XLWorkbook and the WorkSheet wrappers, built on first access. A workbook loaded from an embedded
 * resource has no FilePath and cannot use Save. One built from a path opens the file if it exists
 * and otherwise starts empty. Disposal releases the sheets, then the workbook, then the stream.
 */
using System;
using System.Collections.Generic;

using ClosedXML;
using ClosedXML.Excel;
using System.IO;

namespace lorrevia.com.Bridge.ExcelOperation
{
	/// <summary>
	/// WorkBookが提供する操作対象制御機能。
	/// </summary>
	/// <remarks>
	/// WorkBookはIDisposableネ継承して実装されているため、
	/// このクラスのインスタンスはDisposeしなければなりません。
	/// </remarks>
	/// <seealso cref="WorkBook"></seealso>
	/// <seealso cref="WorkSheet"></seealso>
	public class WorkBook : DisposeBase_Excel
	{
		/// <summary>
		/// This is set only when the constructor opened an existing file, and it stays open until
		/// doRelease.
		/// </summary>
		private FileStream  m_FileStream = null;
		private XLWorkbook  m_XLWorkbook = null;
		private WorkSheet[]  m_WorkSheets = null;



		/// <summary>
		/// WorkBook操作エンジンのオブジェクトを取得します。
		/// </summary>
		internal XLWorkbook  XLWorkbook		{ get { return (m_XLWorkbook); } }

		/// <summary>
		/// WorkBookが指定したファイル名で実在するかどうか
		/// </summary>
		public bool  FileExists		{ get; private set; }

		/// <summary>
		/// WorkBookのファイル名
		/// </summary>
		public string  FilePath		{ get; private set; }

		/// <summary>
		/// このWorkBookの保持するWorkSheetの配列を取得します
		/// </summary>
		public WorkSheet[]  WorkSheets
		{
			get
			{
				// The array is filled once, from the sheets present at first access; each
				// WorkSheet reads its used range in its own constructor.
				if( m_WorkSheets == null )
				{
					List<WorkSheet>  aList = new List<WorkSheet>();
					foreach( IXLWorksheet  aIXLWorksheet in m_XLWorkbook.Worksheets )
					{
						aList.Add( new WorkSheet( this , aIXLWorksheet ) );
					}
					m_WorkSheets = aList.ToArray();
				}
				return m_WorkSheets;
			}
		}



		/// <summary>
		/// コンストラクタです(アセンブリからファイルを開く場合に使用します)
		/// </summary>
		public WorkBook( System.Reflection.Assembly  inAssembly , string  inResourceName )
		{
			AddRelease( doRelease );

			// FilePath stays null, and that is what makes Save reject this instance.
			m_XLWorkbook = new XLWorkbook( inAssembly.GetManifestResourceStream( inResourceName ) );
			FileExists = false;
			FilePath = null;
		}
		/// <summary>
		/// コンストラクタです
		/// </summary>
		/// <remarks>
		/// コンストラクタで指定したファイル名が実在してはじめて、ファイル書き込みに対して実効性を持ちます。
		/// そして、存在していればそのファイルを開きます。
		/// 存在していない場合は新しいWorkBookを作成します。
		/// これは、Saveを行う際に使用したかどうかに使用するオブジェクトの種別が違いがあるためで、設計上の制限です。
		/// 一度目的のWorkBook内に新規にワークシートを追加しておき、コピー元ブックから欲しいシートをコピーしたのち
		/// 空ワークシートを削除するという使い方です。
		/// </remarks>
		public WorkBook( string  inFilePath )
		{
			AddRelease( doRelease );

			if( File.Exists( inFilePath ) )
			{
				try
				{
					// FileShare.ReadWrite|Delete lets other processes read, write or delete the
					// file while this stream holds it.
					m_FileStream = new FileStream( inFilePath , FileMode.Open , FileAccess.ReadWrite , FileShare.ReadWrite|FileShare.Delete );
					m_XLWorkbook = new XLWorkbook( m_FileStream );
				}
				catch( System.IO.IOException  aException )
				{
					// No instance reaches the caller, so any stream already opened is closed here.
					doRelease();
					// Only the message is carried over; the original IOException is not attached
					// as the inner exception.
					throw(new UserException_Excel(aException.Message));
				}
				catch
				{
					// No instance is returned to be disposed, so the opened file is closed here.
					doRelease();
					throw;
				}
				FileExists = true;
			}
			else
			{
				m_XLWorkbook = new XLWorkbook();
				FileExists = false;
			}
			// FilePath is set in both branches, so Save works for a new file as well as an
			// existing one.
			FilePath = inFilePath;
		}



		private void doRelease()
		{
			// Sheets are disposed before the workbook they wrap, and the stream is disposed last.
			if( m_WorkSheets != null )
			{
				foreach( WorkSheet  aWorkSheet in m_WorkSheets )
				{
					aWorkSheet.Dispose();
				}
				m_WorkSheets = null;
			}
			if( m_XLWorkbook != null )
			{
				m_XLWorkbook.Dispose();
				m_XLWorkbook = null;
			}

			if( m_FileStream != null )
			{
				m_FileStream.Dispose();
				m_FileStream = null;
			}
		}





		/// <summary>
		/// アクティブになるワークシートを指定します。
		/// </summary>
		public void  SelectWorkSheet( WorkSheet  inWorkSheet )
		{
			foreach( WorkSheet  aWorkSheet in this.WorkSheets )
			{
				// Sheets are compared by reference, so only the wrapper instances from WorkSheets
				// are deselected.
				if( aWorkSheet != inWorkSheet )
				{
					aWorkSheet.IXLWorksheet.TabSelected = false;
					aWorkSheet.IXLWorksheet.TabActive = false;
				}
			}
			inWorkSheet.IXLWorksheet.TabSelected = true;
			inWorkSheet.IXLWorksheet.TabActive = true;
		}



		/// <summary>
		/// ワークシート名で指定できるアクセス方法です。
		/// </summary>
		/// <remarks>大文字小文字は区別されません</remarks>
		public WorkSheet  this[string  inSheetName]
		{
			get
			{
				return (GetWorkSheet(inSheetName));
			}
		}


		/// <summary>
		/// ワークシート名で指定できるアクセス方法の、メソッド化されている方です。
		/// </summary>
		/// <remarks>大文字小文字は区別されません</remarks>
		public WorkSheet  GetWorkSheet( string  inSheetName )
		{
			foreach( WorkSheet  aSheet in this.WorkSheets )
			{
				// The comparison ignores case and the first match wins. A name with no match
				// returns null rather than throwing.
				if( String.Compare( inSheetName , aSheet.SheetName , true ) == 0)
				{
					return (aSheet);
				}
			}
			return (null);
		}



		/// <summary>
		/// WorkBookの内容をファイルに保存します。
		/// </summary>
		/// <remarks>
		/// 保存はWorkBook作成時に指定したファイル名/フォルダ名を使用します。
		/// </remarks>
		public void  Save()
		{
			// FilePath is null only for a workbook loaded from an assembly resource.
			if( FilePath == null )
			{
				throw(new UserException_Excel("Save Error:This Object from Assembly"));
			}

			// The branch follows FileExists as set by the constructor: an existing file goes
			// through XLWorkbook.Save, a new one through SaveAs with FilePath.
			if( FileExists )
			{
				m_XLWorkbook.Save();
			}
			else
			{
				m_XLWorkbook.SaveAs( FilePath );
			}
		}

		/// <summary>
		/// WorkBookの内容を新しいファイルに保存します。
		/// </summary>
		/// <remarks>
		/// 保存は引数で指定したファイル名/フォルダ名を使用します。
		/// </remarks>
		public void  SaveAs( string  inFilePath )
		{
			m_XLWorkbook.SaveAs( inFilePath );
			// FilePath is updated but FileExists is not, so a later Save still takes the branch
			// chosen at construction.
			FilePath = inFilePath;
		}
	}
}
