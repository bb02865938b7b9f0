/*
 * Answers the CMS setup screen by delegating each request to CMSLockAgentHelper. It supplies the
 * reason list for a service or non-service user, the reason recorded for the unlock, and the
 * number of days left before the lock returns, as text.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupCMSController : SetupKioskFormController, FormSetupCMS.IController
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupCMSController(Navigator navigator)
            : base(navigator)
        {
        }

        public string[] GetReasonList(bool serviceUser)
        {
            return Velneto.PM.CMSSupport.CMSLockAgentHelper.GetReasonList(serviceUser);
        }

        public string SavedReason
        {
            get
            {
                return Velneto.PM.CMSSupport.CMSLockAgentHelper.ReasonUnlocked;
            }
        }
         public string DaysRemaining
        {
            get
            {
                // Any exception from the helper is swallowed, so the screen then shows "0" days.
                string ret="0";
                try
                {
                    ret = Velneto.PM.CMSSupport.CMSLockAgentHelper.GetDaysUntilRelock().ToString();
                }
                catch (Exception)
                {
                 
                }
                return ret;
            }
        }
    }
}
