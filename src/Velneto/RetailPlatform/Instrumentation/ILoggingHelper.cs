/*
 * Declares a contract for trace logging: formatted messages at several levels, exceptions with or
 * without a message, and markers for entering and leaving a call.
 */
using System;

namespace Velneto.RetailPlatform.Instrumentation
{
    public interface ITraceLoggingHelper
    {
        void LogErr(string format, params object[] args);
        void LogException(Exception e);
        void LogException(Exception e, string format, params object[] args);
        void LogWarn(string format, params object[] args);
        void LogInfo(string format, params object[] args);
        void LogDebug(string format, params object[] args);
        void LogXmlInfo(string format, params object[] args);
        void LogConcern(string format, params object[] args);
        void LogEntering(string callStr);
        /// <summary>
        /// The extra string defaults to null, so callers may leave it out.
        /// </summary>
        void LogLeaving(string optionalAddlStr = null);
    }
}
