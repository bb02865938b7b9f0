/*
 * Sets up the mug application: it writes a numeric service level into the workflow state, builds
 * one content search filter set per product ID, and may unhide an app user-mode setting while
 * checking availability. The service level is 1 when the media type is "Hub"; otherwise it comes
 * from the configured mug service-level text, mapped through ServiceLevelNumber.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class MugAppController : CreativeContentApplicationController
    {
        public MugAppController()
            : base()
        {
        }

        //If the mediaType is 'Hub', this sets a fixed service type
        protected override void SetStateValues(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            int serviceLevel = GetServiceLevel();
            // The level is stored under "service-type" before the base class sets its own state
            // values.
            state["service-type"] = serviceLevel;
            base.SetStateValues(state);
        }

        // This returns the preffered service level for the article selected by the user.
        private int GetServiceLevel()
        {
            // The comparison is case-sensitive, so "Hub" returns 1 whatever the configured
            // setting, but "hub" falls through to the configured setting.
            if (!String.IsNullOrEmpty(_mediaType) && _mediaType.Equals("Hub"))
            {
                return 1;
            }
            else
            {
                string serviceLevel = BtcSettings.Instance.MugServiceLevelType;
                switch (serviceLevel)
                {
                    case "One Hour Service":
                        // GetHashCode on an int-backed enum gives its underlying value, so "One
                        // Hour Service" yields 3.
                        return ServiceLevelNumber.OneHour.GetHashCode();
                    case "Same Day Service":
                        return ServiceLevelNumber.SameDay.GetHashCode();
                    case "Multi Day Service":
                        return ServiceLevelNumber.MultiDay.GetHashCode();
                    case "Next Day Service":
                    // An unmatched or null setting text lands here too, giving NextDay, which is
                    // 5.
                    default:
                        return ServiceLevelNumber.NextDay.GetHashCode();
                }
            }
        }

        public override string this[string valName]
        {
            get
            {
                return base[valName];
            }
        }

        protected override void SetupSearchFilters()
        {
            foreach (string productID in _productIDs)
            {
                // Each product ID gets its own array pairing the Mugs category and FlatCard media
                // type with that product; an empty ID list adds nothing.
                Filter[] filters = new Filter[]                
                {new Filter(){ Grouping = GroupingType.CategoryId, Id = "Mugs" },
                 new Filter(){ Grouping = GroupingType.MediaTypeId, Id = "FlatCard" },
                 new Filter(){ Grouping = GroupingType.ProductId, Id = productID }};

                _filterArrays.Add(filters);
            }
        }

        public override Availability GetAvailability(ISettingsSource settings)
        {
            Availability artAvail = base.GetAvailability(settings);

            // Determine if we need to show the app options btn.
            if (!_settings["Enablers"].ToLower().Contains("hub") &&
                !_settings["Enablers"].ToLower().Contains("drinkware"))
            {
                // The Enablers checks above ignore case and match substrings, so any entry
                // containing "hub" or "drinkware" skips this.
                if (EnablerManager.IsApplicationEnabled("MugAppAPEXSetup") == true)
                {
                    UnhideAppUserModeSetting();
                }
            }
            // Unhiding is only a side effect; the base availability is returned unchanged.
            return artAvail;

        }
        #region Properties
        public enum ServiceLevelNumber
        {
            OneHour = 3,
            SameDay = 4,
            NextDay = 5,
            MultiDay = 6
        }
        #endregion
    }
}
