/********************************************************************************************************/
/**
 * @file SaveLoadSettingsHelper.cs
 * @brief Implements class used to retrieve settings ids for save/load settings from configSet
 */
using System;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using System.IO;
using System.Management;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.AppObjects
{
    /**
     * @brief Retrieves the allowed settings ids for load settings
     */
    public class SaveLoadSettingsHelper
    {
        /// <summary>
        /// Builds the list of allowed settings ids for loading by reading one comma-separated
        /// config value under the SaveLoadSettings\LoadSettings key and splitting it into an array.
        /// Errors are logged, not thrown, through a logger shared by all calls.
        /// </summary>
        protected static string pathSaveLoadSettings = @"SaveLoadSettings";          //!< Path in the ConfigSet file to load from and save to.
        protected static string keyLoadSettings = @"LoadSettings";
        protected static string keySaveSettings = @"SaveSettings";
        protected static string valueAllowedKpkSettings = @"AllowedKpkSettings";     //!< Holds a list of allowed settings id.

        private static LoggingHelper _logger; 

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private static LoggingHelper Logger
        {
            get
            {
                if (null == _logger)
                {
                    _logger = new LoggingHelper("SaveLoadSettingsHelper");
                }
                return _logger;
            }
        }

        public static string[] AllowedKpkSettings            
        {
            get
            {
                // Stays null if reading the config throws, so callers must handle a null result as
                // well as an array.
                string[] allowedKpkSettings = null;
                // The inner handler catches config failures; this outer one also catches anything
                // thrown while logging them.
                try
                {
                    string allowedKpkSettingsString = "";
                    try
                    {
                        // The empty default means a missing value reads as an empty string rather
                        // than throwing.
                        allowedKpkSettingsString = Velneto.RetailPlatform.Config.Cfg.GetString(pathSaveLoadSettings + @"\" + keyLoadSettings, valueAllowedKpkSettings, "");
                        // A missing value is only logged; processing continues.
                        if (allowedKpkSettingsString.Length < 1)
                        {
                            Logger.LogErr("Config value: {0}, does not exist.", valueAllowedKpkSettings);
                        }
                        // An empty string splits into one empty element, not an empty array.
                        // Entries are not trimmed, so "A, B" gives "A" and " B".
                        allowedKpkSettings = allowedKpkSettingsString.Split(',');
                    }
                    catch (Exception ex)
                    {
                        Logger.LogErr("An error occurred while trying to set config value. {0}", ex.ToString());
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception in AllowedKpkSettings: {0}", e.ToString());
                }
                return allowedKpkSettings;
            }
        }
    }
}
