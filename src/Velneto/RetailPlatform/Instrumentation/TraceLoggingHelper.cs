/*
 * Front end over a TraceLog that formats messages, adds an optional prefix and also sends chosen
 * levels to an application event logger. A helper built from trace settings owns its TraceLog,
 * configures it and starts it. A helper built from another helper plus a prefix owns nothing and
 * forwards every call to that helper, using its own prefix. Each Log method maps to a fixed
 * MsgPrio and EventSeverity pair and ends in LogMessage, which writes the trace and, when asked
 * and configured, the event log. Formatting and writing failures are swallowed, so logging does
 * not throw to callers.
 */
using Velneto.RetailPlatform.Logging;
using System;
using System.IO;
using System.Text;

namespace Velneto.RetailPlatform.Instrumentation
{
    
    public class TraceLoggingHelper : ITraceLoggingHelper
    {
        // Can do all logging as an InnerLogger
        private TraceLoggingHelper _innerLoggingHelper = null;
        /// <summary>
        /// Null in a forwarding helper, so every path must route to the inner helper before
        /// touching it.
        /// </summary>
        private TraceLog _fileLog = null;
        /// <summary>
        /// Set only by the constructors that take an appLogSource; otherwise event-log output is
        /// skipped.
        /// </summary>
        private ILogEvent _appEventLog = null;
        private LogMode _logMode;          //if logmode == BY_COUNT)"MaxTraceLogFiles" define maximum number of file trace logs
                                            //if logmode == BY_AGE )"MaxTraceLogFiles" define number of days for the how long keep the trace logs
        private string _prefixString;


        #region Constructors
        /// <summary>
        /// Order matters. Directory and retention go to the TraceLog before Init because Init opens
        /// the first file through the supplier, and Activate comes last because WriteTrace ignores
        /// entries until then. The same number counts files in BY_COUNT and days otherwise, so 7
        /// keeps seven files or seven days.
        /// </summary>
        public TraceLoggingHelper(string traceLogName, string traceLogDir, MsgPrio traceLogLevel, LogMode logMode, int maxDaysOrFilesDependingOnLogMode,
            int maxLinesPerTraceLogFile)
        {
            _logMode = logMode;
            _fileLog = new TraceLog(logMode, traceLogName);

            // Ensures the directory ends in the platform separator before the supplier uses it.
            _fileLog.SetDir(AddDirectorySeparator(traceLogDir));

            if (_logMode == LogMode.BY_COUNT)
            {
                _fileLog.MaxFilesCount = maxDaysOrFilesDependingOnLogMode;
            }
            else
            {
                _fileLog.RetentionTime = TimeSpan.FromDays(maxDaysOrFilesDependingOnLogMode);
            }

            _fileLog.Init();
            _fileLog.SetLoggingLevel(traceLogLevel);
            _fileLog.SetMaxLinesPerFile(maxLinesPerTraceLogFile);
            _fileLog.Activate();
        }

        public TraceLoggingHelper(string traceLogName, string traceLogDir, MsgPrio traceLogLevel, int maxTraceLogFiles,
            int maxLinesPerTraceLogFile)
            : this(traceLogName, traceLogDir, traceLogLevel, LogMode.BY_COUNT, maxTraceLogFiles, maxLinesPerTraceLogFile)
        {
        }

        public TraceLoggingHelper(string traceLogName, string traceLogDir, MsgPrio traceLogLevel, LogMode logMode, int maxDaysOrFilesDependingOnLogMode,
            int maxLinesPerTraceLogFile, string appLogSource, EventSeverity appLogLevel)
            : this(traceLogName, traceLogDir, traceLogLevel, logMode, maxDaysOrFilesDependingOnLogMode, maxLinesPerTraceLogFile)
        {
            // The event logger comes from the process-wide GlobalEventLogger for the given source
            // and level.
            _appEventLog = GlobalEventLogger.GlobalLogger.GetEventLogger(appLogSource, appLogLevel);
        }

        public TraceLoggingHelper(String traceLogName, string traceLogDir, MsgPrio traceLogLevel, int maxTraceLogFiles,
            int maxLinesPerTraceLogFile, string appLogSource, EventSeverity appLogLevel)
            : this(traceLogName, traceLogDir, traceLogLevel, LogMode.BY_COUNT, maxTraceLogFiles, maxLinesPerTraceLogFile, appLogSource, appLogLevel)
        {
        }

        /// <summary>
        /// Forwarding helper with no TraceLog or event logger of its own; messages go to
        /// actualLogger with this instance's prefix.
        /// </summary>
        public TraceLoggingHelper(TraceLoggingHelper actualLogger, string prefix)
        {
            _innerLoggingHelper = actualLogger;
            PrefixString = prefix;
        }


        #endregion


        public LogMode LoggingMode
        {
            get
            {
                if (_innerLoggingHelper != null)
                {
                    return _innerLoggingHelper.LoggingMode;
                }
 
                return _logMode;
            }
        }


        /// <summary>
        /// Applies new limits to the owning helper. The mode cannot change, so the number is read
        /// as files or days according to the mode given at construction.
        /// </summary>
        public void UpdateLogFileParams(MsgPrio traceLogLevel, int maxDaysOrFilesDependingOnLogMode,
            int maxLinesPerTraceLogFile, EventSeverity appLogLevel)
        {
            if (_innerLoggingHelper != null)
            {
                _innerLoggingHelper.UpdateLogFileParams(traceLogLevel, maxDaysOrFilesDependingOnLogMode, maxLinesPerTraceLogFile, appLogLevel);
                return;
            }

            _fileLog.SetLoggingLevel(traceLogLevel);
            _fileLog.SetMaxLinesPerFile(maxLinesPerTraceLogFile);

            if (_logMode == LogMode.BY_COUNT)
            {
                _fileLog.MaxFilesCount = maxDaysOrFilesDependingOnLogMode;
            }
            else
            {
                _fileLog.RetentionTime = TimeSpan.FromDays(maxDaysOrFilesDependingOnLogMode);
            }

            if (_appEventLog != null)
            {
                _appEventLog.LoggingLevel = appLogLevel; 
            }
        }


        public string PrefixString
        {
            get
            {
                return _prefixString;
            }

            // Non-empty prefixes end in whitespace: "Cart" becomes "Cart ", "Cart: " stays as it
            // is, and null and "" are kept.
            set
            {
                if (value == null)
                {
                    _prefixString = null;
                }
                else if (value.Length == 0)
                {
                    _prefixString = "";
                }
                else if (char.IsWhiteSpace(value[value.Length - 1]))
                {
                    _prefixString = value;
                }
                else
                {
                    _prefixString = value + " ";
                }
            }
        }


        /// <summary>
        /// Formats only when args are given, so a message without args may keep literal braces; if
        /// String.Format fails, the raw format is kept. Example: prefix "Cart ", format "item {0}"
        /// and args {5} give "Cart item 5".
        /// </summary>
        internal string FormatMsg(string prefix, string format, params object[] args)          // format = "(xxx -=-> {0}, {1}, {2})"
        {
            string myMessage = format;

            try
            {
                if (args != null && args.Length > 0)
                {
                    myMessage = String.Format(format, args);                      // myMessage = (xxx -=-> mm,nn,nn)
                }

            }
            catch { }

            try
            {
                if (prefix != null && prefix.Length > 0)
                {
                    myMessage = prefix + myMessage;
                }
            }
            catch { }

            return myMessage;
        }


        /// <summary>
        /// Runs on the owning helper, since forwarding helpers call it on their inner helper.
        /// TraceLog does the priority filtering, and the event log is written only when logToAppLog
        /// is true and a logger exists.
        /// </summary>
        internal void LogMessage(MsgPrio prio, EventSeverity severity, bool logToAppLog, string prefix, string format, params object[] args)
        {
            try
            {
                string myMessage = FormatMsg(prefix, format, args);

                _fileLog.WriteTrace(myMessage, prio);

                if (logToAppLog && _appEventLog != null)
                {
                    _appEventLog.LogEvent(severity, myMessage);
                }
            }
            catch { }
        }


        /// <summary>
        /// Null or empty paths are returned unchanged.
        /// </summary>
        private string AddDirectorySeparator(string path)
        {
            if (path == null || path.Length == 0)
            {
                return path;
            }

            if (path[path.Length - 1] != System.IO.Path.DirectorySeparatorChar)
            {
                return path + System.IO.Path.DirectorySeparatorChar;
            }

            return path;
        }


        #region ITraceLog Members

        /// <summary>
        /// Errors always go to the event log as well.
        /// </summary>
        public void LogError(string format, params object[] args)
        {
            // Picks the owning helper while keeping this instance's prefix.
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            logger.LogMessage(MsgPrio.HIGH, EventSeverity.Error, true, _prefixString, format, args);
        }

        public void LogErr(string format, params object[] args)
        {
            LogError(format, args);
        }

        public void LogException(Exception e)
        {
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            // e.ToString() carries the exception type, message and stack trace into both outputs.
            logger.LogMessage(MsgPrio.HIGH, EventSeverity.Error, true, _prefixString, " Exception-> " + e.ToString());
        }

        public void LogException(Exception e, string format, params object[] args)
        {
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            // The prefix is already applied during formatting, so null is passed to avoid adding
            // it twice.
            logger.LogMessage(MsgPrio.HIGH, EventSeverity.Error, true, null, FormatMsg(_prefixString, format, args) + " Exception-> " + e.ToString());
        }

        public void LogWarning(bool logToAppLogToo, string format, params object[] args)
        {
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            logger.LogMessage(MsgPrio.WARNING, EventSeverity.Warning, logToAppLogToo, _prefixString, format, args);
        }

        /// <summary>
        /// Warnings, info and concerns default to also going to the event log; debug defaults to
        /// the trace file only.
        /// </summary>
        public void LogWarning(string format, params object[] args)
        {
            LogWarning(true, format, args);
        }

        public void LogWarn(string format, params object[] args)
        {
            LogWarning(true, format, args);
        }

        public void LogInfo(bool logToAppLogToo, string format, params object[] args)
        {
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            logger.LogMessage(MsgPrio.LOW, EventSeverity.Informational, logToAppLogToo, _prefixString, format, args);
        }

        public void LogInfo(string format, params object[] args)
        {
            LogInfo(true, format, args);
        }

        public void LogDebug(bool logToAppLogToo, string format, params object[] args)
        {
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            logger.LogMessage(MsgPrio.VERBOSE, EventSeverity.Debug, logToAppLogToo, _prefixString, format, args);
        }

        public void LogDebug(string format, params object[] args)
        {
            LogDebug(false, format, args);
        }

        /// <summary>
        /// Wraps the formatted text, without a prefix, in a read-only HTML textarea with blank
        /// lines around it so it shows as a block in the trace file; it is never sent to the event
        /// log.
        /// </summary>
        public void LogXmlInfo(string format, params object[] args)
        {
            string myMessage = Environment.NewLine + Environment.NewLine + Environment.NewLine +
                Environment.NewLine + "<textarea readonly rows=\"6\" cols=\"80\">" + FormatMsg(null, format, args) + 
                "</textarea>" + Environment.NewLine + Environment.NewLine +
                Environment.NewLine + Environment.NewLine;

            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            logger.LogMessage(MsgPrio.VERBOSE, EventSeverity.Debug, false, null, myMessage);
        }

        public void LogConcern(bool logToAppLogToo, string format, params object[] args)
        {
            TraceLoggingHelper logger = (_innerLoggingHelper != null) ? _innerLoggingHelper : this;
            logger.LogMessage(MsgPrio.CONCERN, EventSeverity.Warning, logToAppLogToo, _prefixString, format, args);
        }

        public void LogConcern(string format, params object[] args)
        {
            LogConcern(true, format, args);
        }


        /// <summary>
        /// Capture is registered on the owning helper's TraceLog for the calling thread, so
        /// EndCapture must be called from that same thread.
        /// </summary>
        public void BeginCapture(StringBuilder sb)
        {
            if (_innerLoggingHelper != null)
            {
                _innerLoggingHelper.BeginCapture(sb);
                return;
            }
            _fileLog.BeginCapture(sb);
        }

        public void BeginCapture(StringBuilder sb, bool capturePriority, bool captureDateTime)
        {
            if (_innerLoggingHelper != null)
            {
                _innerLoggingHelper.BeginCapture(sb, capturePriority, captureDateTime);
                return;
            }
            _fileLog.BeginCapture(sb, capturePriority, captureDateTime);
        }

        /// <summary>
        /// Logs (debug) that a call was entered.
        /// </summary>
        public void LogEntering(string callStr)
        {
            LogDebug("Entering {0}", callStr);
        }

        /// <summary>
        /// Logs (debug) that the call was left, with an optional addition.
        /// </summary>
        public void LogLeaving(string optionalAddlStr = null)
        {
            // An empty addition uses the plain "Leaving" format, so the null argument is ignored:
            // null gives "Leaving" and "ok" gives "Leaving ok".
            LogDebug(string.IsNullOrEmpty(optionalAddlStr) ? "Leaving" : "Leaving {0}", optionalAddlStr);
        }

        /// <summary>
        /// Returns the calling thread's buffer from the owning TraceLog, or null if none was
        /// registered.
        /// </summary>
        public StringBuilder EndCapture()
        {
            if (_innerLoggingHelper != null)
            {
                return _innerLoggingHelper.EndCapture();
            }
            return _fileLog.EndCapture();
        }


        #endregion
    }
}
