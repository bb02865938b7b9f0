namespace Velneto.RetailPlatform.Logging
{
    /// <summary>
    /// Defines a standard set of severity levels that will define 
    /// the importance of logged events. Defining the logging level 
    /// on a logger instance will mask out the lower importance level 
    /// events.
    /// </summary>
    /// <example>
    /// Defining the logger instance with logging level Error will result 
    /// in only Error severity level events to be logged. Warnings, Informational
    /// and Debug events will not be logged.<br></br>
    /// Defining the logger instance with logging level Warning will result 
    /// in only Error and Warning severity levels to be logged. Informational
    /// and Debug events will not be logged.<br></br>
    /// Defining the logger instance with logging level Information will result 
    /// in only Error, Warning and Informational severity levels to be logged. 
    /// Debug events only will not be logged.<br></br>
    /// Defining the logger instance with logging level Debug will result 
    /// in all severity levels to be logged.
    /// </example>
    public enum EventSeverity
    {
        /// <summary>
        /// No events are currently to be logged. This would be used only in 
        /// situations when logging is determined to be disabled.
        /// <remarks>
        /// No events are to be logged.
        /// </remarks>
        /// </summary>
        None = 0,

        /// <summary>
        /// Error severity level defines events that cause program execution to
        /// stop completely, or prevents execution of a key program function/library 
        /// (such as failure to connect to the DMS or XPS server, or settings configuration).
        /// <remarks>
        /// Only error events are to be logged.The error events indicate critical 
        /// failures in program execution.
        /// </remarks>
        /// </summary>
        Error,

        /// <summary>
        /// Warning severity level defines events that cause the program execution to
        /// complete, but with potential problems and memory leaks.
        /// <remarks>
        /// Only warning and error events are to be logged.The warning events indicate  
        /// potential execution failures in the program.
        /// </remarks>
        /// </summary>
        Warning,
        
        /// <summary>
        /// Informational severity level contains tracing events of program execution 
        /// that indicates that the events occured.
        /// <remarks>
        /// Only informational, warning and error events are to be logged.
        /// </remarks>
        /// </summary>
        Informational,


        /// <summary>
        /// Debug severity level contains events which are used to debug the program 
        /// execution. This provides method/function level debugging details
        /// <remarks>
        /// All debuging events are to be logged.
        /// </remarks>
        /// </summary>
        Debug,
    }
}
