using System;
using System.Collections;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class RetouchPrintsAppController : ApplicationControllerBase
    {
        public RetouchPrintsAppController()
            : base()
        {
        }  // RetouchPrintsAppController()

        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            sessionState["bypass-white-border"] = state.TaskId;
        }

        #region public override methods
        /// <summary>
        /// Provides information about configuration settings.  If the specified <paramref name="valName"/>
        /// is null or an empty string, an <see cref="ArgumentNullException"/> is thrown.  If the controller
        /// doesn't handle the pattern, the request is deferred to the base class' implementation.  
        /// </summary>
        /// <param name="valName">the setting name or pattern for which information is being requested</param>
        /// <returns>the requested setting</returns>
        public override string this[string valName]
        {
            get
            {
                return base[valName];
            }
        }   // this
        #endregion public override methods

    }   // class RetouchPrintsAppController
}
