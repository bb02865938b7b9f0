/*
 * Decides whether this workflow button may launch by asking EnablerManager whether the application
 * named by appName is enabled; a failure during that check is logged as a warning and treated as
 * not enabled.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    ///     Sets up the poster application Button
    /// </summary>
    public class SetupWideFormatMainButtonController : GenericWorkflowButtonController
    {
        #region Members
        private LoggingHelper _logger;
        /// <summary>
        /// Application key passed to EnablerManager.IsApplicationEnabled; changing it changes which
        /// enablement entry gates this button.
        /// </summary>
        string appName = "PosterAppLocal";
        #endregion

        #region Constructors
        public SetupWideFormatMainButtonController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper(nameof(SetupWideFormatMainButtonController));
        }
        #endregion Constructors

        #region Overridden Functions
        public override bool CanLaunchUIP()
        {
            // Stays false unless the check returns true, so a thrown exception yields false
            // instead of propagating to the caller.
            bool ret = false;
            try
            {
                bool enabled = EnablerManager.IsApplicationEnabled(appName);
                if (enabled)
                {
                    ret = true;
                }
            }
            catch (Exception)
            {
                _logger.LogWarn("Could not check EnablerManager to see if app is available");
            }
            return ret;
        }
        #endregion
    }
}
