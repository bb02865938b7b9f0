using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// Summary description for ThirdPartyAppController.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ThirdPartyAppController : ApplicationControllerBase
    {
        #region "public methods"

        public ThirdPartyAppController()
        { }

        #endregion


        #region "protected overloads"

        /// <summary>
        /// This function is called when a new task instance is started.  
        /// </summary>
        /// <param name="state">The state reference that is to be modified.</param>
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            if (session == null)
            {
                return;
            }
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
        }
        #endregion
      

    }
}
