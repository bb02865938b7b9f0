using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.Configuration;
using System.Data.SqlClient;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

//
// Velneto.RetailPlatform.Instrumentation is a library of functions to augment an application's/service's logging
// capabilities.
//

namespace Velneto.RetailPlatform.Instrumentation
{
	/// <summary>
	/// Helper class to provde logging capabilities to an application/service.  This basically wraps use of
	/// Velneto.RetailPlatform.Logging.TraceLoggingHelper to make the construction of a logging instance
	/// easily doable via simple configuration, and to add other logging outputs, in particular logging to
	/// a SQL database.
	/// <para/>
	/// Users of this helper should create the helper object during their application initialization.
	/// <para/>
	/// Creating this helper class will create an instance of Velneto.RetailPlatform.Logging.TraceLoggingHelper
	/// to use for the basics of logging.  It performs this creation only once.  This first instance
	/// construction involves reading configuration from the application file with the following
	/// configuration values:
	/// <para/>
	/// TraceLogName - the basename to use for log files (e.g., "APP" for "APP.#.log", or "APP.20080905_2118.log")
	/// <para/>
	/// TraceLogDir - the directory to put the log files into (e.g., "C:\Log\MyService\MyAppLogs")
	/// <para/>
	/// TraceLogLevel - the minimum priority level of messages to put into log files (one of:
	///	ERROR, WARN, HIGH, INFO, CONCERN, DEBUG, XML, VERBOSE)
	/// <para/>
	/// TraceLogMode - either BY_QTY (log files cycle thru and are reused) or BY_TIME (log file cycle by date/time)
	/// <para/>
	/// TraceLogMaxDays - if BY_TIME, maximum number of days to cycle thru
	/// <para/>
	/// TraceLogMaxFiles - if BY_QTY, maximum number of log files to cycle thru
	/// <para/>
	/// TraceLogMaxEntries - maximum number of log entries per log file (e.g., 5000)
	/// <para/>
	/// TraceLogEventSource - if defined, write error etc messages to the Windows application event log as well, using
	///	the specified source name (use "UseDefault" to use default), using level TraceLogEventLevel and above.
	/// <para/>
	/// TraceLogEventLevel - if TraceLogEventSource is defined, this defines the minimum priority like of messages
	///	to write to the Windows application event log (one of: ERROR, INFO, CONCERN)
	/// <para/>
	/// TraceLogConnection - a SQL connection string to a database used to hold log messages.
	/// <para/>
	/// TraceLogDBLevel - if TraceLogConnection is defined, the minimum priority level of messages to write to the
	///	database (default HIGH)
	/// <para/>
	/// The combination of TraceLogName, TraceLogDir, TraceLogLevel, TraceLogMode, TraceLogMaxDays, TraceLogMaxFiles,
	///	and TraceLogMaxEntries are used as input parameters to
	///	Velneto.RetailPlatform.Logging.TraceLoggingHelper.  The next set is used to establish logging to the Windows
	///	Application Event Log.  The final values are used to establish logging to a SQL database.  The user should ensure
	///	that the target SQL tables ([Log], [Concerns], [AppErrs], [AppComments] and [LogEnabled]) exist.
	/// <para/>
	/// The arguments to a SimpleTraceLoggingHelper constructor are a prefix string to be added to the beginning of each
	/// log message (this gets persisted into the Source column on the SQL logging tables), and an optional
	/// configuration key (cfgKey) under which the configuration values above are read instead of from the
	/// application settings.  If one or more of these keys is missing from the .config file, then base default
	/// values are used.
	/// <para/>
	/// When database logging is enabled, the logging thread checks the [LogEnabled] table (in the database specified
	/// by TraceLogConnection) every two minutes.  This allows management to turn on/off database logging by setting
	/// the value in the LogEnabled table to be [Enabled]=1 or [Enabled]=0.  Disabling DB logging stops messages from
	/// being written to the database, but does not stop messages from being written to disk.
	/// <para/>
	/// The use of this class looks like this:
	/// <para/>
	/// private static ITraceLoggingHelper mLog = null;
	/// <para/>
	/// static void InitTraceLoggingHelper()
	/// {
	///		mLog = new SimpleTraceLoggingHelper("StateMachines");
	///		mLog.LogHigh("StateMachineManager.InitTraceLoggingHelper() start");
	/// }
	/// <para/>
	/// mLog.LogHigh("Started State(Name={0})  SmId={1}  HostId={2}  Account={3}  Id={4}  (About to add State counter)", mName, mSmId, mHostId, mAccount, mId);
	/// <para/>
	/// mLog.LogException(e, "StateMachine.AddState(Name={0},Factory,Visitor,State) *** EXCEPTION", stateName);
	/// </summary>
	public class SimpleTraceLoggingHelper : ITraceLoggingHelper
	{
		private static Object mLock = new Object();
		private static TraceLoggingHelper mActualLogger = null;
		private static String mTraceLogName = null;
		private static bool mLoggingToDBSetup = false;
		private static Thread mDBLoggingThread = null;
		private static String mDBConnectionString = null;
		private static String mHostName = null;

		private static bool mLoggingToDB = false;
		private static MsgPrio mDBLevel = MsgPrio.HIGH;

		private static String mCfgKey = null;

		private String mPrefix;
		private TraceLoggingHelper mLogger;

		// severity values written to the database
		private const string LOGERR = "ERROR";
		private const string LOGEXCEP = "EXCEPTION";
		private const string LOGEXCEP_TAG = "Exception-> ";
		private const string LOGWARN = "Warning";
		private const string LOGINFO = "info";
		private const string LOGDEBUG = "debug";
		private const string LOGXML = "xinfo";
		private const string LOGCONCERN = "Concern";

		// configuration keys
		private const string TRACELOGNAME = "TraceLogName";
		private const string TRACELOGDIR = "TraceLogDir";
		private const string TRACELOGLEVEL = "TraceLogLevel";
		private const string TRACELOGMODE = "TraceLogMode";
		private const string TRACELOGMAXDAYS = "TraceLogMaxDays";
		private const string TRACELOGMAXFILES = "TraceLogMaxFiles";
		private const string TRACELOGMAXENTRIES = "TraceLogMaxEntries";
		private const string TRACELOGEVENTSOURCE = "TraceLogEventSource";
		private const string TRACELOGEVENTLEVEL = "TraceLogEventLevel";
		private const string TRACELOGCONNECTION = "TraceLogConnection";
		private const string TRACELOGDBLEVEL = "TraceLogDBLevel";

		// sql statements, tables, columns and parameters
		private const string SELECTENABLED = "SELECT [Enabled] FROM [LogEnabled]";
		private const string ENABLED = "Enabled";
		private const string INSERTLOG = "INSERT INTO [Log] ([Timestamp],[Machine],[Service],[Source],[Severity],[Message]) VALUES(@timestamp,@machine,@service,@source,@severity,@message)";
		private const string INSERTCONCERN = "INSERT INTO [Concerns] ([Timestamp],[Machine],[Service],[Source],[Severity],[Message]) VALUES(@timestamp,@machine,@service,@source,@severity,@message)";
		private const string APPERRS = "[AppErrs]";
		private const string APPCOMMENTS = "[AppComments]";

		private const string TIMESTAMP = "[Timestamp]";
		private const string ERRTIME = "[ErrTime]";
		private const string APPID = "[AppId]";
		private const string USERID = "[UserId]";
		private const string SEVERITY = "[Severity]";
		private const string ERRCODE = "[ErrCode]";
		private const string MESSAGE = "[Message]";
		private const string USERAGENT = "[UserAgent]";
		private const string COMMENT = "[Comment]";
		private const string COMMENTTIME = "[CommentTime]";
		private const string EMAIL = "[Email]";
		private const string COMMENTTYPE = "[CommentType]";

		private const string P_TIMESTAMP = "@timestamp";
		private const string P_MACHINE = "@machine";
		private const string P_SERVICE = "@service";
		private const string P_SOURCE = "@source";
		private const string P_ERRTIME = "@errtime";
		private const string P_APPID = "@appid";
		private const string P_USERID = "@userid";
		private const string P_SEVERITY = "@severity";
		private const string P_ERRCODE = "@errcode";
		private const string P_MESSAGE = "@message";
		private const string P_USERAGENT = "@useragent";
		private const string P_COMMENT = "@comment";
		private const string P_COMMENTTIME = "@commenttime";
		private const string P_EMAIL = "@email";
		private const string P_COMMENTTYPE = "@commenttype";

		/// <summary>
		/// Create a logging helper
		/// </summary>
		/// <param name="prefix">To be added to the beginning of every log msg (e.g., [StateMachines]  SmId=42 HostId=0 Account=0, Id=0)</param>
		public SimpleTraceLoggingHelper(string prefix)
			: this(prefix, null)
		{
		}

		/// <summary>
		/// Create a logging helper
		/// </summary>
		/// <param name="prefix">To be added to the beginning of every log msg (e.g., [StateMachines]  SmId=42 HostId=0 Account=0, Id=0)</param>
		/// <param name="cfgKey">If non-null, the base config key to read the 11 logging settings from: TraceLogName, TraceLogDir,
		///	TraceLogLevel, TraceLogMode, TraceLogMaxDays, TraceLogMaxFiles, TraceLogMaxEntries, TraceLogEventSource,
		///	TraceLogEventLevel, TraceLogConnection, TraceLogDBLevel</param>
		public SimpleTraceLoggingHelper(string prefix, string cfgKey)
		{
			mPrefix = prefix;
			if (mActualLogger == null)
			{
				lock (mLock)
				{
					if (mActualLogger == null)
					{
						mCfgKey = string.IsNullOrEmpty(cfgKey) ? null : cfgKey;
						CreateActualLogger();
						SetupForDBLogging();
					}
				}
			}
			if (mActualLogger != null)
			{
				mLogger = new TraceLoggingHelper(mActualLogger, prefix);
			}
		}

		/// <summary>
		/// Write an error condition message
		/// </summary>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogErr(String format, params Object[] args)
		{
			if (mLoggingToDB)
			{
				try
				{
					string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
					if (mLogger != null)
					{
						try
						{
							mLogger.LogErr(msg);
						}
						catch { }
					}
					new DBRequest(mPrefix, LOGERR, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogErr(format, args);
				}
				catch { }
			}
		}

		/// <summary>
		/// Write an exception message (exception is written as a string, including its entire callstack, yikes!)
		/// </summary>
		/// <param name="e">Exception to write</param>
		public void LogException(Exception e)
		{
			if (mLoggingToDB)
			{
				try
				{
					string msg = LOGEXCEP_TAG + e.ToString();
					if (mLogger != null)
					{
						try
						{
							mLogger.LogErr(msg);
						}
						catch { }
					}
					new DBRequest(mPrefix, LOGEXCEP, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogException(e);
				}
				catch { }
			}
		}

		/// <summary>
		/// Write an exception message (exception is written as a string, including its entire callstack, yikes!)
		/// </summary>
		/// <param name="e">Exception to write</param>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogException(Exception e, String format, params Object[] args)
		{
			if (string.IsNullOrEmpty(format))
			{
				LogException(e);
			}
			else
			{
				if (mLoggingToDB)
				{
					try
					{
						string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
						msg = msg + " " + LOGEXCEP_TAG + e.ToString();
						if (mLogger != null)
						{
							try
							{
								mLogger.LogErr(msg);
							}
							catch { }
						}
						new DBRequest(mPrefix, LOGEXCEP, msg);
					}
					catch { }
				}
				else if (mLogger != null)
				{
					try
					{
						mLogger.LogException(e, format, args);
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Write a warning message
		/// </summary>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogWarn(String format, params Object[] args)
		{
			if (mLoggingToDB && (mDBLevel >= MsgPrio.HIGH))
			{
				try
				{
					string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
					if (mLogger != null)
					{
						try
						{
							mLogger.LogWarn(msg);
						}
						catch { }
					}
					new DBRequest(mPrefix, LOGWARN, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogWarn(format, args);
				}
				catch { }
			}
		}

		/// <summary>
		/// Write an informational message
		/// </summary>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogInfo(String format, params Object[] args)
		{
			if (mLoggingToDB && (mDBLevel >= MsgPrio.LOW))
			{
				try
				{
					string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
					if (mLogger != null)
					{
						try
						{
							mLogger.LogInfo(msg);
						}
						catch { }
					}
					new DBRequest(mPrefix, LOGINFO, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogInfo(format, args);
				}
				catch { }
			}
		}

		/// <summary>
		/// Logs (debug) that a call was entered.
		/// </summary>
		public void LogEntering(String callStr)
		{
			LogDebug("Entering {0}", callStr);
		}

		/// <summary>
		/// Logs (debug) that the call was left, with an optional addition.
		/// </summary>
		public void LogLeaving(String optionalAddlStr = null)
		{
			LogDebug(String.IsNullOrEmpty(optionalAddlStr) ? "Leaving" : "Leaving {0}", optionalAddlStr);
		}

		/// <summary>
		/// Write a debug message
		/// </summary>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogDebug(String format, params Object[] args)
		{
			if (mLoggingToDB && (mDBLevel >= MsgPrio.VERBOSE))
			{
				try
				{
					string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
					if (mLogger != null)
					{
						try
						{
							mLogger.LogDebug(msg);
						}
						catch { }
					}
					new DBRequest(mPrefix, LOGDEBUG, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogDebug(format, args);
				}
				catch { }
			}
		}

		/// <summary>
		/// Write an XML message
		/// </summary>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogXmlInfo(String format, params Object[] args)
		{
			if (mLoggingToDB && (mDBLevel >= MsgPrio.VERBOSE))
			{
				try
				{
					string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
					if (mLogger != null)
					{
						try
						{
							mLogger.LogXmlInfo(msg);
						}
						catch { }
					}
					new DBRequest(mPrefix, LOGXML, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogXmlInfo(format, args);
				}
				catch { }
			}
		}

		/// <summary>
		/// Write an non-fatal error condition
		/// </summary>
		/// <param name="format">.Net String.Format string followed by list of additional arg values</param>
		/// <param name="args">Values to fill into the format parms marked {0}, {1}, etc</param>
		public void LogConcern(String format, params Object[] args)
		{
			if (mLoggingToDB && (mDBLevel >= MsgPrio.CONCERN))
			{
				try
				{
					string msg = (args == null) || (args.Length == 0) ? format : String.Format(format, args);
					if (mLogger != null)
					{
						try
						{
							mLogger.LogConcern(msg);
						}
						catch { }
					}
					new ConcernRequest(mPrefix, LOGCONCERN, msg);
				}
				catch { }
			}
			else if (mLogger != null)
			{
				try
				{
					mLogger.LogConcern(format, args);
				}
				catch { }
			}
		}

		/// <summary>
		/// Insert a row into an AppErrs table for an app error.
		/// </summary>
		/// <param name="appId">Server app id for the row [AppId] column (e.g., "Internet/TemporaryOrders")</param>
		/// <param name="userId">Account id for the app/session row [UserId] column (null ok)</param>
		/// <param name="errTime">Time error occurred (from client), or null for unknown. For the [ErrTime] column in the row.</param>
		/// <param name="severity">App defined. For the [Severity] column in the row.</param>
		/// <param name="errCode">App defined (stack trace, id, other code). For the [ErrCode] column in the row.</param>
		/// <param name="comment">App defined. For the [Comment] column in the row.</param>
		/// <param name="message">App defined. For the [Message] column in the row.</param>
		/// <param name="useragent">Browser's user agent string if known (if null, should be gotten from Net.OperationContext.Current.IncomingMessageProperties)</param>
		public void LogAppErr(string appId, string userId, DateTime? errTime, string severity, string errCode, string comment, string message, string useragent)
		{
			try
			{
				mLogger.LogErr("AppError (appId={0}) (userId={1}) (errTime={2}) (severity={3}) (errCode={4}) (useragent={5}) (message={6}): {7}",
					appId != null ? appId : "null",
					userId != null ? userId : "null",
					errTime.HasValue ? errTime.ToString() : "null",
					severity != null ? severity : "null",
					errCode != null ? errCode : "null",
					useragent != null ? useragent : "null",
					message != null ? message : "null",
					comment != null ? comment : "null");
			}
			catch { }

			try
			{
				if (mLoggingToDB)
				{
					new AppErrRequest(appId, userId, errTime, severity, errCode, comment, message, useragent);
				}
			}
			catch { }
		}

		/// <summary>
		/// Insert a row into an AppComments table for a user comment (e.g., a complaint)
		/// </summary>
		/// <param name="appId">Server app id for the row [AppId] column (e.g., "Internet/TemporaryOrders")</param>
		/// <param name="userId">Account id for the app/session row [UserId] column (null ok)</param>
		/// <param name="email">Non-login email address if known. [Email] column (null ok)</param>
		/// <param name="commentTime">Local time comment was made (from client), or null for unknown. [CommentTime] column (null ok)</param>
		/// <param name="commentType">"Complaint" or "Comment" to insert into [CommentType] column (use "None" if unknown)</param>
		/// <param name="comment">User comment to insert into [Comment] column (null ok)</param>
		/// <param name="useragent">Browser's user agent string if known (if null, should be gotten from Net.OperationContext.Current.IncomingMessageProperties)</param>
		public void LogAppComment(string appId, string userId, string email, DateTime? commentTime, string commentType, string comment, string useragent)
		{
			try
			{
				mLogger.LogInfo("AppComment (appId={0}) (userId={1}) (email={2}) (commentTime={3}) (commentType={4}) (useragent={5}): {6}",
					appId != null ? appId : "null",
					userId != null ? userId : "null",
					email != null ? email : "null",
					commentTime.HasValue ? commentTime.ToString() : "null",
					commentType != null ? commentType : "null",
					useragent != null ? useragent : "null",
					comment != null ? comment : "null");
			}
			catch { }

			try
			{
				if (mLoggingToDB)
				{
					new AppCommentRequest(appId, userId, email, commentTime, commentType, comment, useragent);
				}
			}
			catch { }
		}

		// the following methods get passed thru to the trace logging helper
		public void BeginCapture(StringBuilder sb)
		{
			mActualLogger.BeginCapture(sb);
		}

		public StringBuilder EndCapture()
		{
			return mActualLogger.EndCapture();
		}

		private string TraceLogName
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return ConfigurationManager.AppSettings[TRACELOGNAME];
					}
					else
					{
						string s = Cfg.GetString(mCfgKey, TRACELOGNAME);
						return string.IsNullOrEmpty(s) ? null : s;
					}
				}
				catch { }
				return null;
			}
		}

		private string TraceLogDir
		{
			get
			{
				string s = null;
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						s = ConfigurationManager.AppSettings[TRACELOGDIR];
					}
					else
					{
						s = Cfg.GetString(mCfgKey, TRACELOGDIR, null);
					}
				}
				catch { }
				if ((s == null) || (s.Length == 0))
				{
					s = "C:\\Temp\\Logs";
				}
				return s;
			}
		}

		private MsgPrio TraceLogLevel
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return (MsgPrio)Enum.Parse(typeof(MsgPrio), ConfigurationManager.AppSettings[TRACELOGLEVEL]);
					}
					else
					{
						return (MsgPrio)Enum.Parse(typeof(MsgPrio), Cfg.GetString(mCfgKey, TRACELOGLEVEL));
					}
				}
				catch { }
				return MsgPrio.VERBOSE;
			}
		}

		private LogMode TraceLogMode
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return (LogMode)Enum.Parse(typeof(LogMode), ConfigurationManager.AppSettings[TRACELOGMODE]);
					}
					else
					{
						return (LogMode)Enum.Parse(typeof(LogMode), Cfg.GetString(mCfgKey, TRACELOGMODE));
					}
				}
				catch { }
				return LogMode.BY_TIME;
			}
		}

		private int TraceLogMaxDays
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return Int32.Parse(ConfigurationManager.AppSettings[TRACELOGMAXDAYS]);
					}
					else
					{
						return Cfg.GetInt(mCfgKey, TRACELOGMAXDAYS, 10);
					}
				}
				catch { }
				return 10;
			}
		}

		private int TraceLogMaxFiles
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return Int32.Parse(ConfigurationManager.AppSettings[TRACELOGMAXFILES]);
					}
					else
					{
						return Cfg.GetInt(mCfgKey, TRACELOGMAXFILES, 10);
					}
				}
				catch { }
				return 10;
			}
		}

		private int TraceLogMaxEntries
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return Int32.Parse(ConfigurationManager.AppSettings[TRACELOGMAXENTRIES]);
					}
					else
					{
						return Cfg.GetInt(mCfgKey, TRACELOGMAXENTRIES, 5000);
					}
				}
				catch { }
				return 5000;
			}
		}

		private string TraceLogEventSource
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return ConfigurationManager.AppSettings[TRACELOGEVENTSOURCE];
					}
					else
					{
						string s = Cfg.GetString(mCfgKey, TRACELOGEVENTSOURCE);
						return string.IsNullOrEmpty(s) ? null : s;
					}
				}
				catch { }
				return null;
			}
		}

		private EventSeverity TraceLogEventLevel
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return (EventSeverity)Enum.Parse(typeof(EventSeverity), ConfigurationManager.AppSettings[TRACELOGEVENTLEVEL]);
					}
					else
					{
						return (EventSeverity)Enum.Parse(typeof(EventSeverity), Cfg.GetString(mCfgKey, TRACELOGEVENTLEVEL));
					}
				}
				catch { }
				return EventSeverity.Warning;
			}
		}

		private string TraceLogConnection
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return ConfigurationManager.AppSettings[TRACELOGCONNECTION];
					}
					else
					{
						string s = Cfg.GetString(mCfgKey, TRACELOGCONNECTION);
						return string.IsNullOrEmpty(s) ? null : s;
					}
				}
				catch { }
				return null;
			}
		}

		private MsgPrio TraceLogDBLevel
		{
			get
			{
				try
				{
					if (string.IsNullOrEmpty(mCfgKey))
					{
						return (MsgPrio)Enum.Parse(typeof(MsgPrio), ConfigurationManager.AppSettings[TRACELOGDBLEVEL]);
					}
					else
					{
						return (MsgPrio)Enum.Parse(typeof(MsgPrio), Cfg.GetString(mCfgKey, TRACELOGDBLEVEL));
					}
				}
				catch { }
				return MsgPrio.HIGH;
			}
		}

		private void CreateActualLogger()
		{
			try
			{
				mActualLogger = null;

				mTraceLogName = TraceLogName;
				if ((mTraceLogName == null) || (mTraceLogName.Length == 0))
				{
					return;
				}

				LogMode mode = TraceLogMode;
				int max = (mode == LogMode.BY_TIME) ? TraceLogMaxDays : TraceLogMaxFiles;
				string source = TraceLogEventSource;
				if ((source == null) || (source.Length == 0))
				{
					mActualLogger = new TraceLoggingHelper(
						mTraceLogName, TraceLogDir, TraceLogLevel, mode, max, TraceLogMaxEntries);
				}
				else
				{
					mActualLogger = new TraceLoggingHelper(
						mTraceLogName, TraceLogDir, TraceLogLevel, mode, max, TraceLogMaxEntries,
						source, TraceLogEventLevel);
				}
			}
			catch { }
		}

		private void SetupForDBLogging()
		{
			if (mLoggingToDBSetup)
			{
				return;
			}
			mLoggingToDBSetup = true;

			try
			{
				mDBConnectionString = TraceLogConnection;
				if ((mDBConnectionString != null) && (mDBConnectionString.Length > 0))
				{
					mDBLevel = TraceLogDBLevel;
					mLoggingToDB = true;
					mDBLoggingThread = new Thread(DBLoggingThreadMain);
					mDBLoggingThread.IsBackground = true;
					mDBLoggingThread.Name = "DBLog";
					mDBLoggingThread.Start();
				}
			}
			catch { }
		}

		private static void DBLoggingThreadMain()
		{
			// construct the List used to build the parms which we reuse
			List<SqlParameter> parms = new List<SqlParameter>();

			try
			{
				mHostName = Environment.MachineName;
			}
			catch { }
			if (string.IsNullOrEmpty(mHostName))
			{
				mHostName = "Unknown";
			}

			bool doLogging = true;
			DateTime lastEnabledCheck = DateTime.Now.AddDays(-1);

			// run forever - this loop is very primitive - when a log request comes in, it signals us and we
			// try to dequeue all currently queued requests.
			while (true)
			{
				try
				{
					// block here waiting for requests
					DBRequest.QueuedEvent.WaitOne();

					for (DBRequest req = DBRequest.Next(); req != null; req = DBRequest.Next())
					{
						try
						{
							try
							{
								TimeSpan ts = DateTime.Now.Subtract(lastEnabledCheck);
								if (ts.TotalMinutes >= 2)
								{
									doLogging = CheckEnabled(out lastEnabledCheck);
								}
								if (doLogging)
								{
									ProcessRequest(req, parms);
								}
							}
							catch { }
						}
						finally
						{
							parms.Clear();
						}
					}
				}
				catch { }
			}
		}

		private static bool CheckEnabled(out DateTime lastEnabledCheck)
		{
			lastEnabledCheck = DateTime.Now;

			SqlConnection conn = null;
			SqlCommand comm = null;
			SqlDataReader reader = null;
			try
			{
				conn = OpenConnection();
				comm = new SqlCommand(SELECTENABLED, conn);
				reader = comm.ExecuteReader();
				if (reader.Read())
				{
					return (bool)reader[ENABLED];
				}
			}
			catch { }
			finally
			{
				CloseReader(reader);
				DisposeCommand(comm);
				CloseConnection(conn);
			}
			return true;
		}

		private static void ProcessRequest(DBRequest req, List<SqlParameter> parms)
		{
			if (req is AppErrRequest)
			{
				ProcessAppErrRequest(req as AppErrRequest, parms);
			}
			else if (req is AppCommentRequest)
			{
				ProcessAppCommentRequest(req as AppCommentRequest, parms);
			}
			else if (req is ConcernRequest)
			{
				ProcessConcernRequest(req as ConcernRequest, parms);
			}
			else
			{
				ProcessDBRequest(req, parms);
			}
		}

		private static void ProcessDBRequest(DBRequest req, List<SqlParameter> parms)
		{
			SqlConnection conn = null;
			SqlCommand comm = null;
			try
			{
				// build a sql statement to insert a row into the Log table
				string s = INSERTLOG;
				SqlParameter timestamp = new SqlParameter(P_TIMESTAMP, req.Timestamp);
				SqlParameter machine = new SqlParameter(P_MACHINE, Prep(mHostName, 64));
				SqlParameter service = new SqlParameter(P_SERVICE, Prep(mTraceLogName, 64));
				SqlParameter source = new SqlParameter(P_SOURCE, Prep(req.Source, 64));
				SqlParameter severity = new SqlParameter(P_SEVERITY, Prep(req.Severity, 32));
				SqlParameter message = new SqlParameter(P_MESSAGE, Prep(req.Message, int.MaxValue));
				conn = OpenConnection();
				comm = new SqlCommand(s, conn);
				comm.Parameters.Add(timestamp);
				comm.Parameters.Add(machine);
				comm.Parameters.Add(service);
				comm.Parameters.Add(source);
				comm.Parameters.Add(severity);
				comm.Parameters.Add(message);
				comm.ExecuteNonQuery();
			}
			catch { }
			finally
			{
				DisposeCommand(comm);
				CloseConnection(conn);
			}
		}

		private static void ProcessAppErrRequest(AppErrRequest req, List<SqlParameter> parms)
		{
			parms.Clear();

			SqlConnection conn = null;
			SqlCommand comm = null;
			try
			{
				// build a sql statement to insert a row into the AppErrs table
				StringBuilder cols = new StringBuilder();
				StringBuilder vals = new StringBuilder();
				cols.Append(TIMESTAMP);
				vals.Append(P_TIMESTAMP);
				parms.Add(new SqlParameter(P_TIMESTAMP, req.Timestamp));
				if (req.ErrTime.HasValue)
				{
					cols.Append("," + ERRTIME);
					vals.Append("," + P_ERRTIME);
					parms.Add(new SqlParameter(P_ERRTIME, req.ErrTime.Value));
				}
				if (req.Source != null)
				{
					cols.Append("," + APPID);
					vals.Append("," + P_APPID);
					parms.Add(new SqlParameter(P_APPID, Prep(req.Source, 64)));
				}
				if (req.UserId != null)
				{
					cols.Append("," + USERID);
					vals.Append("," + P_USERID);
					parms.Add(new SqlParameter(P_USERID, Prep(req.UserId, 64)));
				}
				if (req.Severity != null)
				{
					cols.Append("," + SEVERITY);
					vals.Append("," + P_SEVERITY);
					parms.Add(new SqlParameter(P_SEVERITY, Prep(req.Severity, 32)));
				}
				if (req.ErrCode != null)
				{
					cols.Append("," + ERRCODE);
					vals.Append("," + P_ERRCODE);
					parms.Add(new SqlParameter(P_ERRCODE, Prep(req.ErrCode, 64)));
				}
				if (req.Message != null)
				{
					cols.Append("," + MESSAGE);
					vals.Append("," + P_MESSAGE);
					parms.Add(new SqlParameter(P_MESSAGE, Prep(req.Message, 256)));
				}
				if (req.UserAgent != null)
				{
					cols.Append("," + USERAGENT);
					vals.Append("," + P_USERAGENT);
					parms.Add(new SqlParameter(P_USERAGENT, PrepPreservingEnds(req.UserAgent, 256)));
				}
				if (req.Comment != null)
				{
					cols.Append("," + COMMENT);
					vals.Append("," + P_COMMENT);
					parms.Add(new SqlParameter(P_COMMENT, Prep(req.Comment, int.MaxValue)));
				}
				StringBuilder sb = new StringBuilder();
				sb.Append("INSERT INTO " + APPERRS + " (");
				sb.Append(cols);
				sb.Append(") VALUES(");
				sb.Append(vals);
				sb.Append(")");
				conn = OpenConnection();
				comm = new SqlCommand(sb.ToString(), conn);
				comm.Parameters.AddRange(parms.ToArray());
				comm.ExecuteNonQuery();
			}
			catch { }
			finally
			{
				DisposeCommand(comm);
				CloseConnection(conn);
			}
		}

		private static void ProcessAppCommentRequest(AppCommentRequest req, List<SqlParameter> parms)
		{
			parms.Clear();

			SqlConnection conn = null;
			SqlCommand comm = null;
			try
			{
				// build a sql statement to insert a row into the AppComments table
				StringBuilder cols = new StringBuilder();
				StringBuilder vals = new StringBuilder();
				cols.Append(TIMESTAMP);
				vals.Append(P_TIMESTAMP);
				parms.Add(new SqlParameter(P_TIMESTAMP, req.Timestamp));
				if (req.CommentTime.HasValue)
				{
					cols.Append("," + COMMENTTIME);
					vals.Append("," + P_COMMENTTIME);
					parms.Add(new SqlParameter(P_COMMENTTIME, req.CommentTime.Value));
				}
				if (req.Source != null)
				{
					cols.Append("," + APPID);
					vals.Append("," + P_APPID);
					parms.Add(new SqlParameter(P_APPID, Prep(req.Source, 64)));
				}
				if (req.UserId != null)
				{
					cols.Append("," + USERID);
					vals.Append("," + P_USERID);
					parms.Add(new SqlParameter(P_USERID, Prep(req.UserId, 64)));
				}
				if (req.Email != null)
				{
					cols.Append("," + EMAIL);
					vals.Append("," + P_EMAIL);
					parms.Add(new SqlParameter(P_EMAIL, Prep(req.Email, 256)));
				}
				if (req.CommentType != null)
				{
					cols.Append("," + COMMENTTYPE);
					vals.Append("," + P_COMMENTTYPE);
					parms.Add(new SqlParameter(P_COMMENTTYPE, Prep(req.CommentType, 64)));
				}
				if (req.UserAgent != null)
				{
					cols.Append("," + USERAGENT);
					vals.Append("," + P_USERAGENT);
					parms.Add(new SqlParameter(P_USERAGENT, PrepPreservingEnds(req.UserAgent, 256)));
				}
				if (req.Comment != null)
				{
					cols.Append("," + COMMENT);
					vals.Append("," + P_COMMENT);
					parms.Add(new SqlParameter(P_COMMENT, Prep(req.Comment, int.MaxValue)));
				}
				StringBuilder sb = new StringBuilder();
				sb.Append("INSERT INTO " + APPCOMMENTS + " (");
				sb.Append(cols);
				sb.Append(") VALUES(");
				sb.Append(vals);
				sb.Append(")");
				conn = OpenConnection();
				comm = new SqlCommand(sb.ToString(), conn);
				comm.Parameters.AddRange(parms.ToArray());
				comm.ExecuteNonQuery();
			}
			catch { }
			finally
			{
				DisposeCommand(comm);
				CloseConnection(conn);
			}
		}

		private static void ProcessConcernRequest(DBRequest req, List<SqlParameter> parms)
		{
			SqlConnection conn = null;
			SqlCommand comm = null;
			try
			{
				// build a sql statement to insert a row into the Concerns table
				string s = INSERTCONCERN;
				SqlParameter timestamp = new SqlParameter(P_TIMESTAMP, req.Timestamp);
				SqlParameter machine = new SqlParameter(P_MACHINE, Prep(mHostName, 64));
				SqlParameter service = new SqlParameter(P_SERVICE, Prep(mTraceLogName, 64));
				SqlParameter source = new SqlParameter(P_SOURCE, Prep(req.Source, 64));
				SqlParameter severity = new SqlParameter(P_SEVERITY, Prep(req.Severity, 32));
				SqlParameter message = new SqlParameter(P_MESSAGE, Prep(req.Message, int.MaxValue));
				conn = OpenConnection();
				comm = new SqlCommand(s, conn);
				comm.Parameters.Add(timestamp);
				comm.Parameters.Add(machine);
				comm.Parameters.Add(service);
				comm.Parameters.Add(source);
				comm.Parameters.Add(severity);
				comm.Parameters.Add(message);
				comm.ExecuteNonQuery();
			}
			catch { }
			finally
			{
				DisposeCommand(comm);
				CloseConnection(conn);
			}
		}

		private static string Prep(string s, int maxlen)
		{
			if (s == null)
			{
				return "";
			}
			if (s.Length <= maxlen)
			{
				return s;
			}
			return s.Substring(0, maxlen);
		}

		private static string PrepPreservingEnds(string s, int maxlen)
		{
			if (s == null)
			{
				return "";
			}
			if (s.Length <= maxlen)
			{
				return s;
			}
			// get first half-1 and final half-1 parts of string
			int n = (maxlen-3)/2;
			string ss = s.Substring(0, n) + "..." + s.Substring(s.Length-n, n);
			return ss;
		}

		private static SqlConnection OpenConnection()
		{
			SqlConnection conn = new SqlConnection(mDBConnectionString);
			conn.Open();
			return conn;
		}

		private static void CloseConnection(SqlConnection connection)
		{
			if (connection != null)
			{
				try
				{
					connection.Close();
				}
				catch { }
			}
		}

		private static void CloseReader(SqlDataReader reader)
		{
			if (reader != null)
			{
				try
				{
					reader.Close();
				}
				catch { }
			}
		}

		private static void DisposeCommand(SqlCommand command)
		{
			if (command != null)
			{
				try
				{
					command.Dispose();
				}
				catch { }
			}
		}

		//
		//	worker objects we throw on a queue for the logging thread to process
		//
		class DBRequest
		{
			public DateTime Timestamp;
			public string Source;
			public string Severity;
			public string Message;

			private static Queue<DBRequest> Queue = null;
            private static object QueueLock = new Object();

            private static AutoResetEvent sQueuedEvent = null;
            public static AutoResetEvent QueuedEvent
            {
            	get
            	{
			        if (sQueuedEvent == null)
			        {
				        lock (QueueLock)
				        {
					        if (sQueuedEvent == null)
					        {
						        sQueuedEvent = new AutoResetEvent(false);
					        }
				        }
			        }
			        return sQueuedEvent;
			    }
            }

            public static DBRequest Next()
            {
            	lock (QueueLock)
            	{
            		if (Queue.Count == 0)
            		{
            			return null;
            		}
            		return Queue.Dequeue();
            	}
            }

			public DBRequest(string source, string severity, string message)
			{
				Timestamp = DateTime.Now.ToLocalTime();
				Source = source;
				Severity = severity;
				Message = message;
				QueueRequest();
			}

			protected DBRequest()
			{
			}

			protected void QueueRequest()
			{
				lock (QueueLock)
				{
					if (Queue == null)
					{
						Queue = new Queue<DBRequest>();
					}
					Queue.Enqueue(this);
				}
				QueuedEvent.Set();
			}
		}

		class AppErrRequest : DBRequest
		{
			public string UserId { get; private set; }
			public DateTime? ErrTime { get; private set; }
			public string ErrCode { get; private set; }
			public string Comment { get; private set; }
			public string UserAgent { get; private set; }

			public AppErrRequest(string appId, string userId, DateTime? errTime, string severity, string errCode, string comment, string message, string useragent)
			{
				Timestamp = DateTime.Now.ToLocalTime();
				Source = appId;
				UserId = userId;
				ErrTime = errTime;
				Severity = severity;
				ErrCode = errCode;
				Comment = comment;
				Message = message;
				UserAgent = useragent;

				QueueRequest();
			}
		}

		class AppCommentRequest : DBRequest
		{
			public string UserId { get; private set; }
			public string Email { get; private set; }
			public DateTime? CommentTime { get; private set; }
			public string CommentType { get; private set; }
			public string Comment { get; private set; }
			public string UserAgent { get; private set; }

			public AppCommentRequest(string appId, string userId, string email,
					DateTime? commentTime, string commentType, string comment, string useragent)
			{
				Timestamp = DateTime.Now.ToLocalTime();
				Source = appId;
				UserId = userId;
				Email = email;
				CommentTime = commentTime;
				CommentType = commentType;
				Comment = comment;
				UserAgent = useragent;
				Severity = null;
				Message = null;

				QueueRequest();
			}
		}

		class ConcernRequest : DBRequest
		{
			public ConcernRequest(string source, string severity, string message)
				: base(source, severity, message)
			{
			}
		}
	}
}
