/*
 * Launches a UIP navigation to a target name that the caller supplies beforehand. The LaunchName
 * setter must run before LaunchUIP, or Navigate receives null. CanLaunchUIP tells the caller
 * whether launching is allowed.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public class FormPrintProductsSetupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        private LoggingHelper m_log = null;
        private string _launchName;

        public FormPrintProductsSetupButtonController(Navigator navigator) : base(navigator)
        {
            m_log = new LoggingHelper("FormPrintProductsSetupButtonController");
        }

        /// <summary>
        /// Returns true, or false if an exception is caught and logged.
        /// </summary>
        public virtual bool CanLaunchUIP()
        {
            bool result = false;
            try
            {
                result = true;
            }
            catch (Exception eX)
            {
                m_log.LogErr("CanLaunchUIP: " + eX.ToString());
            }

            return result;
        }

        public virtual void LaunchUIP()
        {
            // Navigates to whatever name LaunchName last stored.
            Navigate(_launchName);
        }


        /// <summary>
        /// This property is write-only, so the stored target cannot be read back.
        /// </summary>
        public string LaunchName
        {
            set
            {
                _launchName = value;
            }
        }
    }
}
