/*
 * Accepts a phone's announcement of its own address and the kiosk's Wi-Fi server address, then
 * runs an HttpListener on its own thread that passes the phone's GET and POST requests to worker
 * threads, one per request. A separate STA thread advertises the HTTP port over Bonjour.
 * StartListening parses the announcement and starts Listen. Listen starts or reuses the Bonjour
 * thread, lets it register only after the listener has started, and signals it to stop when the
 * accept loop ends. The shutdown methods set _bDone, give the worker counters a bounded time to
 * reach zero, tear the listener down and clear both addresses so that a later announcement is
 * accepted. The static shuttingDown flag keeps the listener loop from logging the exceptions that
 * this teardown causes.
 */
using System;
using System.Text;
using System.Threading;
using System.IO;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    public partial class MobileListenerLauncher : LauncherBase
    {
        /// <summary>
        /// Loop flag for Listen. Listen resets it to false after the listener starts, and either
        /// shutdown method sets it to true before stopping the listener. Together with _listener !=
        /// null it keeps a second shutdown call from tearing down again.
        /// </summary>
        private bool _bDone = false;
        /// <summary>
        /// Static, so every instance shares it. The constructor replaces it with the value from the
        /// settings, capped at MAX_LATENCY.
        /// </summary>
        public static int commandResponseLatency = 0;
        /// <summary>
        /// Ceiling applied in the constructor: a configured latency of 6000 becomes 4500 and a
        /// warning is logged, while 3000 is kept as it is.
        /// </summary>
        private const int MAX_LATENCY = 4500;
        /// <summary>
        /// True while a shutdown is under way, so that exceptions thrown by GetContext after the
        /// listener is stopped are not logged as errors. Both shutdown methods reset it to false
        /// before they return.
        /// </summary>
        public static bool shuttingDown = false;
        /// <summary>
        /// Worker counters, incremented before each POST or GET worker thread starts and
        /// decremented in this class only when starting it fails. The shutdown methods wait up to
        /// 1000 ms for both counters to reach zero.
        /// </summary>
        public static int numMobilePostThreads = 0;
        public static int numMobileGetThreads = 0;

        /// <summary>
        /// Bonjour objects are static and shared by all instances. They are created and used on the
        /// BonjourHost thread.
        /// </summary>
        private static Bonjour.DNSSDService m_service;
        private static Bonjour.DNSSDEventManager m_eventManager = null;
        private static Bonjour.DNSSDService m_myservice;
        private static Bonjour.TXTRecord m_txt;

        /// <summary>
        /// The phone's address from the ClientList field. An empty string means no phone is
        /// registered: StartListening accepts an announcement only while this is empty, and the
        /// shutdown methods clear it. Listen compares every request's remote address with it.
        /// </summary>
        private string _IPAddressMobile = "";
        /// <summary>
        /// The Server field of the announcement. It becomes the host part of the plain HTTP prefix
        /// and of the expected Host header.
        /// </summary>
        private string _IPAddressWiFiServer = "";

        /// <summary>
        /// One Bonjour thread and its events, shared by all instances. _bonjourStarted means the
        /// Bonjour objects exist or their creation failed, _startBonjour means the listener has
        /// started, and _shutdownBonjour means Listen has exited. Because these are
        /// AutoResetEvents, each Set releases a single wait.
        /// </summary>
        static Thread _bonjourHostThread;
        static AutoResetEvent _bonjourStarted;
        static AutoResetEvent _startBonjour;
        static AutoResetEvent _shutdownBonjour;

        /// <summary>
        /// Counters used only to number worker thread names. They are pre-incremented, so names
        /// start at 1, and both shutdown methods reset them to 0.
        /// </summary>
        private int post_tID;
        private int get_tID;

        /// <summary>
        /// The command queue comes from the server. The current static latency is passed to the
        /// settings, the returned value replaces it, and then the cap is applied.
        /// </summary>
        public MobileListenerLauncher(HttpServer httpServer)
        {
            _httpServer = httpServer;
            _cq = _httpServer.GetCommandQueue();
            commandResponseLatency = _httpServer.httpss.GetResponseLatency(commandResponseLatency);
            if (commandResponseLatency > MAX_LATENCY)
            {
                _httpServer.Log(EventSeverity.Warning, "MobileListenerLauncher GetCommandResponseLatency " +
                    commandResponseLatency + " reduced to " + MAX_LATENCY,
                    ClientLogging.IPRPost, true);
                commandResponseLatency = MAX_LATENCY;
            }
        }

        #region Public Functions
        /// <summary>
        /// Quick teardown: it sets shuttingDown at once and does not wait for a terminate to reach
        /// the phone. It waits at most 1000 ms, in ten steps of 100 ms, for the worker counters,
        /// and then proceeds even if workers are still running. It returns true whenever a listener
        /// was active and not done, even if the teardown threw.
        /// </summary>
        public bool FastShutDownListener()
        {
            _httpServer.Log(EventSeverity.Informational, "MobileListenerLauncher.FastShutDownListener() called",ClientLogging.IPRPost, false);

            _cq.IsMobileListening = false;
            _cq.StopMonitorConnectivityThread();
            // Set before the wait, so the listener loop stays quiet from here on.
            shuttingDown = true;
            bool bShutdown = false;
            if (!_bDone && _listener != null)
            {
                try
                {
                    int maxWait = 1000;
                    int waitStep = 100;
                    while ((numMobilePostThreads > 0 || numMobileGetThreads > 0) && maxWait > 0)
                    {
                        HttpServer.logIt("FastShutDownListener sleeping for numMobilePostThreads = " +
                            numMobilePostThreads + ", numMobileGetThreads = " + numMobileGetThreads);
                        HttpServer.Indent -= 3;
                        Thread.Sleep(waitStep);
                        maxWait -= waitStep;
                    }
                    // _bDone must be set before Stop. When the stopped listener makes GetContext
                    // throw, Listen's loop then exits instead of calling GetContext again.
                    _bDone = true;
                    // Stop, Close and Abort are called in that order, with a 10 ms pause between
                    // each.
                    _listener.Stop();
                    System.Threading.Thread.Sleep(10);
                    _listener.Close();
                    System.Threading.Thread.Sleep(10);
                    _listener.Abort();
                    _listener = null;
                    // Flushing the queue and clearing both addresses lets the next StartListening
                    // accept a new announcement.
                    _cq.FlushQueue();
                    _IPAddressMobile = "";
                    _IPAddressWiFiServer = "";

                    _httpServer.ListRemainingThreads();
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error,
                        "MobileListenerLauncher.FastShutDownListener() threw an exception: "
                        + ex.Message, ClientLogging.IPRPost, true);
                }
                // Set outside the try, so the return value is true even when the teardown threw.
                bShutdown = true;
            }
            // Resetting these means the next session logs normally and numbers its threads from 1.
            shuttingDown = false;
            get_tID = post_tID = 0;
            return bShutdown;
        }
        /// <summary>
        /// Graceful teardown. It polls the command queue until a terminate has been sent to the
        /// phone or the configured wait runs out, then waits for the workers, releases a command
        /// still waiting, and stops the listener with longer pauses. It returns true only if the
        /// teardown finished without an exception.
        /// </summary>
        public bool ShutDownListener()
        {
            _httpServer.Log(EventSeverity.Informational, "MobileListenerLauncher.ShutDownListener() called", ClientLogging.IPRPost, false);

            _cq.IsMobileListening = false;
            _cq.StopMonitorConnectivityThread();
            // If no command was sent and no POST worker is running, quiet mode starts at once.
            // Otherwise it is postponed until the remaining wait drops below waitToSendTerminate.
            if (_cq.noCommandSent && numMobilePostThreads == 0)
            {
                shuttingDown = true;
                HttpServer.logIt("shuttingDown = true, numMobilePostThreads = " + numMobilePostThreads + ", numMobileGetThreads = " + numMobileGetThreads);
                HttpServer.Indent -= 3;
            }
            bool bShutdown = false;
            if (!_bDone && _listener != null)
            {
                try
                {
                    int maxWait = _httpServer.httpss.CloseSessionMobileShutdownWaitTime();

                    // Clamped into the range 500 to maxWait, with the maxWait limit applied last.
                    // For example, with maxWait 3000 a setting of 200 becomes 500 and a setting of
                    // 5000 becomes 3000.
                    int waitToSendTerminate = _httpServer.httpss.MinWaitToSendTerminate();
                    if (waitToSendTerminate < 500)
                        waitToSendTerminate = 500;
                    if (waitToSendTerminate > maxWait)
                        waitToSendTerminate = maxWait;

                    bool terminateSent = false;
                    int waitStep = 100;
                    string userid = "";
                    Command cmd = null;
                    // Each pass sleeps before checking, so at least 100 ms passes even if the
                    // terminate was already sent. If maxWait starts at 0 or below, the loop is
                    // skipped. With maxWait 3000 and a threshold of 500, shuttingDown turns true
                    // after the 26th sleep, when maxWait is 400.
                    while (!terminateSent && 0 < maxWait)
                    {
                        Thread.Sleep(waitStep);
                        maxWait -= waitStep;
                        if (!shuttingDown && maxWait < waitToSendTerminate)
                        {
                            shuttingDown = true;
                            HttpServer.logIt("shuttingDown = true, numMobilePostThreads = " + numMobilePostThreads + ", numMobileGetThreads = " + numMobileGetThreads);
                            HttpServer.Indent -= 3;
                        }
                        // The user id comes back through ref. A command is looked up only when the
                        // terminate was sent and the id is not empty.
                        terminateSent = _cq.IsTerminateSentToPhone(ref userid);
                        if (terminateSent && 0 < userid.Length)
                            cmd = _cq.GetCommand(userid);
                    }
                    // This is the same bounded wait for workers as in the quick teardown: ten
                    // steps of 100 ms.
                    maxWait = 1000;
                    while ((numMobilePostThreads > 0 || numMobileGetThreads > 0) && maxWait > 0)
                    {
                        HttpServer.logIt("ShutDownListener sleeping for numMobilePostThreads = " +
                            numMobilePostThreads + ", numMobileGetThreads = " + numMobileGetThreads);
                        HttpServer.Indent -= 3;
                        Thread.Sleep(waitStep);
                        maxWait -= waitStep;
                    }
                    // A command that was found and has nothing written is released by setting its
                    // IPRWaitEvent, so whatever waits on that event can continue. If the Set
                    // throws, it is logged and the shutdown goes on.
                    if (cmd != null && cmd.WriteLength == 0)
                    {
                        try
                        {
                            cmd.IPRWaitEvent.Set();
                        }
                        catch (Exception evtEx)
                        {
                            _httpServer.Log(EventSeverity.Error,
                                "MobileListenerLauncher.ShutDownListener() - execution of: "+
                                "cmd.IPRWaitEvent.Set() threw an exception: "
                                + evtEx.Message, ClientLogging.IPRPost, true);
                        }
                    }
                    _bDone = true;
                    _listener.Stop();
                    // Pauses of 1000 ms and 50 ms here, against 10 ms in the quick teardown.
                    System.Threading.Thread.Sleep(1000);
                    _listener.Close();
                    System.Threading.Thread.Sleep(50);
                    _listener.Abort();
                    _listener = null;
                    _cq.FlushQueue();
                    _IPAddressMobile = "";
                    _IPAddressWiFiServer = "";
                    // Unlike the quick teardown, this is set inside the try, so an exception
                    // leaves the result false.
                    bShutdown = true;

                    _httpServer.ListRemainingThreads();
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error,
                        "MobileListenerLauncher.ShutDownListener() threw an exception: "
                        + ex.Message, ClientLogging.IPRPost, true);
                }
            }
            shuttingDown = false;
            get_tID = post_tID = 0;
            return bShutdown;
        }


        /// <summary>
        /// Reads at most 1024 bytes of the request body with a single Read and expects exactly two
        /// '&amp;'-separated name=value fields, such as "ClientList=A&amp;Server=B". It starts the
        /// listener thread and returns true only when both values are non-empty. The body is
        /// ignored while a phone is already registered.
        /// </summary>
        public bool StartListening(System.Net.HttpListenerContext context)
        {
            bool success = false;

            System.IO.Stream stream = context.Request.InputStream;
            try
            {
                Byte[] contents = new Byte[1024];
                int bytesFromStream;
                bytesFromStream = stream.Read(contents, 0, 1024);
                if (0 < bytesFromStream && _IPAddressMobile.Length == 0)
                {
                    string content = Encoding.UTF8.GetString(contents, 0, bytesFromStream);
                    char[] delims = new char[1];
                    delims[0] = '&';
                    string tmp = new string(content.ToCharArray());
                    string[] values = tmp.Split(delims);
                    // Exactly two fields are required, so "a=1&b=2&c=3" is rejected. A field whose
                    // value contains '=' splits into three parts and is skipped.
                    if (2 == values.Length)
                    {
                        foreach (string value in values)
                        {
                            delims[0] = '=';
                            string[] pair = value.Split(delims);
                            if (2 == pair.Length)
                            {
                                if (pair[0].CompareTo("ClientList") == 0)
                                {
                                    _IPAddressMobile = pair[1];
                                    // Strips NUL, CR and LF from both ends, so a trailing line
                                    // break sent by the client does not end up in the address.
                                    _IPAddressMobile = _IPAddressMobile.Trim('\0');
                                    _IPAddressMobile = _IPAddressMobile.Trim('\r');
                                    _IPAddressMobile = _IPAddressMobile.Trim('\0', '\r', '\n');
                                }
                                else if (pair[0].CompareTo("Server") == 0)
                                {
                                    _IPAddressWiFiServer = pair[1];
                                    _IPAddressWiFiServer = _IPAddressWiFiServer.Trim('\0');
                                    _IPAddressWiFiServer = _IPAddressWiFiServer.Trim('\r');
                                    _IPAddressWiFiServer = _IPAddressWiFiServer.Trim('\0', '\r', '\n');
                                }
                            }
                        }
                        if (0 < _IPAddressMobile.Length && 0 < _IPAddressWiFiServer.Length)
                        {
                            // Commands left in the queue from an earlier session are discarded
                            // before the new listener starts.
                            _cq.FlushQueue();

                            _httpServer.Log(EventSeverity.Informational, "MobileListenerLauncher.StartListening - "+
                                "mobile device IPAddress is: " + _IPAddressMobile,
                                ClientLogging.MobileGet, false);

                            _listenerThread = new Thread(new ThreadStart(Listen));
                            _listenerThread.Name = "Mobile Listener";
                            _listenerThread.Start();

                            // The queue is marked as listening only after the listener thread has
                            // started, and the connectivity monitor starts after that.
                            _cq.IsMobileListening = success = true;
                            _cq.StartMonitorConnectivityThread();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _httpServer.Log(EventSeverity.Error, 
                    "MobileListenerLauncher.StartListening() - threw an exception: "
                    + ex.Message, ClientLogging.IPRGet, true);
            }
            return success;
        }
        #endregion

        /// <summary>
        /// Runs on the "Mobile Listener" thread until _bDone is set or an exception escapes the
        /// loop. On either exit it signals the Bonjour thread to stop its registration.
        /// </summary>
        private void Listen()
        {
            try
            {
                // The three events are created only once, on the first Listen, and later sessions
                // reuse them.
                if (_bonjourStarted == null)
                {
                    _shutdownBonjour = new AutoResetEvent(false);
                    _bonjourStarted = new AutoResetEvent(false);
                    _startBonjour = new AutoResetEvent(false);
                }
                // A new Bonjour thread in the STA apartment is started only when none is alive.
                // Listen then blocks until the thread sets _bonjourStarted, which it does both on
                // success and in its catch.
                if (_bonjourHostThread == null || !_bonjourHostThread.IsAlive)
                {
                    _bonjourHostThread = new Thread(new ThreadStart(BonjourHost));
                    _bonjourHostThread.SetApartmentState(ApartmentState.STA);
                    _bonjourHostThread.Name = "BonjourHost";
                    _bonjourHostThread.Start();
                    _bonjourStarted.WaitOne();
                }

                // The using block disposes the listener when the loop ends. The shutdown methods
                // set the field to null separately.
                _listener = new System.Net.HttpListener();
                using (_listener)
                {
                    /* note: HttpListenerContext.Request.IsLocal is set to true for any request
                       that is sent using the host name or IP address for that computer in the 
                       request uri, but is set to false if the request is sent using localhost. */
                    HttpServerSettings hss = _httpServer.httpss;
                    // Two prefixes: plain HTTP on the Wi-Fi server address and the configured
                    // port, and HTTPS on the secure host and secure port.
                    string url = "http://" + _IPAddressWiFiServer + ":" + hss.GetPort() + "/";
                    string securedHost = hss.GetSecureHost();
                    string secureurl = "https://" + securedHost + ":" + hss.GetSecurePort() + "/";
                    _httpServer.Log(EventSeverity.Informational, "MobileListenerLauncher.Listen() - url: " + 
                        url + ", secureurl: " + secureurl,
                        ClientLogging.MobileGetVerbose, false);

                    // Requests are accepted only if their Host header equals one of these two
                    // host:port strings.
                    string ipAndPort =
                        _IPAddressWiFiServer + ":" + hss.GetPort(); 
                    string secureIpAndPort = 
                        securedHost + ":" + hss.GetSecurePort();
                    _httpServer.Log(EventSeverity.Informational,
                        "MobileListenerLauncher.Listen() - IPAddressAndPort: " + 
                        ipAndPort,
                        ClientLogging.MobileGetVerbose, false);


                    // When client IPs are ignored, the local IP replaces the phone address, the
                    // HTTP prefix and the expected Host. Only requests coming from that local
                    // address then pass the filter.
                    if (hss.IsIgnoreClientIP())
                    {
                        _IPAddressMobile = hss.GetLocalIPAddress();
                        url = "http://" + hss.GetLocalIPAddress() + ":" + hss.GetPort() + "/";
                        ipAndPort = hss.GetLocalIPAddress() + ":" + hss.GetPort();
                    }
                    _httpServer.Log(EventSeverity.Informational, 
                        "MobileListenerLauncher.Listen() - URL is: " + url,
                        ClientLogging.MobileGetVerbose, false);

                    _listener.Prefixes.Add(url);
                    _listener.Prefixes.Add(secureurl);
                    foreach (string s in _listener.Prefixes)
                    {
                        _httpServer.Log(EventSeverity.Informational, "prefix: " + s,
                            ClientLogging.MobileGetVerbose, false);
                    }

                    // _bDone is reset after Start succeeds, and only then is the Bonjour thread
                    // released to register. The service is advertised only once requests can be
                    // accepted.
                    _listener.Start();
                    _bDone = false;
                    _startBonjour.Set();
                    while (!_bDone)
                    {
                        try
                        {
                            // Blocks until a request arrives. When a shutdown stops the listener
                            // this throws, the inner catch handles it, and the loop ends because
                            // _bDone is already true.
                            System.Net.HttpListenerContext context = _listener.GetContext();
                            string RawURL = context.Request.RawUrl;
                            // The Host header must match and the remote address must equal the
                            // phone address. Any other request is ignored here, and nothing is
                            // written to it.
                            if (context.Request.UserHostName.CompareTo(ipAndPort) == 0
                                || context.Request.UserHostName.CompareTo(secureIpAndPort) == 0)
                            {
                                if (context.Request.RemoteEndPoint.Address.ToString().CompareTo(_IPAddressMobile) == 0)
                                {
                                    if (context.Request.HttpMethod.CompareTo("GET") == 0)
                                    {
                                        // Timestamps are updated for every matching GET or POST,
                                        // whatever its path.
                                        _cq.lastGet = DateTime.Now;
                                        // RawUrl must match exactly, so the same path with a query
                                        // string is not dispatched.
                                        if (context.Request.RawUrl.CompareTo("/Phone/RequestCommand") == 0)
                                        {
                                            if (!ProcessGetCommandThread(context, "/Phone/RequestCommand"))
                                            {
                                                HttpServer.logIt("Phone GET " + RawURL);
                                                HttpServer.Indent -= 3;
                                                _httpServer.Log(EventSeverity.Informational, 
                                                    "MobileListenerLauncher.Listen() - ProcessGetCommandThread failed, " +
                                                    "RawURL is: " + RawURL, ClientLogging.MobileGet, true);
                                            }
                                        }
                                        else
                                        {
                                            HttpServer.logIt("Phone GET " + RawURL);
                                            HttpServer.Indent -= 3;
                                            _httpServer.Log(EventSeverity.Error,
                                                "MobileListenerLauncher.Listen() - did not Process GET, " +
                                                "RawURL is: " + RawURL, ClientLogging.MobileGet, true);
                                        }
                                    }
                                    else if (context.Request.HttpMethod.CompareTo("POST") == 0)
                                    {
                                        _cq.lastPost = DateTime.Now;
                                        // Only these nine POST paths are sent to a worker thread.
                                        // Any other path is logged as not processed.
                                        if (context.Request.RawUrl.CompareTo("/Phone/Version") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/Photos") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/Albums") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/Thumbnail") == 0
                                            || context.Request.RawUrl.CompareTo("/Phone/UserTermination") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/FullResolution") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/Order") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/Results") == 0 
                                            || context.Request.RawUrl.CompareTo("/Phone/Status") == 0)
                                        {
                                            if (!NewProcessPostCommand(context, context.Request.RawUrl))
                                            {
                                                HttpServer.logIt("Phone POST " + RawURL);
                                                HttpServer.Indent -= 3;
                                                _httpServer.Log(EventSeverity.Error, 
                                                    "MobileListenerLauncher.Listen() - ProcessPostCommand failed, " +
                                                    "RawURL is: " + RawURL, ClientLogging.MobileGet, true);
                                            }
                                        }
                                        else
                                        {
                                            HttpServer.logIt("Phone POST " + RawURL);
                                            HttpServer.Indent -= 3;
                                            _httpServer.Log(EventSeverity.Error,
                                                "MobileListenerLauncher.Listen() - did not Process POST, " +
                                                "RawURL is: " + RawURL, ClientLogging.MobileGet, true);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from a single request are logged only outside a shutdown, and
                            // the loop goes on to the next GetContext.
                            if (!shuttingDown)
                            {
                                _httpServer.Log(EventSeverity.Error, 
                                    "MobileListenerLauncher.Listen() - Inner Catch exception, "+
                                    "most likely due to thread shtudown: " + ex.ToString(), 
                                    ClientLogging.MobileGet, true);
                                if (ex.InnerException != null)
                                {
                                    _httpServer.Log(EventSeverity.Error,
                                        "MobileListenerLauncher.Listen() - nested inner exception: " + 
                                        ex.InnerException.ToString(), ClientLogging.MobileGet, true);
                                }
                            }
                        }
                    }
                }//using (listener)
            }
            catch (Exception ex)
            {
                if (!shuttingDown)
                {
                    _httpServer.Log(EventSeverity.Warning, 
                        "MobileListenerLauncher.Listen() - Outer Catch exception: " + ex.ToString(), 
                        ClientLogging.MobileGet, true);
                }
            }
            // Reached after the loop ends or after an outer exception. It releases the Bonjour
            // thread so it stops the registration.
            _shutdownBonjour.Set();
        }


        #region create Bonjour in the background thread

        /// <summary>
        /// The Bonjour thread: makes the DNS-SD service and its event manager, tells the listener it is up, and once
        /// the listener listens registers the kiosk's phone server (its machine name, HTTP on the port of the settings)
        /// until the listener shuts down.
        /// </summary>
        private void BonjourHost()
        {
            try
            {
                m_service = new Bonjour.DNSSDService();
                m_eventManager = new Bonjour.DNSSDEventManager();
                m_eventManager.ServiceRegistered += ServiceRegistered;
                m_eventManager.OperationFailed += OperationFailed;
                // Signalled only after both handlers are attached, so Listen can go on to create
                // the listener.
                _bonjourStarted.Set();

                _startBonjour.WaitOne();
                // A port that is not numeric or that exceeds 65535 throws here and is logged by
                // the catch below.
                ushort port = ushort.Parse(_httpServer.httpss.GetPort());
                // Uses flags 0, interface index 0 and null domain and host, registering the
                // machine name as an _http._tcp service.
                m_myservice = m_service.Register(0, 0, Environment.MachineName, "_http._tcp", null, null, port, m_txt, m_eventManager);

                // Blocks until Listen exits, then stops the registration.
                _shutdownBonjour.WaitOne();
                m_myservice.Stop();
            }
            catch (Exception ex)
            {
                _httpServer.Log(EventSeverity.Error, "MobileListenerLauncher.BonjourHost() - threw an exception: " + ex.Message,
                    ClientLogging.MobileGet, true);
                // Set again in the catch so that Listen's WaitOne cannot hang when creating the
                // Bonjour objects fails.
                _bonjourStarted.Set();
            }
        }

        /// <summary>
        /// Attached to ServiceRegistered in BonjourHost. It logs the registered name, type and
        /// domain.
        /// </summary>
        public void ServiceRegistered(Bonjour.DNSSDService service, 
            Bonjour.DNSSDFlags flags, string name, string regType, string domain)
        {
            _httpServer.Log(EventSeverity.Informational, string.Format("ServiceRegistered: {0}.{1}.{2}",
                name, regType, domain), ClientLogging.MobileGet, true);
        }

        public void ServiceFound(Bonjour.DNSSDService sref, Bonjour.DNSSDFlags flags, 
            uint ifIndex, string serviceName, string regType, string domain)
        {
        }

        public void ServiceLost(Bonjour.DNSSDService sref, 
            Bonjour.DNSSDFlags flags, uint ifIndex, string serviceName, 
            string regType, string domain)
        {
            _httpServer.Log(EventSeverity.Error,
                string.Format("ServiceLost: {0}.{1}.{2}", serviceName, regType, domain),
                ClientLogging.MobileGet, true);
        }

        public void ServiceResolved(Bonjour.DNSSDService sref, 
            Bonjour.DNSSDFlags flags, uint ifIndex, string fullName, string hostName,
            ushort port, Bonjour.TXTRecord txtRecord)
        {
        }

        public void QueryAnswered(Bonjour.DNSSDService service, Bonjour.DNSSDFlags flags, 
            uint ifIndex, string fullName, Bonjour.DNSSDRRType rrtype, 
            Bonjour.DNSSDRRClass rrclass, object rdata, uint ttl)
        {
        }

        /// <summary>
        /// Attached to OperationFailed in BonjourHost. It logs the Bonjour error code.
        /// </summary>
        public void OperationFailed(Bonjour.DNSSDService service, Bonjour.DNSSDError error)
        {
            _httpServer.Log(EventSeverity.Error,
                "OperationFailed: error=" + error, ClientLogging.MobileGet, true);
        }

        #endregion



        #region Listening methods
        private bool ProcessPostCommand(System.Net.HttpListenerContext context, string command)
        {
            bool result = false;
            try
            {
                MobilePost mp = new MobilePost(context, _httpServer, command, _cq);
                mp.Process();
                result = true;
            }
            catch (Exception e)
            {
                _httpServer.Log(EventSeverity.Error, 
                    "MobileListenerLauncher.ProcessPostCommand() - threw an exception: " + 
                    e.Message, ClientLogging.IPRGet, true);
            }
            return result;
        }

        /// <summary>
        /// The counter rises before the worker is built, so the shutdown wait counts this request
        /// even before its thread runs. It is lowered again only if building or starting the worker
        /// throws. Threads are named "Phone POST 1", "Phone POST 2" and so on.
        /// </summary>
        private bool NewProcessPostCommand(System.Net.HttpListenerContext context, string command)
        {
            numMobilePostThreads++;
            bool result = false;
            try
            {
                Thread postThread = new Thread((new MobilePost(context, _httpServer, command, _cq)).Process);
                postThread.Name = "Phone POST " + ++post_tID;
                postThread.Start();
                result = true;
            }
            catch (Exception e)
            {
                _httpServer.Log(EventSeverity.Error,
                    "MobileListenerLauncher.NewProcessPostCommand() - threw an exception: " +
                    e.Message, ClientLogging.IPRGet, true);
                numMobilePostThreads--;
            }
            return result;
        }

        /// <summary>
        /// Works like the POST version: the GET counter rises before the MobileGet worker starts
        /// and falls only on failure. Threads are named "Phone GET 1", "Phone GET 2" and so on.
        /// </summary>
        private bool ProcessGetCommandThread(
            System.Net.HttpListenerContext context, string command)
        {
            numMobileGetThreads++;
            bool result = false;
            try
            {
                Thread getThread = new Thread((new MobileGet(context, _httpServer, command, _cq)).Process);
                getThread.Name = "Phone GET " + ++get_tID;
                getThread.Start();
                result = true;
            }
            catch (Exception e)
            {
                _httpServer.Log(EventSeverity.Error,
                    "MobileListenerLauncher.ProcessGetCommandThread() - threw an exception: " +
                    e.Message, ClientLogging.IPRGet, true);
                numMobileGetThreads--;
            }
            return result;
        }
        #endregion
    }
}
