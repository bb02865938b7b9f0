/*
 * Applies a day-boundary rule to the store configuration. If the Help event is set to
 * OffTemporarily and its modified timestamp falls on a different calendar day from the current UTC
 * date, Help is switched back on through ClerkNotificationHelper.
 */
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    internal class StoreConfigurationRuleApplicator
    {
        private LoggingHelper log_;

        public StoreConfigurationRuleApplicator()
        {
            log_ = new LoggingHelper("ClerkNotification");
        }

        public void ApplyStoreConfigurationRules(ref StoreConfiguration.StoreConfigurationResponseData storeConfigurationData)
        {
            StoreConfiguration.EventSetting_t eventSetting_Help = ClerkNotificationHelper.Instance.GetEventTypeSetting(ClerkEventType.Help, storeConfigurationData);
            if (eventSetting_Help != null)
            {
                // Only the OffTemporarily mode is acted on. Any other mode, or a missing Help
                // setting, leaves the data unchanged.
                if (ClerkNotificationHelper.Instance.GetEventTypeSetting_Help(storeConfigurationData) == ClerkHelpMode.OffTemporarily)
                {
                    System.DateTime dateForTempOffMode = eventSetting_Help.modified;
                    if (_IsCurrentCalendarDateDifferent(dateForTempOffMode))
                    {
                        log_.LogInfo("StoreConfigurationRuleApplicator: The 'Call-clerk-for-help' button was temporarily disabled in this store on an earlier calendar day -> Re-enabling the feature now");
                        // The out argument replaces the ref parameter, so the caller ends up with
                        // the configuration returned by this call rather than the one it passed
                        // in.
                        ClerkNotificationHelper.Instance.EnableEventTypeInStore_Sync_Help(ClerkHelpMode.On, out storeConfigurationData);
                    }
                }
            }
        }

        private bool _IsCurrentCalendarDateDifferent(System.DateTime date)
        {
            System.DateTime now = System.DateTime.UtcNow;

            // Compares the day, month and year of UtcNow with the stored value without converting
            // it. For example, a value on the 3rd checked on the 4th UTC counts as different.
            bool retVal = (now.Day != date.Day || now.Month != date.Month || now.Year != date.Year);
            return retVal;
        }
    }
}
