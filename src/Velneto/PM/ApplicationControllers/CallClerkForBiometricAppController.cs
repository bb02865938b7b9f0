/*
 * Ties this entry's extra availability check to the clerk notification feature: CheckOther passes
 * only while ClerkNotificationHelper reports that feature as enabled.
 */
using System;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class CallClerkForBiometricAppController : ApplicationControllerBase
    {
        public CallClerkForBiometricAppController() : base() { }
        protected override bool CheckOther()
        {
            bool ok = ClerkNotificationHelper.Instance.IsNotificationFeatureEnabled();
            return ok;
        }

    }
}
