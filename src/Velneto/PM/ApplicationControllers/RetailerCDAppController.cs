/*
 * Controls the retailer CD archive application. It answers three GUI keys from a RetailerCDHelper
 * and passes every other key to the base class. It caps the print count at pictures per CD times
 * the number of CDs. CheckOther reports false while a CD or DVD product is already selected in the
 * session with the empty task id. On start it swaps in the archive input device filter when
 * configured and marks the session retailer-cd, and the default product falls back to
 * RetailerCDArchive.
 */
namespace Velneto.PM.ApplicationControllers
{
    using System;
    using System.Collections;
    using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.KioskMenuManagement;
    using Velneto.PM.Common.Session;

    using Velneto.RetailPlatform.Config;
    using Velneto.PM.MIKEObjects;
	using Velneto.PM.AppObjects;
	using Velneto.RetailPlatform.Logging;

	/// <summary>
	/// Summary description for RetailerCDAppController.
	/// </summary>
    [System.CLSCompliant(false)]
    public class RetailerCDAppController : ApplicationControllerBase
    {
        /// <summary>
        /// Created once per controller; the GUI keys and limits are read from it on every access.
        /// </summary>
        private RetailerCDHelper helperClass;


        #region "public methods"
        public RetailerCDAppController()
        {
            helperClass = new RetailerCDHelper();
        }
        #endregion

        #region "protected overloads"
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
                // Keys match exactly and case-sensitively; GraphicKey maps to AppButtonKey while
                // ImageKey maps to AppGraphicKey.
                if (valName == "GUI\\GraphicKey")
                {
                    return helperClass.AppButtonKey;
                }
                else if (valName == "GUI\\TextKey")
                {
                    return helperClass.AppButtonLabel;
                }
                else if (valName == "GUI\\ImageKey")
                {
                    return helperClass.AppGraphicKey;
                }
                else
                {
                    return base[valName];
                }
            }
        }
        #endregion

        protected override int MaxPrintCount
        {
            get
            {
                // E.g. MaxPictures 100 and MaxCDs 2 give a limit of 200.
                return helperClass.MaxPictures * helperClass.MaxCDs;
            }
        }

        protected override bool CheckOther()
        {
            // Looks in the session for Guid.Empty; when that session or its mike object is absent,
            // nothing blocks and the result is true.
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
                    // The first CD or DVD instance found returns false; a null or product-free
                    // array returns true.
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
            // input-device-filter is replaced only when the archive-specific key exists; otherwise
            // the value the base set stays.
            if (state.Contains("input-device-filter-archiveCD"))
            {
                state["input-device-filter"] = state["input-device-filter-archiveCD"];
            }

            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            // A missing session or session-state skips only the retailer-cd mark; the state
            // changes above are already made.
            if (session == null)
                return;
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            if (sessionState == null)
                return;
            // Either branch leaves retailer-cd set to "true"; Hashtable.Add alone would throw if
            // the key already existed.
            if (sessionState.Contains("retailer-cd"))
            {
                sessionState["retailer-cd"] = "true";
            }
            else
            {
                sessionState.Add("retailer-cd", "true");
            }
        }

        protected override string DefaultProduct
        {
            get
            {
                // Only a null setting falls back; an empty string is returned as is.
                string val = _settings["State\\default-product"];
                if (val == null)
                {
                    return "RetailerCDArchive";
                }
                else
                {
                    return val;
                }
            }
        }
	}
}
