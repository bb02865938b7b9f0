/*
 * Sets up annual calendar tasks so image sizing skips the white border, and returns an empty
 * branding suffix while leaving every other value to the base indexer. SetStateValues runs the
 * base setup first, then writes into the task session's shared "session-state" table.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// Summary description for CalendarAnnualAppController.
    /// </summary>
    [CLSCompliant(false)]
    public class CalendarAnnualAppController : ApplicationControllerBase
    {
        public CalendarAnnualAppController()
        {

        }
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);

            //Set the flag to bypass the white border with our SizeImage business object
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            // The flag holds the task id rather than a boolean, and a later write for another task
            // replaces it.
            sessionState["bypass-white-border"] = state.TaskId;
        }

        public override string this[string valName]
        {
            get
            {
                switch (valName)
                {
                    case "BrandingSuffix":
                        return "";
                    default:
                        break;
                }
                return base[valName];
            }
        }

    }
}
