/*
 * Returns Disabled as soon as any comma-separated key in the AppKeys setting is Enabled in the
 * kiosk menu manager, and Enabled otherwise.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class MenuItemAvailableController : ApplicationControllerBase
    {
        public MenuItemAvailableController() : base()
        {
        }
      
        public override Availability GetAvailability(ISettingsSource settings)
        {
            bool Disabled = false;
            string appKeyArry = settings["AppKeys"];
            string[] keys = appKeyArry.Split(',');

            foreach (string item in keys)
            {
                // Every key is checked, with no early exit. A single Enabled key is enough to make
                // the result Disabled.
                if (KioskMenuManager.Mgr.GetMenuItemAvailability(item) == Availability.Enabled)
                {
                    Disabled = true;
                }
            }
            if (Disabled == false)
            {
                return Availability.Enabled;
            }
            return Availability.Disabled;

        }
    }
}
