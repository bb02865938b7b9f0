/*
 * Writes trace entries as HTML lines into rolling log files and hands each entry to a background
 * DelegatePump, so callers do not wait on file writes. WriteTrace runs on the caller's thread. It
 * calls Init lazily, may copy the entry into a per-thread capture buffer, and posts entries that
 * pass the LoggingLevel filter. Dispatch then runs on the pump, writes the line through
 * WriteLogMessage and rolls to a new file from the ITraceFileSupplier once the line limit is
 * passed. Nothing is written until Activate turns tracing on. The supplier, chosen by LogMode,
 * opens each file and holds the directory, name and retention settings, which must be set before
 * Init to apply to the first file.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Velneto.RetailPlatform.StateMachineToolkit;

namespace Velneto.RetailPlatform.Instrumentation
{
	[ClassInterface(ClassInterfaceType.None),Guid("6091120C-64FA-47f7-B4D9-806610237F9A"),ComVisible(true)]
	public class TraceLog : ITraceLog2
	{
		#region Members
        /// <summary>
        /// Pump that runs Dispatch on its own thread; Init creates it, and DeActivate or Dispose
        /// disposes it.
        /// </summary>
        private DelegatePump traceLog_Pump;
        /// <summary>
        /// Once set, PostAsyncEvent throws ObjectDisposedException, which WriteTrace swallows.
        /// </summary>
        private Boolean disposed;
        /// <summary>
        /// Result of the latest post; Stop waits on it before writing the trailer.
        /// </summary>
        private IAsyncResult lastPosted;

		/// <summary>
		/// Current HTML file; Dispatch replaces it whenever it rolls over.
		/// </summary>
		private StreamWriter fileOut;
		/// <summary>
		/// Set by Activate and cleared by DeActivate; WriteTrace and Dispose do nothing while it is
		/// false.
		/// </summary>
		private Boolean m_on;
		/// <summary>
		/// False until Init runs; WriteTrace calls Init on first use if the owner did not.
		/// </summary>
		private Boolean m_init;
        private MsgPrio loggingLevel = MsgPrio.VERBOSE;

		/// <summary>
		/// Entries written to the current file, printed as the four-digit line number and reset to
		/// 0 on rollover.
		/// </summary>
		private int m_lineCount;
		/// <summary>
		/// Millisecond part of the previous entry's time, used to decide when the timestamp colour
		/// flips.
		/// </summary>
		private int m_lastmilliseconds;
		/// <summary>
		/// Time of the previous entry, used to print elapsed-time separators.
		/// </summary>
		private DateTime m_lastdt;
		/// <summary>
		/// Rollover threshold; both setters keep it at 50 or more.
		/// </summary>
		private int m_maxLines = 500;

		private LogMode _logMode;          //if logmode == BY_COUNT)"MaxTraceLogFiles" define maximum number of file trace logs
							                //if logmode == BY_AGE )"MaxTraceLogFiles" define number of days for the how long keep the trace logs

        private ITraceFileSupplier TraceFileSupplier { get; set; }

		#endregion

		#region Constructors
		/// <summary>
		/// Defaults to count-based rotation in the current directory ("."); no file is opened until
		/// Init.
		/// </summary>
		public TraceLog()
		{
			m_init = false;
            TraceFileSupplier = new TraceFileSupplierByCount(".");
		}

		public TraceLog(String traceName)
			: this()
		{
            TraceFileSupplier.TraceName = traceName;
		}

		/// <summary>
		/// Chooses the file supplier from the mode: BY_COUNT rotates by number of files and BY_TIME
		/// by age, both starting in ".".
		/// </summary>
		public TraceLog(LogMode logMode)
		{
			m_init = false;
			_logMode = logMode;

            switch (_logMode)
		    {
		        case LogMode.BY_COUNT:
                    TraceFileSupplier = new TraceFileSupplierByCount(".");
		            break;
                case LogMode.BY_TIME:
                    TraceFileSupplier = new TraceFileSupplierByTime(".");
		            break;
		    }
		}

		public TraceLog(LogMode logMode, String traceName) : this(logMode)
		{
            TraceFileSupplier.TraceName = traceName;
		}
		#endregion

		#region ITraceLog Members
		/// <summary>
		/// Creates the pump and opens the first file through the supplier. m_lastdt starts at this
		/// moment, so the first entry's elapsed separator measures the time since Init.
		/// </summary>
		public void Init()
		{
			m_init = true;
			this.disposed = false;
			this.traceLog_Pump = new DelegatePump();
			this.traceLog_Pump.IsBackground = true;
            dispatchMethod = this.Dispatch;
			this.traceLog_Pump.ExceptionOccurred += new ExceptionDelegate(this.ExceptionOccurred);

            fileOut = this.TraceFileSupplier.StartFile();

			this.m_lastdt = DateTime.UtcNow.ToLocalTime();
		}

		public void SetTraceName(String traceName)
		{
            TraceFileSupplier.TraceName = traceName;
		}

		public void SetDir(String dir)
		{
            TraceFileSupplier.DestinationDirectory = dir;
		}

		public void Activate()
		{
			m_on = true;
		}

		/// <summary>
		/// Disposes the pump and stops accepting entries; a second call does nothing because m_on
		/// is already false.
		/// </summary>
		public void DeActivate()
		{
			if (m_on)
			{
				this.disposed = true;
				if (this.traceLog_Pump != null)
					this.traceLog_Pump.Dispose();
				m_on = false;
			}
		}

		/// <summary>
		/// Waits for the most recently posted entry to finish, then writes the HTML trailer and
		/// closes the file; it does nothing unless tracing is active and a file is open.
		/// </summary>
		public void Stop()
		{
			if (m_on && fileOut != null)
			{
				if (lastPosted != null)
					lastPosted.AsyncWaitHandle.WaitOne();
				WriteLogTrailer(fileOut);
				fileOut.Close();
			}
		}

		public void Dispose()
		{
			if (!m_on)
				return;

			if (!this.disposed)
			{
				this.disposed = true;
				if (this.traceLog_Pump != null)
					this.traceLog_Pump.Dispose();
			}
		}

        public void WriteTrace(string traceEntry, MsgPrio priority)
		{
			if (!m_on)
				return;

            // Locking on the instance keeps lazy Init, capture appends and posting in step across
            // caller threads.
            lock (this)
            {
			    // We dont want a single bad trace to bork the verbosity
	            try
		        {
                    if (!m_init)
				        this.Init();

                    DateTime dt = DateTime.UtcNow.ToLocalTime();

                    // The unlocked null check is a fast path for when no thread is capturing; the
                    // dictionary is read again under m_capturesLock because EndCapture may set it
                    // back to null.
                    if (m_captures != null)
                    {
                        StringBuilder capture = null;

                        lock (this.m_capturesLock)
                        {
                            if (m_captures != null)
                            {
                                m_captures.TryGetValue(Thread.CurrentThread.ManagedThreadId, out capture);
                            }
                        }

                        if (capture != null)
                        {
                            string color;
                            string prio;
                            this.GetColor(priority, out color, out prio);

                            // Captured copies are capped at 2048 characters with "..." appended,
                            // and newlines become spaces so each entry stays on one line; the file
                            // still receives the full traceEntry.
                            bool truncated = false;
                            string entry = traceEntry;
                            if (entry.Length > 2048)
                            {
                                entry = entry.Substring(0, 2048);
                                truncated = true;
                            }

                            if (entry.Contains("\n"))
                            {
                                entry = entry.Replace('\n', ' ');
                            }

                            if (capture.Length > 0)
                            {
                                capture.Append("\n");
                            }

                            // Flags exist only for threads that used the three-argument
                            // BeginCapture: index 0 enables the priority letter and index 1 the
                            // MM/dd HH:mm:ss.fff time. A thread without flags gets both, so the
                            // line reads letter, time, then the entry.
                            bool[] flags = null;
                            if (m_captureFlags != null)
                            {
                                lock (this.m_capturesLock)
                                {
                                    m_captureFlags.TryGetValue(Thread.CurrentThread.ManagedThreadId, out flags);
                                }
                            }
                            if (flags == null || flags[0])
                            {
                                capture.Append(prio);
                                capture.Append(" ");
                            }
                            if (flags == null || flags[1])
                            {
                                capture.Append(dt.ToString("MM/dd HH:mm:ss.fff"));
                                capture.Append(" ");
                            }
                            capture.Append(entry);
                            if (truncated)
                            {
                                capture.Append("...");
                            }
                        }
                    }

                    // The capture above happens whatever the level; only entries whose priority is
                    // at or below LoggingLevel (default VERBOSE) are posted to the file.
                    if (priority <= this.loggingLevel)
				        lastPosted = this.PostAsyncEvent(priority, new Object[] { traceEntry, dt } );
                }
			    catch { }
            }
        }

        /// <summary>
        /// Only meaningful with a count-based supplier; with any other supplier it reads 0 and
        /// ignores writes.
        /// </summary>
        public int MaxFilesCount
		{
		    get
		    {
                var supplier = TraceFileSupplier as ITraceFileSupplierByCount;
                if (supplier != null)
                {
                    return supplier.MaxFilesCount;
                }
                return 0;
            }
            set
            {
                var supplier = TraceFileSupplier as ITraceFileSupplierByCount;
                if (supplier != null)
                {
                    supplier.MaxFilesCount = value;
                }
            }
		}

		public int MaxLinesPerFile
		{
			get { return this.m_maxLines; }
			// Values of 50 or less become 50: 20 becomes 50, while 600 stays 600.
			set { this.m_maxLines = (value > 50) ? value : 50; }
		}

		/// <summary>
		/// Same clamp as MaxLinesPerFile.
		/// </summary>
		public void SetMaxLinesPerFile(int lines)
		{
			this.m_maxLines = (lines > 50) ? lines : 50;
		}

		public MsgPrio LoggingLevel
		{
			get { return this.loggingLevel; }
			set { this.loggingLevel = value; }
		}

		public void SetLoggingLevel(MsgPrio ReportingLevel)
		{
			this.loggingLevel = ReportingLevel;
		}

		/// <summary>
		/// Reads false and ignores writes until Init has created the pump; a write also logs a
		/// REMARK entry with the new value.
		/// </summary>
		public Boolean IsBackground
		{
			get 
			{
                return traceLog_Pump == null ? false : this.traceLog_Pump.IsBackground;
			}

			set 
			{
                if (this.traceLog_Pump != null)
                {
                    this.traceLog_Pump.IsBackground = value;
                    this.WriteTrace("note!! Trace log thread backgound set to: " + value, MsgPrio.REMARK);
                }
            }
		}

        /// <summary>
        /// Only meaningful with a time-based supplier; with any other supplier it reads
        /// TimeSpan.Zero and ignores writes.
        /// </summary>
        public TimeSpan RetentionTime
        {
            get
            {
                var fileSupplier = TraceFileSupplier as ITraceFileSupplierByTime;
                if (fileSupplier != null)
                {
                    return fileSupplier.RetentionTime;
                }
                return TimeSpan.Zero;
            }
            set
            {
                var fileSupplier = TraceFileSupplier as ITraceFileSupplierByTime;
                if (fileSupplier != null)
                {
                    fileSupplier.RetentionTime = value;
                }
            }
        }
		#endregion	
		
		#region Utility Functions
		/// <summary>
		/// Handler for pump failures; it writes a HIGH "logging error" line straight to the current
		/// file instead of posting it.
		/// </summary>
		private void ExceptionOccurred(object sender, ExceptionEventArgs e)
		{
			// log a logging error
			DateTime dt = DateTime.UtcNow.ToLocalTime();
            this.WriteLogMessage(fileOut, dt, MsgPrio.HIGH, "logging error");
		}

        private delegate object DispatchCallback(MsgPrio priority, object[] args);
        private DispatchCallback dispatchMethod;
        /// <summary>
        /// Runs on the pump thread with the array WriteTrace posted, which holds the entry text and
        /// its timestamp.
        /// </summary>
        private object Dispatch(MsgPrio priority, object[] args)
        {
            String traceEntry = args[0] as String;
            DateTime dt = (DateTime)args[1];

            if (traceEntry != null)
			{
                this.WriteLogMessage(fileOut, dt, priority, traceEntry);

                // The post-increment compares the count before this entry. With the default 500,
                // the 502nd entry is the first where 501 > 500, so it is followed by a LOG FULL
                // line, the trailer and a new file from the supplier, with numbering back at 0.
                if (m_lineCount++ > m_maxLines)
				{
                    this.WriteLogMessage(fileOut, dt, MsgPrio.REMARK, "LOG FULL - continued in next log.");
                    m_lineCount = 0;

                    this.WriteLogTrailer(fileOut);
                    fileOut.Close();
                    fileOut = this.TraceFileSupplier.StartFile();
				}
			}

            args = null;
            return null;
        }

        /// <summary>
        /// Passes the priority and argument array to the pump's BeginInvoke for dispatchMethod.
        /// </summary>
        private IAsyncResult PostAsyncEvent(MsgPrio priority, params Object[] args)
        {
            if (this.disposed)
                throw new ObjectDisposedException(this.GetType().Name);

            return this.traceLog_Pump.BeginInvoke(this.dispatchMethod, new Object[] { priority, args });
        }
		
		/// <summary>
		/// Closes the HTML document; a failed flush is ignored.
		/// </summary>
		private void WriteLogTrailer(StreamWriter fileOut)
		{
			this.fileOut.WriteLine("<br><b>---------------------------------------</b><br>");
			this.fileOut.WriteLine("<b>TraceLog Normal Termination</b><br>"); 
			this.fileOut.WriteLine("<b>---------------------------------------</b><br>");

			this.fileOut.WriteLine("</BODY></HTML>");
            try
            {
                this.fileOut.Flush();
            }
            catch { }
		}

        /// <summary>
        /// Maps a priority to an HTML colour and a one-letter tag; any unlisted value gets black
        /// and "none".
        /// </summary>
        private void GetColor(MsgPrio priority, out string color, out string prio)
        {
            color = "#000000";
            prio = "none";

            switch (priority)
            {
                case MsgPrio.HIGH: color = "#FF3333"; prio = "h"; break;
                case MsgPrio.CONCERN: color = "#F68E00"; prio = "c"; break;
                case MsgPrio.NORMAL: color = "#EEEEEE"; prio = "n"; break;
                case MsgPrio.LOW: color = "#AAAAAA"; prio = "l"; break;
                case MsgPrio.WARNING: color = "#FFFF00"; prio = "w"; break;
                case MsgPrio.REMARK: color = "#00AAFF"; prio = "-"; break;
                case MsgPrio.TRIVIAL: color = "#885588"; prio = "t"; break;
                case MsgPrio.VERBOSE: color = "#888888"; prio = "v"; break;
                case MsgPrio.MARKER: color = "#00FF00"; prio = "m"; break;
            }
        }

        /// <summary>
        /// Writes one HTML line (line number and tag, date with milliseconds, then the message in
        /// its priority colour) and flushes after each line.
        /// </summary>
        private void WriteLogMessage(StreamWriter fileOut, DateTime dt, MsgPrio priority, string message)
        {
            string color;
            string prio;
            this.GetColor(priority, out color, out prio);

            string date = dt.ToString("MM/dd HH:mm:ss");
            TimeSpan elapsedTime = dt - m_lastdt;
            m_lastdt = dt;

            // Only the largest whole unit of the gap since the previous entry is printed. A gap of
            // 1h30m prints "hours 1" and 25 s prints "seconds 25"; gaps under 20 s print nothing.
            if (elapsedTime.Days >= 1)
            {
                fileOut.WriteLine("---- - elapsed days ----> " + elapsedTime.Days + "<br>");
            }
            else if (elapsedTime.Hours >= 1)
            {
                fileOut.WriteLine("---- - elapsed hours ---> " + elapsedTime.Hours + "<br>");
            }
            else if (elapsedTime.Minutes >= 1)
            {
                fileOut.WriteLine("---- - elapsed minutes -> " + elapsedTime.Minutes + "<br>");
            }
            else if (elapsedTime.Seconds >= 20)
            {
                fileOut.WriteLine("---- - elapsed seconds -> " + elapsedTime.Seconds + "<br>");
            }

            // The timestamp colour flips whenever the millisecond part differs from the previous
            // entry, so entries with the same millisecond value keep the same colour.
            Int32 ms = dt.Millisecond;
            if (ms != m_lastmilliseconds)
                m_toggle = !m_toggle;

            string color2 = "FF8855";
            if (m_toggle)
                color2 = "#FFBB77";

            m_lastmilliseconds = ms;

            fileOut.Write("<font color=\"#44BBFF\">");
            fileOut.Write("{0:D4} {1}", m_lineCount, prio);
            fileOut.Write("</font>");

            fileOut.Write("<font color=\"" + color2 + "\">");
            fileOut.Write(" {0}.{1:D3} ", date, dt.Millisecond);
            fileOut.Write("</font>");

            fileOut.Write("<font color=\"" + color + "\">");
            fileOut.Write(" {0}", message);
            fileOut.WriteLine("</font><br>");
            
            try
            {
                this.fileOut.Flush();
            }
            catch { }
        }
		#endregion

        #region Capture support
        /// <summary>
        /// Sends this thread's later entries into sb as well; a null sb is ignored, and a second
        /// call replaces the earlier buffer.
        /// </summary>
        public void BeginCapture(StringBuilder sb)
        {
            if (sb != null)
            {
                lock (this.m_capturesLock)
                {
                    if (m_captures == null)
                    {
                        m_captures = new Dictionary<int, StringBuilder>();
                    }

                    m_captures[Thread.CurrentThread.ManagedThreadId] = sb;
                }
            }
        }

        /// <summary>
        /// Captures the entries of this thread, with or without their priority and time.
        /// </summary>
        public void BeginCapture(StringBuilder sb, bool capturePriority, bool captureDateTime)
        {
            BeginCapture(sb);
            if (sb != null)
            {
                lock (this.m_capturesLock)
                {
                    if (m_captureFlags == null)
                    {
                        m_captureFlags = new Dictionary<int, bool[]>();
                    }

                    m_captureFlags[Thread.CurrentThread.ManagedThreadId] = new bool[] { capturePriority, captureDateTime };
                }
            }
        }

        /// <summary>
        /// Removes this thread's buffer and flags and returns the buffer, or null if none was
        /// registered. Dictionaries left empty go back to null so WriteTrace can skip capture work.
        /// </summary>
        public StringBuilder EndCapture()
        {
            var result = (StringBuilder)null;

            lock (this.m_capturesLock)
            {
                if (m_captureFlags != null)
                {
                    m_captureFlags.Remove(Thread.CurrentThread.ManagedThreadId);
                    if (m_captureFlags.Count == 0)
                    {
                        m_captureFlags = null;
                    }
                }

                if (m_captures != null)
                {
                    int threadId = Thread.CurrentThread.ManagedThreadId;

                    m_captures.TryGetValue(threadId, out result);
                    if (result != null)
                    {
                        m_captures.Remove(threadId);
                        if (m_captures.Count == 0)
                        {
                            m_captures = null;
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region Data Members

        /// <summary>
        /// Current timestamp colour state, flipped in WriteLogMessage.
        /// </summary>
        private bool m_toggle = true;

        /// <summary>
        /// Guards m_captures and m_captureFlags, which are keyed by managed thread id.
        /// </summary>
        private object m_capturesLock = new object();
        private Dictionary<int, StringBuilder> m_captures = null;
        private Dictionary<int, bool[]> m_captureFlags = null;

        #endregion
    }
}
