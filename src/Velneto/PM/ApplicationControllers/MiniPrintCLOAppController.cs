/*
 * Adds a CLO gate to the lab controller base for this entry. Availability is the CLO result unless
 * that result is Available, in which case the lab base rules decide.
 */
using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.ContentInteractor;
using Velneto.PM.EnablerManagement;
using Velneto.PM.ShoppingCart;


using Velneto.PM.ServicePrints;
using System;
using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class MiniPrintCLOAppController : ApplicationControllerBaseLab
    {
        public MiniPrintCLOAppController() : base() { }

        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            KioskMenuManagement.Availability eAvailable = CheckForCLOAvailability(settings);
            // The CLO check comes first, so the lab rules never run once it has rejected the
            // entry.
            if (eAvailable == KioskMenuManagement.Availability.Available) eAvailable = base.GetAvailability(settings);
            return eAvailable;
        }
    }
}
