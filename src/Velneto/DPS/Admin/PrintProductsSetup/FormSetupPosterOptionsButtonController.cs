/*
 * Launch controller for the poster options setup screen. CanLaunchUIP decides whether the screen
 * is offered, and LaunchUIP navigates to the name given through the write-only LaunchName, which
 * must be set before launching.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.CommonForms;
using Velneto.DPS.Admin;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public class FormSetupPosterOptionsButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        private string _launchName;

        public FormSetupPosterOptionsButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
		{
        }


        #region ILaunch Implementation
        public virtual bool CanLaunchUIP()
        {
            // Launching is allowed when the "LimitedCanvas" device is enabled, or when a marker
            // file exists at a fixed local path.
            bool result =
                EnablerManager.IsDeviceEnabled("LimitedCanvas") || System.IO.File.Exists("C:\\TEMP\\ALEX.TXT");
            return result;
        }

        public virtual void LaunchUIP()
        {
            Navigate(_launchName);            
        }
        #endregion ILaunch Implementation

        #region ILaunchNameAssignable Members

        public string LaunchName
        {
            set { _launchName = value; }
        }

        #endregion        
    }
}
