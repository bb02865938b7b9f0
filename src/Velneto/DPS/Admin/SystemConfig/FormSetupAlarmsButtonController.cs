/*
 * Acts as a launcher button whose target is chosen at run time: a caller assigns LaunchName, and
 * LaunchUIP then hands that stored name to the navigator.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
    class FormSetupAlarmsButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        private LoggingHelper _log = null;
        private string _launchName;
        
        public FormSetupAlarmsButtonController(Navigator navigator)
            : base(navigator)
        {
            _log = new LoggingHelper("FormSetupAlarmsButtonController");
        }


        #region ILaunchUIP Members

        /// <summary>
        /// Returns true once the try block finishes; only if that block threw would the catch log
        /// the exception and leave the result false.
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
                _log.LogErr("Exception occurred in CanLaunchUIP: " + exc.ToString());
            }

            return result;
        }

        public virtual void LaunchUIP()
        {
            // LaunchName must be assigned before this call, or _launchName is still null when it
            // is passed to Navigate.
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
