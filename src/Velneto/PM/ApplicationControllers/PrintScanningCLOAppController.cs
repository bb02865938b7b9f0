/*
 * Gates print scanning availability behind a CLO check, and the inherited check runs only when the
 * CLO check returns Available.
 */
using Velneto.PM.KioskMenuManagement;
using System;
using System.Collections;
using Velneto.PM.ContentInteractor;
using Velneto.PM.EnablerManagement;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class PrintScanningCLOAppController : PrintScanningAppController
    {
        public PrintScanningCLOAppController() : base()
        {
            // Replaces _productCategories with an empty table after the base constructor runs.
            _productCategories = new Hashtable();
        }

        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            KioskMenuManagement.Availability eAvailable = CheckForCLOAvailability(settings);
            // Any CLO result other than Available is returned unchanged.
            if (eAvailable == KioskMenuManagement.Availability.Available) eAvailable = base.GetAvailability(settings);
            return eAvailable;
        }
    }
}
