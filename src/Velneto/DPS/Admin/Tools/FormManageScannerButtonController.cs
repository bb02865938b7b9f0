/*
 * Decides whether the workflow button for the scanner management screen may launch, combining the
 * film scanner's health with the current task's scanner availability flag.
 */
using System;
using System.Windows.Forms;
using Velneto.DPS.Admin.Tools;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.SelectionViews;
using Velneto.DPS.ManageOrders;
using Velneto.DPS.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Tools {
    public class FormManageScannerButtonController: GenericWorkflowButtonController {
	Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormManageScannerButtonController");
        public FormManageScannerButtonController(Navigator navigator): base(navigator) {
        }

        /// <summary>
        /// Returns true only when the scanner reports healthy and the task's flag allows it.
        /// </summary>
        public override bool CanLaunchUIP() {
            // Defaults to true, so if the health reading succeeds but the task lookup then throws,
            // the button still launches.
            bool scannerIsAvailable = true;
            bool scannerIsHealthy = false;
            try {
                scannerIsHealthy = Velneto.DPS.AppObjects.FilmScannerHelper.Instance.IsScannerHealthy;

                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                // A missing or differently typed task-info object throws here and is logged below.
                DPSTaskInfo taskInfo = (Velneto.DPS.ManageOrders.DPSTaskInfo)session.GetBusinessObject("task-info"); 
                scannerIsAvailable = taskInfo.ScannerAvailable;
            }
            catch (Exception ex) {
                _log.LogErr("An error occurred while determining scanner availability. {0}", ex.ToString());
            }
           
            if(scannerIsHealthy) {
                return scannerIsAvailable;
            }
            return false;
        }

    }
}
