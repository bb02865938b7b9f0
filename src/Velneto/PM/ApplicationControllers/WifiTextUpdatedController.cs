/*
 * Chooses how this entry appears from one user-mode setting: Available when the setting is off,
 * and Message when it is on.
 */
using System;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class WifiTextUpdatedController : ApplicationControllerBase
    {
        public WifiTextUpdatedController() : base() { }


        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            bool ok = false;



            string _UM_USE_WIFI_UPDATE_7_0_WORKFLOW = "UM_USE_7.0_WIFI_WORKFLOW";


            // The flag name is the literal held in the local string above, and ok ends up equal to
            // its enabled state.
            bool bEna = UserModeSettings.IsEnabled(_UM_USE_WIFI_UPDATE_7_0_WORKFLOW);
            if (!bEna)
                ok = false;
            else
                ok = true;


            if (!ok)
            {
                return KioskMenuManagement.Availability.Available;
            }

            return KioskMenuManagement.Availability.Message;
        }


    }
}
