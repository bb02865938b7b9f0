using System;
using System.Linq;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.Admin.Tools
{
    class FormHostServiceMessagingButtonController : GenericWorkflowButtonController
    {
        private LoggingHelper _log = new LoggingHelper("FormHostServiceMessagingButtonController");

        public FormHostServiceMessagingButtonController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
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
                string[] enablerList = EnablerManager.GetEnabledList();
                if (enablerList.Contains("ServiceMessaging"))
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
