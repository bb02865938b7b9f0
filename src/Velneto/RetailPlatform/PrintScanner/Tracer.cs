using System;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.RetailPlatform.PrintScanner
{
	/// <summary>
	/// The print scanner client's trace: writes each message at or above its level to the trace listeners
	/// (System.Diagnostics.Trace), prefixed with the trace's name and the message's priority.
	/// </summary>
	public class Tracer
	{
		private readonly string _name;
		private readonly MsgPrio _level;

		public Tracer(string name, MsgPrio level)
		{
			_name = name;
			_level = level;
		}

		public void TraceError(string format, params object[] args)
		{
			Write(MsgPrio.HIGH, "ERROR", format, args);
		}

		public void TraceWarning(string format, params object[] args)
		{
			Write(MsgPrio.WARNING, "WARN", format, args);
		}

		public void TraceInfo(string format, params object[] args)
		{
			Write(MsgPrio.NORMAL, "INFO", format, args);
		}

		public void TraceMarker(string format, params object[] args)
		{
			Write(MsgPrio.MARKER, "MARK", format, args);
		}

		public void TraceDebug(string format, params object[] args)
		{
			Write(MsgPrio.VERBOSE, "DEBUG", format, args);
		}

		private void Write(MsgPrio priority, string label, string format, object[] args)
		{
			if (priority > _level)
				return;

			string message;
			try
			{
				message = (null == args || 0 == args.Length) ? format : String.Format(format, args);
			}
			catch (FormatException)
			{
				message = format;
			}

			System.Diagnostics.Trace.WriteLine(String.Format("{0:HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, _name, label, message));
		}
	}
}
