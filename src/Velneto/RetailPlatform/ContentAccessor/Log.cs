/*
 * Writes the content accessor's entries to the shared logging helper under the "ContentAccessor"
 * name. The overloads that take an exception append its full text to the message before passing it
 * on. The others pass the format and its arguments on unchanged.
 */
using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The content accessor's log, with the exception that caused an entry appended to it.
    /// </summary>
    internal static class Log
    {
        private static readonly LoggingHelper mLog = new LoggingHelper("ContentAccessor");

        public static void LogErr(string format, params object[] args)
        {
            mLog.LogErr(format, args);
        }

        public static void LogErr(Exception ex, string format, params object[] args)
        {
            mLog.LogErr(Append(ex, format), args);
        }

        public static void LogWarn(string format, params object[] args)
        {
            mLog.LogWarn(format, args);
        }

        public static void LogWarn(Exception ex, string format, params object[] args)
        {
            mLog.LogWarn(Append(ex, format), args);
        }

        public static void LogDebug(string format, params object[] args)
        {
            mLog.LogDebug(format, args);
        }

        private static string Append(Exception ex, string format)
        {
            // The exception text becomes part of the format string, so its braces are doubled to
            // stay literal text. Without this, a "{" in a stack trace would be read as a
            // placeholder. The caller's own placeholders are left alone, so args still fill them.
            // A null exception leaves the format unchanged.
            return ex == null ? format : format + "\r\n" + ex.ToString().Replace("{", "{{").Replace("}", "}}");
        }
    }
}
