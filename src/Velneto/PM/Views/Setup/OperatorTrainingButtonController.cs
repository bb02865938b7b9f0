/*
 * A setup button that opens the operator training document at a configured path. It is available
 * only when its application enabler is on.
 */
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Diagnostics;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Setup
{
    public class OperatorTrainingButtonController : GenericWorkflowButtonController
	{
        const string OperatorTrainingKey = "OperatorTrainingPrivate";
        const string path = "path";
        LoggingHelper _logger;

        public OperatorTrainingButtonController(Navigator navigator) : base(navigator) 
        {
            _logger = new LoggingHelper("OperatorTrainingButtonController");
        }

        public override void LaunchUIP() 
        {
            // Reads the path from the OperatorTrainingPrivate section, defaulting to an empty
            // string, and qualifies it before use.
            string pdfPath = Cfg.GetString(OperatorTrainingKey, path, "");
            pdfPath = PathAccessor.Qualify(pdfPath);
            
            try
            {
                System.Diagnostics.Process p= new System.Diagnostics.Process();
                p.StartInfo.FileName = pdfPath;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                // Blocks the caller until the launched program exits.
                p.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception nfe)
            {
                // Only Win32Exception, such as a missing file or no associated program, is caught
                // and logged. Other exceptions propagate to the caller.
                _logger.LogWarn("Operator Training failed - " + nfe.ToString());
            }
        }

        public override bool CanLaunchUIP()
        {
            bool result = false;
            result = EnablerManager.IsApplicationEnabled("OperatorTrainingApp");
            return result;
        }
	}
}
