/*
 * Decides whether a workflow button may launch its UI process, allowing it only when the named
 * application is enabled and an EIAHelper can be built. Failures are logged as warnings and give
 * false instead of throwing.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Setup.PhotoGifting
{
    /// <summary>
    /// Provides navigation logic from a button
    /// </summary>
    public class FormSetupRoutingTierButtonController : GenericWorkflowButtonController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Key that EnablerManager uses to look up whether this application is enabled.
        /// </summary>
        private string appName = "PhotoGiftingRoutingTierSetup";

        public FormSetupRoutingTierButtonController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupRoutingTierButtonController");
        }

        public override bool CanLaunchUIP()
        {
            bool blnCanLaunch = false;

            try
            {
                // Stays null if construction throws, which later blocks the launch.
                EIAHelper eiaHelper = null;
                //check to see if we can create the eiaHelper class
                try
                {
                    eiaHelper = new EIAHelper();
                }
                catch (Exception)
                {
                    _logger.LogWarn("Could not create EIAHelper. You may want to verify EIASpudCat.reg was loaded.");
                }

                // Checked even when the helper failed, so an enabler exception is still logged.
                bool appEnabled = EnablerManager.IsApplicationEnabled(appName);

                if (appEnabled && eiaHelper!=null)
                {
                    blnCanLaunch = true;
                }
            }
            catch (Exception)
            {
                // Any error from the enabler check leaves blnCanLaunch false.
                _logger.LogWarn("Could not check EnablerManager to see if app is available");
            }

            return blnCanLaunch;
        }
    }
}
