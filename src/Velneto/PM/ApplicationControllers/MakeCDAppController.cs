/*
 * Controls the picture CD app. It refuses itself when a CD or DVD product is already selected, and
 * it removes a retailer-cd entry from the task's session state when a task starts. It reports a
 * maximum print count of zero, and it falls back to the PictureCDArchive product when no default
 * product is configured.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class MakeCDAppController : ApplicationControllerBase
    {
        private SetupPictureCD helperClass;

        #region "public methods"
        public MakeCDAppController()
        {
            helperClass = new SetupPictureCD();
        }
        #endregion

        #region "protected overloads"

        /// <summary>
        /// Always reports zero, replacing whatever limit the base controller would supply.
        /// </summary>
        protected override int MaxPrintCount
        {
            get
            {
                return 0;
            }
        }

        protected override bool CheckOther()
        {
            ISession originalSession = SessionManager.Instance.GetTaskSession(Guid.Empty);
            if (originalSession == null)
            {
                return true;
            }

            MIKE mike = originalSession.GetBusinessObject("mike") as MIKE;
            if (mike == null)
            {
                return true;
            }

            IProductInstance[] products = mike.GetSelectedProducts();
            if (products != null)
            {
                // Only CD and DVD product instances block the app; when neither type is among the
                // selected products, the loop finishes and the app stays allowed.
                for (int i = 0; i < products.Length; i++)
                {
                    if (products[i] is ICDProductInstance ||
                        products[i] is IDVDProductInstance)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);

            // This lookup uses the task's own id, not Guid.Empty as in CheckOther, so the entry is
            // removed from this task's session state.
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            if (session == null)
                return;
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            if (sessionState == null)
                return;
            // Runs after the base setup, so a retailer-cd entry present at that point is removed;
            // a missing session or state table ends the method with nothing removed.
            if (sessionState.Contains("retailer-cd"))
            {
                sessionState.Remove("retailer-cd");
            }
        }

        protected override string DefaultProduct
        {
            get
            {
                // A null setting selects PictureCDArchive, and any configured value is returned as
                // is.
                string val = _settings["State\\default-product"];
                if (val == null)
                {
                    return "PictureCDArchive";
                }
                else
                {
                    return val;
                }
            }
        }


        #endregion
    }
}
