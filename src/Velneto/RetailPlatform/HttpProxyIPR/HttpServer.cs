/*
 * Runs an HTTP proxy host that starts an IPR listener, blocks until two completion signals arrive,
 * and can start, restart or close a separate mobile listener on request. Collaborators reach
 * shared state through one HttpServer: the command queue, a body lock, the countdown they signal,
 * category-filtered event logging, and helpers that set 200 or 500 status lines on listener
 * responses. A second, static debug channel appends timestamped lines, indented per thread, to a
 * capture file whose folder is chosen at construction. At that point the previous capture is
 * archived under a timestamped name, and old archives are pruned by count and free space.
 * HttpServerSettings is a thin set of getters that read each proxy setting from the platform
 * configuration whenever they are called.
 */
using System;
using System.Threading;
using System.IO;
using System.Net;
using System.Diagnostics;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    /// <summary>
    /// Constructing an instance changes static state: it reads the debug flag, archives the earlier
    /// capture file and sets the static capture paths. The static logIt overloads therefore write
    /// nothing useful until the first instance has been built.
    /// </summary>
    public class HttpServer
    {
        /// <summary>
        /// Created and started inside LaunchListeners, and shut down there once the countdown
        /// reaches zero.
        /// </summary>
        private IPRListenerLauncher _iprListenerLauncher;
        public event EventHandler FileWritingEvent;
        /// <summary>
        /// Settings reader. LaunchListeners copies its logging switches into the private
        /// properties, so Log filters on cached values instead of reading configuration for every
        /// message.
        /// </summary>
        public HttpServerSettings httpss;
        /// <summary>
        /// Sink that Log forwards to once its checks pass; Log is the only member here that writes
        /// to it.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("HttpProxyIPR");
        /// <summary>
        /// Read from the private set in the constructor. Its value seeds the static debug flag,
        /// which is shared by every instance.
        /// </summary>
        private const string CFG_DEBUG = "OperationalDebug";   // Cfg name for debug-mode flag
        /// <summary>
        /// Key for the archive count, read in ManageLogFiles with the current logsToKeep as the
        /// fallback.
        /// </summary>
        private const string CFG_NLOGS = "NumberSavedLogs";    // number of logs to keep flag

        // Variables holding current values for server operation itmes
        private bool IsLogging { get; set; }
        /// <summary>
        /// Copied from settings in LaunchListeners; it stays false until that method runs.
        /// </summary>
        public bool WriteMobilePostToFile { get; set; }
        /// <summary>
        /// Set name used with CFG_DEBUG, CFG_NLOGS and the saved-logs folder key.
        /// HttpServerSettings reads through its own pluginConfigPath constant instead.
        /// </summary>
        private const string CFGSET_PRIVATE = "HttpProxyIPR"; // Set name for all private proxy values

        // Management of Saved Log stuff
        static public bool debug = false;               // Debug-mode flag
        /// <summary>
        /// Normally only the file name after the last backslash is used, appended to the chosen log
        /// folder. The full path is opened only when that folder cannot be created.
        /// </summary>
        private const string logManagementFile = "C:\\temp\\ManageHttpLogs.txt";    // Where we put initial log management stuff
        /// <summary>
        /// Likewise only its file name is kept, so the capture lives at
        /// &lt;folder&gt;\HttpCapture.txt. Archives become HttpCapture.txt_&lt;timestamp&gt;.txt,
        /// which is the shape the *.txt_*.txt search pattern matches.
        /// </summary>
        private const string debugOutputFile = "C:\\temp\\HttpCapture.txt";          // Initial location of debug output
        /// <summary>
        /// Static writer for the management file. ManageLogFiles, ManageFreeSpace and AgeOutOldLogs
        /// write to it without opening it, so they must only run while ManageHttpLogs holds it
        /// open.
        /// </summary>
        static private System.IO.StreamWriter sw;
        private const string savedHttpLogs = "SavedHttpLogs";// Folder for saved logs name
        private const string cfgSavedLogsFolder = "SavedLogsFolder"; // cfg name of logs saved folder
        /// <summary>
        /// Overwritten by the NumberSavedLogs setting in ManageLogFiles. ManageFreeSpace receives
        /// logsToKeep - 1: with the default 8, up to 7 older archives stay beside the one about to
        /// be moved in, 8 in all.
        /// </summary>
        private static int logsToKeep = 8;              // Default number of log files to keep
        /// <summary>
        /// Both capture paths stay null until ManageHttpLogs succeeds. While cfgDebugOutputFile is
        /// null, the StreamWriter constructor in each logIt throws and the empty catch drops the
        /// line.
        /// </summary>
        private static string cfgLogManagementFile = null;
        private static string cfgDebugOutputFile = null;

        /// <summary>
        /// Serializes Log, so concurrent listener threads reach the event sink one message at a
        /// time.
        /// </summary>
        object LogObject = new  object();
        /// <summary>
        /// Default Server Constructor
        /// </summary>
        public HttpServer()
        {
            httpss = new HttpServerSettings();

            // Read before ManageHttpLogs, which uses debug in two ways: as the append flag for the
            // management file and to decide whether to age out archives. ManageHttpLogs may also
            // switch it off.
            debug = Velneto.RetailPlatform.Config.Cfg.GetBool(CFGSET_PRIVATE, CFG_DEBUG, debug);
            // Must run before logIt, because it sets cfgDebugOutputFile, the path every debug
            // write opens.
            ManageHttpLogs();

            // Records this instance as the first one seen. If a different instance logs later, the
            // next debug write adds a MULTIPLE instance warning.
            logIt("constructor", this);
        }

        /// <summary>
        /// Open the listeners
        /// </summary>
        /// <returns>bool</returns>
        public bool LaunchListeners()
        {
            bool bRtn = false;
            try
            {
                // The switches are cached before anything else runs. Until IsLogging is set here,
                // Log discards every message, including any call made during construction.
                IsIPRGetLogging = httpss.IsIPRGetLogging();
                IsIPRPostLogging = httpss.IsIPRPostLogging();
                IsMobileGetLogging = httpss.IsMobileGetLogging();
                IsMobilePostLogging = httpss.IsMobilePostLogging();
                IsVerboseLogging = httpss.IsVerboseLogging();
                IsLogging = httpss.IsLogging();
                WriteMobilePostToFile = httpss.WriteMobilePostToFile();

                // Started without awaiting, so the request runs in the background while startup
                // continues. Any failure is caught inside the method and only logged.
                BogusHttpsAccessAsync();
                _commandQueue = new CommandQueue(this);
                // _countdownEvent is static, so calling LaunchListeners again replaces the event
                // that DecrementCountDown signals. With a count of 2, the Wait below returns only
                // after DecrementCountDown has succeeded twice, from any threads.
                _countdownEvent = new CountdownEvent(2);
                _iprListenerLauncher = new IPRListenerLauncher(this);

                _iprListenerLauncher.StartListening();
                // Blocks the calling thread for the server's whole run. The IPR listener is shut
                // down only after both signals.
                _countdownEvent.Wait();
                _iprListenerLauncher.ShutDownListener();
            }
            catch (Exception E)
            {
                // Override forces this message out even when IPR Post logging is off. It still
                // needs IsLogging, which is false if the exception came from the settings reads
                // above.
                Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.LaunchListeners - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
            }
            return bRtn;
        }


        private async System.Threading.Tasks.Task BogusHttpsAccessAsync( )
        {
            try
            {
                using (var httpClient = new System.Net.Http.HttpClient())
                {
                    // This is needed because the server's run-time config file lacks an SSL certificate; without this first, bogus access via https
                    // then the Mobile Gateway fake browser client which must run on localhost (127.0.0.1) cannot access the server;
                    // Mobile Gateway works fine
                    var response = await httpClient.GetAsync("https://localhost/");
                }
            }
            catch ( Exception e)
            {
                // Logged under IPRGet with no override, so it appears only when IPR Get logging is
                // on. The exception stops here and startup carries on.
                Log(Velneto.RetailPlatform.Logging.EventSeverity.Informational, "BogusHttpsAccessAsync (so no worries mate): " + e.Message, ClientLogging.IPRGet, false);
            }
        }

        /// <summary>
        /// Handed out through GetIprBodyLock for collaborators to lock on; this class never locks
        /// it itself.
        /// </summary>
        private object iprBodyLock = new object();
        public object GetIprBodyLock
        {
            get
            {
                return iprBodyLock;
            }
        }

        /// <summary>
        /// Decrements the end event count down.
        /// </summary>
        static CountdownEvent _countdownEvent = null;
        /// <summary>
        /// Static like the countdown, so signals from threads of any instance are serialized.
        /// </summary>
        static private Object countdownLock = new Object();
        /// <summary>
        /// Returns true only when a Signal succeeded. LaunchListeners must already have created the
        /// countdown, because the CurrentCount read sits outside the try and throws on null. The
        /// count is checked before the lock is taken, so two threads can both pass at count 1; the
        /// second Signal then throws, is caught and logged, and that call returns false.
        /// </summary>
        public bool DecrementCountDown()
        {
            bool bRtn = false;
            if (0 < _countdownEvent.CurrentCount)
            {
                lock (countdownLock)
                {
                    try 
                    {
                        // Each success lowers the count by one; at zero the Wait in
                        // LaunchListeners returns.
                        _countdownEvent.Signal();
                        bRtn = true; Log(Velneto.RetailPlatform.Logging.EventSeverity.Informational, "HttpServer.DecrementCountDown() _countdownEvent count is: " + _countdownEvent.CurrentCount.ToString(), ClientLogging.IPRPost, false);
                    }
                    catch (Exception E)
                    {
                        Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "DecrementCountDown.DecrementCountDown() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
                    }
                }
            }

            return bRtn;
        }


        /// <summary>
        /// Created lazily by the first LaunchMobileListener call and reused afterwards.
        /// CloseMobileServer does nothing until it exists.
        /// </summary>
        private MobileListenerLauncher _mobileListenerLauncher;
        /// <summary>
        /// Starting always goes through a stopped listener: one that is already started is shut
        /// down first, then restarted with the new context. Returns StartListening's result, or
        /// false when shutdown fails or anything throws.
        /// </summary>
        public bool LaunchMobileListener(HttpListenerContext context)
        {
            bool bRtn = false;
            try
            {
                if (_mobileListenerLauncher == null)
                {
                    _mobileListenerLauncher = new MobileListenerLauncher(this);
                }

                if (_mobileListenerLauncher.IsStarted() == false)
                {
                    bRtn = _mobileListenerLauncher.StartListening(context);
                }
                else if (_mobileListenerLauncher.ShutDownListener())
                {
                    bRtn = _mobileListenerLauncher.StartListening(context);
                }
                else
                {
                    Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.LaunchMobileListener() - _mobileListenerLauncher.ShutDownListener() failed, mobiel listener launcher StartListening() was not called.", ClientLogging.IPRPost, true);
                }
            }
            catch (Exception E)
            {
                Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.LaunchMobileListener() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
            }

            return bRtn;
        }

        /// <summary>
        /// Assigned in LaunchListeners, so GetCommandQueue returns null before that call.
        /// </summary>
        private CommandQueue _commandQueue;
        public CommandQueue GetCommandQueue()
        {
            return _commandQueue;
        }

        /// <summary>
        /// Per-category switches cached by LaunchListeners; each one enables a single ClientLogging
        /// value in Log.
        /// </summary>
        private bool IsIPRGetLogging { get; set; }
        private bool IsIPRPostLogging { get; set; }
        private bool IsMobileGetLogging { get; set; }
        private bool IsMobilePostLogging { get; set; }
        public bool IsVerboseLogging { get; set; }

        /// <summary>
        /// Drops every message unless IsLogging is on; Override bypasses only the per-category
        /// check. Example: with IsLogging true and IsMobilePostLogging false, a MobilePost message
        /// is dropped unless Override is true. Exceptions from the sink are caught and discarded,
        /// so Log never throws to its caller.
        /// </summary>
        public void Log(Velneto.RetailPlatform.Logging.EventSeverity severity, string p, ClientLogging cl, bool Override = false)
        {
            if (IsLogging)
            {
                lock (LogObject)
                {
                    try
                    {
                        if (Override ||
                            ((cl == ClientLogging.IPRGet && IsIPRGetLogging) ||
                            (cl == ClientLogging.IPRPost && IsIPRPostLogging) ||
                            (cl == ClientLogging.MobileGet && IsMobileGetLogging) ||
                            (cl == ClientLogging.MobilePost && IsMobilePostLogging) ||
                            (cl == ClientLogging.MobileGetVerbose && IsVerboseLogging)))
                        {
                            _log.LogEvent(severity, p);
                        }
                    }
                    catch (Exception E)
                    {
                        string m = E.Message;
                    }
                }
            }
        }
        /// <summary>
        /// Builds one multi-line entry from the command's tracking fields, prefixed by Mess with no
        /// separator, so Mess needs its own line break. It logs under MobileGetVerbose without
        /// override, so the entry appears only when verbose logging is on, although the string is
        /// built on every call.
        /// </summary>
        public void DumpCommand(Command cmd, string Mess)
        {
            try
            {
                string logMsg = Mess;

                logMsg += "Command is: " + cmd.CommandName + "\r\n";
                logMsg += "Guid is: " + cmd.CommandGUID + "\r\n";
                logMsg += "CommandSent is: " + cmd.CommandSent + "\r\n";
                logMsg += "CommandReceived is: " + cmd.CommandReceived + "\r\n";
                logMsg += "CommandFullfilled is: " + cmd.CommandFullfilled + "\r\n";
                // The body is decoded as ASCII, so any byte above 127 shows as '?' in the log.
                if (0 < cmd.BodyLength)
                {
                    logMsg += "Command body is: " + System.Text.Encoding.ASCII.GetString(cmd.Body) + "\r\n";
                }
                Log(Velneto.RetailPlatform.Logging.EventSeverity.Informational, logMsg, ClientLogging.MobileGetVerbose);
            }
            catch (Exception E)
            {
                Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.DumpCommand() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
            }
        }
        /// <summary>
        /// Scans every process on the machine. For those whose name matches either form exactly, it
        /// logs each thread's id, start time and state, then the process handle count and paged
        /// memory size. Override is set, so the report is written whenever IsLogging is on.
        /// </summary>
        public void ListRemainingThreads()
        {
            // GetProcesses sits outside the try, so a failure there reaches the caller.
            System.Diagnostics.Process[] processlist = System.Diagnostics.Process.GetProcesses();
            try
            {
                foreach (System.Diagnostics.Process theprocess in processlist)
                {
                    string s = theprocess.ProcessName.ToString();
                    if (s.CompareTo("Velneto.RetailPlatform.HttpProxyIPR") == 0 || s.CompareTo("Velneto.RetailPlatform.HttpProxyIPR.vshost") == 0)
                    {
                        System.Diagnostics.ProcessThreadCollection pc = theprocess.Threads;
                        string threadInfo = "";
                        foreach (ProcessThread thread in pc)
                        {
                            // Reading a thread's StartTime can throw, for example after the thread
                            // has exited. This catch logs the error and moves on, so the report
                            // for the remaining threads still completes.
                            try
                            {
                                threadInfo += "Thread ID: " + thread.Id.ToString() + ", Start time: " + thread.StartTime.ToString() + ", Thread state: " + thread.ThreadState.ToString() + "\r\n";
                            }
                            catch (Exception E)
                            {
                                Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.ListRemainingThreads() _mobileListenerLauncher.ListRemainingThreads() threw and exception: " + E.Message, ClientLogging.IPRPost, true);
                            }
                        }

                        threadInfo += "Handle count: " + theprocess.HandleCount.ToString() + "\r\n";
                        threadInfo += "Paged memory size: " + theprocess.PagedMemorySize64.ToString() + "\r\n";

                        Log(Velneto.RetailPlatform.Logging.EventSeverity.Informational, "HttpServer.ListRemainingThreads() - _mobileListenerLauncher.ListRemainingThreads() Threads are: " + threadInfo, ClientLogging.IPRPost, true);
                    }
                }
            }
            catch (Exception E)
            {
                Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.ListRemainingThreads() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
            }
        }

        /// <summary>
        /// The context argument is not used. Returns false when no mobile launcher has been created
        /// or its shutdown throws.
        /// </summary>
        public bool CloseMobileServer(HttpListenerContext context)
        {
            bool bRtn = false;
            if (_mobileListenerLauncher != null)
            {
                try
                {
                    bRtn = _mobileListenerLauncher.ShutDownListener();
                }
                catch (Exception E)
                {
                    Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.CloseMobileServer() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
                }
            }
            return bRtn;
        }
        /// <summary>
        /// Shared by ResponseError and ResponseOK, so status fields are set by one caller at a time
        /// across all requests on this instance.
        /// </summary>
        private Object responseObject = new Object();
        /// <summary>
        /// Sets HTTP/1.1 and status 500, and builds the reason phrase from the command's server
        /// errors in list order. Example: MobileContentLengthError then MobileKioskGUIDError gives
        /// "Internal Server Error: Mobile Content-Length is incorrect.: Mobile GUID is incorrect."
        /// Unlisted values add nothing. The status goes only to context.Response; the return value
        /// is always an empty string.
        /// </summary>
        public string ResponseError(ref HttpListenerContext context, Command cmd = null)
        {
            string sRtn = "";
            lock (responseObject)
            {
                try
                {
                    context.Response.ProtocolVersion = System.Net.HttpVersion.Version11;
                    context.Response.StatusCode = 500;
                    string statusDescriptionSent = "Internal Server Error";
                    // With no command or an empty error list, the phrase stays the bare "Internal
                    // Server Error".
                    if (cmd != null && 0 < cmd.CmdServerError().Count)
                    {
                        foreach (ServerError E in cmd.CmdServerError())
                        {
                            switch (E)
                            {
                                case ServerError.MobileContentLengthError:
                                    statusDescriptionSent += ": Mobile Content-Length is incorrect.";
                                    break;
                                case ServerError.MobileContentTypeError:
                                    statusDescriptionSent += ": Mobile Content-type is incorrect.";
                                    break;
                                case ServerError.MobileKioskGUIDError:
                                    statusDescriptionSent += ": Mobile GUID is incorrect.";
                                    break;
                                case ServerError.MobileStreamReadTimeoutError:
                                    statusDescriptionSent += ": Mobile Stream Read timed out.";
                                    break;
                                case ServerError.MobileStreamReadException:
                                    statusDescriptionSent += ": Mobile Stream Read Exception.";
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    context.Response.StatusDescription = statusDescriptionSent;
                    Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.ResponseError() - 500 Internal Server Error. StatusDescription is: " + statusDescriptionSent, ClientLogging.MobilePost, true);
                }
                catch (Exception E)
                {
                    Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.ResponseError() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
                }
            }
            return sRtn;
        }

        /// <summary>
        /// Sets HTTP/1.1, 200 and OK on the response. A null context is skipped without logging,
        /// and the return value is always an empty string.
        /// </summary>
        public string ResponseOK(ref HttpListenerContext context)
        {
            string sRtn = "";
            lock (responseObject)
            {
                try
                {
                    if (context != null)
                    {
                        context.Response.ProtocolVersion = System.Net.HttpVersion.Version11;
                        context.Response.StatusCode = 200;
                        context.Response.StatusDescription = "OK";
                    }
                }
                catch (Exception E)
                {
                    Log(Velneto.RetailPlatform.Logging.EventSeverity.Error, "HttpServer.ResponseOK() - threw an exception: " + E.Message, ClientLogging.IPRPost, true);
                }
            }
            return sRtn;
        }

        /// <summary>
        /// Debugging at runtime.
        /// </summary>
        static HttpServer me = null;        // It became to "me" when passed first time
        /// <summary>
        /// Raised by logIt(source, caller) when a second distinct instance logs. The next debug
        /// write of any overload prints the warning once and clears it.
        /// </summary>
        static bool multi = false;          // MULTIPLE INSTANCE warning (for output)
        /// <summary>
        /// One lock for all logIt overloads, so lines from different threads do not interleave in
        /// the capture file.
        /// </summary>
        static object dbgLock = new object();

        /// <summary>
        /// Remembers the first non-null instance in me. A later call with a different instance, or
        /// with null once me is set, raises multi before the line is written.
        /// </summary>
        static private void logIt(string source, HttpServer caller)
        {
            if (debug)
            {
                if (me == null && caller != null)
                {
                    me = caller;
                }
                else if (me != caller)
                {
                    multi = true;
                }
                logIt(source);
            }
        }

        /// <summary>
        /// Same as the two-argument form with a leading blank line before the entry.
        /// </summary>
        static public void logIt(string source)
        {
            logIt(false, source);
        }

        /// <summary>
        /// Each call opens the capture file in append mode, writes one line and disposes the
        /// writer, so the file is not held open between writes. Layout: thread label right-aligned
        /// in 7 characters, time as HH:mm:ss.fff, the thread's Indent in spaces, then the text.
        /// Unnamed threads show their managed id, a thread named "IPR Post Thread" shows as Post_
        /// plus its id, and other names pass through unchanged.
        /// </summary>
        static public void logIt(bool noLeadingNewline, string source)
        {
            if (debug)
            {
                lock (dbgLock)
                {
                    try
                    {
                        StreamWriter sw;
                        string now = System.DateTime.Now.ToString("HH:mm:ss.fff");
                        string thrName = System.Threading.Thread.CurrentThread.Name;
                        string sep = noLeadingNewline ? "" : "\r\n";
                        if (string.IsNullOrEmpty(thrName))
                        {
                            thrName = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                        }
                        else if (thrName.CompareTo("IPR Post Thread") == 0)
                        {
                            thrName = "Post_" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                        }
                        sw = new StreamWriter(cfgDebugOutputFile, true);
                        string pad = string.Empty;
                        // Indent is read here and raised by 3 after the write, so successive calls
                        // on one thread move right: 0, 3, 6 spaces, until something sets Indent
                        // back. The multi-line and elapsed-time overloads read Indent but never
                        // change it.
                        for (int x = Indent; x > 0; x--) { pad += " "; }
                        sw.WriteLine(sep + "{0,7}: {1}{2}   {3}", thrName, now, pad, source);
                        if (multi)
                        {
                            sw.WriteLine("MULTIPLE instance detected");
                            multi = false;
                        }
                        sw.Dispose();
                        Indent += 3;

                    }
                    catch
                    { }
                }
            }
        }
        /// <summary>
        /// write a string, but the string is prefixed by multiple lines decribing a context
        /// </summary>
        /// <param name="source">string describing context</param>
        /// <param name="multiLineText">string to be output</param>
        static public void logIt(string source, string multiLineText)
        {
            logIt(false, source, multiLineText);
        }

        /// <summary>
        /// write a string, but the string is prefixed by multiple lines decribing a context
        /// </summary>
        /// <param name="noLeadingNewline">skip the leading \r\n</param>
        /// <param name="source">string describing context</param>
        /// <param name="multiLineText">string to be output</param>
        static public void logIt(bool noLeadingNewline, string source, string multiLineText)
        {
            // Writes the same header as the single-line form, then each non-blank piece of
            // multiLineText, split on '\n', at a fixed 24-space column plus the thread's pad. With
            // CRLF text a trailing '\r' stays on each piece. A null multiLineText throws at Split,
            // and the catch drops the entry.
            if (debug)
            {
                lock (dbgLock)
                {
                    try
                    {
                        StreamWriter sw;
                        string now = System.DateTime.Now.ToString("HH:mm:ss.fff");
                        string thrName = System.Threading.Thread.CurrentThread.Name;
                        string sep = noLeadingNewline ? "" : "\r\n";
                        if (string.IsNullOrEmpty(thrName))
                        {
                            thrName = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                        }
                        else if (thrName.CompareTo("IPR Post Thread") == 0)
                        {
                            thrName = "Post_" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                        }
                        sw = new StreamWriter(cfgDebugOutputFile, true);
                        string pad = string.Empty;
                        for (int x = Indent; x > 0; x--) { pad += " "; }
                        sw.WriteLine(sep + "{0,7}: {1}{2}   {3}", thrName, now, pad, source);
                        // Blank or whitespace-only pieces are skipped, so empty lines and a final
                        // newline produce no output lines.
                        string[] sa = multiLineText.Split('\n');
                        for (int i = 0; i < sa.Length; i++)
                        {
                            if (!string.IsNullOrWhiteSpace(sa[i]))
                            {
                                sw.WriteLine("                        {0}{1}", pad, sa[i]);
                            }
                        }
                        if (multi)
                        {
                            sw.WriteLine("MULTIPLE instance detected");
                            multi = false;
                        }
                        sw.Dispose();
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Calculates elapsed time and logs it (we need it bounded at twenty minutes)
        /// </summary>
        /// <param name="start">time from which to calculate to now</param>
        static public void logIt(DateTime start)
        {
            logIt(start, null);
        }

        /// <summary>
        /// Calculates elapsed time and logs it with a hint (we need it boundedat twenty minutes)
        /// </summary>
        /// <param name="start">time from which to calculate to now</param>
        /// <param name="hint">string describing context</param>
        static public void logIt(DateTime start, string hint)
        {
            if (debug)
            {
                // A start of default(DateTime), zero ticks, writes nothing, since no elapsed time
                // can be measured from it.
                DateTime now = System.DateTime.Now;
                // a null start time is not meaningful
                if (start.Ticks != 0)
                {
                    lock (dbgLock)
                    {
                        try
                        {
                            StreamWriter sw;
                            string time = now.ToString("HH:mm:ss.fff");
                            string thrName = System.Threading.Thread.CurrentThread.Name;
                            if (string.IsNullOrEmpty(thrName))
                            {
                                thrName = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                            }
                            else if (thrName.CompareTo("IPR Post Thread") == 0)
                            {
                                thrName = "Post_" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                            }
                            sw = new StreamWriter(cfgDebugOutputFile, true);
                            string pad = string.Empty;
                            for (int x = Indent; x > 0; x--) { pad += " "; }
                            TimeSpan ts = now.Subtract(start);
                            // Only the Minutes and Seconds components are combined, so hours and
                            // days drop out. Example: 65 minutes 5.25 seconds has Minutes 5 and
                            // Seconds 5 and prints as "...elapsed secs 305.250", with milliseconds
                            // zero-padded to three digits.
                            int seconds = ts.Minutes * 60 + ts.Seconds;
                            if (hint != null)
                            {
                                sw.WriteLine("\r\n{0,7}: {1}{2}   ...elapsed secs {3}.{4:D3} ({5})", thrName, time, pad, seconds, ts.Milliseconds, hint);
                            }
                            else
                            {
                                sw.WriteLine("\r\n{0,7}: {1}{2}   ...elapsed secs {3}.{4:D3}", thrName, time, pad, seconds, ts.Milliseconds);
                            }
                            if (multi)
                            {
                                sw.WriteLine("MULTIPLE instance detected");
                                multi = false;
                            }
                            sw.Dispose();
                        }
                        catch
                        { }
                    }
                }
            }
        }
        /// <summary>
        /// Only the delegate should have indent set
        /// </summary>
        static int[] thrId = new int[256];
        /// <summary>
        /// Per-thread indentation in spaces, kept in thrId at the index ManagedThreadId. Outside
        /// debug mode reads return 0 and writes are ignored. An id past the end of the array grows
        /// the array first.
        /// </summary>
        static public int Indent
        {
            get
            {
                if (debug)
                {
                    if (System.Threading.Thread.CurrentThread.ManagedThreadId >= thrId.Length)
                    {
                        resize_thrId();
                    }
                    return thrId[System.Threading.Thread.CurrentThread.ManagedThreadId];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (debug)
                {
                    if (System.Threading.Thread.CurrentThread.ManagedThreadId >= thrId.Length)
                    {
                        resize_thrId();
                    }
                    thrId[System.Threading.Thread.CurrentThread.ManagedThreadId] = value;
                }
            }
        }
        /// <summary>
        /// Grows thrId to exactly the current thread's id + 1, copying the existing entries and
        /// setting the new ones to zero.
        /// </summary>
        static private void resize_thrId()
        {
            int[] n_thrId = new int[System.Threading.Thread.CurrentThread.ManagedThreadId + 1];
            for (int i = 0; i < thrId.Length; i++) { n_thrId[i] = thrId[i]; }
            for (int i = thrId.Length; i < n_thrId.Length; i++) { n_thrId[i] = 0; }
            thrId = n_thrId;
        }
        const int maxThrd = 256;

        /// <summary>
        /// Chooses the log folder and points both capture paths at it, archives the previous
        /// capture, and outside debug mode removes one old archive. The default folder is
        /// SystemBase plus SavedHttpLogs, joined with one backslash whether or not SystemBase ends
        /// in one, or E:\SavedHttpLogs when the variable is unset or empty; the SavedLogsFolder
        /// setting overrides either.
        /// </summary>
        static private void ManageHttpLogs()
        {
            string baseFolder = Environment.GetEnvironmentVariable("SystemBase");
            if (string.IsNullOrEmpty(baseFolder))
            {
                baseFolder = "E:\\SavedHttpLogs";
            }
            else if (baseFolder.LastIndexOf('\\') == baseFolder.Length - 1)
            {
                baseFolder += HttpServer.savedHttpLogs;
            }
            else
            {
                baseFolder += "\\" + HttpServer.savedHttpLogs;
            }
            string targetFolder = Velneto.RetailPlatform.Config.Cfg.GetString(HttpServer.CFGSET_PRIVATE, HttpServer.cfgSavedLogsFolder, baseFolder);
            int tf = targetFolder.LastIndexOf('\\');
            // A single trailing backslash is trimmed, because the file names appended below start
            // with one: "D:\Logs\" becomes "D:\Logs".
            if ((tf + 1) == targetFolder.Length) targetFolder = targetFolder.Substring(0, tf);
            string exmsg = null;
            string exception = null;
            bool bSuccess = true;
            if (Directory.Exists(targetFolder) == false)
            {
                try
                {
                    Directory.CreateDirectory(targetFolder);
                }
                catch (Exception ex)
                {
                    // When the folder cannot be made, debug is switched off, so no capture is
                    // attempted in a folder that does not exist.
                    bSuccess = false;
                    exmsg = ex.GetType().Name;
                    exception = ex.Message;
                    HttpServer.debug = false;
                }
            }
            if (bSuccess == true)
            {
                // Example: targetFolder D:\Base\SavedHttpLogs gives
                // D:\Base\SavedHttpLogs\ManageHttpLogs.txt here and
                // D:\Base\SavedHttpLogs\HttpCapture.txt on the next line.
                HttpServer.cfgLogManagementFile = targetFolder + HttpServer.logManagementFile.Substring(HttpServer.logManagementFile.LastIndexOf('\\'));
                HttpServer.cfgDebugOutputFile = targetFolder + HttpServer.debugOutputFile.Substring(HttpServer.debugOutputFile.LastIndexOf('\\'));
                try
                {
                    // The second argument is the append flag: in debug mode the management file
                    // grows across runs, otherwise each start overwrites it. sw must stay open
                    // through the calls below, which all write to it.
                    HttpServer.sw = new StreamWriter(HttpServer.cfgLogManagementFile, HttpServer.debug);

                    HttpServer.sw.WriteLine("\r\nManageHttpLogs starting {0}", System.DateTime.Now);

                    // Manage saved log files for the kiosk-side
                    FileInfo fi = new FileInfo(HttpServer.cfgDebugOutputFile);
                    // A capture left by an earlier run is moved aside before this run's logIt
                    // calls append to the same path.
                    if (fi.Exists)
                    {
                        ManageLogFiles(HttpServer.cfgDebugOutputFile, fi.Length);
                    }
                    // Pruning by AgeOutOldLogs happens only when debug is off.
                    if (!HttpServer.debug)
                    {
                        AgeOutOldLogs(targetFolder);
                    }

                    HttpServer.sw.WriteLine("ManageHttpLogs finished");
                    HttpServer.sw.Dispose();
                }
                catch
                { HttpServer.debug = false; }
            }
            else
            {
                // The capture paths stay null in this branch, and debug is already off, so later
                // logIt calls write nothing.
                try
                {
                    // We cannot put HttpCapture in our log management system, but can maybe log the failure
                    HttpServer.sw = new StreamWriter(HttpServer.logManagementFile, HttpServer.debug);
                    HttpServer.sw.WriteLine("\r\nManageHttpLogs starting {0}", System.DateTime.Now);
                    HttpServer.sw.WriteLine("\r\nCannot create directory {0}\r\n{1}: {2}", targetFolder, exmsg, exception);
                    HttpServer.sw.WriteLine("ManageHttpLogs finished");
                    HttpServer.sw.Dispose();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Implements the log management specified in CSS RMS-3487.
        /// </summary>
        /// <param name="sourceName">Original path of the log file we're archiving, e.g. "C:\temp\HttpCapture.txt"</param>
        /// <param name="fileSize">Size in bytes of the file described by sourceName</param>
        /// <returns>Name of the file <c>sourceName</c> if we failed to move it to the saved folder, name of the new file otherwise</returns>
        static private string ManageLogFiles(string sourceName, Int64 fileSize)
        {
            // savedLogPrefix provides where we hope to equate when we age off the logs
            // in fact, we already should have it equated by the default value in the .cfg file!
            string baseFolder = Environment.GetEnvironmentVariable("SystemBase");
            // Recomputes the same default folder as ManageHttpLogs and applies the same
            // SavedLogsFolder override, giving the archive target. It tries the target first and
            // falls back to renaming within the source folder. The result is the archive path, or
            // sourceName when no usable move was made.
            if (string.IsNullOrEmpty(baseFolder))
            {
                baseFolder = "E:\\SavedHttpLogs";
            }
            else if (baseFolder.LastIndexOf('\\') == baseFolder.Length - 1)
            {
                baseFolder += HttpServer.savedHttpLogs;
            }
            else
            {
                baseFolder += "\\" + HttpServer.savedHttpLogs;
            }
            string savedLogPrefix = Velneto.RetailPlatform.Config.Cfg.GetString(HttpServer.CFGSET_PRIVATE, HttpServer.cfgSavedLogsFolder, baseFolder);
            // First, get the folder from sourceName
            string sourceFolder = sourceName.Substring(0, sourceName.LastIndexOf('\\'));
            // Next, the saved log prefix (or target folder)
            string targetFolder = savedLogPrefix;

            string archiveName = null;
            // Finally, any candidates for archiving need their last write time.
            DateTime ft = System.IO.Directory.GetLastWriteTime(sourceName);

            int lastBackSlash = targetFolder.LastIndexOf('\\');
            if ((lastBackSlash + 1) == targetFolder.Length) targetFolder = targetFolder.Substring(0, lastBackSlash);
            bool bUseOrigHome = false;
            // Refreshed from configuration on each call; ManageFreeSpace gets one fewer than this
            // to leave room for the file being archived.
            logsToKeep = Velneto.RetailPlatform.Config.Cfg.GetInt(CFGSET_PRIVATE, CFG_NLOGS, logsToKeep);

            if (Directory.Exists(targetFolder) == false)
            {

                try
                {
                    Directory.CreateDirectory(targetFolder);
                }
                catch (Exception ex)
                {
                    sw.WriteLine("\r\nCannot create directory {0}\r\n{1}: {2}", targetFolder, ex.GetType().Name, ex.Message);
                    bUseOrigHome = true;
                }
            }
            if (!bUseOrigHome)
            {
                // Before we archive, see if we have enough space on the target folder's disk
                // Clear stale saved logs (may not even be our copies!), too old and/or too many excess logs
                // The targetFolder is a path already constructed at this point, not just a folder specifier
                if (targetFolder.Substring(0, 1).Equals(sourceFolder.Substring(0, 1)))
                {
                    // Archiving into the source folder itself goes through the fallback branch
                    // below.
                    if (targetFolder == sourceFolder)
                    {
                        bUseOrigHome = true;
                    }
                    else
                    {
                        ManageFreeSpace(targetFolder, logsToKeep - 1, 0, fileSize);
                    }
                }
                else
                {
                    if (!ManageFreeSpace(targetFolder, logsToKeep - 1, 0, fileSize))
                    {
                        // If we do not succeed, let's fall back to the source parent filer
                        sw.WriteLine("Not enough free space to move file to {0}, will instead use {1},\r\n    needed {2} bytes",
                            targetFolder, sourceFolder, fileSize);
                        bUseOrigHome = true;
                    }
                }
            }
            if (!bUseOrigHome)
            {
                try
                {
                    archiveName = targetFolder + sourceName.Substring(sourceName.LastIndexOf('\\'))
                        + "_" + ft.ToString("yyyy_MM_dd-HH_mm_ss") + ".txt";
                    File.Move(sourceName, archiveName);
                    sw.WriteLine("Moved {0} to {1}", sourceName, archiveName);
                }
                catch (Exception ex)
                {
                    sw.WriteLine("\r\nCannot move {0} to {1}\r\n{2}: {3}", sourceName, archiveName, ex.GetType().Name, ex.Message);
                    // A failed move into a separate folder is retried as a rename in the source
                    // folder.
                    if (targetFolder != sourceFolder)
                    {
                        bUseOrigHome = true;
                    }
                    else
                    {
                        archiveName = sourceName;
                    }
                }
            }
            // In this branch pruning and the space check apply to the source folder, where the
            // renamed file will stay.
            if (bUseOrigHome)
            {
                // Before we archive, see if we have enough space on the target folder's disk
                // Clear stale saved logs (may not even be our copies!), too old and/or too many excess logs
                // The targetFolder is a path already constructed at this point, not just a folder specifier
                bool isSpaceAvailable = ManageFreeSpace(sourceFolder, logsToKeep - 1, 0, fileSize);
                try
                {
                    archiveName = sourceFolder + "\\" + sourceName.Substring(sourceName.LastIndexOf('\\'))
                        + "_" + ft.ToString("yyyy_MM_dd-HH_mm_ss") + ".txt";
                    File.Move(sourceName, archiveName);
                    sw.WriteLine("Moved {0} to {1}", sourceName, archiveName);
                }
                catch (Exception ex)
                {
                    sw.WriteLine("\r\nCannot move {0} to {1}\r\n{2}: {3}", sourceName, archiveName, ex.GetType().Name, ex.Message);
                    archiveName = sourceName;
                }
                // When the space check failed, sourceName is returned whether or not the rename
                // above succeeded.
                if (!isSpaceAvailable)
                {
                    sw.WriteLine("Not enough free space for renaming {0},\r\n    wanted {1} bytes", sourceName, fileSize);
                    archiveName = sourceName;
                }
            }
            return archiveName;
        }

        /// <summary>
        /// This is a Quick Fix to ensure that the folder in which we store an archived log
        /// has at least as much free space as the archived log plus a little margin.
        /// We thought about calling Finder to do this file and then returning Finder, so we'll
        /// spell out minLogsToKeep in case we ever decide to set archived file age criteria.
        /// For now, maxLogsToKeep just equates to logsToKeep.
        /// </summary>
        /// <param name="targetFolder">System path to folder which must have at least requiredFreeSpace bytes</param>
        /// <param name="maxLogsToKeep">Maximum log files of the same type to keep in this folder, even if we lack enough space</param>
        /// <param name="minLogsToKeep">Minimum log files of the same type to keep in this folder, overriding maxLogsToKeep</param>
        /// <param name="requiredFreeSpace">Must end this call with at least this many bytes free on the targetFolder disk</param>
        static private bool ManageFreeSpace(string targetFolder, int maxLogsToKeep, int minLogsToKeep, Int64 requiredFreeSpace)
        {
            // Deletes the oldest matching archives one at a time. It continues while more than
            // minLogsToKeep remain and either more than maxLogsToKeep remain or free space is
            // below requiredFreeSpace, reading free space again after each delete. Example: max 7,
            // min 0, 9 archives and enough space: the two oldest are deleted. Free space is logged
            // in KB, shifted right by 10.
            string[] files;
            DriveInfo drive;
            Int64 free = 0;
            // Get a report of files in the targetFolder
            try
            {
                files = Directory.GetFiles(targetFolder, "*.txt_*.txt");
                DateTime ft, oldest;
                string file, oldfile;
                int fc = files.Length, oldnum;
                drive = new DriveInfo(targetFolder);
                free = drive.AvailableFreeSpace;
                sw.WriteLine("{0} has {1} KB free space, want {2} KB", targetFolder, free >> 10, requiredFreeSpace >> 10);
                // With minLogsToKeep 0, a persistent space shortage can delete every matching
                // archive in the folder.
                while ((fc > minLogsToKeep) && ((fc > maxLogsToKeep) || (free < requiredFreeSpace)))
                {
                    oldest = DateTime.MaxValue;
                    oldnum = 0;
                    oldfile = null;
                    // Linear scan for the oldest entry still present; deleted entries are nulled
                    // in the array so later passes skip them, and fc counts the ones left.
                    for (int i = 0; i < files.Length; i++)
                    {
                        file = files[i];
                        if (file != null)
                        {
                            ft = Directory.GetLastWriteTime(file);
                            if (ft.Ticks < oldest.Ticks)
                            {
                                oldest = ft;
                                oldfile = file;
                                oldnum = i;
                            }
                        }
                    }
                    if (oldfile != null)
                    {
                        sw.WriteLine("deleting oldest log file {0}", oldfile);
                        File.Delete(oldfile);
                        fc--;
                        files[oldnum] = null;
                        free = drive.AvailableFreeSpace;
                        sw.WriteLine("{0} now has {1} KB free space",targetFolder, free >> 10);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing folder or a delete that throws, ends pruning.
                // free keeps its last reading, or 0 if none was taken, and the result compares
                // that value with requiredFreeSpace.
                sw.WriteLine("\r\nCannot get free space for {0}\r\n{1}: {2}", targetFolder, ex.GetType().Name, ex.Message);
            }
            return (free >= requiredFreeSpace);
        }
        /// <summary>
        /// This is a sneaky function to call when debug is supposed to be off, to clean up
        /// any old, stale debug files that did not get moved (or did not get moved enough)
        /// because some module was running and wrote to the log.
        /// </summary>
        /// <param name="targetFolder">Folder holding the archived logs</param>
        static private void AgeOutOldLogs(string targetFolder)
        {
            string[] files;
            // With minLogsToKeep 1, ssCount is fc - 1, or 0 when there is one file, so the loop
            // deletes exactly one file: the oldest matching archive. Example: 5 archives give
            // ssCount 4 and one deletion; 1 archive gives ssCount 0 and it is deleted; none gives
            // no deletion. Failures are ignored.
            int minLogsToKeep = 1;
            // Get a report of files in the targetFolder
            try
            {
                files = Directory.GetFiles(targetFolder, "*.txt_*.txt");
                DateTime ft, oldest;
                string file, oldfile;
                int fc = files.Length, oldnum;
                int ssCount = fc > minLogsToKeep ? fc - minLogsToKeep : 0;
                while (fc > ssCount)
                {
                    oldest = DateTime.MaxValue;
                    oldnum = 0;
                    oldfile = null;
                    for (int i = 0; i < files.Length; i++)
                    {
                        file = files[i];
                        if (file != null)
                        {
                            ft = Directory.GetLastWriteTime(file);
                            if (ft.Ticks < oldest.Ticks)
                            {
                                oldest = ft;
                                oldfile = file;
                                oldnum = i;
                            }
                        }
                    }
                    if (oldfile != null)
                    {
                        sw.WriteLine("AgeOutOldLogs deleting oldest log file {0}", oldfile);
                        File.Delete(oldfile);
                        fc--;
                        files[oldnum] = null;
                    }
                }
            }
            catch
            {}
        }

    }

    /// <summary>
    /// Each getter asks the configuration store for one key under pluginConfigPath when it is
    /// called. This class caches nothing, which is why HttpServer copies the logging switches once
    /// in LaunchListeners.
    /// </summary>
    public class HttpServerSettings
    {
        private const string pluginConfigPath = "HttpProxyIPR\\";
        
        public string GetPort()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetString(pluginConfigPath, "Port");
        }
        public string GetSecurePort()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetString(HttpServerSettings.pluginConfigPath, "SecurePort");
        }
        public string GetSecureHost()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetString(HttpServerSettings.pluginConfigPath, "SecureHost");
        }
        public string GetIPRVersion()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetString(HttpServerSettings.pluginConfigPath, "IPRVersion");
        }
        public int GetIPRMetaDataWaitEventTimeout()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "IPRMetaDataWaitEventTimeout");
        }
        public int CloseSessionMobileShutdownWaitTime()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "CloseSessionMobileShutdownWaitTime");
        }

        // Server Operation Controls from PRIVATE record in Cfg
        public bool IsLogging()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath , "IsLogging");
        }

        public bool IsIPRGetLogging()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "IsIPRGetLogging");
        }
        public bool IsIPRPostLogging()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "IsIPRPostLogging");
        }
        public bool IsMobileGetLogging()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "IsMobileGetLogging");
        }
        public bool IsMobilePostLogging()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "IsMobilePostLogging");
        }
        public bool IsVerboseLogging()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "IsVerboseLogging");
        }

        // A command and control item so we can run the proxy on the same IP as the kiosk; this allows debugging on the kiosk
        public bool IsIgnoreClientIP()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "IsIgnoreClientIP");
        }

        public string GetLocalIPAddress()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetString(pluginConfigPath, "LocalIPAddress");
        }
        public bool WriteMobilePostToFile()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetBool(HttpServerSettings.pluginConfigPath, "WriteMobilePostToFile");
        }

	    /// <summary>
	    /// The getters that take a parameter pass the caller's value to Cfg.GetInt as the default;
	    /// the parameterless ones supply none.
	    /// </summary>
	    public int GetResponseLatency(int defaultResponseLatency)
		{
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "CommandResponseLatency", defaultResponseLatency);
		}

        public int MaxMobilePostDelay(int defaultMaxMobilePostDelay)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxMobilePostDelay", defaultMaxMobilePostDelay);
        }

        public int MaxTimesToSendCommand(int defaultMaxTimesToSend)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxTimesToSendCommand", defaultMaxTimesToSend);
        }

        public int MinWaitToSendTerminate()
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MinWaitToSendTerminate");
        }
        public int MaxMobileGetInterval(int defaultMaxGet)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxMobileGetInterval", defaultMaxGet);
        }
        public int MaxMobilePostInterval(int defaultMaxPost)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxMobilePostInterval", defaultMaxPost);
        }
        public int MaxMobileReadDelay(int defaultMaxRead)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxMobileReadDelay", defaultMaxRead);
        }

        public int MaxMobileMetaDataInterval(int defaultMaxMeta)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxMobileMetaDataInterval", defaultMaxMeta);
        }

        public int MaxMobileAppLatency(int defaultMaxLatency)
        {
            return Velneto.RetailPlatform.Config.Cfg.GetInt(HttpServerSettings.pluginConfigPath, "MaxMobileAppLatency", defaultMaxLatency);
        }

    }
}
