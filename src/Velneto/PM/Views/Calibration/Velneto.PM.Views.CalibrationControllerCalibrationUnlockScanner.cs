using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
namespace Velneto.PM.Views.Calibration
{
    public class ControllerCalibrationUnlockScanner : ControllerCalibrationScannerNotAvailable
    {
        public ControllerCalibrationUnlockScanner(Navigator navigator) : base(navigator) { }

        public override ViewChange InitializeKioskFormView()
        {
            return ViewChange.None;
        }

        /// <summary>
        /// This method is called when the view thinks and navigates.  In this case it is 
        /// set to navigation to the next state based on the button pressed.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="buttonpressed"></param>
        public override void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            {
                Navigate("continue");
            }
        }
    }
}
