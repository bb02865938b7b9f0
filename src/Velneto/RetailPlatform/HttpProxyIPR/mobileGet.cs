/*
 * Answers a mobile app's long-poll GET on Phone/RequestCommand with the next unsent command from
 * the shared CommandQueue. Process polls the queue every 100 ms for up to the launcher's
 * commandResponseLatency. When a usable command appears, CopyCommandBodyToStreamBuffer writes its
 * body, and the command is marked sent and placed on the queue's watch list. Otherwise
 * CopyNoCommandToStream answers with a NoCommand JSON body. Along the way Process updates the
 * queue's pendingGetResponses, noCommandSent and lastGet, and the launcher's numMobileGetThreads,
 * so each instance should run Process exactly once.
 */
using Bonjour;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    /// <summary>
    /// One instance serves one request, because Process decrements the launcher's GET thread count
    /// as it exits.
    /// </summary>
    public class MobileGet : PutGetBase
    {
        /*
         * Mobile applications use this to retrieve commands created by SCCE and put on the CommandQueue.
         */
        public MobileGet(HttpListenerContext context, HttpServer httpServer, string command, CommandQueue cq)
        {
            // These are fields inherited from PutGetBase, and both Process and the two writer
            // methods read them.
            _context = context;
            _httpServer = httpServer;
            _command = command;
            _cq = cq;
        }

        /// <summary>
        /// A debug-only header dump comes first. The long poll runs only for the RequestCommand
        /// path, and the final decrement of the thread count happens on every exit.
        /// </summary>
        public void Process()
        {
            string cmdGUID;
            // This header dump runs only in debug mode. If it fails, the error is logged and the
            // request still proceeds.
            if (HttpServer.debug)
            {
                try
                {
                    NameValueCollection rKeys = _context.Request.Headers;
                    string loginfo = "Http GET headers are";
                    foreach (string key in rKeys)
                    {
                        string[] values = rKeys.GetValues(key);
                        loginfo = loginfo + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty);
                    }
                    HttpServer.logIt("Http GET " + _context.Request.RawUrl, loginfo);
                }
                catch (Exception exc)
                {
                    HttpServer.logIt("MobileGet.Process() Exception retrieving Http GET headers:" + exc.Message);
                    HttpServer.Indent -= 3;
                }
            }

            cmdGUID = String.Empty;
            bool counted = false;
            try
            {
                // RawUrl begins with '/', so Substring(1) leaves "Phone/RequestCommand" for a
                // matching request. Any other path, or one with a query string, skips this whole
                // block and reaches only the thread-count decrement at the end.
                if (_context.Request.RawUrl.Substring(1).CompareTo("Phone/RequestCommand") == 0)
                {
                    Boolean sentResponceOutputStreamResponse = false;
                    _cq.pendingGetResponses++;
                    // counted is true exactly while pendingGetResponses holds this request's
                    // increment. The catch block checks it so the counter is lowered only once.
                    counted = true;
                    _context.Response.ContentType = "application/json";
                    _context.Response.ProtocolVersion = HttpVersion.Version11;
                    _context.Response.StatusCode = (int)HttpStatusCode.OK;
                    _context.Response.StatusDescription = "OK";
                    // The header starts out empty. It is set again later to the command's GUID, or
                    // to a queue id on the no-command path.
                    _context.Response.AddHeader("Kiosk-GUID", "");
                    DateTime waitStarted = DateTime.Now;

                    bool found = false;
                    bool pollTimeout = false;
                    // Example: with commandResponseLatency at 3000 ms and an empty queue, about 30
                    // sleeps of 100 ms pass before pollTimeout ends the loop. A shutdown flag ends
                    // it at the next check.
                    do
                    {
                        Command cmd = _cq.GetNextCommand();

                        // A command qualifies only if it has a non-empty name and is neither sent
                        // nor received. A null or any other command counts as nothing found on
                        // this pass.
                        if ((cmd != null) && (0 < cmd.CommandName.Length) && (!cmd.CommandSent) && (!cmd.CommandReceived))
                        {
                            found = true;
                            cmdGUID = cmd.CommandGUID;
                            String reqFileName = String.Empty;
                            if ((0 < cmd.HeaderList.Count) && (cmd.HeaderList.ContainsKey("REQUESTED_FILE")))
                            {
                                reqFileName = ", requested file: " + cmd.HeaderList["REQUESTED_FILE"];
                            }
                            _httpServer.Log(EventSeverity.Informational, "MobileGet.Process() - Command is: " + cmd.CommandName
                                + reqFileName
                                + ", " + cmd.GetCommandLog(), ClientLogging.MobileGet);
                            _context.Response.AddHeader("Kiosk-GUID", cmdGUID);
                            // If the write fails, the command stays unsent so a later GET can pick
                            // it up. found is still true, so no NoCommand body is written for this
                            // request.
                            if (CopyCommandBodyToStreamBuffer(cmd))
                            {
                                cmd.CommandSent = true;
                                sentResponceOutputStreamResponse = true;
                                _cq.noCommandSent = false;
                                // The watch-list entry is removed when MobilePost receives a reply
                                // with this GUID, or by the catch block below if this request
                                // fails.
                                _cq.AddCommandToWatchList(cmdGUID);
                            }
                            else
                            {
                                _httpServer.Log(EventSeverity.Error, "MobileGet.Process() - CopyCommandBodyToStreamBuffer failed - cmd.CommandSent did NOT get set to true., " + cmd.GetCommandLog(), ClientLogging.MobileGet, true);
                            }
                            // CleanQueue runs after every command that is picked, whether or not
                            // its body was written.
                            _cq.CleanQueue();
                        }
                        else
                        {
                            // This assignment both records the timeout and decides whether to
                            // sleep. Once the elapsed milliseconds reach the latency, no further
                            // sleep happens and the loop condition exits.
                            if (!(pollTimeout = ((DateTime.Now - waitStarted).TotalMilliseconds >= MobileListenerLauncher.commandResponseLatency)))
                                Thread.Sleep(100);
                        }
                    } while ((!found) && (!pollTimeout) && !MobileListenerLauncher.shuttingDown);
                    if (!found)
                    {
                        // With no command found, the reply is the NoCommand JSON, and
                        // noCommandSent records that outcome on the queue.
                        if (!CopyNoCommandToStream())
                        {
                            _httpServer.Log(EventSeverity.Error, "MobileGet.Process() - CopyNoCommandToStream failed.", ClientLogging.MobileGet, true);
                        }
                        else
                        {
                            sentResponceOutputStreamResponse = true;
                            _cq.noCommandSent = true;
                        }
                    }
                    // The output stream is closed only after a body was written. Response.Close
                    // below ends the exchange in either case.
                    if (sentResponceOutputStreamResponse)
                    {
                        _context.Response.OutputStream.Close();
                    }

                    if (HttpServer.debug)
                    {
                        NameValueCollection rKeys = _context.Response.Headers;
                        string loginf = "Response headers are";
                        foreach (string key in rKeys)
                        {
                            string[] values = rKeys.GetValues(key);
                            loginf = loginf + ", " + key + ": " + ((values.Length > 0) ? values[0] : String.Empty);
                        }
                        HttpServer.logIt(true, "Sending GET response, GUID: " + cmdGUID
                            + ", status: " + _context.Response.StatusCode
                            + " " + _context.Response.StatusDescription,
                            loginf);
                    }
                    _context.Response.Close();
                    // The counter is decremented and counted cleared together, after the response
                    // is closed, so the catch block can never decrement it a second time.
                    _cq.pendingGetResponses--;
                    counted = false;
                    _cq.lastGet = DateTime.Now;
                }
            }
            catch (Exception exc)
            {
                _httpServer.Log(EventSeverity.Error, "MobileGet.Process() - Exception thrown: " + exc.Message, ClientLogging.MobileGet, true);
                if (counted)
                {
                    // Abort drops the connection without a normal reply. Its own failure is
                    // ignored so that the counter is still lowered.
                    try { _context.Response.Abort(); } catch (Exception) { }
                    _cq.pendingGetResponses--;
                }
                // A non-empty GUID means a command was chosen before the failure, so it is taken
                // off the watch list.
                if (cmdGUID != String.Empty)
                {
                    _cq.RemoveCommandFromWatchList(cmdGUID);
                }
            }
            // This line runs on every way out of Process, including requests whose path did not
            // match.
            MobileListenerLauncher.numMobileGetThreads--;
        }
        /// <summary>
        /// Writes the fixed NoCommand JSON and sets Kiosk-GUID to a fresh id from the server's
        /// command queue. If either step throws, it logs the error and returns false.
        /// </summary>
        private bool CopyNoCommandToStream()
        {
            bool wrote = false;
            byte[] noCmd = new byte[2048];
            try
            {
                long qid = _httpServer.GetCommandQueue().GetNextQUID();

                _context.Response.AddHeader("Kiosk-GUID", qid.ToString());

                byte[] noCommand = System.Text.Encoding.UTF8.GetBytes("{ \"CommandType\":\"NoCommand\" }");
                _context.Response.OutputStream.Write(noCommand, 0, noCommand.Length);
                HttpServer.logIt(true, "wrote " + noCommand.Length + " bytes to phone: ", "{ \"CommandType\":\"NoCommand\" }");
                wrote = true;
            }
            catch (Exception exc)
            {
                _httpServer.Log(EventSeverity.Error, "MobileGet.CopyNoCommandToStream() - threw an exception: " + exc.Message, ClientLogging.MobileGet, true);
            }
            return wrote;
        }
        /// <summary>
        /// Writes the command body followed by CRLFCRLF and returns whether it succeeded.
        /// ContentLength64 must be set before the first write, so it is computed up front: a
        /// 120-byte body gives 124. A zero-length body returns true without writing anything, so
        /// the caller still marks the command sent.
        /// </summary>
        private bool CopyCommandBodyToStreamBuffer(Command cmd)
        {
            bool wrote = false;
            if (0 < cmd.BodyLength)
            {
                try
                {
                    byte[] crlf = System.Text.Encoding.UTF8.GetBytes("\r\n\r\n");
                    _context.Response.ContentLength64 = cmd.BodyLength + crlf.Length;
                    byte[] command = new byte[cmd.BodyLength];
                    // The buffer holds exactly BodyLength bytes. The int casts mean the body must
                    // fit in int range.
                    cmd.ReadBody(command, 0, (int)cmd.BodyLength);

                    // The decoded text is used only for logging and is not sent.
                    string data = System.Text.Encoding.UTF8.GetString(command, 0, (int)cmd.BodyLength);

                    _httpServer.Log(EventSeverity.Informational, "MobileGet.CopyCommandBodyToStreamBuffer() - Command body is: " + data + ", " + cmd.GetCommandLog(), ClientLogging.MobileGetVerbose);
                    _context.Response.OutputStream.Write(command, 0, (int)cmd.BodyLength);
                    _context.Response.OutputStream.Write(crlf, 0, crlf.Length);
                    if (HttpServer.debug)
                    {
                        int byteCount = (int)cmd.BodyLength + crlf.Length;
                        string crlfstring = System.Text.Encoding.UTF8.GetString(crlf, 0, crlf.Length);
                        HttpServer.logIt(true, "wrote " + byteCount + " bytes to phone, cmd guid: " + cmd.CommandGUID, data + crlfstring);

                        // The requested file name is logged only in debug mode.
                        if ((0 < cmd.HeaderList.Count) && (cmd.HeaderList.ContainsKey("REQUESTED_FILE")))
                        {
                            string requestedFile = cmd.HeaderList["REQUESTED_FILE"];
                            HttpServer.logIt(true, "RequestedFile: " + requestedFile);
                            HttpServer.Indent -= 3;
                        }
                    }
                    wrote = true;
                }
                catch (Exception exc)
                {
                    _httpServer.Log(EventSeverity.Error, "MobileGet.CopyCommandBodyToStreamBuffer() - threw an exception: " + exc.Message + ", " + cmd.GetCommandLog(), ClientLogging.MobileGet, true);
                }
            }
            else
            {
                wrote = true;
                _httpServer.Log(EventSeverity.Informational, "MobileGet.CopyCommandBodyToStreamBuffer() - cmd.BodyLength was: " + cmd.BodyLength.ToString() + ", Command name is: " + cmd.CommandName + ", GUID is: " + cmd.CommandGUID, ClientLogging.MobileGet, true);
            }
            return wrote;
        }

    }//End Of Class
}
