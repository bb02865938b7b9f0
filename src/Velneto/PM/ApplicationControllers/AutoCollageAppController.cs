using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// Summary description for AutoCollageAppController.
    /// </summary>
    [CLSCompliant(false)]
    public class AutoCollageAppController : ApplicationControllerBase
    {
        public AutoCollageAppController()
        {
        }
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);

            //Set the flag to bypass the white border with our SizeImage business object
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            sessionState["bypass-white-border"] = state.TaskId;
            state["ProductUsage"] = "photobooklandscape"; //Used to correctly determine availability
        }

        public override string this[string valName]
        {
            get
            {
                return base[valName];
            }
        }
    }
}
