/*
 * Writes formatted lines to System.Diagnostics Trace and to an optional listener, and forwards
 * each message to a TraceLoggingHelper. The TRACE define makes the Trace calls compile in. init
 * must run before any logging call, because the helper starts out null.
 */
#define TRACE

using System;
using Velneto.RetailPlatform.Instrumentation;
using System.Diagnostics;

namespace Velneto.RetailPlatform.MelneLia
{
  public class Log
  {
    public delegate void LogListener(string line);

    static LogListener listener = null;

    static TraceLoggingHelper traceLoggingHelper = null;

    public static void logLine(bool appLog, string format, params object[] args)
    {
      // string.Format runs only when arguments are given, so plain messages that contain braces
      // pass through unchanged.
      if (args.Length > 0)
      {
        format = string.Format(format, args);
      }
      logWrite( "  " + format );

      if (appLog)
      {
        // The appLog flag selects whether the helper records the message at info or debug level.
        traceLoggingHelper.LogInfo(appLog, format, args);
      }
      else
      {
        traceLoggingHelper.LogDebug(appLog, format, args);
      }
    }

    public static void logLine(string format, params object[] args)
    {
      logLine(false, format, args);
    }

    public static void logWarning(string format, params object[] args)
    {
      if (args.Length > 0)
      {
        format = string.Format(format, args);
      }
      logWrite( string.Format(" ** WARNING ** {0}", format) );
      traceLoggingHelper.LogWarning(true, format, args );
    }

    public static void logError(string format, params object[] args)
    {
      if (args.Length > 0)
      {
        format = string.Format(format, args);
      }
      logWrite(string.Format(" ** ERROR ** {0}", format));
      traceLoggingHelper.LogErr(format, args );
    }

    public static void init(string path, LogListener listener)
    {
      // The helper is created only on the first init; later calls only replace the listener.
      if (traceLoggingHelper == null)
      {
        traceLoggingHelper = new TraceLoggingHelper("WifiManager", path, MsgPrio.all, LogMode.Console, 3, 100000);
      }
      Log.listener = listener;
    }

    static public void flush()
    {
      Trace.Flush();
    }

    static void logWrite(String line)
    {
      Trace.Write( line + Environment.NewLine );
      if (listener != null)
      {
        listener(line + Environment.NewLine);
      }
    }
  }
}
