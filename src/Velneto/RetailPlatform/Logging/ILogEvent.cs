namespace Velneto.RetailPlatform.Logging
{
    /// <summary>
    /// Logging event interface which defines an instance of the logger.
    /// Provides LogEvent member functions to log an event. 
    /// Provides an instance member to set the log severity level.
    /// </summary>
    public interface ILogEvent
    {
        /// <summary>
        /// Define the logging level. This will automatically mask the 
        /// log events which are below the importance scale defined by the 
        /// LoggingLevel.
        /// </summary>
        /// <remarks>
        /// Setting the LoggingLevel to EventSeverity.Error will result 
        /// in logging only the error events. Events with severity level 
        /// warning, information and debug will not be logged.
        /// Setting the LoggingLevel to EventSeverity.Warning will result 
        /// in logging only the warnings and error events. Events with 
        /// severity level information and debug will not be logged. 
        /// Setting the LoggingLevel to EventSeverity.Informational will result 
        /// in logging only the information, warnings and error events. Events 
        /// with severity level debug will not be logged. 
        /// Setting the LoggingLevel to EventSeverity.Debug will result 
        /// in logging all the debug, information, warnings and error events.
        /// </remarks>
        /// <value>Importance level of the type EventSeverity</value>
        EventSeverity LoggingLevel { get; set; }

        /// <summary>
        /// Logs a event showing the message. It will automatically maskout
        /// the messages below the loging level.
        /// </summary>
        /// <remarks>
        /// If logging level is set to EventSeverity.Error only 
        /// error events will be logged.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="message">String representation of the message being logged.</param>
        void LogEvent(EventSeverity severity, string message);

        /// <summary>
        /// Logs an event showing the message using a formatted string. 
        /// This API does implement string formating. The user can define 
        /// placeholders in the format string and can specify it here. 
        /// Use this as necessary.
        /// </summary>
        /// <remarks>
        /// It only provides one placeholder. Use the LogEvent with 
        /// format parameter and array of objects for replacing more 
        /// placeholders.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="arg0">Argument of any type to replace the place holder at position 0.</param>
        void LogEvent(EventSeverity severity, string format, object arg0);

        /// <summary>
        /// Logs the message specified by the format string and placeholder.
        /// The client can specify as many placeholders as it wants.This API 
        /// was designed for formatting string with two placeholders.
        /// </summary>
        /// <remarks>
        /// This provides only two placeholders. Use the LogEvent with 
        /// format parameter and array of objects for replaceing more 
        /// placeholders.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="arg0">Argument of any type to replace the place holder at position 0.</param>
        /// <param name="arg1">Argument of any type to replace the place holder at position 1.</param>
        void LogEvent(EventSeverity severity, string format, object arg0, object arg1);

        /// <summary>
        /// Logs the message specified by the format string and placeholder.
        /// Client can specify as many placeholders as it wants. This API was
        /// designed for formatting string with three placeholders.
        /// </summary>
        /// <remarks>
        /// This provides only three placeholders. Use the LogEvent with 
        /// format parameter and array of objects for replaceing more 
        /// placeholders.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="arg0">Argument of any type to replace the place holder at position 0.</param>
        /// <param name="arg1">Argument of any type to replace the place holder at position 1.</param>
        /// <param name="arg2">Argument of any type to replace the place holder at position 2.</param>
        void LogEvent(EventSeverity severity, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Logs the message specified by the format string and placeholder. The client can 
        /// specify as many placeholders as it wants.
        /// </summary>
        /// <remarks>
        /// Define the format string with as many placeholders as required and then specify 
        /// the arguments depending on the placeholders to be logged in the event log.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        void LogEvent(EventSeverity severity, string format, params object[] args);


        /// <summary>
        /// Logs a event showing the message. It will automatically maskout
        /// the messages below the loging level.
        /// </summary>
        /// <remarks>
        /// If logging level is set to EventSeverity.Error only 
        /// error events will be logged.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="category">Numeric category of the event.</param>
        /// <param name="message">String representation of the message being logged.</param>
        void LogEvent(EventSeverity severity, short category, string message);

        /// <summary>
        /// Logs an event showing the message using a formatted string. 
        /// This API does implement string formating. The user can define 
        /// placeholders in the format string and can specify it here. 
        /// Use this as necessary.
        /// </summary>
        /// <remarks>
        /// It only provides one placeholder. Use the LogEvent with 
        /// format parameter and array of objects for replacing more 
        /// placeholders.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="category">Numeric category of the event.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="arg0">Argument of any type to replace the place holder at position 0.</param>
        void LogEvent(EventSeverity severity, short category, string format, object arg0);

        /// <summary>
        /// Logs the message specified by the format string and placeholder.
        /// The client can specify as many placeholders as it wants.This API 
        /// was designed for formatting string with two placeholders.
        /// </summary>
        /// <remarks>
        /// This provides only two placeholders. Use the LogEvent with 
        /// format parameter and array of objects for replaceing more 
        /// placeholders.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="category">Numeric category of the event.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="arg0">Argument of any type to replace the place holder at position 0.</param>
        /// <param name="arg1">Argument of any type to replace the place holder at position 1.</param>
        void LogEvent(EventSeverity severity, short category, string format, object arg0, object arg1);

        /// <summary>
        /// Logs the message specified by the format string and placeholder.
        /// Client can specify as many placeholders as it wants. This API was
        /// designed for formatting string with three placeholders.
        /// </summary>
        /// <remarks>
        /// This provides only three placeholders. Use the LogEvent with 
        /// format parameter and array of objects for replaceing more 
        /// placeholders.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="category">Numeric category of the event.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="arg0">Argument of any type to replace the place holder at position 0.</param>
        /// <param name="arg1">Argument of any type to replace the place holder at position 1.</param>
        /// <param name="arg2">Argument of any type to replace the place holder at position 2.</param>
        void LogEvent(EventSeverity severity, short category, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Logs the message specified by the format string and placeholder. The client can 
        /// specify as many placeholders as it wants.
        /// </summary>
        /// <remarks>
        /// Define the format string with as many placeholders as required and then specify 
        /// the arguments depending on the placeholders to be logged in the event log.
        /// </remarks>
        /// <param name="severity">Event log importance level of type EventSeverity.</param>
        /// <param name="category">Numeric category of the event.</param>
        /// <param name="format">Format string which consists of placehodlers. The client 
        /// has to specify number of placeholders in its format.</param>
        /// <param name="args">An object array that contains zero or more objects to format.</param>
        void LogEvent(EventSeverity severity, short category, string format, params object[] args);

    }
}
