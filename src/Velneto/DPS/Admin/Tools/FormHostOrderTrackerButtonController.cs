using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.SelectionViews;

using Velneto.DPS.Admin;
using Velneto.RetailPlatform.Net2RetailServices;

namespace Velneto.DPS.Admin.Tools
{
    class FormHostOrderTrackerButtonController : GenericWorkflowButtonController
    {
        private LoggingHelper _log = new LoggingHelper("FormHostOrderTrackerButtonController");

        public FormHostOrderTrackerButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
#if DCMA_BASE
            return false;
#else
            bool retVal = false;
            try
            {
                Net2RetailConfigData config = new Net2RetailConfigData();
                if (config.IsRegistered)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occured while determining whether or not to display the Net2Retail Order Tracker button. {0}", ex.ToString());
                retVal = false;
            }

            return retVal;
#endif
        }
    }
}
