using System;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Linq;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.HttpProxyIPR
{
    public class CommandQueue
    {
        public CommandQueue(HttpServer httpServer)
        {
            _httpServer = httpServer;
            config = _httpServer.httpss;
            maxGetInterval = config.MaxMobileGetInterval(maxGetInterval);
            maxPostInterval = config.MaxMobilePostInterval(maxPostInterval);
            maxReadDelay = config.MaxMobileReadDelay(maxReadDelay);
            maxAppLatency = config.MaxMobileAppLatency(maxAppLatency);
            maxPostDelay = config.MaxMobilePostDelay(maxPostDelay);
            maxTimesToSend = config.MaxTimesToSendCommand(maxTimesToSend);
            commandsInProgress = new List<string>();
            cmdsInProgressLock = new Object();
            maxMetaDataInterval = config.MaxMobileMetaDataInterval(maxMetaDataInterval);
        }

        /// <summary>
        /// Starts the Guid monitoring thread.
        /// </summary>
        public void StartMonitorConnectivityThread()
        {
            try
            {
                _bConnectionLost = false;
                _ListenMonitor = true;
                // Start a non-background thread to check for proper operation
                _GuidMonitorThread = new Thread(new ThreadStart(MonitorConnectivity));
                _GuidMonitorThread.Name = "MonitorMobileCommunication";
                _GuidMonitorThread.Start();
            }
            catch (Exception ex)
            {
                _httpServer.Log(EventSeverity.Error, "CommandQueue.StartMonitorConnectivityThread exception: " + ex.Message,
                    ClientLogging.IPRGet, true);
            }
        }

        /// <summary>
        /// Stops the Guid monitoring thread.
        /// </summary>
        public void StopMonitorConnectivityThread()
        {
            _ListenMonitor = false;
            // termination of the GUID monitoring thread may result in assumptions being violated
            //  at other places in the code, thus leaving initialization issues open.  Therefore
            //  the GUID (_theGUID) needs to be reset.  This is done after the thread is allowed
            //  to terminate since the _theGUID value is used a number of places in that thread's
            //  running code (although lockObject may also be used for that same purpose).  This
            //  is hopefully a sufficient race condition prevention mechanism.
            //  Note that it is also a viable alternative to wait until the object gets back to
            //  an empty state (count == 0) at which point we have the assumed condition of a starting
            //  at that index again.
            _theGUID = 0;
        }

        public bool IsMobileConnected()
        {
            DumpQueueContents();
            // return our internal state
            return (!_bConnectionLost);
        }

        // preset the state of the connection time checking prior to a new IPR session
        public void ResetConnectionChecK()
        {
            lastGet = lastPost = lastRead = System.DateTime.Now;
            _bConnectionLost = false;
        }

        void DumpQueueContents()
        {
            string logString = "";
            if (_httpServer.IsVerboseLogging)
            {
                try
                {
                    string[] keys = new string[_commandDict.Count];
                    _commandDict.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        if (_commandDict.ContainsKey(keys[i]))
                        {
                            Command cmd = _commandDict[keys[i]];
                            logString += ("Command is: " + cmd.CommandName +"\r\n");
                            logString += ("Guid is: " + cmd.CommandGUID + "\r\n");
                            logString += ("CommandSent is: " + cmd.CommandSent.ToString() + "\r\n");
                            logString += ("CommandReceived is: " + cmd.CommandReceived.ToString() + "\r\n");
                            logString += ("CommandFullfilled is: " + cmd.CommandFullfilled.ToString() + "\r\n");
                            if (0 < cmd.BodyLength)
                            {
                                logString += ("Command body is: " + System.Text.Encoding.ASCII.GetString(cmd.Body) + "\r\n");
                            }
                            logString += "\r\n";
                        }
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "HttpServer.DumpCommand() exception: " + ex.Message,
                        ClientLogging.IPRPost, true);
                }
                _httpServer.Log(EventSeverity.Informational, logString, ClientLogging.MobileGetVerbose, false);
            }
        }

        // Public interface does not expose GUID since that implementation detail is 'private' to CommandQueue
        public void AddCommand(Command command, string Key)
        {
            lock (lockObject)
            {
                try
                {
                    if (!_commandDict.ContainsKey(Key))
                    {
                        _commandDict.Add(Key, command);
                        _httpServer.Log(EventSeverity.Informational, "CommandQueue.AddCommand - command added: " + command.CommandName,
                            ClientLogging.MobileGetVerbose, false);
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.AddCommand exception: " + ex.Message,
                        ClientLogging.IPRGet, true);
                }
            }
        }

        // this keeps the container cleaner, otherwise it stays full with completed commands
        // and each time we add a command we have to scan all the completed ones (linear)
        public void CleanQueue()
        {
            lock (lockObject)
            {
                try
                {
                    string[] keys = new string[_commandDict.Count];
                    _commandDict.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        if (_commandDict.ContainsKey(keys[i]))
                        {
                            Command cmd = _commandDict[keys[i]];
                            if (cmd.CommandFullfilled && cmd.CommandReceived && cmd.CommandSent)
                            {
                                if (!RemoveCommand(keys[i]))
                                {
                                    _httpServer.Log(EventSeverity.Error,
                                        "CommandQueue.CleanQueue - RemoveCommand failed on command: " + keys[i],
                                        ClientLogging.IPRGet, true);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.CleanQueue exception: " + ex.Message, ClientLogging.IPRGet, true);
                }
            }
        }

        // return value indicates if the underlying container is empty after the call (true)
        public bool FlushQueue()
        {
            bool ret = false;
            // flush the commandsInProgress container first
            lock (cmdsInProgressLock)
            {
                try
                {
                    // apparently no way to remove all the entries at once... ok, index from the top
                    commandsInProgress.RemoveRange(0, commandsInProgress.Count);
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Warning, "CommandQueue.FlushQueue exception purging commandsInProgress: " + ex.Message,
                        ClientLogging.IPRGet, true);
                }
            }

            lock (lockObject)
            {
                try
                {
                    string[] keys = new string[_commandDict.Count];
                    _commandDict.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        if (_commandDict.ContainsKey(keys[i]))
                        {
                            Command cmd = _commandDict[keys[i]];
                            string cmdName = cmd.CommandName;
                            string entryGUID = cmd.CommandGUID;
                            string logMsg = "CommandQueue.FlushQueue()";
                            string requestedFile = null;
                            if (0 < cmd.HeaderList.Count && cmd.HeaderList.ContainsKey("REQUESTED_FILE"))
                            {
                                requestedFile = cmd.HeaderList["REQUESTED_FILE"];
                            }
                            _httpServer.DumpCommand(cmd, logMsg);

                            // and remove it form the queue
                            if (!RemoveCommand(keys[i]))
                            {
                                _httpServer.Log(EventSeverity.Error, 
                                    "CommandQueue.FlushQueue - RemoveCommand failed on command: "+keys[i],
                                    ClientLogging.IPRGet, true);
                            }
                            else
                            {
                                logMsg = "CommandQueue.FlushQueue removed: " + cmdName + 
                                            " GUID: " + entryGUID;
                                if (requestedFile != null)
                                {
                                    logMsg = logMsg + ", requested file: " + requestedFile;
                                }
                                _httpServer.Log(EventSeverity.Informational, logMsg,
                                    ClientLogging.MobileGetVerbose, true);

                                HttpServer.logIt(logMsg);
                                HttpServer.Indent -= 3;
                            }
                            if (cmd.IPRWaitEvent != null)
                            {
                                try
                                {
                                    cmd.IPRWaitEvent.Set();
                                }
                                catch (Exception ex)
                                {
                                    _httpServer.Log(EventSeverity.Informational, 
                                        "CommandQueue.FlushQueue - cmd.IPRWaitEvent.Set() exception: "+ex.Message+
                                            " GUID: "+entryGUID,
                                        ClientLogging.MobileGetVerbose, false);
                                }
                            }
                        }
                    }
                    if (_commandDict.Count == 0)
                    {
                        lock (lockObject)
                        {
                            // this ensures that we restart the Guid properly after termination of the session
                            // since all our assumptions are tied to it fixing an initial value
                            _theGUID = 0;
                        }
                        // only return true if it actually got emptied now
                        ret = true;
                    }
                    else
                    {
                        _httpServer.Log(EventSeverity.Error, 
                            "CommandQueue.FlushQueue() - is not empty: count is "+_commandDict.Count.ToString(),
                            ClientLogging.IPRGet, true);
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.FlushQueue exception: " + ex.Message, 
                        ClientLogging.IPRGet, true);
                }
            }
            return ret;
        }

        public Command GetNextCommand()
        {
            // GUIDs should always increase, so we start at Low priority and find lowest GUID,
            // then next to Medium and lowest GUID, etc.  This reduces the hardware needs
            // and speed of transmission over the Connector (number of threads open).
            // Bulk file transfers could be prioritized at a certain point except where Connector
            // transactions need to occur, therefore those 'pauses' should occur at points where
            // an entire GET command has completed with a response.
            // This also maximizes the responsiveness of the mobile interface to when the user
            // presses a button (user interface commands show up as new GUIDs for acquiring
            // needed data from the dealer/backend system).

            Command cmd = null;
            lock (lockObject)
            {
                try
                {
                    cmd = GetPriorityCommand((int)PRIORITIES.LOW);
                    if (cmd == null)
                    {
                        cmd = GetPriorityCommand((int)PRIORITIES.MEDIUM);
                    }
                    if (cmd == null)
                    {
                        cmd = GetPriorityCommand((int)PRIORITIES.HIGH);
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.GetNextCommand exception: "+ex.Message, 
                        ClientLogging.IPRGet, true);
                }
            }
            return cmd;
        }

        public Command GetCommand(string Key)
        {
            Command cmd = null;
            lock (lockObject)
            {
                try
                {
                    if (_commandDict.ContainsKey(Key))
                    {
                        cmd = _commandDict[Key];
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.GetCommand exception: "+ex.Message, 
                        ClientLogging.IPRGet, true);
                }
            }
            return cmd;
        }

        public Command GetNewCommand()
        {
            Command cmd = new Command(_httpServer);
            lock (lockObject)
            {
                try
                {
                    cmd.CommandGUID = Interlocked.Increment(ref _theGUID).ToString();

                    cmd.CommandFullfilled = false;
                    cmd.CommandReceived = false;
                    cmd.CommandSent = false;
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.GetNewCommand exception: "+ex.Message, 
                        ClientLogging.IPRGet, true);
                }
            }
            return cmd;
        }

        // to fetch the GUID at the HttpServer for logging purposes when 
        // no command got enqueued with it; HttpServer saves it for next /Get, etc.
        // this then provides a way to sync the HttpServer logging with the
        // CommandQueue for queued commands
        public long GetNextQUID()
        {
            long retGUID = 0;
            lock (lockObject)
            {
                try
                {
                    retGUID = Interlocked.Increment(ref _theGUID);
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.GetNextQUID exception: " + ex.Message,
                        ClientLogging.IPRGet, true);
                }
            }
            return retGUID;
        }


        /// <summary>
        /// This method indicates if the Command '/Connector/CloseSession' has been sent to the phone.
        /// It is typically caused by failures to return HTTP messages over the protocol.  This means
        // the phone cannot know when to stop listening and the proxy needs to fake it in a way that's
        // reasonable to what it might do on its behalf.
        /// </summary>
        public bool IsTerminateSentToPhone(ref string terminateGUID)
        {
            bool result = false;
            lock (lockObject)
            {
                try
                {
                    string[] keys = new string[_commandDict.Count];
                    _commandDict.Keys.CopyTo(keys, 0);

                    bool commandFound = false;
                    for (int i = 0; i < keys.Length && !commandFound; i++)
                    {
                        if (_commandDict.ContainsKey(keys[i]))
                        {
                            Command cmd = _commandDict[keys[i]];
                            if ((0 == cmd.CommandName.CompareTo("/Connector/CloseSession")) && (true == cmd.CommandSent))
                            {
                                terminateGUID = cmd.CommandGUID;
                                result = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                     _httpServer.Log(EventSeverity.Error, "CommandQueue.IsTerminateSentToPhone exception: "+ex.Message,
                        ClientLogging.IPRGet, true);
                }
            }
            return result;
        }


        public void MobileTriggeredTerminate()
        {
            _bConnectionLost = true;
            _httpServer.Log(EventSeverity.Warning, "MobileTriggeredTerminate: Connection lost due to receipt of /Phone/UserTermination",
                ClientLogging.IPRGet, true);
            HttpServer.logIt("Connection lost due to MobileTriggeredTerminate");
            HttpServer.Indent -= 3;

            StopMonitorConnectivityThread();
        }

        public bool IsMetaDataCommandInProgress()
        {
            bool result = false;
            lock (lockObject)
            {
                try
                {
                    string[] keys = new string[_commandDict.Count];
                    _commandDict.Keys.CopyTo(keys, 0);

                    bool commandFound = false;
                    for (int i = 0; i < keys.Length && !commandFound; i++)
                    {
                        if (_commandDict.ContainsKey(keys[i]))
                        {
                            Command cmd = _commandDict[keys[i]];
                            // limit to non-dequeued commands
                            if (cmd.isMetaData && cmd.CommandSent && !cmd.CommandReceived)
                            {
                                result = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "CommandQueue.IsMetaDataCommandInProgress exception: " + ex.Message,
                        ClientLogging.IPRGet, true);
                }
            }
            return result;
        }

        public void AddCommandToWatchList(string GUID)
        {
            lock (cmdsInProgressLock)
            {
                if (!commandsInProgress.Contains(GUID))
                {
                    commandsInProgress.Add(GUID);
                }
            }
        }

        public void RemoveCommandFromWatchList(string GUID)
        {
            lock (cmdsInProgressLock)
            {
                if (commandsInProgress.Contains(GUID))
                {
                    commandsInProgress.Remove(GUID);
                }
            }
        }

        void LookForIgnoredCommands()
        {
            DateTime now = System.DateTime.Now;
            string[] watchedCommandGUIDs;

            lock (cmdsInProgressLock)
            {
                watchedCommandGUIDs = new string[commandsInProgress.Count];
                commandsInProgress.CopyTo(watchedCommandGUIDs);
                if (HttpServer.debug)
                {
                    string logentry = "commandsInProgress:";
                    for (int i = 0; i < watchedCommandGUIDs.Length; i++)
                    {
                        logentry += (" " + watchedCommandGUIDs[i]);
                    }
                    HttpServer.logIt(logentry);
                    HttpServer.Indent -= 3;
                }
            }

            lock (lockObject)
            {
                try
                {
                    // look for any command not yet returned which has been outstanding for too long
                    //   if found, requeue for another sending on IPR_Connection2Dealer retry, or in the event of too
                    //   many retries, remove it 
                    for (int i = 0; i < watchedCommandGUIDs.Length; i++)
                    {
                        if (_commandDict.ContainsKey(watchedCommandGUIDs[i]))
                        {
                            Command cmd = _commandDict[watchedCommandGUIDs[i]];
                            // don't stop just because the mobile did not respond in any particular interval since 
                            // that does not happen in the current Mobile code for metadata commands.
                            // the presence of this metadata command in progress invalidates this test
                            if (!cmd.isMetaData && cmd.CommandSent && !cmd.CommandReceived)
                            {
                                if ((now - cmd.sentTime).TotalMilliseconds > maxPostDelay)
                                {
                                    string logmsg = "LookForIgnoredCommands MaxMobilePostDelay (" + maxPostDelay + "ms) exceeded for GUID: " +
                                        watchedCommandGUIDs[i];
                                    _httpServer.Log(EventSeverity.Warning, logmsg, ClientLogging.IPRGet, true);
                                    HttpServer.logIt(logmsg);
                                    HttpServer.Indent -= 3;
                                    // check number of retries
                                    if (cmd.sentCount >= maxTimesToSend)
                                    {
                                        // remove it from the commandsInProgress container
                                        RemoveCommandFromWatchList(watchedCommandGUIDs[i]);
                                        cmd.HeaderList.Add("NO-DATA", "maximum retries exceeded");
                                        cmd.IPRWaitEvent.Set();
                                        logmsg = "LookForIgnoredCommands GUID: " + watchedCommandGUIDs[i] +
                                            " dequeued after having been sent " + cmd.sentCount + " times";
                                    }
                                    else
                                    {
                                        // remove it from the commandsInProgress and allow it to be re-sent
                                        RemoveCommandFromWatchList(watchedCommandGUIDs[i]);
                                        cmd.nReadBodyIndex = 0;
                                        cmd.CommandSent = false;
                                        logmsg = "LookForIgnoredCommands GUID: " + watchedCommandGUIDs[i] +
                                            " requeued for another attempt (has been sent " + cmd.sentCount + " times)";
                                    }
                                    _httpServer.Log(EventSeverity.Warning, logmsg, ClientLogging.IPRGet, true);
                                    HttpServer.logIt(true, logmsg);
                                    HttpServer.Indent -= 3;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _httpServer.Log(EventSeverity.Error, "LookForIgnoredCommands exception: " + ex.Message,
                        ClientLogging.IPRGet, true);
                }
            } // lock
        }

        /// <summary>
        /// Monitors the communication between the HttpServer and mobile.  Determines the cause
        /// of connectivity interruptions and takes appropriate actions as necessary.  Collection
        /// of Get types requests cannot exist for a timeout period, and Post types cannot respond
        /// within a suitable time.  After the connectivity appears to die off completely, communication
        /// is terminated.  More than one timeout mechanism is integrated together to ensure timely
        /// response to failing communications.
        /// </summary>
        void MonitorConnectivity()
        {
            try
            {
                _bConnectionLost = false;
                DateTime now = DateTime.Now;
                lastGet = lastPost = lastRead = now;
                pendingGetResponses = pendingPostResponses = 0;
                awaitingFirstGet = true;
                bool earlierCheckPassed = true;
                bool metaDataInProgress = false;
                bool latestListeningState = IsMobileListening;
                bool priorListeningState = latestListeningState;

                do     // while (_ListenMonitor)
                {
                    // check at 1 second intervals
                    Thread.Sleep(1000);
                    latestListeningState = IsMobileListening;

                    if (latestListeningState)
                    {
                        // detects if the mobile never sends a command, then begins responding (Starting with mobile's /Get)
                        // but is hung waiting for a command from the mobile
                        if (awaitingFirstGet)
                        {
                            if (lastGet > now)
                            {
                                awaitingFirstGet = false;
                            }
                            continue;
                        }
                        now = DateTime.Now;
                        earlierCheckPassed = true;
                        // find the most recent connectivity event
                        DateTime latest = lastGet > lastPost ? lastGet : lastPost;
                        if (lastRead > latest)
                        {
                            latest = lastRead;
                        }
                        metaDataInProgress = IsMetaDataCommandInProgress() && maxMetaDataInterval != 0;
                        if (metaDataInProgress == false || maxMetaDataInterval != 0)
                        {
                            if ((now - latest).TotalMilliseconds > (metaDataInProgress ? maxMetaDataInterval : maxAppLatency))
                            {
                                earlierCheckPassed = false;
                                if (!_bConnectionLost)
                                {
                                    _bConnectionLost = true;
                                    _httpServer.Log(EventSeverity.Warning,
                                        "MonitorConnectivity: Connection lost due to mobile app inactivity", ClientLogging.IPRGet, true);
                                    HttpServer.logIt("Connection lost due to mobile app inactivity");
                                    HttpServer.Indent -= 3;
                                }
                            }
                        }
                        // verify response data is flowing
                        if (metaDataInProgress == false)
                        {
                            if (pendingPostResponses > 0)
                            {
                                // if we are missing too much activity since a POST read, we don't
                                // want to consider connection valid
                                if ((now - lastRead).TotalMilliseconds > maxReadDelay && lastRead > lastPost)
                                {
                                    earlierCheckPassed = false;
                                    if (!_bConnectionLost)
                                    {
                                        _bConnectionLost = true;
                                        _httpServer.Log(EventSeverity.Warning,
                                            "MonitorConnectivity: Connection deemed lost waiting to read POST body data", ClientLogging.IPRGet, true);
                                        HttpServer.logIt("Connection deemed lost waiting to read POST body data");
                                        HttpServer.Indent -= 3;
                                    }
                                }
                            }
                            else if (pendingGetResponses <= 0)
                            {
                                if (lastPost > lastGet)
                                {
                                    // if the mobile never sent a command (ie., noCommandSent), then we accept the mobile starting 
                                    // over with a new /Get at maxGetInterval (later than string of maxPostDelay intervals)
                                    //   or if something is in the queue, take a stab at LookForIgnoredCommands() which 
                                    //   is the secondary/detailed timeout mechanism and allow it to govern re-queue or termination
                                    DateTime latestSignificant = noCommandSent ? lastGet : lastPost;
                                    if ((now - latestSignificant).TotalMilliseconds > maxGetInterval)
                                    {
                                        earlierCheckPassed = false;
                                        if (!_bConnectionLost)
                                        {
                                            _bConnectionLost = true;
                                            _httpServer.Log(EventSeverity.Warning,
                                                "MonitorConnectivity: Connection deemed lost waiting for mobile GET", ClientLogging.IPRGet, true);
                                            HttpServer.logIt("Connection deemed lost waiting for mobile GET");
                                            HttpServer.Indent -= 3;
                                        }
                                    }
                                }
                                else if (!noCommandSent)
                                {
                                    // if we got here we have (lastPost <= lastGet)
                                    // if we are missing too much activity since a Get, we don't want to consider connection valid
                                    // if nothing in queue then wait longer before timing out; maxPostInterval
                                    //   if commands remain queued, then use the LookForIgnoredCommands
                                    if ((now - lastGet).TotalMilliseconds > maxPostInterval)
                                    {
                                        earlierCheckPassed = false;
                                        if (!_bConnectionLost)
                                        {
                                            _bConnectionLost = true;
                                            _httpServer.Log(EventSeverity.Warning,
                                                "MonitorConnectivity: Connection deemed lost waiting for mobile POST", ClientLogging.IPRGet, true);
                                            HttpServer.logIt("Connection deemed lost waiting for mobile POST");
                                            HttpServer.Indent -= 3;
                                        }
                                    }
                                }
                                else
                                {
                                    // look for responses that get ignored by the mobile software
                                    LookForIgnoredCommands();
                                }
                            }
                        }
                    }
                    if (earlierCheckPassed && _bConnectionLost)
                    {
                        _bConnectionLost = false;
                        _httpServer.Log(EventSeverity.Warning,
                            "MonitorConnectivity: Connection deemed viable, "+
                                "passed checks after earlier failure", ClientLogging.IPRGet, true);

                        HttpServer.logIt("Connection deemed viable, passed checks after earlier failure");
                        HttpServer.Indent -= 3;

                    }
                    if (priorListeningState != latestListeningState)
                    {
                        // This logging is for potential RCA needs if we don't have enough logging to figure out what went wrong for a given subscriber
                        HttpServer.logIt("MonitorConnectivity _bConnectionLost = " + _bConnectionLost.ToString()+
                            ", IsMobileListening = "+latestListeningState.ToString()+
                            ", pendingGetResponses = " + pendingGetResponses+", pendingPostResponses = "+pendingPostResponses);
                        HttpServer.Indent -= 3;
                        priorListeningState = latestListeningState;
                    }
                } while (_ListenMonitor);
                _httpServer.Log(EventSeverity.Informational, "CommandQueue.MonitorConnectivity - thread shutting down. The GUID is: " +
                    _theGUID.ToString(), ClientLogging.MobileGet, true);
            }
            catch (Exception ex)
            {
                _httpServer.Log(EventSeverity.Error, 
                    "CommandQueue.Connectivity exception; " + ex.Message + ", The GUID is: " + _theGUID.ToString(), ClientLogging.MobileGet, true);
            }
        } // MonitorConnectivity

        private bool RemoveCommand(string Key)
        {
            // indicates that a command DID actually get deleted, ignored otherwise.
            bool ret = false;
            try
            {
                if (_commandDict.ContainsKey(Key))
                {
                    Command cmd = _commandDict[Key];
                    ret = _commandDict.Remove(Key);
                    string logmsg = "CommandQueue.RemoveCommand.";
                    _httpServer.DumpCommand(cmd, logmsg);
                    _httpServer.Log(EventSeverity.Informational, 
                        "CommandQueue.RemoveCommand - command removed: " + cmd.CommandName + " GUID: " + cmd.CommandGUID.ToString(),
                        ClientLogging.MobileGetVerbose, false);
                    if (cmd.IPRWaitEvent != null)
                    {
                        try
                        {
                            cmd.IPRWaitEvent.Set();
                        }
                        catch (Exception ex)
                        {
                            _httpServer.Log(EventSeverity.Informational,
                                "CommandQueue.RemoveCommand - cmd.IPRWaitEvent.Set() exception: " + ex.Message +
                                    " GUID: " + cmd.CommandGUID.ToString(),
                                ClientLogging.MobileGetVerbose, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _httpServer.Log(EventSeverity.Error, "CommandQueue.RemoveCommand exception: " + ex.Message, 
                    ClientLogging.IPRGet, true);
            }
            return ret;
        }

        /// <summary>
        /// Gets the command entries in priority order based upon the time they were received from current mobile session.
        /// The priority algorithm consists of:
        ///   Gather all the GUID entries and the corresponding commands for each
        ///   Sort the string GUIDs and their commands in ascending order as to length and length compare
        ///   For each sorted GUID/command, match the priority, return the command as appropriate
        /// </summary>
        private Command GetPriorityCommand(int priority)
        {
            Command cmd = null;
            try
            {
                string[] keys = null;
                var list = _commandDict.Select(kvp => kvp.Key).ToList<string>();
                list.Sort(CompareGUIDs);
                keys = list.ToArray();

                if (keys != null)
                {
                    bool commandFound = false;
                    string logmsg = "CommandQueue.GetPriorityCommand - Priority Keys are: ";
                    for (int i = 0; i < keys.Length && !commandFound; i++)
                    {
                        if (_commandDict.ContainsKey(keys[i]))
                        {
                            Command curCmd = _commandDict[keys[i]];
                            if (!curCmd.CommandSent && !curCmd.CommandReceived)
                            {
                                if (curCmd.Priority == priority || priority == (int)PRIORITIES.HIGH)
                                {
                                    cmd = curCmd;
                                    commandFound = true;
                                    string debugmsg =
                                        System.Text.Encoding.UTF8.GetString(curCmd.Body, 0, (int)curCmd.BodyLength) +
                                        ", " + curCmd.GetCommandLog();
                                    _httpServer.Log(EventSeverity.Informational, "CommandQueue.GetPriorityCommand - command is: " + debugmsg,
                                        ClientLogging.MobileGetVerbose, false);
                                }
                                // else in wrong priority group, just skip it.
                            }
                            logmsg = logmsg + keys[i].ToString() + ", ";
                        }
                    }
                    _httpServer.Log(EventSeverity.Debug, logmsg, ClientLogging.MobileGet, false);
                }
            }
            catch (Exception ex)
            {
                _httpServer.Log(EventSeverity.Error, "CommandQueue.GetPriorityCommand exception: " + ex.Message,
                    ClientLogging.IPRGet, true);
            }
            return cmd;
        }

        /// <summary>
        /// GUIDs are left in string format for historical reasons.  We can parse the value for the file being
        ///     requested by the mobile instead of using a command-prefix in the body now.
        /// To sort them in numerical order they must first align in length (a numerical parse for value).
        /// Then, they sort alphabetically, which leaves them in numerical order.
        /// </summary>
        private int CompareGUIDs(string g1, string g2)
        {
            if (g1 == null)
            {
                if (g2 == null)
                {
                    return 0;   // equal
                }
                else
                {
                    return -1;  // g1 goes first
                }
            }
            else
            {
                if (g2 == null)
                {
                    return 1;   // g1 goes second
                }
            }
            // here we know they are both non-null, so now compare they way we know is right
            if (g1.Length == g2.Length)
            {
                return g1.CompareTo(g2);
            }
            else if (g1.Length >= g2.Length)
            {
                return 1;   // g1 goes second
            }
            else
            {
                return -1;
            }
        }

        // -- member variables
        Thread _GuidMonitorThread;
        long _theGUID;
        HttpServerSettings config;
        HttpServer _httpServer;
        public bool IsMobileListening;
        public DateTime lastGet, lastPost, lastRead;

        public int pendingGetResponses, pendingPostResponses;
        public bool noCommandSent;
        bool awaitingFirstGet;


        /// <summary>
        /// This container provides us with a way to monitor command execution from the point of being fowarded 
        ///     to the http mobile client until the point when an http POST comes  from mobile for that same command.  
        ///     The point of this is that the mobile may not respond to a given command as we expect, and we need
        ///     to detect this condition.  If a certain number of retries occurs after a specific timeout,
        ///     then we handle the command individually (it simply appears to be ignored from the point of view
        ///     of IPR_Connect2Dealer() thread.  The mobile deals with the conditions when it sees a delayed response,
        ///     and as of this writing (2013-08-14 One Step QA testing) the mobile behaves as desirable in this 
        ///     situation.
        /// </summary>
        List<string> commandsInProgress;

        /// <summary>
        /// Used to lock access to commandsInProgress.  This only needs to be locked when commandsInProgress
        /// is accessed directly (rather than through the exposed interfaces of CommandQueue.
        /// </summary>
        Object cmdsInProgressLock;

        /// <summary>
        /// The lockObject is used to control access to the fundamental thread safety objects
        /// being controlled by CommandQueue: _theGUID and _commandDict.
        /// </summary>
        Object lockObject = new Object();

        /// <summary>
        /// Controls the execution of the Monitor Guids operations.  It is false
        /// when the operation should not execute.  It is initially set to true.
        /// </summary>
        bool _ListenMonitor = true;

        /// <summary>
        /// Contains the server objects that is waiting to respond to a particular request.
        /// The _theGUID value is the index into this dictionary.
        /// </summary>
        Dictionary<string, Command> _commandDict = new Dictionary<string, Command>();

        /// <summary>
        /// Maximum interval allowed between mobile app commands before the connection is considered invalid
        /// </summary>
        int maxAppLatency = 60000;

        /// <summary>
        /// Maximum interval allowed between mobile responses before connection is considered invalid
        /// </summary>
        int maxGetInterval = 5000;  // milliseconds
        int maxPostInterval = 50000;

        /// <summary>
        /// Max time allowed between mobile get response read (start of body is detected) 
        ///     and mobile post reply identifying that body
        /// </summary>
        int maxReadDelay = 5000;

        /// <summary>
        /// Maximum interval allowed between mobile app commands for metadata transfers
        ///     before the connection is considered invalid. If zero, then metadata "commands"
        ///     are not considered and behavior defaults to non-metadata range timings.
        /// </summary>
        int maxMetaDataInterval = 135000;

        /// <summary>
        /// Maximum interval allowed between mobile post and its receipt of body response before
        /// considering connectivity to have been lost
        /// </summary>
        int maxPostDelay = 70000;

        bool _bConnectionLost;

        int maxTimesToSend = 3;

    }
}
