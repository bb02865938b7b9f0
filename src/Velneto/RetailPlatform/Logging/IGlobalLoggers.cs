using System;
using System.Collections.Generic;
namespace Velneto.RetailPlatform.Logging
{
    public interface ICaptureLoggingSnapshots
    {
        int BeginSnapshot(EventSeverity es);
        System.Collections.Generic.List<String> EndSnapshot(int cookie);
    }

    /// <summary>
    /// Takes care of returning a copy of the ILogEvent delegate for the specific datasource.
    /// Maintains the dictionary of data source names with the required logging level.
    /// </summary>
    public interface IGlobalLogEvent
    {
        /// <summary>
        /// Factory method that sets up a logger for a particular source and level
        /// </summary>
        /// <param name="source">The name/unique ID of the source to be logged</param>
        /// <param name="logLevel">The initial log level for this source</param>
        /// <returns></returns>
        ILogEvent GetEventLogger(string source, EventSeverity logLevel);

        /// <summary>
        /// Disposes of a logger of a particular source and category
        /// </summary>
        /// <param name="source">The name/unique ID of the source to be logged</param>
        /// <param name="category">The category for this source</param>
        void DisposeLogger(string source, short category);

        /// <summary>
        /// Set the log level for the source name passed.
        /// </summary>
        /// <param name="sourceName">Source name to set the log level for</param>
        /// <param name="level">Integer specifying the log level</param>
        void SetLogLevelForSource(string sourceName, EventSeverity level);

        /// <summary>
        /// Get the log level for the source name passed.
        /// </summary>
        /// <param name="sourceName">Source name to get the log level for</param>
        /// <returns>Returns an integer value representing the log level</returns>
        EventSeverity GetLogLevelForSource(string sourceName);

        /// <summary>
        /// Log the message specified by the message string.
        /// </summary>
        /// <param name="source">Source name mapped to the particular log file to which the message is 
        /// written.</param>
        /// <param name="severity">Severity level specifying the importance of the event being logged.</param>
        /// <param name="category">Category of log severity level specifying the importance of the event being
        /// logged.</param>
        /// <param name="message">Message specifying the event being logged.</param>
        void LogEvent(string source, EventSeverity severity, short category, string message);

        /// <summary>
        /// Log the message specified by the format string and placeholder. The client can specify as many
        /// placeholders as it wants.
        /// For example: LogEvent("CONTROLLER", EventSeverity.Error,"Failed to process job #{0} for user ({1}).", JobId, User);
        /// </summary>
        /// <param name="source">Source name mapped to the particular log file to which the message is 
        /// written.</param>
        /// <param name="severity">Severity level specifying the importance of the event being logged.</param>
        /// <param name="category">Category of log severity level specifying the importance of the event being
        /// logged.</param>
        /// <param name="format">String leteral which may contain placeholders (like {0})</param>
        /// <param name="arg0">An object to format.</param>
        void LogEvent(string source, EventSeverity severity, short category, string format, object arg0);

        /// <summary>
        /// Log the message specified by the format string and placeholder. The client can specify as many
        /// placeholders as it wants.
        /// For example: LogEvent("CONTROLLER", EventSeverity.Error,"Failed to process job #{0} for user ({1}).", JobId, User);
        /// </summary>
        /// <param name="source">Source name mapped to the particular log file to which the message is 
        /// written.</param>
        /// <param name="severity">Severity level specifying the importance of the event being logged.</param>
        /// <param name="category">Category of log severity level specifying the importance of the event being
        /// logged.</param>
        /// <param name="format">String leteral which may contain placeholders (like {0})</param>
        /// <param name="arg0">An object to format.</param>
        /// <param name="arg1">a second object to format.</param>
        void LogEvent(string source, EventSeverity severity, short category, string format, object arg0, object arg1);

        /// <summary>
        /// Log the message specified by the format string and placeholder. The client can specify as many
        /// placeholders as it wants.
        /// For example: LogEvent("CONTROLLER", EventSeverity.Error,"Failed to process job #{0} for user ({1}).", JobId, User);
        /// </summary>
        /// <param name="source">Source name mapped to the particular log file to which the message is 
        /// written.</param>
        /// <param name="severity">Severity level specifying the importance of the event being logged.</param>
        /// <param name="category">Category of log severity level specifying the importance of the event being
        /// logged.</param>
        /// <param name="format">String leteral which may contain placeholders (like {0})</param>
        /// <param name="arg0">An object to format.</param>
        /// <param name="arg1">a second object to format.</param>
        /// <param name="arg2">a third object to format.</param>
        void LogEvent(string source, EventSeverity severity, short category, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Log the message specified by the format string and placeholder. The client can specify as many
        /// placeholders as it wants.
        /// For example: LogEvent("CONTROLLER", EventSeverity.Error,"Failed to process job #{0} for user ({1}).", JobId, User);
        /// </summary>
        /// <param name="source">Source name mapped to the particular log file to which the message is 
        /// written.</param>
        /// <param name="severity">Severity level specifying the importance of the event being logged.</param>
        /// <param name="category">Category of log severity level specifying the importance of the event being
        /// logged.</param>
        /// <param name="format">>String leteral which may contain placeholders (like {0})</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        void LogEvent(string source, EventSeverity severity, short category, string format, params object[] args);
    }
}
