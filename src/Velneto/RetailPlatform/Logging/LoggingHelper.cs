/*
 * Gives each caller a logger bound to one source name, forwarding every entry to the shared
 * GlobalEventLogger.GlobalLogger. A LoggingHelper holds a source, a category and a level. Each
 * LogErr, LogWarn, LogInfo and LogDebug overload fixes a severity and calls the matching LogEvent
 * overload, which passes the stored source to the global logger. Whenever the level is set, it is
 * also registered with the global logger for the current source. The level comes from a
 * constructor argument, or from the "EventLogLevels" config section keyed by source with
 * Informational as the default. LogErrAndThrow logs an exception and then rethrows it.
 */
using System;

using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Logging
{
	// ----- Interfaces

	[ComVisible(true), Guid("C14C0345-FBE2-4c8f-A607-CDE15FFA1B41")]
	public interface ILoggingHelper
	{
		/// <summary>
		/// Only these params forms reach COM clients; the fixed-arity overloads on LoggingHelper
		/// can be called only from .NET.
		/// </summary>
		void LogErr (string format, params Object[] args);
		void LogWarn (string format, params Object[] args);
		void LogInfo (string format, params Object[] args);
		void LogDebug (string format, params Object[] args);

		// ----- Properties

		string Source {get; set;}
		short Category {get; set;}
		int LogLevel {get; set;}
	}

	/// <summary>
	/// ClassInterfaceType.None generates no class interface, so COM clients see only the members of
	/// the COM-visible interfaces it implements.
	/// </summary>
	[ComVisible(true), Guid("651AF555-00C8-4678-96A4-6AC07DB2C481"), ClassInterface(ClassInterfaceType.None)]
	public class LoggingHelper : ILogEvent, ILoggingHelper
	{
		private string mSource;
		private short mCategory;
		private int mLogLevel;

		// ----- Constructors


		public LoggingHelper()
		{
			this.mCategory = EventCategory.Undefined;
			this.mSource = "";
			// Assigning through the property registers level 0 for the empty source. It also
			// leaves mLogLevel at 0, so a later Source assignment loads the level from config.
			this.LogLevel = 0;
		}


		public LoggingHelper(string source)
		{
			this.mCategory = EventCategory.Undefined;
			this.mSource = source;
			// Looks up the "EventLogLevels" entry for this source, falling back to Informational,
			// and registers the result through the LogLevel setter.
			this.LogLevel = Velneto.RetailPlatform.Config.Cfg.GetInt("EventLogLevels",this.mSource, (int)EventSeverity.Informational);
		}


        [Obsolete("Please use the 'LoggingHelper (string source, EventSeverity severity)' constructor.")]
		public LoggingHelper(string source, bool setLogLevel)
		{
			this.mCategory = EventCategory.Undefined;
			this.mSource = source;

			// When false, mLogLevel stays 0 and nothing is registered, so the first later Source
			// assignment reads the config.
			if (setLogLevel)
			{
				this.LogLevel = Velneto.RetailPlatform.Config.Cfg.GetInt("EventLogLevels",this.mSource, (int)EventSeverity.Informational);
			}
		}


		public LoggingHelper(string source, EventSeverity severity)
		{
			this.mCategory = EventCategory.Undefined;
			this.mSource = source;
			// Uses the given severity directly, with no config lookup.
			this.LogLevel = (int)severity;
		}


		// ----- Properties
		
		public short Category
		{
			get
			{
				return this.mCategory;
			}
			set
			{
				this.mCategory = value;
			}
		}


		public string Source
		{
			get
			{
				return this.mSource;
			}
			set
			{
				this.mSource = value;
				// Only an unset level (0) is loaded from config for the new source. Otherwise the
				// existing level is kept and is not registered again under the new name.
				if (this.mLogLevel == 0)
				{
					this.LogLevel = Velneto.RetailPlatform.Config.Cfg.GetInt("EventLogLevels",this.mSource, (int)EventSeverity.Informational);
				}
			}
		}


		public int LogLevel
		{
			get
			{
				return this.mLogLevel;
			}
			set
			{
				// An exception from the LoggingLevel setter, including one from the global logger,
				// is logged as an error and not propagated. In that case mLogLevel keeps its
				// previous value.
				try
				{
					this.LoggingLevel = (EventSeverity)value;
				}
				catch
				{
					this.LogErr("Invalid log level " + value.ToString() + " assigned to LoggingHelper (" + this.mSource + ")");
				}
			}
		}

		public EventSeverity LoggingLevel
		{
			get
			{
				return (EventSeverity)this.mLogLevel;
			}
			set
			{
				// Registers with the global logger before storing the value locally. If that call
				// throws, the local level stays unchanged.
				GlobalEventLogger.GlobalLogger.SetLogLevelForSource(this.mSource, value);
				this.mLogLevel = (int)value;
			}
		}


		// ----- Methods

		public void LogEvent (EventSeverity severity, string message)
		{
			// Overloads without a category argument always pass EventCategory.Undefined.
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, EventCategory.Undefined, message);
		}

		public void LogEvent (EventSeverity severity, string format, Object arg0)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, EventCategory.Undefined, format, arg0);
		}

		public void LogEvent (EventSeverity severity, string format, Object arg0, Object arg1)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, EventCategory.Undefined, format, arg0, arg1);
		}

		public void LogEvent (EventSeverity severity, string format, Object arg0, Object arg1, Object arg2)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, EventCategory.Undefined, format, arg0, arg1, arg2);
		}

		public void LogEvent (EventSeverity severity, string format, params Object[] args)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, EventCategory.Undefined, format, args);
		}

		public void LogEvent (EventSeverity severity, short category, string message)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, category, message);
		}

		public void LogEvent (EventSeverity severity, short category, string format, Object arg0)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, category, format, arg0);
		}

		public void LogEvent (EventSeverity severity, short category, string format, Object arg0, Object arg1)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, category, format, arg0, arg1);
		}

		public void LogEvent (EventSeverity severity, short category, string format, Object arg0, Object arg1, Object arg2)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, category, format, arg0, arg1, arg2);
		}

		public void LogEvent (EventSeverity severity, short category, string format, params Object[] args)
		{
			GlobalEventLogger.GlobalLogger.LogEvent (this.mSource, severity, category, format, args);
		}


		/// <summary>
		/// Each family fixes a severity and forwards to the LogEvent overload of the same arity.
		/// Calls with one to three arguments bind without building a params array.
		/// </summary>
		public void LogErr(string message) { this.LogEvent( EventSeverity.Error, message); }
		public void LogErr(string format, Object arg0) { this.LogEvent( EventSeverity.Error, format, arg0); }
		public void LogErr(string format, Object arg0, Object arg1) { this.LogEvent( EventSeverity.Error, format, arg0, arg1); }
		public void LogErr(string format, Object arg0, Object arg1, Object arg2) { this.LogEvent( EventSeverity.Error, format, arg0, arg1, arg2); }
		public void LogErr(string format, params Object[] args) { this.LogEvent( EventSeverity.Error, format, args); }

		public void LogWarn(string message) { this.LogEvent( EventSeverity.Warning, message); }
		public void LogWarn(string format, Object arg0) { this.LogEvent( EventSeverity.Warning, format, arg0 ); }
		public void LogWarn(string format, Object arg0, Object arg1) { this.LogEvent( EventSeverity.Warning, format, arg0, arg1); }
		public void LogWarn(string format, Object arg0, Object arg1, Object arg2) { this.LogEvent( EventSeverity.Warning, format, arg0, arg1, arg2); }
		public void LogWarn(string format, params Object[] args) { this.LogEvent( EventSeverity.Warning, format, args); }

		public void LogInfo(string message )  { this.LogEvent( EventSeverity.Informational, message); }
		public void LogInfo(string format, Object arg0)  { this.LogEvent( EventSeverity.Informational, format, arg0 ); }
		public void LogInfo(string format, Object arg0, Object arg1)  { this.LogEvent( EventSeverity.Informational, format, arg0, arg1 ); }
		public void LogInfo(string format, Object arg0, Object arg1, Object arg2)  { this.LogEvent( EventSeverity.Informational, format, arg0, arg1, arg2 ); }
		public void LogInfo( string format, params Object[] args )  { this.LogEvent( EventSeverity.Informational, format, args); }

		public void LogDebug(string message) { this.LogEvent( EventSeverity.Debug, message); }
		public void LogDebug(string format, Object arg0) { this.LogEvent( EventSeverity.Debug, format, arg0 ); }
		public void LogDebug(string format, Object arg0, Object arg1) { this.LogEvent( EventSeverity.Debug, format, arg0, arg1); }
		public void LogDebug(string format, Object arg0, Object arg1, Object arg2) { this.LogEvent( EventSeverity.Debug, format, arg0, arg1, arg2); }
		public void LogDebug(string format, params Object[] args) { this.LogEvent( EventSeverity.Debug, format, args); }

		/// <summary>
		/// Created on the first WritePerfLogEntry call and reused after that. Its level comes from
		/// the "Perf" entry of EventLogLevels.
		/// </summary>
		private static LoggingHelper _perfLog;

		/// <summary>
		/// Writes a performance entry (what happened, e.g. "btn" or "view", and on what) to the "Perf" log source.
		/// </summary>
		public static void WritePerfLogEntry(string kind, string name)
		{
			if (_perfLog == null) _perfLog = new LoggingHelper("Perf");
			// For example, kind "btn" and name "Save" log "PERF btn Save" at Debug severity.
			_perfLog.LogDebug("PERF " + kind + " " + name);
		}

	}



	// ----- Extension Methods

	public static class LoggingHelperExtensions
	{
		/// <summary>
		/// The exception is always rethrown, whichever branch logs it.
		/// </summary>
		public static void LogErrAndThrow(this LoggingHelper loggingHelper, Exception ex, string format = null, params object[] args)
		{
			try
			{
				if (!String.IsNullOrEmpty(format))
				{
					try
					{
						// With no args the format is logged as it stands, so braces in it are not
						// parsed.
						string stringToLog = (args == null || args.Length == 0) ? format : string.Format(format, args);
						loggingHelper.LogEvent(EventSeverity.Error, "{0}. Exception = {1}", (object)stringToLog, (object)ex.ToString());
					}
					catch (System.Exception)
					{
						// Reached when string.Format throws, for example with format "{0} {1}" and
						// a single arg. The raw format is logged instead.
						loggingHelper.LogEvent(EventSeverity.Error, "{0}. Exception = {1}", (object)format, (object)ex.ToString());
					}
				}
				else if (args == null || args.Length == 0)
				{
					// No format and no args, so only the exception text is logged.
					loggingHelper.LogEvent(EventSeverity.Error, ex.ToString());
				}
				else
				{
					// Args given without a format cannot be used, so only the exception text is
					// logged with a note.
					loggingHelper.LogEvent(EventSeverity.Error, string.Format("Oops, LogErrAndThrow was called with args but no format string. Exception = {0}", ex.ToString()));
				}
			}
			finally
			{
				// Because the throw sits in finally, it also runs if logging itself fails, and ex
				// replaces that failure. Rethrowing with throw ex restarts the stack trace of ex
				// at this point.
				throw ex;
			}
		}
	}

}
