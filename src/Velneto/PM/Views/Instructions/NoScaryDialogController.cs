using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// The UnsecuredWifiConnectionDialog requires user intervention via click "accept" (Yes) button
    /// in order to proceed. This derived class provides NO user intervention in order to comply
    /// with the 'expected' policy to show the UnsecuredWifiConnectionDialog independent of InterfaceControls.config.
    /// NOTES:
    /// 1) Depends upon WiFiCaptureDeviceSpecs.cs to invoke this specialized controller.
    /// 2) Also depends upon WiFiCaptureDeviceSpecs.cs to support "InfoButton" via InterfaceControls.config
    /// </summary>
    public class NoScaryDialogController : UnsecuredWifiConnectionDialogController
    {
        public NoScaryDialogController(Navigator navigator)
            : base(navigator) { }

        /// <summary>
        /// Initialize KioskForm's button appearances and labels according to the LayoutType
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            ViewChange change = ViewChange.ViewChangeIgnored;
            return change;
        }
    }
}
