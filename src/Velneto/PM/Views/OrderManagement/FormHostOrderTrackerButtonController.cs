using System;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Net2RetailServices;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// This class extends GenericWorkflowButtonController so that .NET classes can be used to further customize 
    /// when the workflow button - to launch Order Tracker - for this UIP app is to be shown at run time.
    /// </summary>
    public class FormHostOrderTrackerButtonController : GenericWorkflowButtonController
    {
        #region Data Members

        LoggingHelper _log = new LoggingHelper("FormHostOrderTrackerButtonController");

        #endregion

        #region Constructor

        public FormHostOrderTrackerButtonController(Navigator navigator)
            : base(navigator)
        { }

        #endregion Constructor

        #region Overrides

        public override bool  CanLaunchUIP()
        {
 	        bool buttonVisible = false;
            try
            {
                Net2RetailConfigData net2 = new Net2RetailConfigData();
                if (net2.IsRegistered && !EnablerManager.IsDeviceEnabled("JalvaViaCanada"))
                {
                    // Only display the "Track Order" workflow button if this device is not enabled as an excluded one
                    buttonVisible = true;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occured while determining whether or not to display the Net2Retail Order Tracker button. {0}", ex.ToString());
                buttonVisible = false;
            }
            return buttonVisible;
        }

        #endregion Overrides
    }
}
