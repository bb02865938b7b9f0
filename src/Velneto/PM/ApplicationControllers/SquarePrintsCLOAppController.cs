/*
 * Puts a CLO gate in front of the thermal square prints controller's availability, so that
 * controller's rules are reached only when the CLO check passes.
 */
using System;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class SquarePrintsCLOAppController : BatchSquarePrintsEnlargementsThermalAppController
    {
        public SquarePrintsCLOAppController() : base() {}

        public override KioskMenuManagement.Availability GetAvailability(KioskMenuManagement.ISettingsSource settings)
        {
            KioskMenuManagement.Availability eAvailable = CheckForCLOAvailability(settings);
            // Anything other than Available from CheckForCLOAvailability is returned unchanged,
            // without calling the base.
            if (eAvailable == KioskMenuManagement.Availability.Available) eAvailable = base.GetAvailability(settings);
            return eAvailable;
        }
    }
}
