/*
 * When the controller is asked whether to show its view, it resets the task's session and logs any
 * failure instead of throwing. It then navigates on the "continue" transition and returns
 * ViewChange.Display.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;

using Velneto.PM.Common.Session;

namespace Velneto.DPS.SimplePassports
{
    /// <summary>
    /// CompleteOrderController class.
    /// </summary>
    public class CompleteOrderController : KioskMessageBoxControllerBase
    {
        private LoggingHelper _log = new LoggingHelper("CompleteOrderController");

        public CompleteOrderController(Navigator navigator)
            : base(navigator)
        {
        }


        public override ViewChange ShouldShowView()
        {
            // The try covers only the cleanup, so a failed lookup or reset never stops the
            // navigation below.
            try
            {
               ISession taskSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                // With no session for this task id, there is nothing to reset.
                if (taskSession != null)
                {
                    taskSession.ResetSession();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while cleaning up the session. {0}",ex.ToString());
            }

            //Navigate back to Tasks.
            this.Navigate("continue");

            //Tell Navigator to show Tasks and the Workflow Navigation Panel.
            return ViewChange.Display;
        }
    }
}
