using System;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.SaveLoadSettings
{
    public class DestinationRetentionImportExport : CfgImportExport
    {
        // Notes: copied from SafeBackupCfgImportExport.cs
        // Updated for Destination Retention.

        // By default CfgImportExport defines this
        private LoggingHelper _logger;

        #region Constructors
        public DestinationRetentionImportExport()
            : base()
        {
            // We need a new one for this Import/Export configuration handler class.
            _logger = new LoggingHelper("DestinationRetentionImportExport");
        }
        #endregion      // Constructors

        #region ISettingsHelper implementation
        /// <summary>
        /// Overrides the default Import Config to allow Destination Retention settings to be imported
        /// </summary>
        /// <param name="filename"> The file to import</param>
        /// <param name="setting"> The setting type </param>
        /// <returns> A document representing errors.  null is the success condition, since we would
        /// otherwise need to parse the errors.</returns>
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            XmlDocument rtnDoc = null;

            rtnDoc = base.ImportConfig(filename, setting);

            try
            {
                // Go through the saved destinations (which genuinely exist), check retention against Service Level.
                OrderManagementSettings.UpdateOffsiteDestinationRetentions();
            }
            catch (Exception e) 
            {
                _logger.LogErr(
                    "ImportConfig: exception: {0}",
                    e.Message);
            }

            return rtnDoc;
        }
        #endregion      //ISettingsHelper Implementation.
    }
}
