using System;
using System.Windows.Forms;

using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
    using System.Collections;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.PM.ProductSetupHelpers;

    /// <summary>
    /// Summary description for PhotoBookAppController.
    /// </summary>
    [System.CLSCompliant(false)]
    public class PhotoBookAppController : ApplicationControllerBase
	{
        public PhotoBookAppController() { }

        #region Manditory Overloads


        /// <summary>
        /// This function is called when the application is started
        /// </summary>
        /// <param name="state">The state reference that is to be modified.</param>
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            sessionState["bypass-white-border"] = state.TaskId;

            String orientation = PhotoBookHelper.Instance.Orientation;
            state["ProductUsage"] = "photobook" + orientation;

            // pass in the binding keep-out area
            state["AdditionalLeftKeepOutArea"] = PhotoBookHelper.Instance.Current_BindingMargin;
        }


        /// <summary>
        /// This function is called by the program so that we can control
        /// all access to configuration data.  For example, you may
        /// want to map a particular key to a different value or you
        /// can disregard the key completely and return what you need
        /// at any time.
        /// </summary>
        /// <param name="valName">A string containing the config request.</param>
        public override string this[string valName]
        {
            get
            {
                return base[valName];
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
                for (int i = 0; i < products.Length; i++)
                {
                    if (products[i] is IPhotoBookProductInstance)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
