/*
 * Answers network health-check queries for the order import source named by OIASourceName. The
 * constructor looks up that source's configuration and diagnostics interfaces on the
 * OrderImportAgent singleton, and subclasses can override OIASourceName and LoggerSourceName to
 * target another source. ping reports whether the source is registered. TestConnection runs the
 * source's diagnostic test, turns any exception into false, and records the OIAError when there is
 * one.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.OrderImportAgent;

using Velneto.PM.AppObjects;

namespace Velneto.PM.AppObjects
{
    #region Implementation of the INetWorkHCCommunication interface

    public class ValidatePATS : INetWorkHCCommunication
    {
        private LoggingHelper _logger;
        private OIAError _LastError = null;
        private IOrderImportAgent _oia = null;
        private IOISConfiguration _config = null;
        private IOISDiagnosticsAndRegistration _diag = null;
        private string _loggerSourceName = "ValidatePATS";
        private string _oiaSourceName = "KDFSE";

        #region Constructor

        public ValidatePATS()
        {
            _logger = new LoggingHelper(LoggerSourceName);
            _oia = OrderImportAgent.Instance;
            // Each interface is fetched by source name and interface name and then cast directly,
            // so a returned object of another type makes the constructor throw
            // InvalidCastException.
            _config = (IOISConfiguration)_oia.GetOrderImportSourceInterface(OIASourceName, "IOISConfiguration");
            _diag = (IOISDiagnosticsAndRegistration)_oia.GetOrderImportSourceInterface(OIASourceName, "IOISDiagnosticsAndRegistration");
        }

        #endregion Constructor

        #region Protected properties

        protected virtual string OIASourceName
        {
            get
            {
                return _oiaSourceName;
            }
        }

        protected virtual string LoggerSourceName
        {
            get
            {
                return _loggerSourceName;
            }
        }
        #endregion Protected properties

        #region INetWorkHCCommunication Members

        /// <summary>
        /// The argument is ignored; the answer is only the configuration's Registered flag.
        /// </summary>
        public bool ping(string value)
        {
            return _config.Registered;
        }

        public bool TestConnection(string value)
        {
            bool result = true;

            try
            {
                _diag.TestConnection();
            }
            catch (Exception ex)
            {
                _logger.LogErr("TestConnection failed: {0}", ex.ToString());
                result = false;

                try
                {
                    // When ex is not an OIAException, this cast throws InvalidCastException. The
                    // inner catch logs that case, and _LastError keeps its earlier value.
                    _LastError = ((OIAException)ex).OIAError;
                }
                catch(Exception exTmp)
                {
                    _logger.LogInfo("Exception is NOT a OIAException: {0}", exTmp.ToString());
                }
            }

            return result;
        }

        public bool ShouldShowOnNHC()
        {
            return true;
        }

        #endregion // INetWorkHCCommunication Members
    }

    #endregion // Implementation of the INetWorkHCCommunication interface
}
