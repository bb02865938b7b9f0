/*
 * Gets proxies to remote objects described by a remoting config file and calls their methods on a
 * worker thread with a time limit. GetRemoteObject has the base class rewrite and read the config,
 * which sets _url, then pings the host before asking Activator.GetObject for a proxy. Both invoke
 * methods pack the delegate and its arguments into a ThreadInfo, start a background thread on
 * InvokeRemoteMethodAsync, and wait with Join. The worker pings again, runs the delegate, and
 * writes Result and Success back into that shared ThreadInfo. If _url was never set, the worker's
 * ping throws, is caught, and the call reports failure.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Runtime.Remoting;
using System.Threading;
using System.Diagnostics;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
    public class RemotingClientHelper : RemotingHelperBase
    {
        #region Typedefs

        /// <summary>
        /// Class for holding information about the thread which is performing
        /// the call into the remote object.
        /// </summary>
        private class ThreadInfo
        {
            /// <summary>
            /// The worker thread and the waiting caller share one instance; the worker writes
            /// Result and Success and the caller reads them after Join.
            /// </summary>
            private Delegate _myDelegate;
            private object[] _args;
            private object _result;
            /// <summary>
            /// Stays false unless the worker reaches its final assignment, so a worker that was
            /// aborted or hit an outer exception reads as a failure.
            /// </summary>
            private bool _success;

            public ThreadInfo(Delegate myDelegate, object[] args)
            {
                _myDelegate = myDelegate;
                _args = args;
            }

            public Delegate MyDelegate
            {
                get
                {
                    return _myDelegate;
                }
            }

            public object[] Args
            {
                get
                {
                    return _args;
                }
            }

            public object Result
            {
                get
                {
                    return _result;
                }

                set
                {
                    _result = value;
                }
            }

            public bool Success
            {
                get
                {
                    return _success;
                }

                set
                {
                    _success = value;
                }
            }
        }
            
        #endregion Typedefs

        #region Member Variables

        private ILoggingHelper _log;

        #endregion Member Variables

        #region Methods
        #region Private Methods

        private static IPAddress GetHostAddress(string url)
        {
            UriBuilder uri = new UriBuilder(url);
            IPHostEntry iphost = Dns.GetHostEntry(uri.Host);

            foreach (IPAddress address in iphost.AddressList)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return address;
                }
            }

            return iphost.AddressList[0];
        }

        /// <summary>
        /// A URL that begins with "ipc" in any letter case is reported reachable without a ping,
        /// since an ipc channel stays on the local machine. A null URL throws at ToLower.
        /// </summary>
        private static bool PingHost(string url)
        {
            if (url.ToLower().IndexOf("ipc") == 0)
            {
                return true;
            }

            IPinger pinger = new Pinger(GetHostAddress(url));
            return pinger.PingServer();
        }

        /// <summary>
        /// Creates the logger on first use and swallows every failure, including logger
        /// construction, so logging can never break a remote call. A severity outside the four
        /// handled cases is dropped.
        /// </summary>
        private void LogMessage(EventSeverity severity, string message, params object[] args)
        {
            try
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("RemotingClientHelper");
                }

                switch (severity)
                {
                    case EventSeverity.Debug:
                        _log.LogDebug(message, args);
                        break;

                    case EventSeverity.Error:
                        _log.LogErr(message, args);
                        break;

                    case EventSeverity.Informational:
                        _log.LogInfo(message, args);
                        break;

                    case EventSeverity.Warning:
                        _log.LogWarn(message, args);
                        break;
                }
            }
            catch
            {
                //swallowed... 
            }
        }

        /// <summary>
        /// Thread body for both invoke methods; the argument must be a ThreadInfo. Because a thread
        /// cannot return a value, the outcome only travels back through that object.
        /// </summary>
        private void InvokeRemoteMethodAsync(object objThreadInfo)
        {
            try
            {
                bool bSuccess = true;
                try
                {
                    // Any exception from the ping, such as a failed DNS lookup or a null URL,
                    // counts as unreachable and goes to the console rather than the log.
                    bSuccess = PingHost(_url);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("InvokeRemoteMethod -> exception on ping.");
                    Console.WriteLine(ex);
                    bSuccess = false;
                }

                if (bSuccess)
                {
                    try
                    {
                        // DynamicInvoke wraps an exception thrown by the target in a
                        // TargetInvocationException; it is logged at Debug, Success ends false and
                        // Result stays null.
                        Delegate dlg = ((ThreadInfo)objThreadInfo).MyDelegate;

                        // Change the result to be the value of the DynamicInvoke.
                        ((ThreadInfo)objThreadInfo).Result = dlg.DynamicInvoke(((ThreadInfo)objThreadInfo).Args);
                    }
                    catch (Exception ex)
                    {
                        LogMessage(EventSeverity.Debug, "InvokeRemoteMethodAsync - exception invoking delegate.{0}{0}{1}", Environment.NewLine, ex);
                        bSuccess = false;
                    }
                }

                ((ThreadInfo)objThreadInfo).Success = bSuccess;
            }
            catch (ThreadAbortException tae)
            {
                // The caller's Abort after a timeout arrives here; ResetAbort stops the abort from
                // being raised again so the thread ends normally, and Success is left false.
                LogMessage(EventSeverity.Debug, "InvokeRemoteMethodAsync - thread was aborted, exception will be reset.{0}{0}{1}", Environment.NewLine, tae.Message);
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                LogMessage(EventSeverity.Warning, "InvokeRemoteMethodAsync - exception in thread that's contacting the server.{0}{0}{1}", Environment.NewLine, e);
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Uses the config file as it is, with no server or port rewrite.
        /// </summary>
        public bool GetRemoteObject(string configFilePath, Type objectType, out object remoteObject)
        {
            return GetRemoteObject(configFilePath, objectType, null, _NO_PORT, out remoteObject);
        }

        /// <summary>
        /// The file is rewritten with the given server and port before _url is read back from it.
        /// False is returned when the host cannot be reached or no proxy is produced.
        /// </summary>
        public bool GetRemoteObject(string configFilePath, Type objectType, string serverMachineName, int port, out object remoteObject)
        {
            remoteObject = null;
            bool bRetVal = true;

            ConfigureRemoting(configFilePath, serverMachineName, port);

            bRetVal = PingHost(_url);
            if (bRetVal)
            {
                remoteObject = Activator.GetObject(objectType, _url);
            }

            bRetVal = (null != remoteObject);
            return bRetVal;
        }

        /// <summary>
        /// The config object supplies the file and the remote type; the file is not rewritten.
        /// </summary>
        public bool GetRemoteObject(RemotingClientConfiguration config, out object remoteObject)
        {
            remoteObject = null;
            bool bRetVal = true;

            ConfigureRemoting(config.FileName);

            bRetVal = PingHost(_url);
            if (bRetVal)
            {
                remoteObject = Activator.GetObject(config.RemoteObjectType, _url);
            }

            bRetVal = (null != remoteObject);
            return bRetVal;
        }

        /// <summary>
        /// Example: with a 5 second timeout and a remote call that takes 8 seconds, Join returns
        /// false, the worker is aborted and false comes back. Otherwise the worker's own Success
        /// decides the result.
        /// </summary>
        public bool InvokeRemoteMethod(TimeSpan timeout, Delegate delegateMethod, out object result, params object[] args)
        {
            result = null;

            ThreadInfo info = new ThreadInfo(delegateMethod, args);

            Thread remoteCallThread = new Thread(new ParameterizedThreadStart(InvokeRemoteMethodAsync));

            // A background thread cannot keep the process alive if a remote call never returns.
            remoteCallThread.IsBackground = true;
            remoteCallThread.Name = "ClientHelper.InvokeRemoteMethod";
            remoteCallThread.Start(info);

            bool successfulInvoke = true;
            if (false == remoteCallThread.Join(timeout))
            {
                // We ran out of time and the service didn't receive the notice.
                successfulInvoke = false;

                // This is a canary to be sure we aren't using this call to frequently.
                StackTrace stackTrace = new StackTrace(1, true);
                // Skipping one frame leaves this method out, so the trace starts at the caller.
                LogMessage(EventSeverity.Debug, "InvokeRemoteMethod - aborting thread that failed to complete in the alloted time. Stack trace follows:{0}{1}", Environment.NewLine, stackTrace);

                try
                {
                    // The worker may have finished between Join timing out and this check.
                    if (remoteCallThread.IsAlive)
                    {
                        remoteCallThread.Abort();
                    }
                }
                catch (Exception ex)
                {
                    LogMessage(EventSeverity.Warning, "InvokeRemoteMethod - exception aborting thread.{0}{1}", Environment.NewLine, ex);
                }
            }
            else
            {
                successfulInvoke = info.Success;
            }

            // Read even after a timeout, when it is normally still null.
            result = info.Result;
            return successfulInvoke;
        }

        /// <summary>
        /// Same as InvokeRemoteMethod except that the timeout is logged as a Warning. The caller's
        /// array object itself goes to the worker, so any values DynamicInvoke writes back for out
        /// or ref parameters land in it; the reference is never reassigned.
        /// </summary>
        public bool InvokeRemoteMethodWithOutParams(TimeSpan timeout, Delegate delegateMethod, out object result, ref object[] args)
        {
            result = null;

            ThreadInfo info = new ThreadInfo(delegateMethod, args);

            Thread remoteCallThread = new Thread(new ParameterizedThreadStart(InvokeRemoteMethodAsync));

            remoteCallThread.IsBackground = true;
            remoteCallThread.Name = "ClientHelper.InvokeRemoteMethodWithOutParams";
            remoteCallThread.Start(info);

            bool successfulInvoke = true;
            if (false == remoteCallThread.Join(timeout))
            {
                // We ran out of time and the service didn't receive the notice.
                successfulInvoke = false;

                // This is a canary to be sure we aren't using this call to frequently.
                StackTrace stackTrace = new StackTrace(1, true);
                LogMessage(EventSeverity.Warning, "InvokeRemoteMethodWithOutParams - aborting thread that failed to complete in the alloted time. Stack trace follows:{0}{1}", Environment.NewLine, stackTrace);

                try
                {
                    if (remoteCallThread.IsAlive)
                    {
                        remoteCallThread.Abort();
                    }
                }
                catch (Exception ex)
                {
                    LogMessage(EventSeverity.Warning, "InvokeRemoteMethodWithOutParams - exception aborting thread.{0}{1}", Environment.NewLine, ex);
                }
            }
            else
            {
                successfulInvoke = info.Success;
            }

            result = info.Result;
            return successfulInvoke;
        }

        /// <summary>
        /// Unregisters the channel whose name was read from the last config file; false if none
        /// matched.
        /// </summary>
        public bool Disconnect()
        {
            return RemoveChannel();
        }

        #endregion Public Methods
        #endregion Methods
    }
}
