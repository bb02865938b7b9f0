using System;

using EnablerManagementWrapper = Velneto.PM.EnablerManagement.EnablerManager;
using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;
using MultiheadHelper = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// A utility class to help compose the "from" (originating) portion of the message sent to the Clerk App on behalf of a Clerk notification.
    /// </summary>
    /// <remarks>
    /// The Cloud requires that the message be composed as "[from]: [message]", with the "from" being equal to one of four possible values:
    /// - If from the APEX unit: "APEX"
    /// - If from the PrintTower unit: "PrintTower"
    /// - If from a host on a multihead configuration: "Host"
    /// - If from a satellite unit on a multihead configuration: "Satellite"
    /// For any other unit, the message is sent without a "from" value in front.
    /// </remarks>
    internal class NotificationSourceComposer
    {
        private NotificationSource? _cachedWhatAmI;
        private string _cachedNeutralSourceName;
        private string _cachedLocalizedSourceName;

        /// <summary>
        /// Determines what kind of unit the current unit is.
        /// </summary>
        /// <returns></returns>
        private NotificationSource _WhatAmI()
        {
            if (! _cachedWhatAmI.HasValue)
            {
                if (MultiheadHelper.IsSingleKiosk)
                {
                    _cachedWhatAmI = NotificationSource.SingleKiosk;
                }
                else if (MultiheadHelper.IsDPS)
                {
                    _cachedWhatAmI = ((bool)EnablerManagementWrapper.IsDeviceEnabled("PrintTower")) ?
                                     NotificationSource.PrintTower :     // This unit includes a PrintTower
                                     NotificationSource.APEX;            // This unit was not configured with a PrintTower ... it must be an APEX unit.
                }
                else if (MultiheadHelper.IsHost)
                {
                    _cachedWhatAmI = NotificationSource.Host;
                }
                else
                {
                    _cachedWhatAmI = NotificationSource.Satellite;
                }
            }

            return _cachedWhatAmI.Value;
        }

        /// <summary>
        /// Returns the language-neutral text key
        /// </summary>
        /// <param name="whatAmI"></param>
        /// <returns></returns>
        private string _MakeSourceTextKey(NotificationSource whatAmI)
        {
            switch (whatAmI)
            {
                case NotificationSource.APEX:
                    return "APEX";

                case NotificationSource.PrintTower:
                    return "PrintTower";

                case NotificationSource.Host:
                    return "Host";

                default:
                    return "Satellite";
            }
        }

        /// <summary>
        /// Returns the satellite "moniker", which is currently the unit's slot number, as a string.
        /// </summary>
        /// <returns></returns>
        private string _GetSatelliteName()
        {
            return MultiheadHelper.SlotNumber.ToString();
        }

        // ------------------------------------
        // ---------- PUBLIC METHODS ----------
        // ------------------------------------

        /// <summary>
        /// Given a message string, this method inserts an appropriate "from" portion of the message.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <remarks>
        /// For example, given input message "Help!", returns "[SourceName]: Help!", where [SourceName] is replaced
        /// with one of the four possible values listed above -- depending upon what kind of unit the current unit is.
        /// </remarks>
        public string AddNotificationSourceToMessage(string message)
        {
            string sourceName = GetLocalizedSourceName();
            if (! string.IsNullOrEmpty(sourceName))
            {
                message = MediaSupport.Instance.GetTextStringSubst("ClerkAppNotify.MessageTemplate", new string[] { sourceName, message}, RetailPlatform.Media.Languages.Primary);
            }

            return message;
        }

        /// <summary>
        /// Returns the language-neutral source name for the unit.
        /// </summary>
        /// <returns>Set of "ID strings" that uniquely locate this kiosk in a use case context.</returns>
        /// <remarks>Similar to the GetLocalizedSourceName(), except that it returns an ID string that's opaque to the customer/store/etc.</remarks>
        public string GetNeutralSourceName()
        {
            if (_cachedNeutralSourceName == null)
            {
                NotificationSource whatAmI = _WhatAmI();
                _cachedNeutralSourceName = _MakeSourceTextKey(whatAmI);

                if (whatAmI == NotificationSource.Satellite)
                {
                    _cachedNeutralSourceName = String.Format("{0}-{1}", _cachedNeutralSourceName, _GetSatelliteName());
                }
            }

            return _cachedNeutralSourceName;
        }

        /// <summary>
        /// Returns the language-specific source name for the unit.
        /// </summary>
        /// <returns>Localized name of the origin of the notification.</returns>
        /// <remarks>
        /// A matching text key, which contains non-English translations, is expected to be present in the current locale.xml files.
        /// The translations don't have anything to do with the GUI text shown on the kiosk screens.  They are ONLY used to notify the Clerk App.
        /// 
        /// Matching text keys will be found in the translations XML file.  Example English text keys:
        ///    "ClerkAppNotify.Source.APEX", "ClerkAppNotify.Source.PrintTower", "ClerkAppNotify.Source.Host", and "ClerkAppNotify.Source.Satellite"
        /// </remarks>
        public string GetLocalizedSourceName()
        {
            if (_cachedLocalizedSourceName == null)
            {
                _cachedLocalizedSourceName = "";

                NotificationSource whatAmI = _WhatAmI();
                if (whatAmI != NotificationSource.SingleKiosk)
                {
                    _cachedLocalizedSourceName = MediaSupport.Instance.GetTextString(string.Format("ClerkAppNotify.Source.{0}", _MakeSourceTextKey(whatAmI)), RetailPlatform.Media.Languages.Primary);
                    if (whatAmI == NotificationSource.Satellite)
                    {
                        _cachedLocalizedSourceName = string.Format(_cachedLocalizedSourceName, _GetSatelliteName());
                    }
                }
            }


            return _cachedLocalizedSourceName;
        }

        private enum NotificationSource
        {
            SingleKiosk = 0,
            APEX = 1,
            PrintTower = 2,
            Host = 3,
            Satellite = 4,
        }
    }
}
