namespace Velneto.RetailPlatform.WebApp
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    using Velneto.RetailPlatform.Instrumentation;

    public static class Logger
    {
        #region Fields ...................................................................................................

        private const string _relativeLoggingPath = @":\temp";

        private static string _loggingPath;

        private static ITraceLog2 _tLogApiReq;

        private static ITraceLog2 _tLogSolrerioOrderReq;

        private static ITraceLog2 _tLogWebNavigated;

        private static ITraceLog2 _tLog;
        #endregion

        #region Properties ...............................................................................................

        private static string LoggingPath
        {
            get
            {
                if (string.IsNullOrEmpty(_loggingPath))
                {
                    _loggingPath = @"E" + _relativeLoggingPath;
                    if (Directory.Exists(_loggingPath))
                    {
                        _loggingPath += @"\WebAppLogs";
                    }
                    else
                    {
                        _loggingPath = @"C:\temp\WebAppLogs"; // falback
                    }
                }
                return _loggingPath;
            }
        }

        private static ITraceLog2 ApiRequestLog
        {
            get
            {
                if (_tLogApiReq == null)
                {
                   _tLogApiReq = GetTimeLog("WebApp_API", 30, 5000);
                }

                return _tLogApiReq;
            }
        }

        private static ITraceLog2 SolrerioOrderLog
        {
            get
            {
                if (_tLogSolrerioOrderReq == null)
                {
                   _tLogSolrerioOrderReq = GetTimeLog("WebApp_SOLRERIO", 30, 5000);
                }

                return _tLogSolrerioOrderReq;
            }
        }

        private static ITraceLog2 WebNavigatedLog
        {
            get
            {
                if (_tLogWebNavigated == null)
                {
                   _tLogWebNavigated = GetFilesLog("WebApp_WEB", 2, 5000);
                }

                return _tLogWebNavigated;
            }
        }

        private static ITraceLog2 TLog
        {
            get
            {
                if (_tLog == null)
                {
                   _tLog = GetFilesLog("WebApp", 2, 10000);
                }

                return _tLog;
            }
        }
        #endregion

        #region Public Methods ...........................................................................................

        /// <summary>
        /// Describes the severity of a log message
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// Logs a trivial state
            /// </summary>
            Debug,
            /// <summary>
            /// Logs an important state
            /// </summary>
            Info,
            /// <summary>
            /// Logs a warning (not an error)
            /// </summary>
            Warning,
            /// <summary>
            /// Logs a handled error condition 
            /// </summary>
            Error,
            /// <summary>
            /// Logs an unhandled exception 
            /// </summary>
            Exception,
            /// <summary>
            /// The web app order's (275) spelling of Debug
            /// </summary>
            Trivial = Debug
        }

        /// <summary>
        /// Sends information about an API request attempt to the Log
        /// </summary>
        /// <param name="level">Log-Level to record (see LogLevel)</param>
        /// <param name="endpoint">the endpoint we were trying to access, e.g. "devices"</param>
        /// <param name="method">the Http method, e.g. POST, GET, DELETE</param>
        /// <param name="uri">the complete URL Request for the API</param>
        public static void ApiRequest(LogLevel level, string endpoint, string method, string uri)
        {
            ApiRequest(level, endpoint, method, uri, (string)null, (Exception)null);
        }

        /// <summary>
        /// Sends information about an API request attempt to the Log
        /// </summary>
        /// <param name="level">Log-Level to record (see LogLevel)</param>
        /// <param name="endpoint">the endpoint we were trying to access, e.g. "devices"</param>
        /// <param name="method">the Http method, e.g. POST, GET, DELETE</param>
        /// <param name="uri">the complete URL Request for the API</param>
        /// <param name="ex">an Exception if thrown in this context</param>
        public static void ApiRequest(LogLevel level, string endpoint, string method, string uri, Exception ex)
        {
            ApiRequest(level, endpoint, method, uri, (string)null, ex);
        }

        /// <summary>
        /// Sends information about an API request attempt to the Log
        /// </summary>
        /// <param name="level">Log-Level to record (see LogLevel)</param>
        /// <param name="endpoint">the endpoint we were trying to access, e.g. "devices"</param>
        /// <param name="method">the Http method, e.g. POST, GET, DELETE</param>
        /// <param name="uri">the complete URL Request for the API</param>
        /// <param name="message">a message about the Request</param>
        public static void ApiRequest(LogLevel level, string endpoint, string method, string uri, string message)
        {
            ApiRequest(level, endpoint, method, uri, message, (Exception)null);
        }

        /// <summary>
        /// Sends information about an API request attempt to the Log
        /// </summary>
        /// <param name="level">Log-Level to record (see LogLevel)</param>
        /// <param name="endpoint">the endpoint we were trying to access, e.g. "devices"</param>
        /// <param name="method">the Http method, e.g. POST, GET, DELETE</param>
        /// <param name="uri">the complete URL Request for the API</param>
        /// <param name="message">a message about the Request</param>
        /// <param name="ex">an Exception if thrown in this context</param>
        public static void ApiRequest(LogLevel level, string endpoint, string method, string uri, string message, Exception ex)
        {
            try
            {
                var r = new StringBuilder();
                r.Append(BuildField(isFirstField: true, message: "/" +  endpoint.TrimStart('/'), fieldLength: 20));
                r.Append(BuildField(method.ToUpper(), 6));
                r.Append(BuildField(uri));
                r.Append(BuildField(message));
                r.Append(BuildField(ex != null ? ex.ToString() : string.Empty));
                r.Append(" |");
                if (level == LogLevel.Error || level == LogLevel.Exception)
                {
                    LogMessage(ApiRequestLog, "API", level, r.ToString(), new StackTrace(skipFrames: 1, fNeedFileInfo: true), ex);
                }
                else
                {
                    LogMessage(ApiRequestLog, "API", level, r.ToString(), (StackTrace)null, ex);
                }
            }
            catch
            {
                //don't let exceptions in the logging managemment code propagate out to the Business Logic
            }
        }

        public static void ApiRequest(LogLevel level, string endpoint, string method, Uri uri)
        {
            ApiRequest(level, endpoint, method, uri.ToString(), (string)null, (Exception)null);
        }

        public static void ApiRequest(LogLevel level, string endpoint, string method, Uri uri, Exception ex)
        {
            ApiRequest(level, endpoint, method, uri.ToString(), (string)null, ex);
        }

        public static void ApiRequest(LogLevel level, string endpoint, string method, Uri uri, string message)
        {
            ApiRequest(level, endpoint, method, uri.ToString(), message);
        }

        public static void ApiRequest(LogLevel level, string endpoint, string method, Uri uri, string message, Exception ex)
        {
            ApiRequest(level, endpoint, method, uri.ToString(), message, ex);
        }

        /// <summary>
        /// Sends information about a SOLRERIO order request to the Log
        /// </summary>
        public static void SolrerioRequest(bool success, string srcApp, string uri, string message)
        {
            try
            {
                var r = new StringBuilder();
                r.Append(BuildField(isFirstField: true, message: success ? "success" : "FAILED", fieldLength: 7));
                r.Append(BuildField(srcApp));
                r.Append(BuildField(uri));
                r.Append(BuildField(message));
                LogMessage(SolrerioOrderLog, "SOLRERIO", success ? LogLevel.Info : LogLevel.Error, r.ToString());
            }
            catch
            {
                //don't let exceptions in the logging managemment code propagate out to the Business Logic
            }
        }

        /// <summary>
        /// Sends information about a user navigation event to the Log
        /// </summary>
        /// <param name="uri">the complete URL where the User Navigated</param>
        public static void WebNavigated(string uri)
        {
            WebNavigated(200, uri, (string)null);
        }

        /// <summary>
        /// Sends information about a user navigation event to the Log
        /// </summary>
        /// <param name="uri">the complete URL where the User Navigated</param>
        /// <param name="message">a message about the occurrence</param>
        public static void WebNavigated(string uri, string message)
        {
            WebNavigated(200, uri, message);
        }

        /// <summary>
        /// Sends information about a user navigation event to the Log
        /// </summary>
        /// <param name="httpStatus">the status of the HTTP transaction (number)</param>
        /// <param name="uri">the complete URL where the User Navigated</param>
        public static void WebNavigated(int httpStatus, string uri)
        {
            WebNavigated(httpStatus, uri, (string)null);
        }

        /// <summary>
        /// Sends information about a user navigation event to the Log
        /// </summary>
        /// <param name="httpStatus">the status of the HTTP transaction (number)</param>
        /// <param name="uri">the complete URL where the User Navigated</param>
        /// <param name="message">a message about the occurrence</param>
        public static void WebNavigated(int httpStatus, string uri, string message)
        {
            WebNavigated(httpStatus < 100 || 400 <= httpStatus ? LogLevel.Error : LogLevel.Info, httpStatus, uri, message);
        }

        /// <summary>
        /// Sends information about a user navigation event to the Log
        /// </summary>
        /// <param name="level">Log-Level to record (see LogLevel)</param>
        /// <param name="httpStatus">the status of the HTTP transaction (number)</param>
        /// <param name="uri">the complete URL where the User Navigated</param>
        /// <param name="message">a message about the occurrence</param>
        public static void WebNavigated(LogLevel level, int httpStatus, string uri, string message)
        {
            try
            {
                var r = new StringBuilder();
                r.Append(BuildField(isFirstField: true, message: 0 < httpStatus ? httpStatus.ToString("000") : "200", fieldLength: 3));
                r.Append(BuildField(uri));
                r.Append(BuildField(message));
                LogMessage(WebNavigatedLog, "WEB.", level, r.ToString());
            }
            catch
            {
                //don't let exceptions in the logging managemment code propagate out to the Business Logic
            }
        }

        public static void LogError(string message, params object[] args)
        {
            LogMessage(TLog, (string)null, LogLevel.Error, string.Format(message, args), new StackTrace(skipFrames: 1, fNeedFileInfo: true), (Exception)null);
        }

        public static void LogError(string message, Exception ex, params object[] args)
        {
            LogMessage(TLog, (string)null, LogLevel.Error, string.Format(message, args), new StackTrace(skipFrames: 1, fNeedFileInfo: true), ex);
        }

        public static void LogWarning(string message, params object[] args)
        {
            LogMessage(TLog, logId: null, level: LogLevel.Warning, message: string.Format(message, args), stack: null, ex: null);
        }

        public static void LogImportant(string message, params object[] args)
        {
            TLog.WriteTrace(string.Format(message, args), MsgPrio.LOW);
        }

        public static void LogTrivial(string message, params object[] args)
        {
            LogMessage(TLog, (string)null, LogLevel.Debug, string.Format(message, args), (StackTrace)null, (Exception)null);
        }

        public static void LogRemark(string message, params object[] args)
        {
            TLog.WriteTrace(string.Format(message, args), MsgPrio.HIGH);
        }

        public static void LogMarker(string message, params object[] args)
        {
            TLog.WriteTrace(string.Format(message, args), MsgPrio.TRACE);
        }
        #endregion

        #region Private Methods ..........................................................................................

        private static ITraceLog2 GetFilesLog(string name, int maxFiles, int maxLines)
        {
            ITraceLog2 log = new TraceLog(LogMode.MULTIFILE, name);
            log.MaxFilesCount   = maxFiles;
            log.MaxLinesPerFile = maxLines;
            log.SetDir(LoggingPath);
            log.LoggingLevel = MsgPrio.DEBUG;
            log.IsBackground = true;
            log.Init();
            log.Activate();
            return log;
        }

        private static ITraceLog2 GetTimeLog(string name, int maxDays, int maxLines)
        {
            ITraceLog2 log = new TraceLog(LogMode.COMMON, name);
            log.RetentionTime = TimeSpan.FromDays(maxDays);
            log.MaxLinesPerFile = maxLines;
            log.SetDir(LoggingPath);
            log.LoggingLevel = MsgPrio.DEBUG;
            log.IsBackground = true;
            log.Init();
            log.Activate();
            return log;
        }

        #endregion

        #region Private Methods ..........................................................................................

        /// <summary>
        /// Constructs a field (Text with a left border).
        /// </summary>
        /// <param name="message">text to be added</param>
        /// <returns>field</returns>
        private static string BuildField(string message)
        {
            return BuildField(false, message, -1);
        }

        /// <summary>
        /// Constructs a field (Text with a left border).
        /// </summary>
        /// <param name="message">text to be added</param>
        /// <param name="fieldLength">if greater zero, string with fixed length</param>
        /// <returns>field</returns>
        private static string BuildField(string message, sbyte fieldLength)
        {
            return BuildField(false, message, fieldLength);
        }

        /// <summary>
        /// Constructs a field (Text with a left border).
        /// </summary>
        /// <param name="message">text to be added</param>
        /// <param name="isFirstField">a separation character will be added, if not the first field</param>
        /// <returns>field</returns>
        private static string BuildField(bool isFirstField, string message)
        {
            return BuildField(isFirstField, message, -1);
        }

        /// <summary>
        /// Constructs a field (Text with a left border).
        /// </summary>
        /// <param name="message">text to be added</param>
        /// <param name="isFirstField">a separation character will be added, if not the first field</param>
        /// <param name="fieldLength">if greater zero, string with fixed length</param>
        /// <returns>field</returns>
        private static string BuildField(bool isFirstField, string message, sbyte fieldLength)
        {
            var field = new StringBuilder();

            if ( ! isFirstField)
            {
                field.Append(" | ");
            }

            if (0 < fieldLength)
            {
                field.AppendFormat("{0,-" + fieldLength + "}", message);
            }
            else
            {
                field.Append(message);
            }

            return field.ToString();
        }

        private static void LogRemark(ITraceLog2 log, string message, params object[] args)
        {
            log.WriteTrace(string.Format(message, args), MsgPrio.HIGH);
        }

        private static void LogMarker(ITraceLog2 log, string message, params object[] args)
        {
            log.WriteTrace(string.Format(message, args), MsgPrio.TRACE);
        }

        private static void LogMessage(ITraceLog2 log, string logId, LogLevel level, string message)
        {
            LogMessage(log, logId, level, message, (StackTrace)null, (Exception)null);
        }

        private static void LogMessage(ITraceLog2 log, string logId, LogLevel level, string message, StackTrace stack, Exception ex)
        {
            try
            {
                var r = new StringBuilder();
                r.AppendLine(string.IsNullOrWhiteSpace(logId) ? message : logId + " | " + message);
                if (stack != null)
                {
                    r.AppendLine(stack.ToString());
                }
                var prio = MsgPrio.DEBUG;
                switch (level)
                {
                    case LogLevel.Debug:
                        prio = MsgPrio.DEBUG;
                        break;
                    case LogLevel.Info:
                        prio = MsgPrio.LOW;
                        break;
                    case LogLevel.Warning:
                        prio = MsgPrio.CRITERR;
                        break;
                    case LogLevel.Error:
                    case LogLevel.Exception:
                        prio = MsgPrio.ERR;
                        if (ex != null)
                        {
                            r.Append(Environment.NewLine); // yes Environment.NewLine
                            r.Append(ex.ToString());
                        }
                        break;
                }
                log.WriteTrace(r.ToString(), prio);

                if (log != TLog)
                {
                    TLog.WriteTrace(r.ToString(), prio);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
