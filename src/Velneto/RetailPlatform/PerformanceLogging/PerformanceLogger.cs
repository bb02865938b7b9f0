using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.PerformanceLogging
{
	/// <summary>
	/// The points of an operation that a performance log marks.
	/// </summary>
	public enum PerformanceEvent
	{
		START,
		STOP,
		Enter,
		Exit,
		Begin,
		End,
		FIND_BEGIN_LOG_EVENT,
		FIND_END_LOG_EVENT,
		EditRenditionStart,
		EditRenditionEnd,
		TU_Start,
		TU_Finish
	}

	public interface IPerformanceLogger
	{
		void LogEvent(PerformanceEvent performanceEvent, string message);
		void LogEvent(PerformanceEvent performanceEvent, object id, string message);
	}

	/// <summary>
	/// Writes performance events to the log (source "Perf.&lt;source&gt;"), one line each:
	/// "PERF &lt;event&gt; &lt;id&gt;~&lt;message&gt;", so that the times of matching start and stop lines can be compared.
	/// </summary>
	public class PerformanceLogger : IPerformanceLogger
	{
		private readonly LoggingHelper mLog;

		public PerformanceLogger(string source)
		{
			mLog = new LoggingHelper("Perf." + source, EventSeverity.Informational);
		}

		public void LogEvent(PerformanceEvent performanceEvent, string message)
		{
			LogEvent(performanceEvent, null, message);
		}

		public void LogEvent(PerformanceEvent performanceEvent, object id, string message)
		{
			mLog.LogEvent(EventSeverity.Informational, "PERF " + performanceEvent + " " + (id ?? "") + "~" + message);
		}
	}
}
