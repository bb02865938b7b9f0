using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupHardDiskButtonController
            : ControllerBase, ILaunchUIP, ILaunchNameAssignable
    {
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">the navigator to use</param>
        public FormSetupHardDiskButtonController(Navigator navigator)
            : base(navigator)
        {
            m_log = new Velneto.RetailPlatform.Logging.LoggingHelper ("FormSetupHardDiskButtonController");
           
           
        }

        #endregion
        #region ILaunchUIP
        public virtual bool CanLaunchUIP()
        {
            bool allowed = false;
            try
            {
                allowed = true;
            }
            catch (Exception ex)
            {
                m_log.LogErr("CanLaunchUIP: " + ex.ToString());
            }
            return allowed;
        }

        public virtual void LaunchUIP()
        {
            Navigate(_launchName);
        }

        #endregion

        #region ILaunchNameAssignable
        /// <summary>
        /// Sample usage.  This attribute just shows that a class that implements
        /// other interfaces can be configured from a form or state action
        /// </summary>
        string _launchName = null;

        public string LaunchName
        {
            set { _launchName = value; }
        }
        #endregion

    }
}
