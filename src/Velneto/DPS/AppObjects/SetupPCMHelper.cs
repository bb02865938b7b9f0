/*
 * Exposes store-setup switches as static bool properties stored under the LMSetup\Settings\Current
 * configuration path through Cfg, and pushes some changes on to other components. Getters return
 * the stored value, or false after logging if reading throws; setters write the value, log when
 * Cfg.SetBool returns false or throws, and never throw themselves. Setting packaging or film
 * processing also toggles a fulfillment-step column, promised time also updates the CRIB manager's
 * PCM flag, and the tracking barcode updates LabelMakerHelper. A minilab enabler check and a
 * factory for a ready Lab Manager client complete the class.
 */
using System;
using Velneto.DPS.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using BravoNex;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// This class contains helper functions encapsulating
    /// related changes to the configuration based on
    /// configuration settings.
    /// 
    /// It is expected that this code can be enhanced to handle
    /// similar needs as determined.
    /// </summary>
    public class SetupPCMHelper
    {
        #region Configuration Paths and Values

        /// <summary>
        /// Created on first use by the Logger property; code reads it through Logger so it is not
        /// null when used.
        /// </summary>
        private static LoggingHelper _logger;
        /// <summary>
        /// Created on first use by the FulfillmentHelper property, then shared by every later
        /// setter call.
        /// </summary>
        private static FulfillmentStepHelper _fulfillmentHelper;

        // this is the config path used in admin configuration
        const string pathCurrentLMSetup = @"LMSetup\Settings\Current";

        const string pathCribService = @"CribService\Private";


        // configuration items based on setting of EnablePCM
        const string valueReadyForPickup = "EnableReadyForPickup";
        const string valuePackaging = "EnablePackaging";
        const string valuePromisedTime = "EnablePromisedTime";
        const string valueBarcode = "EnableTrackingLabelBarcode";
        const string valueFilmDrop = "EnableFilmDrop";
        const string valueFilmProcessing = "EnableFilmProcessing";
        /// <summary>
        /// A device name passed to EnablerManager, not a value stored under pathCurrentLMSetup.
        /// </summary>
        const string enablerMinilabs = "MinilabStores";

        // value that identifies whether PCM is used in acquiring promised time
        // This setting is obtained from the CRIB Manager configuration
        // used by the CRIBService
        const string valueCRIBIsPCMEnabled = "SystemIsPCMEnabled";

        // fulfillment step columns
        private const string colPackaging = "Packaging";
        /// <summary>
        /// Fulfillment-step column names given to SetEnabledForColumn so each column follows its
        /// matching setting.
        /// </summary>
        private const string colFilmProcessing = "FilmProcessing";
        
        #endregion

        /// <summary>
        /// Builds the shared logger on first access, so static members can log without any setup
        /// call.
        /// </summary>
        private static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("SetupPCMHelper");
                }
                return _logger;
            }
        }

        private static FulfillmentStepHelper FulfillmentHelper
        {
            get
            {
                if (_fulfillmentHelper == null)
                {
                    _fulfillmentHelper = new FulfillmentStepHelper();
                }
                return _fulfillmentHelper;
            }
        }
        
        #region Configuration Values

        #region Ready For Pickup
        public static bool EnableReadyForPickup
        {
            get
            {
                // Every Enable getter follows this pattern: an unreadable or failing value yields
                // false, so callers cannot tell off from failed to read except through the error
                // log.
                bool val = false;
                try
                {
                    val = Cfg.GetBool(pathCurrentLMSetup, valueReadyForPickup);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableReadyForPickup.Get: {0}", e.ToString());
                }
                return val;
            }
            set
            {
                bool bResult = false;
                try
                {
                    // Only the configuration value is written here; unlike the packaging, promised
                    // time and barcode setters, no other component is updated.
                    bResult = Cfg.SetBool(pathCurrentLMSetup, valueReadyForPickup, value);
                    if (!bResult)
                    {
                        Logger.LogErr("Problem in setting EnableReadyForPickup value. path=[{0}] value=[{1}]", pathCurrentLMSetup+@"\"+valueReadyForPickup, value);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableReadyForPickup.Set: {0}", e.ToString());
                }

                // we do not notify the pickers...since they are started based
                // on each order since they may or may not be needed
            }
        }
        #endregion

        #region Packaging
        public static bool EnablePackaging
        {
            get
            {
                bool val = false;
                try
                {
                    val = Cfg.GetBool(pathCurrentLMSetup, valuePackaging);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnablePackaging.Get: {0}", e.ToString());
                }
                return val;
            }
            set
            {
                bool bResult = false;
                try
                {
                    bResult = Cfg.SetBool(pathCurrentLMSetup, valuePackaging, value);
                    // Runs once SetBool returns, whatever its result, so the fulfillment column
                    // follows the requested value even when the write reported false; it is
                    // skipped only when SetBool throws.
                    FulfillmentHelper.SetEnabledForColumn(colPackaging, value);
                    if (!bResult)
                    {
                        Logger.LogErr("Problem in setting EnablePackaging value. path=[{0}] value=[{1}]", pathCurrentLMSetup + @"\" + valuePackaging, value);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnablePackaging.Set: {0}", e.ToString());
                }
            }
        }
        #endregion

        #region Promised Time
        public static bool EnablePromisedTime
        {
            get
            {
                bool val = false;
                try
                {
                    val = Cfg.GetBool(pathCurrentLMSetup, valuePromisedTime);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnablePromisedTime.Get: {0}", e.ToString());
                }
                return val;
            }
            set
            {
                bool bResult = false;
                try
                {
                    // set the LM Setup look-up
                    bResult = Cfg.SetBool(pathCurrentLMSetup, valuePromisedTime, value);
                    if (!bResult)
                    {
                        Logger.LogErr("Problem in setting EnablePromisedTime value. path=[{0}] value=[{1}]", pathCurrentLMSetup + @"\" + valuePromisedTime, value);
                    }

                    // CRIBManagerSetup retains its own configuration values
                    // and does not subscribe to ConfigMonitor events.
                    // The EKCRetailCribManagerSetup interface class may be
                    // used to set values of this configuration.
                    IEKCRetailCribManagerSetup2 crms = new EKCRetailCribManagerSetupClass();
                    // Runs after the LM Setup write whatever its result; if SetBool or creating
                    // the setup object throws, the CRIB flag is left as it was.
                    crms.SystemIsPCMEnabled = value;
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnablePromisedTime.Set: {0}", e.ToString());
                }
            }
        }
        #endregion

        #region Tracking Barcode
        public static bool EnableTrackingLabelBarcode
        {
            get
            {
                bool val = false;
                try
                {
                    val = Cfg.GetBool(pathCurrentLMSetup, valueBarcode);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableTrackingLabelBarcode.Get: {0}", e.ToString());
                }
                return val;
            }
            set
            {
                bool bResult = false;
                try
                {
                    bResult = Cfg.SetBool(pathCurrentLMSetup, valueBarcode, value);
                    // Unlike the other setters, the label maker is updated only when the
                    // configuration write returned true, so a failed write leaves LabelMakerHelper
                    // unchanged.
                    if (bResult)
                    {
                        LabelMakerHelper.TrackingBarcodeEnabled = value;
                    }
                    if (!bResult)
                    {
                        Logger.LogErr("Problem in setting EnableTrackingLabelBarcode value. path=[{0}] value=[{1}]", pathCurrentLMSetup + @"\" + valueBarcode, value);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableTrackingLabelBarcode.Set: {0}", e.ToString());
                }
            }
        }
        #endregion

        #region Film Drop
        public static bool EnableFilmDrop
        {
            get
            {
                bool val = false;
                try
                {
                    val = Cfg.GetBool(pathCurrentLMSetup, valueFilmDrop);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableFilmDrop.Get: {0}", e.ToString());
                }
                return val;
            }
            set
            {
                bool bResult = false;
                try
                {
                    // Only the setting is written; whether film drop can be offered at all is
                    // reported separately by IsFilmDropAvailable.
                    bResult = Cfg.SetBool(pathCurrentLMSetup, valueFilmDrop, value);
                    if (!bResult)
                    {
                        Logger.LogErr("Problem in setting EnableFilmDrop value. path=[{0}] value=[{1}]", pathCurrentLMSetup + @"\" + valueFilmDrop, value);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableFilmDrop.Set: {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Reports whether the minilab enabler is on, independent of the EnableFilmDrop setting; an
        /// exception is logged and reported as false.
        /// </summary>
        public static bool IsFilmDropAvailable
        {
            get
            {
                try
                {
                    return EnablerManager.IsDeviceEnabled(enablerMinilabs);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception occurred while determining if the Minilabs enabler is enabled. {0}", e.ToString());
                }
                return false;
            }
        }
        #endregion

        #region Film Processing
        public static bool EnableFilmProcessing
        {
            get
            {
                bool val = false;
                try
                {
                    val = Cfg.GetBool(pathCurrentLMSetup, valueFilmProcessing);
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableFilmProcessing.Get: {0}", e.ToString());
                }
                return val;
            }
            set
            {
                bool bResult = false;
                try
                {
                    bResult = Cfg.SetBool(pathCurrentLMSetup, valueFilmProcessing, value);
                    // Same ordering as packaging: the film processing column is toggled whenever
                    // SetBool returns, and skipped only if it throws.
                    FulfillmentHelper.SetEnabledForColumn(colFilmProcessing, value);
                    if (!bResult)
                    {
                        Logger.LogErr("Problem in setting EnableFilmProcessing value. path=[{0}] value=[{1}]", pathCurrentLMSetup + @"\" + valueFilmProcessing, value);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in EnableFilmProcessing.Set: {0}", e.ToString());
                }
            }
        }
        #endregion
        #endregion

        #region Other helper methods
        /// <summary>
        /// Returns a client only when Init succeeds and Ping confirms the service answers; a failed
        /// Init, failed Ping or any exception is logged and yields null, so callers must check for
        /// null before use.
        /// </summary>
        public static Velneto.RetailPlatform.LabMgr.LabMgrClient CreateLabManagerClient()
        {
            // Uses its own log category rather than the shared Logger.
            LoggingHelper log = new LoggingHelper("GetLabManagerClient");
            // create the LabMgrClient
            Velneto.RetailPlatform.LabMgr.LabMgrClient client = null;
            try
            {
                client = new Velneto.RetailPlatform.LabMgr.LabMgrClient();
                bool bInitialized = client.Init();
                if (!bInitialized)
                {
                    // if there is a problem initializing, we cannot proceed
                    log.LogErr("Couldn't initialize the Lab Manager Client.");
                    client = null;
                }
                else
                {
                    // make sure the server is available
                    bool bAvailable = client.Ping();
                    if (!bAvailable)
                    {
                        log.LogErr("The Lab Manager service is not running.");
                        client = null;
                    }
                }
            }
            catch (Exception e)
            {
                log.LogErr("Exception occurred while initializing the Lab Manager Client. {0}", e.ToString());
                client = null;
            }
            return client;

        }
        #endregion
    }
}
