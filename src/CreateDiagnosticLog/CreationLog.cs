using System;
using System.IO;

namespace CreateDiagnosticLog
{
	/// <summary>
	/// The log of the diagnostic log's creation: each entry is appended, with its time, to the file
	/// that Config.CreationLog names.
	/// </summary>
	public class CreationLog
	{
		public static void Log(string format, params object[] args)
		{
			string text = args == null || args.Length == 0 ? format : string.Format(format, args);
			lock (typeof(CreationLog))
			{
				File.AppendAllText(Config.CreationLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
			}
		}
	}
}
