/*
 * Controls the order summary app, which always reports itself available. At task start it copies
 * the output immediacy from the task's session state into the new State, along with the
 * service-print flag when the immediacy is BTC, before base setup runs.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;

namespace Velneto.PM.ApplicationControllers
{
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.ProductSupport;

    /// <summary>
    /// Summary description for OrderSummaryAppController.
    /// </summary>
    [System.CLSCompliant(false)]
    public class OrderSummaryAppController : ApplicationControllerBase
    {

        #region "public methods"
        public OrderSummaryAppController()
        { }


        public override Availability GetAvailability(ISettingsSource settings)
        {
            // The settings source is stored before returning, so later _settings lookups use the
            // one passed here, and no availability checks are made.
            _settings = settings;
            return Availability.Available;
        }



        public override void TaskInitialize(Guid taskId)
        {
            // The result is not used, and the call runs before the base initialization.
            KioskMenuManager.Mgr.GetMenuItemAvailability("OrderSummary");
            base.TaskInitialize(taskId);
        }


        #endregion

        #region "protected overloads"
        /// <summary>
        /// This function is called when the application is started
        /// </summary>
        /// <param name="state">The state reference that is to be modified.</param>
        protected override void SetStateValues(State state)
        {
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            // Both the session and its session-state table are expected to exist for this task,
            // because the lookup and the cast are unguarded.
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

            // Propagate "output-immediacy" property from session-state to state param
            // ====================================================
            if (sessionState.Contains("output-immediacy"))
            {
                state["output-immediacy"] = sessionState["output-immediacy"];

                object objImmediacy = state["output-immediacy"];
                // service-print is copied only when the immediacy text lower-cases to btc, for
                // example BTC or Btc, and the session also holds a service-print entry.
                if (objImmediacy != null && objImmediacy.ToString().ToLower() == "btc" && sessionState.Contains("service-print"))
                    state["service-print"] = sessionState["service-print"];
            }

            // Remainder of method: inherited base class functionality
            // --------------------------------------------------------
            base.SetStateValues(state);
        }

        #endregion

    }
}
