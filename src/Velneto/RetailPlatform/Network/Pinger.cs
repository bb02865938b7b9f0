using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Threading;
using System.Text;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
    /// <summary>
    /// This class is used to ping a server to determine its availability.
    /// </summary>
	public class Pinger : IPinger
	{
        #region Const definitions 
        //Default number of times to attempt to ping a server unless supplied though the construtor
        private const int _DEFAULT_PING_ATTEMPTS = 2;
        #endregion

        #region Private member variables 
        private Velneto.RetailPlatform.Logging.ILoggingHelper _log;

		//if the server name was not supplied but the IP address was used to contruct this class instance then we will retain it and use it 
		private IPAddress _targetAddress;

		//private member to hold the time out in milliseconds 
		private int _timeoutInMilliseconds = 1000;

        //private member to hold the max number of attempts to try and ping the server
        private int _maxTries = _DEFAULT_PING_ATTEMPTS;

		//private member to hold the name of the server that we are pinging 
		private string _targetName = string.Empty;

		#endregion

        #region Constructors 
		/// <summary>
		/// Constructor that supports construction with the target server name.
		/// </summary>
		/// <param name="serverName">The server name</param>
		public Pinger(string serverName)
		{
			_targetName = serverName;
		}

		/// <summary>
		/// This constructor supports construction of this class with the target server IP address.
		/// </summary>
		/// <param name="serverAddress">The ip address of the server</param>
		public Pinger(System.Net.IPAddress serverAddress)
		{
			_targetAddress = serverAddress;
		}
        #endregion

        #region Private Methods
        #region private property that encapsulates getting and instance of the Logger 
        /// <summary>
        /// Private property that encapsulates getting and instance of the Logger
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                if (null == _log)
                {
                    _log = new LoggingHelper("Pinger");
                }
                return _log;
            }
        }
        #endregion
        #endregion

        #region Public Methods
        #region Timeout
        public int TimeoutInMilliseconds
        {
            set
            {
                _timeoutInMilliseconds = value;
            }
        }
        #endregion

        #region PingServer 
        /// <summary>
        /// Pings the supplied server name or server address (based on the constructor used to instantiate this class.)
        /// </summary>
        /// <returns>A value indicating whether or not the server responded.</returns>
        public bool PingServer()
        {
            bool serverResponded = false;
            try
            {
                if ((!string.IsNullOrEmpty(_targetName)) || (null != _targetAddress))
                {
                    Ping pingSender = new Ping();
                    PingOptions opt = new PingOptions();
                    opt.DontFragment = true;

                    byte[] buffer = Encoding.ASCII.GetBytes("Pinger");
                    int tries = 0;
                    PingReply reply = null;
                    do
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(_targetName))
                            {
                                reply = pingSender.Send(_targetName, _timeoutInMilliseconds, buffer, opt);
                            }
                            else if (null != _targetAddress)
                            {
                                reply = pingSender.Send(_targetAddress, _timeoutInMilliseconds, buffer, opt);
                            }
                            else
                            {
                                Log.LogErr("PingServer - neither a valid target name or target IP adrress were provided.");
                            }
                        }
                        catch (PingException pe)
                        {
                            Log.LogDebug("PingServer - ping exception sending ping to server '{0}'.{1}{1}{2}", _targetName, Environment.NewLine, pe);
                        }
                        catch (Exception ex)
                        {
                            Log.LogErr("PingServer - exception sending ping to server '{0}'.{1}{1}{2}", _targetName, Environment.NewLine, ex);
                        }

                        if (null != reply)
                        {
                            //if the ping for that target was succesful then... bail 
                            if (IPStatus.Success == reply.Status)
                            {
                                serverResponded = true;
                            }
                            else
                            {
                                Log.LogWarn("PingServer - the ping of '{0}' was not successful. Ping status: {1}.", _targetName, reply.Status);
                            }
                        }

                        //only sleep if this is not the last try & it is not successful
                        if ((!serverResponded) && (tries + 1 < _maxTries)) 
                        {
                            Thread.Sleep(_timeoutInMilliseconds);
                        }
                        tries++;

                        if (serverResponded)
                            break; // Passed at least once. All done!

                    } while (tries < _maxTries);
                }
                else
                {
                    StackTrace st = new StackTrace(true);
                    Log.LogWarn("PingServer - both the supplied server name was null or empty and the server IP address was null. You gotta give me something to work with!{0}{0}{1}", Environment.NewLine, st);
                }
            }
            catch (Exception ex)
            {
                serverResponded = false;
                Log.LogErr("PingServer - exception pinging the server '{0}'.{1}{1}{2}", _targetName, Environment.NewLine, ex);
            }
            return serverResponded;
        }
        #endregion
        #endregion

	}
}
