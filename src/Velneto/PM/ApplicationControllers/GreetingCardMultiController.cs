/*
 * Configures the greeting-card application when it starts. It marks the task in session state
 * under bypass-white-border. It then seeds the task state with the product usage, an
 * image-hole-count of 2, and the copy grouping and minimum count from GreetingCardsSettings.
 * Configuration lookups go straight to the base class.
 */
namespace Velneto.PM.ApplicationControllers
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.ProductSetupHelpers;
    using Velneto.RetailPlatform.MultiheadHelper;
    using Velneto.RetailPlatform.Config;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;

    [CLSCompliant(false)]
    public class GreetingCardMultiController : ApplicationControllerBase
    {
        #region "public methods"

        public GreetingCardMultiController()
        { }
        #endregion


        #region "protected overloads"
        /// <summary>
        /// This function is called when the application is started
        /// </summary>
        /// <param name="state">The state reference that is to be modified.</param>
        protected override void SetStateValues(State state)
        {
            // The base runs first, so these assignments win over any it makes for the same keys.
            base.SetStateValues(state);
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            // The value stored is the task's id rather than a flag.
            sessionState["bypass-white-border"] = state.TaskId;
            state["ProductUsage"] = "Greeting Cards";
            state["image-hole-count"] = "2";
            state["copies-grouping"] = GreetingCardsSettings.IncrementFactor;
            state["minimum-print-count"] = GreetingCardsSettings.InitialQuantity;
        }


        /// <summary>
        /// Overridden only to forward to the base; no key is remapped.
        /// </summary>
        public override string this[string valName]
        {
            get
            {
                return base[valName];
            }
        }
        #endregion
    }
}
