/*
 * Adapts the per-source ILogEvent interface onto the shared GlobalEventLogger.GlobalLogger by
 * supplying a fixed source name with every call. No level or output is held here. The constructor
 * registers the level under the source, and LoggingLevel reads and writes that same entry. Each
 * LogEvent overload forwards its arguments, adding EventCategory.Undefined where the caller gives
 * no category.
 */
namespace Velneto.RetailPlatform.Logging
{
    internal class EventLogger : ILogEvent
    {
        /// <summary>
        /// Key for every global call; two loggers built with the same source share one level entry.
        /// </summary>
        private string mSource;

        private EventLogger()
        { }

        /// <summary>
        /// Registering the level here overwrites any level already stored for the same source.
        /// </summary>
        public EventLogger(string source, EventSeverity logLevel)
        {
            mSource = source;
            GlobalEventLogger.GlobalLogger.SetLogLevelForSource(source, logLevel);
        }

        #region ILogEvent Members

        /// <summary>
        /// Read anew on each access, so a change made through another logger of the same source
        /// shows here.
        /// </summary>
        public EventSeverity LoggingLevel
        {
            get { return GlobalEventLogger.GlobalLogger.GetLogLevelForSource(mSource); }
            set { GlobalEventLogger.GlobalLogger.SetLogLevelForSource(mSource, value); }
        }

        public void LogEvent(EventSeverity severity, string message)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, EventCategory.Undefined, message);
        }

        /// <summary>
        /// Explicit implementations are reachable only through an ILogEvent reference; on an
        /// EventLogger variable only the plain message overload is visible.
        /// </summary>
        void ILogEvent.LogEvent(EventSeverity severity, string format, object arg0)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, EventCategory.Undefined, format, arg0);
        }

        void ILogEvent.LogEvent(EventSeverity severity, string format, object arg0, object arg1)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, EventCategory.Undefined, format, arg0, arg1);
        }

        void ILogEvent.LogEvent(EventSeverity severity, string format, object arg0, object arg1, object arg2)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, EventCategory.Undefined, format, arg0, arg1, arg2);
        }

        void ILogEvent.LogEvent(EventSeverity severity, string format, params object[] args)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, EventCategory.Undefined, format, args);
        }



        /// <summary>
        /// Category overloads pass the caller's value unchanged, with no check against the
        /// EventCategory set.
        /// </summary>
        void ILogEvent.LogEvent(EventSeverity severity, short category, string message)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, category, message);
        }

        void ILogEvent.LogEvent(EventSeverity severity, short category, string format, object arg0)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, category, format, arg0);
        }

        void ILogEvent.LogEvent(EventSeverity severity, short category, string format, object arg0, object arg1)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, category, format, arg0, arg1);
        }

        void ILogEvent.LogEvent(EventSeverity severity, short category, string format, object arg0, object arg1, object arg2)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, category, format, arg0, arg1, arg2);
        }

        void ILogEvent.LogEvent(EventSeverity severity, short category, string format, params object[] args)
        {
            GlobalEventLogger.GlobalLogger.LogEvent(mSource, severity, category, format, args);
        }

        #endregion
    }
}
