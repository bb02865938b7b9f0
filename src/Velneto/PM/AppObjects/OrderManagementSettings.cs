using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// OrderManagementSettings is a static class containing our Order Management System configuration settings.
    /// </summary>
    public class OrderManagementSettings
    {
        #region Constants
        //HKCU
        private const string settingsValuesKey = @"OrderManSettingsValues\";
        //HKLU
        private const string settingsPrivateKey = @"OrderManSettingsPrivate\Constants";
        private const string privateFactoryMapKey = @"OrderManSettingsPrivate\FactoryIdToComponentMap";
        private const string privateFactoryIconMapKey = @"OrderManSettingsPrivate\FactoryIdToIconMap";
        private const string privateProductIconMapKey = @"OrderManSettingsPrivate\ProductIdToIconMap";
        private const string privateFactoryNotRemakableMapKey = @"OrderManSettingsPrivate\FactoryIdNotRemakableMap";
        // these key/values are in HKLM
        // wip retentions are configured and stored in HKLM (see RetentionTimeout.exe)
        private const string epxCleanerUppererKey = @"EpxCleanerUpperer\";
        //destination retensions are configured and stored in HKLM (see RetentionTimeout.exe)
        private const string epxDestinationRetentionsKey = @"EpxCleanerUpperer\DestinationRetentions";
        //resubmitter plugin for abandoned orders
        private const string resubmitPluginAbandonSettingsCfg = @"AbandonedOrderResubmitterPlugin\Settings";
        private const string resubmitPluginAbandonPrivateCfg = @"AbandonedOrderResubmitterPlugin\Private";

        //constants used to validate our config settings
        private const int OMS_KEEP_DONE_ORDERS_MAX_DAYS = 30;
        private const int OMS_KEEP_DONE_ORDERS_MIN_DAYS = 0;
        private const int OMS_KEEP_DONE_ORDERS_DEFAULT_HRS = 24;
        private const int OMS_MAX_CACHE_DONE_THUMBS = 6;
        private const int OMS_STARTUP_ORDERS_DELAY_SECONDS = 60;
        private const int OMS_KEEP_ACTIVE_ORDERS_DEFAULT_DAYS = 2;
        private const int OMS_KEEP_ACTIVE_ORDERS_MIN_DAYS = 1;

        // These are read-only from private keys which are in HKLM
        private const string _maxKeepDoneOrdersKey = @"MaxKeepDoneOrdersDays"; // max value for OMS_KEEP_ORDERS_DAYS
        private const string _minKeepDoneOrdersKey = @"MinKeepDoneOrdersDays"; // min value for OMS_KEEP_ORDERS_DAYS
        private const string _epxWipRetention = @"Wip Retention"; // the wip retention value for Done Orders
        private const string _viewDoneOrdersKey = @"ViewCompletedOrders";
        private const string _viewDonePhotoGiftingOrdersKey = @"ViewCompletedPhotoGiftingOrders";
        private const string _viewImportQueueKey = @"ViewImportQueue";
        private const string _enabledKey = @"Enabled";
        // Read-only setting should I load Completed Orders at startup
        private const string _loadDoneOrdersAsyncKey = @"LoadDoneOrdersAsync";
        // Read-only setting the number of Completed Order thumbs to cache at startup
        private const string _maxCacheDoneOrderThumbsKey = @"MaxCacheDoneOrderThumbs"; // # Completed Orders with Thumbnails loaded at startup
        // Read-only setting should I cache the thumbnail for new Completed Orders
        private const string _cacheNewOrderThumbKey = @"CacheNewOrderThumb";
        private const string _disableOrderTrackingKey = @"DisableOrderTracking";
        private const string _disableProductsCompletedKey = @"DisableProductsCompleted";
        private const string _disableOrderUpdatedKey = @"DisableOrderUpdated";
        private const string _cloneOrderConfigFileKey = @"CloneOrderConfigFile";
        private const string _cloneOrderProdcutPruneKey = @"CloneOrderUnwantedProducts";
        private const string _startupOrderDelayKey = @"StartupOrderDelayInSeconds";
        private const string _cloneOrderPreApprovedKey = @"CloneOrderPreApproved";
        private const string _cloneComponentsAsSingleOrderKey = @"CloneComponentsAsSingleOrder";
        private const string _ordersAppsToIgnoreKey = @"AppsToIgnore";

        //30919: setting to enable extra debug logging for analysis - if not there - disable
        private const string _enableExtraDebugLoggingKey = @"EnableExtraDebugLogging";
        private const string _enablePendingDeleteQueue = @"EnablePendingDeleteQueue";
        //30919: read done orders from all machines in a network
        private const string _loadDistributedDoneOrdersKey = @"LoadDistributedDoneOrders";

        //30919: setting to (allow) hold the OM popup until the system is set to ready - use in OmAlarmMonitor
        private const string _errorPopupRequiresSystemReadyKey = @"ErrorPopupRequiresSystemReady";
        #endregion

        #region Static Variables
        /// <summary>
        /// MyLogger provides access to our LoggingHelper object static methods
        /// </summary>
        private static LoggingHelper m_EventLogger;
        private static IBOFactory m_BoFactory;
        #endregion

        #region Static Properties
        /// <summary>
        /// gets/sets the ViewDoneOrders configuration setting
        /// </summary>
        [Description("View Completed Orders property")] 
        static public bool ViewDoneOrders
        {
            get
            {
                return Cfg.GetBool(settingsValuesKey + _viewDoneOrdersKey, _enabledKey);
            }
            set
            {
                Cfg.SetBool(settingsValuesKey + _viewDoneOrdersKey, _enabledKey, value);
            }
        }
        /// <summary>
        /// gets/sets the ViewDonePhotoGiftingOrders configuration setting
        /// </summary>
        [Description("View Completed PhotoGifting Orders property")]
        static public bool ViewDonePhotoGiftingOrders
        {
            get
            {
                return Cfg.GetBool(settingsValuesKey + _viewDonePhotoGiftingOrdersKey, _enabledKey);
            }
            set
            {
                Cfg.SetBool(settingsValuesKey + _viewDonePhotoGiftingOrdersKey, _enabledKey, value);
            }
        }
        /// <summary>
        /// gets/sets the ViewImportQueue configuration setting
        /// </summary>
        [Description("View Import Queue property")]
        static public bool ViewImportQueue
        {
            get
            {
                return Cfg.GetBool(settingsValuesKey + _viewImportQueueKey, _enabledKey);
            }
            set
            {
                Cfg.SetBool(settingsValuesKey + _viewImportQueueKey, _enabledKey, value);
            }
        }
        /// <summary>
        /// WipRetention provides access to the EpxCleanerUpperer's Wip Retention setting
        /// </summary>
        [Description("Get the EpxCleanerUpperer's Wip Retention")]
        static public int WipRetention
        {
            get
            {
                return Cfg.GetInt(epxCleanerUppererKey, _epxWipRetention, OMS_KEEP_DONE_ORDERS_DEFAULT_HRS);
            }
        }
        /// <summary>
        /// currKeepDoneOrders
        /// is based on the "Wip Retention" setting
        /// </summary>
        [Description("currKeepDoneOrders property")]
        static public int CurrentKeepDoneOrders
        {
            get
            {
                return Cfg.GetInt(epxCleanerUppererKey, _epxWipRetention, OMS_KEEP_DONE_ORDERS_DEFAULT_HRS) / OMS_KEEP_DONE_ORDERS_DEFAULT_HRS;
            }
            set
            {
                Cfg.SetInt(epxCleanerUppererKey, _epxWipRetention, value * OMS_KEEP_DONE_ORDERS_DEFAULT_HRS);
            }
        }

        /// <summary>
        /// currKeepDonePhotoGiftingOrders
        /// </summary>        
        [Description("currKeepDonePhotoGiftingOrders property")]
        static public int CurrentKeepDonePhotoGiftingOrders
        {
            get
            {
                List<string> shopLocationDestinations = GetDestinationsWithOffsiteRetention();
                int agingHoursPhotoGifting = 0;

                // there should only be one destination with this setting - return the first one
                if (shopLocationDestinations != null && shopLocationDestinations.Count > 0)
                {                    
                    agingHoursPhotoGifting = Cfg.GetInt(epxDestinationRetentionsKey, shopLocationDestinations[0], OMS_KEEP_DONE_ORDERS_DEFAULT_HRS);
                }
                return agingHoursPhotoGifting / OMS_KEEP_DONE_ORDERS_DEFAULT_HRS;
            }
            set
            {
                List<string> shopLocationDestinations = GetDestinationsWithOffsiteRetention();
                                
                // there should only be one destination with this setting - but we are going to loop throug all with the setting
                if (shopLocationDestinations != null && shopLocationDestinations.Count > 0)
                {                    
                    for (int i = 0; i < shopLocationDestinations.Count; i++)
                    {
                        Cfg.SetInt(epxDestinationRetentionsKey, shopLocationDestinations[i], value * OMS_KEEP_DONE_ORDERS_DEFAULT_HRS);
                    }
                }
            }
        }
        /// <summary>
        /// gets the maximum KeepDoneOrders value from Config
        /// </summary>
        [Description("m_maxKeepDoneOrders property")]
        static public int MaxKeepDoneOrders
        {
            get
            {
                return Cfg.GetInt(settingsPrivateKey, _maxKeepDoneOrdersKey, OMS_KEEP_DONE_ORDERS_MAX_DAYS);
            }
        }
        /// <summary>
        /// gets the minimum KeepDoneOrders value from Config
        /// </summary>
        [Description("m_minKeepDoneOrders property")]
        static public int MinKeepDoneOrders
        {
            get
            {
                return Cfg.GetInt(settingsPrivateKey, _minKeepDoneOrdersKey, OMS_KEEP_DONE_ORDERS_MIN_DAYS);
            }
        }
        /// <summary>
        /// gets whether we should cache the thumbnail let us know a new Done order has arrived
        /// </summary>
        [Description("Should we cache a thumbnail for the order when it arrives?")]
        static public bool CacheNewOrderThumb
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _cacheNewOrderThumbKey);
            }
        }
        /// <summary>
        /// gets the maximium number of Done Order thumbs to cache on startup
        /// </summary>
        [Description("At startup how many Completed Order thumbs should we cache?")]
        static public int MaxCacheDoneOrderThumbs
        {
            get
            {
                return Cfg.GetInt(settingsPrivateKey, _maxCacheDoneOrderThumbsKey, OMS_MAX_CACHE_DONE_THUMBS);
            }
        }
        /// <summary>
        /// gets whether we should load Done Orders asynchronously at startup
        /// </summary>
        [Description("At startup should we load Completed Orders asynchronously?")]
        static public bool LoadDoneOrdersAsync
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _loadDoneOrdersAsyncKey, true);
            }
        }
        /// <summary>
        /// gets whether we should load Done Orders from all machines at startup
        /// </summary>
        [Description("At startup should we load Completed Orders from all machines?")]
        static public bool LoadDistributedDoneOrders
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _loadDistributedDoneOrdersKey);
            }
        }
        /// <summary>
        /// dont load Order Tracking Data
        /// </summary>
        [Description("disable order tracking")]
        static public bool DisableOrderTracking
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _disableOrderTrackingKey);
            }
        }
        /// <summary>
        /// don't load Order Tracking Data because of Product Completed events
        /// </summary>
        [Description("disable order tracking - product completed events")]
        static public bool DisableProductsCompleted
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _disableProductsCompletedKey);
            }
        }
        /// <summary>
        /// don't load Order Tracking Data because of Order Updated events
        /// </summary>
        [Description("disable order tracking - order updated events")]
        static public bool DisableOrderUpdated
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _disableOrderUpdatedKey);
            }
        }
        /// <summary>
        /// location of the Clone Order Config File (used to override the default BO Clone Order Config File)
        /// </summary>
        [Description("default BO Clone Order Config file")]
        static public string CloneOrderConfigFile
        {
            get
            {
                return Cfg.GetString(settingsPrivateKey, _cloneOrderConfigFileKey);
            }            
        }
        /// <summary>
        /// Should we clone an order and remove any unwanted products or just set the quantity to zero ... default is removing products
        /// </summary>
        [Description("default BO Clone Order Config file")]
        static public OmsCloneProductPrune CloneOrderUnwantedProducts
        {
            get
            {
                OmsCloneProductPrune cloneProdPrune = OmsCloneProductPrune.RemoveProdcut;

                string cloneSetting = Cfg.GetString(settingsPrivateKey, _cloneOrderProdcutPruneKey);
                if (cloneSetting != null && cloneSetting.Trim().ToLower().Equals("zeroqty"))
                {
                    cloneProdPrune = OmsCloneProductPrune.ZeroQty;
                }

                return cloneProdPrune;
            }
        }
        /// <summary>
        /// gets how long we should wait at startup before releasing all paused orders
        /// </summary>
        [Description("At startup how long should be wait before we release all paused orders?")]
        static public int StartupOrderDelayInSeconds
        { 
            get 
            {
                return Cfg.GetInt(settingsPrivateKey, _startupOrderDelayKey, OMS_STARTUP_ORDERS_DELAY_SECONDS);     
            } 
        }
        /// <summary>
        /// gets whether we should set cloned orders to pre-approved (default ... values from Config)
        /// </summary>
        [Description("Should a cloned order be pre approved")]
        static public bool CloneOrderPreApproved
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _cloneOrderPreApprovedKey);
            }
        }
        /// <summary>
        /// gets whether we should combine ordercomponents into a single order while cloning them
        /// </summary>
        [Description("Should a cloned of multiple order components be a single order?")]
        static public bool CloneComponentsAsSingleOrder
        {
            get
            {
                return Cfg.GetBool(settingsPrivateKey, _cloneComponentsAsSingleOrderKey);
            }
        }
        /// <summary>
        /// gets the applications whose orders should be ignored
        /// </summary>
        [Description("default BO Clone Order Config file")]
        static public string AppsToIgnore
        {
            get
            {
                string appsToIgnore = Cfg.GetString(settingsPrivateKey, _ordersAppsToIgnoreKey);
                string result = "";
                if (appsToIgnore != null && appsToIgnore.Length > 0)
                {
                    result = appsToIgnore;
                }
                return result;
            }
        }
        /// <summary>
        /// Is extra debug logging enabled?
        /// </summary>
        [Description("Is extra debug logging enabled?")]
        static public bool ExtraDebugLogging
        {
            get { return Cfg.GetBool(settingsPrivateKey, _enableExtraDebugLoggingKey); }
        }

        /// <summary>
        /// Is pending delete queue enabled?
        /// </summary>
        [Description("Is pending delete queue enabled")]
        static public bool EnablePendingDeleteQueue
        {
            get { return Cfg.GetBool(settingsPrivateKey, _enablePendingDeleteQueue); }
        }

        /// <summary>
        /// Require OmAlarmMonitor.SystemIsReady to be true before OM auto launch?
        /// </summary>
        [Description("Require OmAlarmMonitor.SystemIsReady to be true before OM auto launch?")]
        static public bool ErrorPopupRequiresSystemReady
        {
            get { return Cfg.GetBool(settingsPrivateKey, _errorPopupRequiresSystemReadyKey, true); }
        }

        /// <summary>
        /// Resubmitter plugin for abandoned orders enabled?
        /// </summary>
        [Description("Resubmitter plugin for abandoned orders enabled?")]
        static public bool ResubmitPluginAbandonEnabled
        {
            get
            {
                bool retBool = false;
                if (Cfg.ValueExists(resubmitPluginAbandonSettingsCfg, _enabledKey))
                {
                    retBool = Cfg.GetBool(resubmitPluginAbandonSettingsCfg, _enabledKey);
                }
                return retBool;
            }
            set
            {
                Cfg.SetBool(resubmitPluginAbandonSettingsCfg, _enabledKey, value);
            }
        }

        /// <summary>
        /// Gets the Resubmitter plugin for abandoned orders current DaysToKeep?
        /// </summary>
        [Description("Resubmitter plugin for abandoned orders current DaysToKeep?")]
        static public int ResubmitPluginAbandonDaysToKeep
        {
            get
            {
                int retVal = OMS_KEEP_ACTIVE_ORDERS_DEFAULT_DAYS;
                if (Cfg.ValueExists(resubmitPluginAbandonSettingsCfg, "DaysToKeep"))
                {
                    retVal = Cfg.GetInt(resubmitPluginAbandonSettingsCfg, "DaysToKeep");
                }
                return retVal;
            }
            set
            {
                Cfg.SetInt(resubmitPluginAbandonSettingsCfg, "DaysToKeep", value);
            }
        }

        /// <summary>
        /// Gets the Resubmitter plugin for abandoned orders minimum DaysToKeep?
        /// </summary>
        [Description("Resubmitter plugin for abandoned orders minimum DaysToKeep?")]
        static public int ResubmitPluginAbandonDaysToKeepMin
        {
            get
            {
                int retVal = OMS_KEEP_ACTIVE_ORDERS_MIN_DAYS;
                if (Cfg.ValueExists(resubmitPluginAbandonPrivateCfg, "DaysToKeepMin"))
                {
                    retVal = Cfg.GetInt(resubmitPluginAbandonPrivateCfg, "DaysToKeepMin");
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the Resubmitter plugin for abandoned orders maximum DaysToKeep?
        /// </summary>
        [Description("Resubmitter plugin for abandoned orders maximum DaysToKeep?")]
        static public int ResubmitPluginAbandonDaysToKeepMax
        {
            get
            {
                int retVal = OMS_KEEP_DONE_ORDERS_MAX_DAYS;
                if (Cfg.ValueExists(resubmitPluginAbandonPrivateCfg, "DaysToKeepMax"))
                {
                    retVal = Cfg.GetInt(resubmitPluginAbandonPrivateCfg, "DaysToKeepMax");
                }
                return retVal;
            }
        }

        #endregion Static Properties

        #region multi-purpose functions
        public static string FactoryIdToComponentName(string factoryId)
        {
            string componentName = Cfg.GetString(privateFactoryMapKey, factoryId);
            string result = factoryId;
            if (componentName != null && componentName.Length > 0)
            {
                result = componentName;
            }

            return result;
        }

        public static string FactoryIdToIconName(string factoryId)
        {
            string iconName = Cfg.GetString(privateFactoryIconMapKey, factoryId);
            string result = "";
            if (iconName != null && iconName.Length > 0)
            {
                result = iconName;
            }

            return result;
        }

        public static string ProductIdToIconName(string productIdentifier)
        {
            string iconName = Cfg.GetString(privateProductIconMapKey, productIdentifier);
            string result = "";
            if (iconName != null && iconName.Length > 0)
            {
                result = iconName;
            }

            return result;
        }
        public static bool FactoryIdRemakable(string factoryId)
        {
            bool result = false;
            try
            {
                string notRemakable = Cfg.GetString(privateFactoryNotRemakableMapKey, factoryId);
                if (notRemakable == null)
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = true;
            }
            return result;
        }
        #endregion multi-purpose functions

        #region shop location destination retention handling functions        
        /// <summary>
        /// Get a list of all the destinations with shop location retention
        /// </summary>
        /// <returns>List of destinations</returns>
        public static List<string> GetDestinationsWithOffsiteRetention()
        {
            List<string> shopLocationDestinations = new List<string>();

            try
            {
                string SHOP_LOCATION = @"IsOffsiteDestinationRetention";
                IRowCollection DestinationPropertyCollection = MyFactory.GetBO("ProductDestinationPropertyCollection") as IRowCollection;
                IRow[] rows = DestinationPropertyCollection.GetRows(true, String.Format("PropertyName='{0}' AND PropertyValue='true'", SHOP_LOCATION));
                foreach (IRow row in rows)
                {
                    shopLocationDestinations.Add((string)row["Destination"]);
                }
            }
            catch ( Exception e)
            {
                MyLogger.LogErr("GetDestinationsWithOffsiteRetention exception: {0}", e.Message);
            }
                
            return shopLocationDestinations;
        }
        /// <summary>
        /// Update the destions with Offsite Retenetion so that they are all the same
        /// </summary>
        public static void UpdateOffsiteDestinationRetentions()
        {
            try
            {
                int largestTimeout = 0;
                List<string> shopLocationDestinations = GetDestinationsWithOffsiteRetention();

                if (shopLocationDestinations != null && shopLocationDestinations.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    //get the largest entry and update the log
                    for (int i = 0; i < shopLocationDestinations.Count; i++)
                    {
                        int destTimeout = Cfg.GetInt(epxDestinationRetentionsKey, shopLocationDestinations[i]);
                        if (destTimeout > largestTimeout)
                        {
                            largestTimeout = destTimeout;
                        }
                        sb.Append(String.Format("{0}={1} ", shopLocationDestinations[i], destTimeout));
                    }                                        
                    //set them all to the largest entry
                    for (int i = 0; i < shopLocationDestinations.Count; i++)
                    {
                        Cfg.SetInt(epxDestinationRetentionsKey, shopLocationDestinations[i], largestTimeout);
                    }

                    sb.Append(String.Format("New setting for all={0} ", largestTimeout));
                    MyLogger.LogInfo("UpdateOffsiteDestinationRetentions: {0}", sb);
                }
            }
            catch (Exception e)
            {
                MyLogger.LogErr("UpdateOffsiteDestinationRetentions exception: {0}", e.Message);
            }
        }
        #endregion shop location destination retention handling functions

        #region Logger Access
        /// <summary>
        /// MyLogger is a property to access LoggingHelper
        /// </summary>
        static private LoggingHelper MyLogger
        {
            get
            {
                if (m_EventLogger == null)
                {
                    m_EventLogger = new LoggingHelper("OrderManagementSettings");
                }
                return m_EventLogger;
            }
        }
        #endregion

        static private IBOFactory MyFactory
        {
            get
            {
                if (m_BoFactory == null)
                {
                    m_BoFactory = new BOFactory();
                }
                return m_BoFactory;
            }
        }
    }
}
