/*
 * Controller for a launch button whose availability depends on two conditions: promised time must
 * be enabled and the device "TargetEnabler" must report enabled. Pressing it navigates to a launch
 * name that is assigned from outside through the write-only LaunchName property.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.Admin.LabManager
{
    internal class FormSystemProfileSetupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {

        #region Constructors

        public FormSystemProfileSetupButtonController(Navigator navigator) : base(navigator)
        {
            m_log = new LoggingHelper("FormSystemProfileSetupButtonController");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enable button when promised time is enabled and the target device is enabled
        /// </summary>
        /// <returns>bool</returns>
        public virtual bool CanLaunchUIP()
        {
            bool returnVal = false;
            try
            {
                if (SetupPCMHelper.EnablePromisedTime && EnablerManager.IsDeviceEnabled("TargetEnabler"))
                {
                    returnVal = true;
                }
            }
            catch (System.Exception ex)
            {
                // An exception from either check is logged, and false is returned, so the button
                // is treated as unavailable.
                m_log.LogErr("CanLaunchUIP: " + ex.ToString());
            }
            return returnVal;
        }

        public virtual void LaunchUIP()
        {
            // _launchName is set only through LaunchName and is null until assigned.
            Navigate(_launchName);
        }
        #endregion

        #region Member Variables

        private LoggingHelper m_log;
        #endregion

        #region ILaunchNameAssignable Members

        private string _launchName;

        public string LaunchName
        {
            set { _launchName = value; }
        }

        #endregion
    }
}
