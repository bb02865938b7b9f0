using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// The log of the duplex calendar composition (DuplexCalendarCompositionController writes to it as "Log").
	/// </summary>
	public static class ZALSALIOLogger
	{
		private static readonly LoggingHelper mLog = new LoggingHelper("DuplexCalendarComposition");

		public static void LogInfo(string format, params object[] args)
		{
			mLog.LogInfo(format, args);
		}

		public static void LogWarn(string format, params object[] args)
		{
			mLog.LogWarn(format, args);
		}

		public static void LogErr(string format, params object[] args)
		{
			mLog.LogErr(format, args);
		}
	}
}
