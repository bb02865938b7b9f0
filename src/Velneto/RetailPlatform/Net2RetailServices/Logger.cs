using System;
using System.Linq;
using System.Text;

using Velneto.RetailPlatform.Instrumentation;

using LogSev = Velneto.RetailPlatform.Logging.EventSeverity;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class Logger : ITraceLoggingHelper
    {
        // A little singleton pattern style helper code to make sure
        // only singleton exists.
        //
        #region TraceLoggingHelper singleton Helpers
        private const string mConfigKey = "Net2RetailStatic\\Logging";
        private static TraceLoggingHelper mActualLogger = null;

        static Logger()
        {
            // Create a static/singleton TraceLoggingHelper here to get all the
            // configured settings for tracing and app logging.  This will be used when
            // we create new instances of Logger below...  
            LogMode logMode = TraceLogMode;     // Pull this val into a local var since we need it several times and it purposely does NOT cache...
            mActualLogger = new TraceLoggingHelper(TraceLogName, TraceLogDir,
                                TraceLogLevel, logMode,
                                logMode == LogMode.BY_TIME ? MaxTraceLogDays : MaxTraceLogFiles,
                                MaxLinesPerTraceLog, // max lines / this file
                                AppLogSource, AppLogLevel);
        }
        #endregion


        // Our thing is connecting two singletons.  A singleton of OURS with a
        // member of the interface impl of internal/private RP code.  To confuse
        // matters all singletons in this project are a bit thread-specific.
        private TraceLoggingHelper mLog;     // Reference our internal/private implementation...
        public Logger(string prefixString)
        {
            // Notice we don't call UpdateLogFileParams in the below c'tor.  We want to do this to update the config
            // settings after we create an instance...
            mLog = new TraceLoggingHelper(mActualLogger, prefixString);
        }

        public static void UpdateLoggingParams()
        {
            mActualLogger.UpdateLogFileParams(TraceLogLevel, mActualLogger.LoggingMode == LogMode.BY_TIME ? MaxTraceLogDays : MaxTraceLogFiles, MaxLinesPerTraceLog, AppLogLevel);
        }


        //
        // Here are some utilties to pull config params from our storage
        //
        #region Config Value Utils
        static private string TraceLogName
        {
            get { return Cfg.GetString(mConfigKey, "TraceLogName", "Net2RetailServices"); }
        }
        static private string TraceLogDir
        {
            get { return PathAccessor.Qualify(Cfg.GetString(mConfigKey, "TraceLogDir", "{system-base-root}\\Temp\\Net2RetailLogs"), true); }
        }
        static private MsgPrio TraceLogLevel
        {
            get { return String2MsgPrio(Cfg.GetString(mConfigKey, "TraceLogLevel", "NORMAL")); }
        }
        static private LogMode TraceLogMode
        {
            get
            {
                string cfgString = Cfg.GetString(mConfigKey, "TraceLogMode", "BY_TIME");
                LogMode logMode = LogMode.BY_TIME;      // DEFAULT VALUE
                try
                {
                    logMode = (LogMode)Enum.Parse(typeof(LogMode), cfgString, false);
                }
                catch
                {
                }
                return logMode;
            }
        }
        static private int MaxTraceLogFiles
        {
            get { return Cfg.GetInt(mConfigKey, "TraceLogMaxFiles", 10); }
        }
        static private int MaxTraceLogDays
        {
            get { return Cfg.GetInt(mConfigKey, "TraceLogMaxDays", 3); }
        }
        static private int MaxLinesPerTraceLog
        {
            get { return Cfg.GetInt(mConfigKey, "TraceLogMaxLinesPerFile", 5000); }
        }
        static private string AppLogSource
        {
            get { return Cfg.GetString(mConfigKey, "AppLogSource", "Net2RetailServices"); }
        }
        static private LogSev AppLogLevel
        {
            get { return String2EventSeverity(Cfg.GetString(mConfigKey, "AppLogLevel", "Warning")); }
        }
        #endregion


        //
        // A couple of helper convert funcs
        //
        #region Utils: String2MsgPrio, String2EventSeverity
        private static MsgPrio String2MsgPrio(string val)
        {
            if (null != val && 0 < val.Length)
            {
                try
                {
                    // WARNING!! We found in the past that TraceLoggingHelper's support of MSGPRIO.DEBUG did NO good since MSGPRIO.DEBUG
                    // is INCLUDED in the MSGPRIO.NORMAL priority.
                    return (MsgPrio)Enum.Parse(typeof(MsgPrio), val);
                }
                catch
                {
                }
            }
            return MsgPrio.NORMAL;
        }

        private static LogSev String2EventSeverity(string val)
        {
            if (null != val && 0 < val.Length)
            {
                try
                {
                    return (LogSev)Enum.Parse(typeof(LogSev), val);
                }
                catch
                {
                }
            }
            return LogSev.Warning;
        }
        #endregion


        //
        // TraceLogLoggingHelper Wrappers
        //
        #region TraceLoggingHelper simple wrappers...
        public void LogDebug(string format, params object[] args)
        {
            mLog.LogDebug(false, format, args);
        }

        public void LogErr(string format, params object[] args)
        {
            mLog.LogError(format, args);
        }

        public void LogException(Exception ex)
        {
            mLog.LogException(ex);
        }
        public void LogException(Exception ex, string format, params object[] args)
        {
            mLog.LogException(ex, format, args);
        }

        public void LogInfo(string format, params object[] args)
        {
            mLog.LogInfo(true, format, args);
        }

        public void LogWarn(string format, params object[] args)
        {
            mLog.LogWarning(true, format, args);
        }

        public void LogXmlInfo(string format, params object[] args)
        {
            mLog.LogXmlInfo(format, args);
        }

        public void LogConcern(string format, params object[] args)
        {
            mLog.LogConcern(format, args);
        }

        public void LogEntering(string callStr)
        {
            mLog.LogEntering(callStr);
        }

        public void LogLeaving(string optionalAddlStr = null)
        {
            mLog.LogLeaving(optionalAddlStr);
        }

        public void BeginCapture(StringBuilder sb, bool bCapturePriority = true, bool bCaptureDateTime = true)
        {
            mLog.BeginCapture(sb, bCapturePriority, bCaptureDateTime);
        }

        public StringBuilder EndCapture()
        {
            return mLog.EndCapture();
        }
        #endregion
    }
}
