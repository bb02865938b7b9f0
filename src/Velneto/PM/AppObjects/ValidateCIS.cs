/*
 * Checks whether a kiosk can reach its CIS servers through a COM access object. Init creates that
 * object once, views it through its config interface, initializes it and rereads the kiosk
 * credentials and server names from configuration. InternalTestConnection calls Init and then
 * tests the first-contact server and, only after that passes, the fulfillment server. ping and
 * TestConnection both run that test under a different log label, and any exception ends as a
 * logged error and a false result.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Config;
using CISAccess_com;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    internal class ValidateCIS : INetWorkHCCommunication
    {
        /// <summary>
        /// Configuration section for the kiosk id and password; the two sections below each supply
        /// a ServerName for one server type.
        /// </summary>
        private const string cisValuesKey = "CISDeviceSettings";
        private const string cisFulfillServerValuesKey = "CISDeviceFulfill";
        private const string cisFirstContactServerValuesKey = "CISDeviceFirstContact";

        private ICISConfig cisc = null;
        private CISAccess_com.ICISAccess cisa = null;
        private string _kioskId = null;
        private string _kioskIdPassword = null;
        private string _fServerName = null;
        private string _cServerName = null;
        /// <summary>
        /// Shared by all instances and created on the first read of Logger.
        /// </summary>
        private static LoggingHelper _logger = null;

        internal static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("ValidateCIS");
                }
                return _logger;
            }

        }

        /// <summary>
        /// Runs before every connection test, so configuration changes are picked up on the next
        /// test; the COM object itself is created only once.
        /// </summary>
        private void Init()
        {
          try
          {

            if (cisa == null)
            {
              cisa = new CISAccess_com.CISAccessClass();

            }
            if (cisc == null)
            {
              // Same COM object seen through its config interface; if the cast gives null, the
              // next line throws and the catch only logs it, leaving the fields as they were.
              cisc = cisa as CISAccess_com.ICISConfig;
            }
            cisc.InitCISApplication();

            // Empty defaults make a missing setting read as length zero, which disables the
            // matching check below.
            _kioskId = Cfg.GetString(cisValuesKey, "KioskId", "");
            _kioskIdPassword = Cfg.GetString(cisValuesKey, "KioskIdPassword", "");
            _fServerName = Cfg.GetString(cisFulfillServerValuesKey, "ServerName", "");
            _cServerName = Cfg.GetString(cisFirstContactServerValuesKey, "ServerName", "");
          }
          catch (Exception ex)
          {
            Logger.LogErr(ex.Message);
          }
        }

        /// <summary>
        /// Returns true only when credentials and a first-contact server name are set, that server
        /// tests good, and the fulfillment server is either unset or also tests good.
        /// </summary>
        private bool InternalTestConnection(string logMsg)
        {
          Init();
            bool good = false;
            try
            {
                // If Init failed before reading configuration, these fields are still null; Length
                // then throws and the outer catch returns false.
                if (_kioskId.Length > 0 && _kioskIdPassword.Length > 0)
                {
                    if (_cServerName.Length > 0)
                    {
                        try
                        {
                            cisc.TestServerConnection(CISServerType.CIS_FIRST_CONTACT_SERVER);
                            Logger.LogInfo("ValidateCIS ({0}): First Contact - SUCCESS", logMsg);
                            good = true;
                        }
                        catch (Exception ex)
                        {
                            string msg = "";
                            try
                            {
                                // Failures while fetching the COM error text are swallowed so the
                                // failure is still logged, with an empty message.
                                cisc.GetErrorMsg(ref msg);
                            }
                            catch (Exception )
                            {
                            }
                            Logger.LogErr("ValidateCIS ({0}): First Contact - FAILED: {1}", logMsg, msg);

                        }
                    }
                    if (_fServerName.Length > 0)
                    {
                        // With no first-contact server name, good stays false here, so the
                        // fulfillment server is never tested and the result is false.
                        if (good == true)
                        {
                            try
                            {
                                cisc.TestServerConnection(CISServerType.CIS_FULFILL_SERVER);
                                Logger.LogInfo("ValidateCIS ({0}): Fulfillment Server - SUCCESS", logMsg);
                                good = true;
                            }
                            catch (Exception ex)
                            {
                                string msg = "";
                                try
                                {
                                    cisc.GetErrorMsg(ref msg);
                                }
                                catch (Exception )
                                {
                                }
                                Logger.LogErr("ValidateCIS ({0}): Fulfillment Server - FAILED: {1}", logMsg, msg);
                                good = false;

                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Logger.LogErr(err.Message);
            }
            return good;
        }

        //Ping method is being retained for backward compatibility=>
        //it functions the same as TestConnection.

        #region INetWorkHCCommunication Members

        public bool ping(string value)
        {
            bool res = false;
            try
            {
                res = InternalTestConnection("ping");
            }
            catch (System.Exception ex)
            {
                Logger.LogErr(ex.Message);
            }
            return res;

        }

        public bool TestConnection(string value)
        {
            bool res = false;
            try
            {
                res = InternalTestConnection("TestConnection");
            }
            catch (System.Exception ex)
            {
                Logger.LogErr(ex.Message);
            }
            return (res);

        }

        public bool ShouldShowOnNHC()
        {
            return true;
        }

        #endregion
    }
}
