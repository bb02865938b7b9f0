/*
 * Navigates to whatever name was assigned through LaunchName, and always allows the launch;
 * LaunchName must be set before LaunchUIP runs.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
    internal class FormSetupImagingPreferencesButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        private LoggingHelper _logger;
        private string _launchName;

        public FormSetupImagingPreferencesButtonController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupImagingPreferencesButtonController");
        }

        #region ILaunchUIP Members
        public bool CanLaunchUIP()
        {
            return true;
        }
        public void LaunchUIP()
        {
            // The target comes from the stored name that the caller assigned, not from this class.
            Navigate(_launchName);
        }
        public string LaunchName
        {
            // Write-only; the name is kept until LaunchUIP uses it.
            set { _launchName = value; }
        }
        #endregion
    }
}
