/*
 * Lets the UIP launcher start a screen flow: CanLaunchUIP always reports true, and LaunchUIP
 * navigates through the base controller's navigator to the name stored earlier through LaunchName.
 * The launcher must set LaunchName before calling LaunchUIP.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.Admin;
using Velneto.DPS.CommonForms;
using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using RBM = Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.SystemConfig
{
    internal class FormSetupOrderManagementButtonController : ControllerBase, Microsoft.ApplicationBlocks.UIProcess.ILaunchUIP, Microsoft.ApplicationBlocks.UIProcess.ILaunchNameAssignable
    {

        public FormSetupOrderManagementButtonController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator )
            : base( navigator )
		{
			// Error entries from CanLaunchUIP are logged under this controller's name.
			_log = new LoggingHelper ( "FormSetupOrderManagementButtonController");
        }

        /// Logging Helper
        private LoggingHelper _log;
        /// <summary>
        /// Assigned only through the write-only LaunchName property, so it stays null until then.
        /// </summary>
        private string _launchName;

        public virtual bool CanLaunchUIP()
        {
            bool ret = false;

            try
            {
                ret = true;
            }
            catch( Exception ex )
            {
                _log.LogErr( "Exception occurred in CanLaunchUIP: " + ex.ToString() );
            }

            return ret;
        }

        public virtual void LaunchUIP()
        {
            // Passes whatever name LaunchName last stored, or null if it was never set.
            Navigate( _launchName );
        }

        public string LaunchName
        {
            set { _launchName = value; }
        }
    }
}
