/*
 * Checks whether the DLS host can be reached, using the address, port and admin credentials from
 * DLSConnectionSettings. ping reads only the configured address and sends it a network ping.
 * TestConnection rereads all four settings on each call and runs a full connect-then-disconnect
 * through the KIAS interop control. AttemptConnection turns each of its failures into false with a
 * log entry, written through a logger shared by all instances.
 */
using System;

// Configuration Classes

// .Net Object Manager
using Velneto.RetailPlatform.DeviceManager;

// Logging
using Velneto.RetailPlatform.Logging;

// Interop
using Velneto.RetailPlatform.Config;
using KIASCONTROLLib;

namespace Velneto.PM.AppObjects
{
	class ValidateDLS : INetWorkHCCommunication
	{
		#region Private Members
		private DLSConnectionSettings helperClass;
		private IEKCKiasControl m_netConnInfo;
		private string _hostName;
		private string _hostPort;
		private string _adminName;
		private string _adminPassword;
		#endregion
		
		#region Internal Properties
		
		/// <summary>
		/// Created on the first access to Logger and then shared by every instance, since the field
		/// is static.
		/// </summary>
		private static LoggingHelper _logger = null;
		internal static LoggingHelper Logger
		{
			get
			{
				if(_logger == null)
				{
					_logger = new LoggingHelper("ValidateDLS");
				}
				return _logger;
			}
		}
		#endregion

		#region Constructors
		public ValidateDLS()
		{
		}
		#endregion

		#region Public Methods
		public bool ping(string value)
		{
 
            helperClass = new DLSConnectionSettings();
            _hostName = helperClass.GetIPAddress();
      	    Velneto.PM.KioskPing.KioskPing kioskPing = new Velneto.PM.KioskPing.KioskPing();
      	    // Success means the ping response reports Success; any other response type gives
      	    // false.
      	    Velneto.PM.KioskPing.PingResponse response = kioskPing.PingHost(_hostName); //xxx.xxx.xxx.xxx

            bool result = (response.PingResult == Velneto.PM.KioskPing.PingResponseType.Success);
            return result;
		}


		public bool TestConnection(string value)
		{
			// Settings are reread on each call, so configuration changes apply to the next test;
			// the values are also kept in the instance fields.
			helperClass = new DLSConnectionSettings();
            _hostPort = helperClass.GetPort();
            _adminName = helperClass.GetUserName();
            _adminPassword = helperClass.GetPassword();
			_hostName = helperClass.GetIPAddress();

			bool live = false;
			live = AttemptConnection(_hostName, _hostPort, _adminName, _adminPassword);
			return live;
		}

        private bool AttemptConnection( string serverName, string serverPort, string serverLogin, string serverPassword )
		{
		    bool result = true;

            // Any null or empty argument fails fast without creating the control. The log line
            // marks each missing value and shows the password only as asterisks when one is
            // present.
            if( (serverName == null || serverName.Length == 0) || 
                (serverPort == null || serverPort.Length == 0) || 
                (serverLogin == null || serverLogin.Length == 0) || 
                (serverPassword == null || serverPassword.Length == 0) )
            {
                string serverName_for_display = ((serverName == null) || (serverName.Length == 0)) ? "NULL or zero length" : serverName;
                string serverLogin_for_display = ((serverLogin == null) || (serverLogin.Length == 0)) ? "NULL or zero length" : serverLogin;
                string serverPort_for_display = ((serverPort == null) || (serverPort.Length == 0)) ? "NULL or zero length" : serverPort;
                string serverPassword_for_display = ((serverPassword == null) || (serverPassword.Length == 0)) ? "NULL or zero length" : "********";
                Logger.LogErr( "TestDLSConnectionThread::AttemptConnection() FAILED.  Invalid parameter(s) -- serverName: " + serverName_for_display + 
                    "serverPort: " + serverPort_for_display + " serverLogin: " + serverLogin_for_display + " serverPassword: " + serverPassword_for_display );
                return false;
            }

		    try
            {
		        m_netConnInfo = new KIASCONTROLLib.EKCKiasControlClass();
            
		        m_netConnInfo.AdminAccount = serverLogin;
		        m_netConnInfo.AdminPassword = serverPassword;
		        // A non-numeric or out-of-range port string makes Convert.ToInt32 throw; e.g.
		        // "80a" raises FormatException, which the catch below turns into false.
		        m_netConnInfo.PortNumber = Convert.ToInt32( serverPort );
		        m_netConnInfo.ServerName = serverName;

                Logger.LogInfo( "TestDLSConnectionThread::AttemptConnection() Attempting connection to serverName: " + serverName + " serverPort: " + 
                    serverPort + " serverLogin: " + serverLogin + " serverPassword: ********" );
                // The connection counts as live only if Connect and Disconnect both return without
                // throwing; no session is left open.
                m_netConnInfo.Connect();
                m_netConnInfo.Disconnect();
            }
            catch( Exception e )
            {
                Logger.LogErr( "TestDLSConnectionThread::AttemptConnection() FAILED.  Error: " + e.Message );
                result = false;
            }

		    return result;
		}
		public bool ShouldShowOnNHC()
		{
			return true;
		}
		#endregion
	}
}
