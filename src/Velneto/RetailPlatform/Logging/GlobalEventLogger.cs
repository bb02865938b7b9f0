/*
 * Keeps one process-wide logger that filters events by a level kept for each source, and writes
 * the events that pass to Trace and to a text log file. One lock guards both the level dictionary
 * and the one-time set-up of the file logger. The formatting overloads check the level before
 * formatting and then call the plain overload. The plain overload checks the level again, adds a
 * timestamp, writes to Trace and hands the line to the file logger. If there is no system base or
 * the set-up throws, events still reach Trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Logging
{
    /// <summary>
    /// The process-wide logger behind every ILogEvent and LoggingHelper. It keeps the log level of each
    /// source and writes each event that passes its source's level to the program's log file,
    /// {system-base}\logs\&lt;program&gt;.log (no file when there is no system base).
    /// </summary>
    public sealed class GlobalEventLogger : IGlobalLogEvent
    {
        private const string LOG_FOLDER = "logs";
        private const EventSeverity DEFAULT_LEVEL = EventSeverity.Informational;

        /// <summary>
        /// The constructor is private, so this static instance is the only one.
        /// </summary>
        private static readonly GlobalEventLogger mInstance = new GlobalEventLogger();

        /// <summary>
        /// A source with no entry here uses DEFAULT_LEVEL; a null source name is stored under "".
        /// </summary>
        private readonly Dictionary<string, EventSeverity> mLevels = new Dictionary<string, EventSeverity>();
        private readonly object mLock = new object();
        private ILogger mLogger;
        /// <summary>
        /// This flag is set before the set-up is tried, so a failed set-up is never tried again.
        /// </summary>
        private bool mLoggerSetUp;

        private GlobalEventLogger()
        { }

        /// <summary>
        /// The one global logger.
        /// </summary>
        public static IGlobalLogEvent GlobalLogger
        {
            get { return mInstance; }
        }

        #region IGlobalLogEvent Members

        public ILogEvent GetEventLogger(string source, EventSeverity logLevel)
        {
            return new EventLogger(source, logLevel);
        }

        public void DisposeLogger(string source, short category)
        {
            lock (mLock)
            {
                // Removing the entry puts the source back on DEFAULT_LEVEL.
                mLevels.Remove(source ?? "");
            }
        }

        public void SetLogLevelForSource(string sourceName, EventSeverity level)
        {
            lock (mLock)
            {
                mLevels[sourceName ?? ""] = level;
            }
        }

        public EventSeverity GetLogLevelForSource(string sourceName)
        {
            lock (mLock)
            {
                EventSeverity level;
                return mLevels.TryGetValue(sourceName ?? "", out level) ? level : DEFAULT_LEVEL;
            }
        }

        public void LogEvent(string source, EventSeverity severity, short category, string message)
        {
            // An event passes only when its severity is not above its source's level, so at the
            // default level of Informational, every severity ranked above Informational is
            // dropped. None is never logged.
            if (severity == EventSeverity.None || severity > GetLogLevelForSource(source))
            {
                return;
            }
            // Only this timestamped line goes to the file logger; Trace also gets the severity and
            // the source.
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message;
            Trace.WriteLine(severity + ": " + line + " Source=" + source);
            // Reading Logger takes the lock, and on the first read it creates the file logger.
            ILogger logger = Logger;
            if (logger != null)
            {
                // Any exception is swallowed so that a failure while logging never reaches the
                // caller.
                try
                {
                    logger.LogEvent(source, severity, category, line);
                }
                catch (Exception)
                {
                    // the file logger has disabled itself; nothing else to do
                }
            }
        }

        public void LogEvent(string source, EventSeverity severity, short category, string format, object arg0)
        {
            // Wrapping the argument in an array keeps the formatting rules in the params overload.
            LogEvent(source, severity, category, format, new object[] { arg0 });
        }

        public void LogEvent(string source, EventSeverity severity, short category, string format, object arg0, object arg1)
        {
            LogEvent(source, severity, category, format, new object[] { arg0, arg1 });
        }

        public void LogEvent(string source, EventSeverity severity, short category, string format, object arg0, object arg1, object arg2)
        {
            LogEvent(source, severity, category, format, new object[] { arg0, arg1, arg2 });
        }

        public void LogEvent(string source, EventSeverity severity, short category, string format, params object[] args)
        {
            // The level is checked before string.Format so that a filtered-out event costs no
            // formatting.
            if (severity == EventSeverity.None || severity > GetLogLevelForSource(source))
            {
                return;
            }
            string message;
            try
            {
                // With no arguments, the text is used as it is, so literal braces in it need no
                // escaping.
                message = (args == null || args.Length == 0) ? format : string.Format(format, args);
            }
            catch (FormatException)
            {
                // A malformed format, e.g. "{1}" with one argument, is logged as the raw format
                // string instead of failing.
                message = format;
            }
            LogEvent(source, severity, category, message);
        }

        #endregion

        // The log file of this program under the system base, set up on first use.
        private ILogger Logger
        {
            get
            {
                lock (mLock)
                {
                    if (!mLoggerSetUp)
                    {
                        mLoggerSetUp = true;
                        try
                        {
                            string systemBase = SystemBaseFinder.SystemBasePath;
                            if (!string.IsNullOrEmpty(systemBase))
                            {
                                System.Reflection.Assembly entry = System.Reflection.Assembly.GetEntryAssembly();
                                // GetEntryAssembly can return null, so the process name is used
                                // instead.
                                string program = entry != null ? entry.GetName().Name : Process.GetCurrentProcess().ProcessName;
                                TextLogger logger = new TextLogger();
                                // For example, a system base of C:\Sys and a program named Kiosk
                                // give C:\Sys\logs\Kiosk.log.
                                logger.Destination = Path.Combine(Path.Combine(systemBase, LOG_FOLDER), program + ".log");
                                logger.IncludeLogAttributes = true;
                                mLogger = logger;
                            }
                        }
                        catch (Exception)
                        {
                            // On any error there is no file logger, and events go only to Trace.
                            mLogger = null;
                        }
                    }
                    return mLogger;
                }
            }
        }
    }
}
