/*
 * Gives this entry CLO-gated availability on top of the plain controller base, with no checks of
 * its own.
 */
using System;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class PosterGiftingCLOAppController: ApplicationControllerBase
    {
        public PosterGiftingCLOAppController() : base() { }

        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            KioskMenuManagement.Availability eAvailable = CheckForCLOAvailability(settings);
            // The base rules run only when the CLO check returns Available.
            if (eAvailable == KioskMenuManagement.Availability.Available) eAvailable = base.GetAvailability(settings);
            return eAvailable;
        }
    }
}
