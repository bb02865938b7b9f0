namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections.Specialized;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    ///		The Logger class has static methods designed to provide a
    ///		centralized static point to abstract to logging event services.
    /// </summary>
    public class Logger
	{
		/// <summary>
		/// Import the "shared" Business Objects library logger.
		/// Note: it is up to each application to determine the appropriate logging levels
		/// for this and other Retail Platform modules.
		/// </summary>
		private static ILogEvent s_logger; // static instance of logger object

		/// <summary>
		/// Static Constructor
		/// </summary>
		static Logger()
		{
			// Load reference to logger, set logging level:
			s_logger = Logging.GlobalEventLogger.GlobalLogger.GetEventLogger("BusinessObjects", EventSeverity.Informational);
		}

		public static void Init(HybridDictionary configParams)
		{
			string loggingLevel = Convert.ToString(configParams["LogLevel"]);
			if (loggingLevel == null)
				loggingLevel = "";
			else
				loggingLevel = loggingLevel.ToLower();

			EventSeverity logLevel = EventSeverity.Informational; //default to info
			if (loggingLevel == "info")
				logLevel = EventSeverity.Informational;
			else if (loggingLevel == "debug")
				logLevel = EventSeverity.Debug;
			s_logger.LoggingLevel = logLevel;
		}

		public static void LogDebug(string message)
		{
			s_logger.LogEvent(EventSeverity.Debug, message);
		}

		/// <summary>
		/// Log an Error message.
		/// </summary>
		/// <param name="message"></param>
		public static void LogError(string message)
		{
			s_logger.LogEvent(EventSeverity.Error, message);
		}

		/// <summary>
		/// Log a Warning message.
		/// </summary>
		/// <param name="message"></param>
		public static void LogWarning(string message)
		{
			s_logger.LogEvent(EventSeverity.Warning, message);
		}
	}
}
