/*
 * Shows manual biometric capture only when the base checks pass, biometric ID is enabled and the
 * shopping cart is empty.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class ManualBiometricAppController : ApplicationControllerBase
    {
        #region Public Methods
        public ManualBiometricAppController() 
            : base()
        {
        }
        protected override bool CheckOther()
        {
            bool showBiometrics = base.CheckOther();
            if (showBiometrics)
            {
                // The helper flag and the cart test are evaluated only if the base check already
                // allowed the option.
                showBiometrics = (ManualBiometricIDHelper.Instance.BiometricIDEnabled && !IsMoreShopping());
            }
            return showBiometrics;
        }

        protected virtual bool IsMoreShopping()
        {
            // True when the cart for the current task is not empty.
            return (!TaskEndMonitor.ShoppingCartEmpty(Guid.Empty));
        }
        #endregion
    }

}
