/*
 * Sends this component's log messages to a TraceLoggingHelper built once in the static constructor
 * from SOLRINEXConfiguration. Instances wrap that shared helper with their own prefix string,
 * while the S_ methods write to the shared helper directly. UpdateLogFileParams copies the current
 * configuration values into the shared helper.
 */
using System;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.RetailPlatform.SOLRINEX
{
	internal class Logger
	{
		private static SOLRINEXConfiguration s_config;
		private static TraceLoggingHelper s_Log;
		private TraceLoggingHelper m_Log;

		/// <summary>
		/// Runs before any member is used, so every method finds s_Log already set.
		/// </summary>
		static Logger()
		{
			s_config = SOLRINEXConfiguration.Instance;
			s_Log = new TraceLoggingHelper("VelnetoZenriTia", s_config.LogFileLocation,
				s_config.LogFileLevel, s_config.LogFileMaxFiles, s_config.LogFileMaxLines, "VelnetoZenriTia", s_config.APPEventLogLevel);
		}

		/// <summary>
		/// The log file location is not passed again, so only the level, the file and line limits
		/// and the event log level change.
		/// </summary>
		internal static void UpdateLogFileParams()
		{
			s_Log.UpdateLogFileParams(s_config.LogFileLevel, s_config.LogFileMaxFiles, s_config.LogFileMaxLines,
				s_config.APPEventLogLevel);
		}

		/// <summary>
		/// prefixString goes to the helper together with s_Log.
		/// </summary>
		internal Logger( string prefixString )
		{
			m_Log = new TraceLoggingHelper(s_Log, prefixString);
		}

		internal void LogDebug(string message)
		{
			// Debug messages always pass false for the event log flag, whereas LogInfo and
			// LogWarning let the caller choose.
			m_Log.LogDebug(false, message);
		}

		internal void LogError( string message )
		{
			m_Log.LogError(message);
		}

		internal void LogException( Exception e )
		{
			m_Log.LogException(e);
		}

		internal void LogException( Exception e, string msg )
		{
			m_Log.LogException(e, msg);
		}

		internal void LogInfo( string message, bool appEventLog )
		{
			m_Log.LogInfo(appEventLog, message);
		}

		internal void LogWarning( string message, bool appEventLog )
		{
			m_Log.LogWarning(appEventLog, message);
		}

		internal static void S_LogDebug(string message)
		{
			s_Log.LogDebug(false, message);
		}

		internal static void S_LogError( string message )
		{
			s_Log.LogError(message);
		}

		internal static void S_LogException( Exception e )
		{
			s_Log.LogException(e);
		}

		internal static void S_LogException( Exception e, string msg )
		{
			s_Log.LogException(e, msg);
		}

		internal static void S_LogInfo( string message, bool appEventLog )
		{
			s_Log.LogInfo(appEventLog, message);
		}

		internal static void S_LogWarning( string message, bool appEventLog )
		{
			s_Log.LogWarning(appEventLog, message);
		}

		internal static void S_LogXmlInfo(string message)
		{
			s_Log.LogXmlInfo(message);
		}
	}
}
