/*
 * Gates a pickup time setup option on SetupPCMHelper's promised-time flag and, when launched,
 * navigates to the name assigned through LaunchName. Callers assign LaunchName, check
 * CanLaunchUIP, then call LaunchUIP, which has no other source for its target.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.LabManager 
{

	/// <summary>
	/// Determines whether pickup time option should be visible on LabSettings Menu.
	/// </summary>
    internal class FormPickupTimeSetupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable 
    {
        private LoggingHelper m_log;
        /// <summary>
        /// Navigation target for LaunchUIP, null until LaunchName is assigned.
        /// </summary>
        private string _launchName;

        public FormPickupTimeSetupButtonController(Navigator navigator) : base (navigator)
        {			 
            m_log = new LoggingHelper("FormPickupTimeSetupButtonController");				
        }

        #region ILaunchUIP Members
        public virtual bool CanLaunchUIP()
        {
            bool canLaunch = false;
            // Any exception while reading the flag is logged and leaves canLaunch false, so the
            // option is hidden on failure.
            try
            {
                if (SetupPCMHelper.EnablePromisedTime == true)
                {
                    canLaunch = true;
                }
            }
            catch (Exception e) 
            {
                m_log.LogErr("CanLaunchUIP: " + e.ToString());			
            }
            return canLaunch;
        }

		/// <summary>
		/// Launches the Fullscreen form
		/// </summary>
		public virtual void LaunchUIP()
		{
			Navigate(_launchName);
		}
		#endregion
        #region ILaunchNameAssignable Members

        /// <summary>
        /// Write-only, so callers cannot read the name back.
        /// </summary>
        public string LaunchName
        {
            set
            {
                _launchName = value;
            }
        }
        #endregion
    }
}
