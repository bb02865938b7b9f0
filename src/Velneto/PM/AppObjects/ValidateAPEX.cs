namespace Velneto.PM.AppObjects
{
    using System;
    using System.Collections;
    using Velneto.PM.KioskPing;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.MultiheadHelper;

    /// <summary>
    /// Class that validates APEX Name network to HotContent.
    /// </summary>
    internal class ValidateAPEX : INetWorkHCCommunication
    {
        private static LoggingHelper _logger;

        #region properties and accessors

        /// <summary>
        /// Logging service instance.
        /// </summary>
        internal static LoggingHelper Logger
        {
            get
            {
                return _logger ?? (_logger = new LoggingHelper("ValidateAPEX"));
            }
        }

        #endregion properties and accessors

        /// <summary>
        /// Ping DPS computer name from Kiosk.
        /// </summary>
        /// <param name="value">The value is null or empty.</param>
        /// <returns>True if network name accessible.</returns>
        public bool ping(string value)
        {
            bool KioskPingSuccess = false;
            try
            {
                string APEXName = MultiheadHelper.DPSName;
                KioskPing ping = new KioskPing();
                PingResponse pingResponce = ping.PingHost(APEXName);
                KioskPingSuccess = pingResponce.PingResult == PingResponseType.Success ? true : false;
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Exception caught in ValidateApex::ping: {0}.  This is indicates that there is a problem with the Apex name.", ex);
            }

            return KioskPingSuccess;
        }

        /// <summary>
        /// Test the db connection on APEX DPS computer.
        /// </summary>
        /// <param name="value">empty or null string.</param>
        /// <returns>True if db connection OK.</returns>
        public bool TestConnection(string value)
        {
            string APEXName = MultiheadHelper.DPSName;
            bool DBConnectResult = false;
            
            IBOFactory boFactory = null;
            try
            {
                Logger.LogInfo("Checking database accessibility on {0}.", APEXName);
                boFactory = new BOFactory(APEXName);
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Exception caught in ValidateApex::TestConnection: {0}.  This is indicates that there is a database access problem.", ex);
                return DBConnectResult;
            }

            try
            {
                Hashtable versionTable = boFactory.GetVersionDataFromDataStore();
                string dbfilepath = (string)versionTable["DataStore"];
                _logger.LogInfo("Database version on {0} is {1}.", APEXName, dbfilepath);
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception TestConnection: Could not retrieve the version number", ex);
            }

            DBConnectResult = true;
            return DBConnectResult;
        }

        /// <summary>
        /// Method to return value if on NW HC screen.
        /// </summary>
        /// <returns>True if on NH HC screen.</returns>
        public bool ShouldShowOnNHC()
        {
            return true;
        }
    }
}
