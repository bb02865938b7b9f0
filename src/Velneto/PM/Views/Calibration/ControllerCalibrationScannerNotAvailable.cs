using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// Handles events for ScannerNotAvailable Dialog for Calibration.
    /// </summary>
    public class ControllerCalibrationScannerNotAvailable : ControllerScannerNotAvailable
    {
        /// <summary>
        /// This is the cosntructor for the class.  To be used to create base instances.
        /// </summary>
        /// <param name="navigator"></param>
        public ControllerCalibrationScannerNotAvailable(Navigator navigator) : base(navigator) { }

        /// <summary>
        /// This method is called when the view thinks and navigates.  In this case it is 
        /// set to navigation to the next state based on the button pressed.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="buttonpressed"></param>
        public override void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
                switch (buttonpressed)
                {
                    //Retry
                    case 0:
                        Navigate("retry");
                        break;
                    //Cancel
                    case 1:
                        Logger.LogErr("ControllerCalibrationScannerNotAvailable: not expecting buttonpressed=1");
                        break;
                    //Continue
                    case 2:
                        Navigate("continue");
                        break;
                }
            
        }
    }
}
