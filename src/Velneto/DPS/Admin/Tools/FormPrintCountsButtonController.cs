/*
 * Controls a workflow button whose launch check needs no registration or enabler lookup, so it
 * permits launching under every build configuration.
 */
using System;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.DPS.Admin.Tools
{
    class FormPrintCountsButtonController : GenericWorkflowButtonController
    {
        private LoggingHelper _log = new LoggingHelper("FormPrintCountsButtonController");

        public FormPrintCountsButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Returns true: the try block only sets retVal to true, and nothing in it depends on
        /// configuration or installed enablers.
        /// </summary>
        public override bool CanLaunchUIP()
        {
            bool retVal = false;
            try
            {
                retVal = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occured while determining whether or not to display the Print Counts button. {0}", ex.ToString());
                retVal = false;
            }

            return retVal;
        }
    }
}
