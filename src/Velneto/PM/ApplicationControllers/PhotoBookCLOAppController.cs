/*
 * Makes the photo book entry depend on the CLO check before its usual availability rules.
 */
using System;

using Velneto.PM.ApplicationControllers;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class PhotoBookCLOAppController : PhotoBookAppController
    {
        public PhotoBookCLOAppController() : base() { }

        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            KioskMenuManagement.Availability eAvailable = CheckForCLOAvailability(settings);
            // Only an Available CLO result lets the photo book rules decide; other results are
            // returned unchanged.
            if (eAvailable == KioskMenuManagement.Availability.Available) eAvailable = base.GetAvailability(settings);
            return eAvailable;
        }
    }
}
