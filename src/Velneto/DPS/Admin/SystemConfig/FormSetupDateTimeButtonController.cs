/*
 * Serves as a launcher button whose target view is set at run time: the caller assigns LaunchName,
 * and LaunchUIP passes that name on to the navigator.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupDateTimeButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        private LoggingHelper m_log;
        private string _launchName;
        
        public FormSetupDateTimeButtonController(Navigator navigator) : base(navigator)
        {
            m_log = new LoggingHelper("FormSetupDateTimeButtonController");
        }


        #region ILaunchUIP Members

        /// <summary>
        /// Reports the button as launchable; the try block only sets true, and the catch would log
        /// and return false if it ever threw.
        /// </summary>
        public virtual bool CanLaunchUIP()
        {
            bool result = false;
            try
            {
                result = true;
            }
            catch (Exception exc)
            {
                m_log.LogErr("CanLaunchUIP: " + exc.ToString());
            }

            return result;
        }

        public virtual void LaunchUIP()
        {
            // Needs LaunchName assigned first; without it the name passed here is null.
            Navigate(_launchName);
        }
	
        #endregion

        #region ILaunchNameAssignable Members

        public string LaunchName
        {
            set { _launchName = value; }
        }

        #endregion
    }
}
