using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// The log of the internet connectors: each entry names the class and method it comes from, then the message
    /// (a format string and its arguments).
    /// </summary>
    public static class Logger
    {
        private static readonly LoggingHelper _log = new LoggingHelper("InternetConnector");

        public static void LogDebug(string className, string method, string format, params object[] args)
        {
            _log.LogDebug(Entry(className, method, format, args));
        }

        public static void LogInformation(string className, string method, string format, params object[] args)
        {
            _log.LogInfo(Entry(className, method, format, args));
        }

        public static void LogWarning(string className, string method, string format, params object[] args)
        {
            _log.LogWarn(Entry(className, method, format, args));
        }

        public static void LogError(string className, string method, string format, params object[] args)
        {
            _log.LogErr(Entry(className, method, format, args));
        }

        private static string Entry(string className, string method, string format, object[] args)
        {
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            return className + "." + method + ": " + message;
        }
    }
}
