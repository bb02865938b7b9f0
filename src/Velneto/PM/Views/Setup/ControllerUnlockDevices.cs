/*
 * Releases the print scanner's lock when the setup kiosk view initializes, then reports the view
 * as updated; every button press navigates via "continue", and no message arguments are supplied.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.PrintScanner;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.PM.Views.Setup
{
    public class ControllerUnlockDevices : SetupKioskFormController, FormDialog.IController
    {
        public ControllerUnlockDevices(Navigator navigator) : base(navigator) { }

        /// <summary>
        /// Release any and all locks associated with device.
        /// Do not leave lock permanently in place.
        /// </summary>
        /// <returns></returns>
        public ViewChange InitializeKioskFormView()
        {
            // Any exception, such as a missing device or one that is not an IScannerClient, is
            // swallowed so the view still initializes.
            try
            {
                IScannerClient psc = (IScannerClient)DeviceManager.Instance.GetDevice("PRINTSCANNERDEVICE");
                psc.ReleaseLock();
            }
            catch
            {
            }
            return ViewChange.Updated;
        }

        /// <summary>
        /// Neither the settings nor which button was pressed changes the outcome.
        /// </summary>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            Navigate("continue");
        }

        public string[] GetMessageArgs()
        {
            return null;
        }
    }
}
