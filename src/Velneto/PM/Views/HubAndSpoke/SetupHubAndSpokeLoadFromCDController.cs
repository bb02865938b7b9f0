/*
 * Supplies the load-from-CD setup screen with fixed resource keys for its action text, action
 * graphic and instruction video, taking all other behavior from the inherited catalog
 * configuration controller.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Setup;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;




namespace Velneto.PM.Views.HubAndSpoke
{
    class FormHubAndSpokeLoadFromCDController
        : HubAndSpokeCatalogConfigurationController,
            FormHubAndSpokeLoadFromCD.IController
    {
        private LoggingHelper logger = new LoggingHelper("FormHubAndSpokeLoadFromCDController");


        /// <summary>
        /// Hands the navigator straight to the base controller and adds no state of its own.
        /// </summary>
        public FormHubAndSpokeLoadFromCDController(Navigator navigator)
            : base(navigator)
        {
        }

        #region FormHubAndSpokeLoadFromCD.IController Members

        /// <summary>
        /// Each key is a constant, so repeated calls return the same value.
        /// </summary>
        public string GetActionTextKey()
        {
            return "Setup.StartCopy";
        }

        public string GetActionGraphicKey()
        {
            return "Navigate.Action.Done";
        }


        public string GetVideoKey()
        {
            return "FormInputInstructions.LoadCD";
        }

        #endregion

    }
}
