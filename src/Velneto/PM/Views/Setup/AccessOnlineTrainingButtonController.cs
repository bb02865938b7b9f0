using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup
{
    public class AccessOnlineTrainingButtonController : GenericWorkflowButtonController
    {
        #region Protected Constants
        protected const string SettingsPath = "AccessOnlineTrainingSettingsPrivate"; //UIAppConfigPath
        #endregion

        #region Constructors
        public AccessOnlineTrainingButtonController(Navigator navigator) : base(navigator) { }
        #endregion

        #region Overrides
        /// <summary>
        /// Checks if the url is available.
        /// Determines whether the kiosk should display the button or not.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            return !string.IsNullOrEmpty(Cfg.GetString(SettingsPath, "TrainingURL", ""));
        }
        #endregion
    }
}
