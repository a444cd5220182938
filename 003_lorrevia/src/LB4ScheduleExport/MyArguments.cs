/*
 * Reads the export's command-line options on top of the shared argument base: -et chooses whether
 * times are split into separate rows, and -of gives the output path, checked against the .xlsx
 * extension. The constructor parses both and loads the owner record last.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace LB4ScheduleExport
{
	public class MyArguments : MyArgumentsBase
	{
		private const string c_ExpandTime = "-et";
		private bool m_ExpandTime;
		public bool ExpandTime { get { return m_ExpandTime; } }
		private const string c_OutputFilePath = "-of";
		private const string c_OutputFileExtension = ".xlsx";
		public FileInfo OutputFileInfo { get; private set; }
		public MyArguments()
		{
			// -et defaults to "True" through AddArguments, so leaving it out expands times; any
			// value bool.TryParse rejects, such as "yes", stops the run.
			if (!bool.TryParse(EXEArguments[c_ExpandTime], out m_ExpandTime))
			{
				throw new EXEArgumentsErrorException("Invalid -et");
			}
			OutputFileInfo = EXEArguments.CheckOutputFilePath(c_OutputFilePath, doGetDefaultFilePath(), c_OutputFileExtension, base.ExistsMode);
			GetJsonOwner();
		}
		private string doGetDefaultFilePath()
		{
			// The default name joins ScheduleExport_, the owner code, an underscore, the current
			// time stamp and .xlsx, and the file goes on the user's desktop.
			string aFileName = "ScheduleExport_" + OwnerCD + "_" + UTCDateTime.NowDateTime.SaveLocalDateTime + c_OutputFileExtension;

			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),aFileName);
		}
		protected override void AddArguments(Dictionary<string, string> inArgumentDictionary)
		{
			inArgumentDictionary.Add(c_ExpandTime, bool.TrueString);
			inArgumentDictionary.Add(c_OutputFilePath, string.Empty);
		}
	}
}
