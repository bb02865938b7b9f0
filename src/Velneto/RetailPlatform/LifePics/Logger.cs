/*
 * Writes the LifePics agent's log lines to two places: a trace file and the application event log.
 * The static constructor sets up both once, on first use of the class. It takes the file log's
 * folder, level and line limit, and the event log's minimum severity, from LifePicsConfigData.
 * Instance methods put their prefix in front of the message and then call the static methods.
 * Errors and exceptions always go to both logs. Info and warnings reach the event log only when
 * asked. Debug lines and XML dumps go only to the file.
 */
using System;
using System.Diagnostics;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.RetailPlatform.LifePics {
    internal class Logger
    {
        private static TraceLog s_fileLog;
        private static ILogEvent s_appEventLog;
        private string m_prefixString;

        static Logger()
        {
            s_fileLog = new TraceLog("LifePicsAgent");
            s_fileLog.SetDir(LifePicsConfigData.LogFileLocation);
            // The trace log gets its folder before Init. Its level and line limit are set after
            // Init and before Activate.
            s_fileLog.Init();
            s_fileLog.SetLoggingLevel(LifePicsConfigData.LogFileLevel);
            s_fileLog.SetMaxLinesPerFile(LifePicsConfigData.LogFileMaxLines);
            s_fileLog.Activate();

            EventSeverity minSeverity = LifePicsConfigData.APPEventLogLevel;
            // Events below minSeverity are left to the event logger to drop.
            s_appEventLog = GlobalEventLogger.GlobalLogger.GetEventLogger("LifePicsAgent", minSeverity);
        }

        // non-logging methods
        internal Logger( string prefixString )
        {
            // The prefix is used as it stands, with no separator added, so it should end with its
            // own spacing.
            m_prefixString = prefixString;
        }

        internal void LogDebug(string message) { S_LogDebug(m_prefixString + message); }
        internal void LogError(string message) { S_LogError(m_prefixString + message); }
        /// <summary>
        /// With no message, the prefix becomes the msg of the two-argument overload. That means
        /// even an empty prefix still writes " Exception-&gt; ".
        /// </summary>
        internal void LogException(System.Exception e) { S_LogException(e, m_prefixString); }
        internal void LogException(System.Exception e, string msg) { S_LogException(e, m_prefixString + msg); }
        internal void LogInfo(string message, bool appEventLog) { S_LogInfo(m_prefixString + message, appEventLog); }
        internal void LogWarning(string message, bool appEventLog) { S_LogWarning(m_prefixString + message, appEventLog); }

        // Logging methods
        internal static void S_LogDebug(string message)
        {
            s_fileLog.WriteTrace(message, MsgPrio.Debug);
        }
        internal static void S_LogError(string message)
        {
            s_fileLog.WriteTrace(message, MsgPrio.Error);
            s_appEventLog.LogEvent(EventSeverity.Error, message);
        }
        internal static void S_LogException(System.Exception e)
        {
            string exceptionString = e.ToString();
            s_fileLog.WriteTrace(exceptionString, MsgPrio.Error);
            s_appEventLog.LogEvent(EventSeverity.Error, exceptionString);
        }
        internal static void S_LogException(System.Exception e, string msg)
        {
            // e.ToString() includes the exception's type, message and stack trace.
            string exceptionString = msg + " Exception-> " + e.ToString();
            s_fileLog.WriteTrace(exceptionString, MsgPrio.Error);
            s_appEventLog.LogEvent(EventSeverity.Error, exceptionString);
        }
        internal static void S_LogInfo(string message, bool appEventLog)
        {
            s_fileLog.WriteTrace(message, MsgPrio.Info);
            if (appEventLog)
            {
                s_appEventLog.LogEvent(EventSeverity.Informational, message);
            }
        }
        internal static void S_LogWarning(string message, bool appEventLog)
        {
            s_fileLog.WriteTrace(message, MsgPrio.Warning);
            if (appEventLog) {
                s_appEventLog.LogEvent(EventSeverity.Warning, message);
            }
        }
        internal static void S_LogXmlInfo(string message)
        {
            // increase the default spacing for better readability
            string output = Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + "<textarea readonly rows=\"6\" cols=\"80\">" + message + "</textarea>" +
                Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;

            s_fileLog.WriteTrace(output, MsgPrio.Info);
        }
    }
}
