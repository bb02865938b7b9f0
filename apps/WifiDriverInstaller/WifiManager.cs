/*
 * Appends timestamped debug records to a single log file, tagging each with the calling thread's
 * name or managed id. A lock serializes all writes. Each simple record indents later lines from
 * the same thread by three more spaces. The indent is tracked per thread in an array indexed by
 * managed thread id, and the array grows when a higher id appears. Multi-line and elapsed-time
 * records reuse the current indent without changing it.
 */
using System;
using System.IO;
using System.Threading;

namespace RallaNex.WifiDriverInstaller
{
    class WifiManager
    {
        /// <summary>
        /// Initial length of the per-thread indent array before any resize.
        /// </summary>
        const int maxThrd = 32;             // size for int array indexed by threadID
        static int[] thrId = new int[maxThrd];

        internal static bool debug = true;  // for installer debugging
        /// <summary>
        /// Prefixes the date to source and writes it as a simple record; the caller argument plays
        /// no part in the output.
        /// </summary>
        static internal void logIt(string source, WifiManager caller)
        {
            logIt(DateTime.Now.ToString("yyyy-MM-dd   ") + source);
        }
        static object dbgLock = new object();
        /// <summary>
        /// Built once, when the class is first used, from the drive letter held in Program.
        /// </summary>
        public static string debugOutputFile = Program.ZALSALIO_DriveLetter + "\\Installer\\Logs\\WifiDriverInstaller.txt";
        public static void logIt(string source)    // Simple Record
        {
            lock (dbgLock)
            {
                try
                {
                    string timestamp = DateTime.Now.ToString("HH:mm:ss.fff");
                    string tId = Thread.CurrentThread.Name;
                    if (String.IsNullOrEmpty(tId))
                    {
                        tId = Thread.CurrentThread.ManagedThreadId.ToString();
                    }
                    // Opening in append mode adds each record to the end of the existing log
                    // instead of overwriting it.
                    StreamWriter w = new StreamWriter(debugOutputFile, true);
                    var spaces = String.Empty;
                    for (int i = Indent; i > 0; i--) spaces += " ";
                    w.WriteLine("\r\n{0,7}: {1}{2}   {3}", tId, timestamp, spaces, source);
                    w.Dispose();
                    // The increment happens after the write, so this record uses the old indent
                    // and the thread's next record is indented three spaces further.
                    Indent += 3;
                }
                catch { }
            }
        }
        private static void logIt(string source, string multiLineText) // Multi Line
        {
            lock (dbgLock)
            {
                try
                {
                    string timestamp = DateTime.Now.ToString("HH:mm:ss.fff");
                    string tId = Thread.CurrentThread.Name;
                    if (String.IsNullOrEmpty(tId))
                    {
                        tId = Thread.CurrentThread.ManagedThreadId.ToString();
                    }
                    StreamWriter w = new StreamWriter(debugOutputFile, true);
                    var spaces = String.Empty;
                    for (int i = Indent; i > 0; i--) spaces += " ";
                    w.WriteLine("\r\n{0,7}: {1}{2}   {3}", tId, timestamp, spaces, source);
                    // Splitting on '\n' leaves a lone "\r" for blank CRLF lines, and the
                    // whitespace check drops those. A column width of 7, the separator ": " and a
                    // 12-character timestamp make 21 characters, plus 3 spaces gives 24. That is
                    // why continuation lines are prefixed with 24 spaces, which aligns them under
                    // the message text.
                    string[] lines = multiLineText.Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (!String.IsNullOrWhiteSpace(lines[i]))
                        {
                            w.WriteLine("                        {0}{1}", spaces, lines[i]);
                        }
                    }
                    w.Dispose();
                }
                catch { }
            }
        }
        public static void logIt(DateTime start, string hint)   // Reports Time elapsed
        {
            // The stop time is taken before waiting on the lock, so lock contention is not counted
            // as elapsed time.
            DateTime stop = DateTime.Now;
            // A default DateTime (zero ticks) means no start was recorded, so nothing is written.
            if (start.Ticks == 0) return;
            lock (dbgLock)
            {
                try
                {
                    string timestamp = stop.ToString("HH:mm:ss.fff");
                    string tId = Thread.CurrentThread.Name;
                    if (String.IsNullOrEmpty(tId))
                    {
                        tId = Thread.CurrentThread.ManagedThreadId.ToString();
                    }
                    StreamWriter w = new StreamWriter(debugOutputFile, true);
                    var spaces = String.Empty;
                    for (int i = Indent; i > 0; i--) spaces += " ";
                    var delta = stop.Subtract(start);
                    // Whole seconds are truncated and then joined with the millisecond part padded
                    // to three digits. For example, 2.0345 seconds prints as "2.034".
                    int secs = (int)delta.TotalSeconds;
                    if (hint != null)
                    {
                        w.WriteLine("\r\n{0,7}: {1}{2}   ...elapsed secs {3}.{4:D3} ({5})", tId, timestamp, spaces, secs, delta.Milliseconds, hint);
                    }
                    else
                    {
                        w.WriteLine("\r\n{0,7}: {1}{2}   ...elapsed secs {3}.{4:D3}", tId, timestamp, spaces, secs, delta.Milliseconds);
                    }
                    w.Dispose();
                }
                catch { }
            }
        }
        /// <summary>
        /// When debug is false, the getter always returns 0 and the setter ignores the value, so no
        /// indentation is applied.
        /// </summary>
        public static int Indent
        {
            get
            {
                if (debug)
                {
                    if (Thread.CurrentThread.ManagedThreadId >= thrId.Length)
                    {
                        resize_thrId();
                    }
                    return thrId[Thread.CurrentThread.ManagedThreadId];
                }
                return 0;
            }
            set
            {
                if (debug)
                {
                    if (Thread.CurrentThread.ManagedThreadId >= thrId.Length)
                    {
                        resize_thrId();
                    }
                    thrId[Thread.CurrentThread.ManagedThreadId] = value;
                }
            }
        }
        private static void resize_thrId()
        {
            // Grows the array to exactly the current id plus one and keeps existing entries. For
            // example, thread id 40 with length 32 gives a new length of 41.
            int[] newId = new int[Thread.CurrentThread.ManagedThreadId + 1];
            for (int i = 0; i < thrId.Length; i++)
            {
                newId[i] = thrId[i];
            }
            for (int i = thrId.Length; i < newId.Length; i++)
            {
                newId[i] = 0;
            }
            thrId = newId;
        }
    }
}
