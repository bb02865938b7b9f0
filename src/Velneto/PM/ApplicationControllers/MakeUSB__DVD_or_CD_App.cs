/*
 * Controls availability and setup of USB archiving. It shows the option only when the output
 * device and its enablers pass and the cart holds no CD, DVD or USB product. SetStateValues places
 * a fresh archive helper, built for the default product, into UI state before the base state
 * values are set. The print count limit is raised so that it is effectively unlimited.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.PM.MIKEObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
    // The CheckOther() override caters for prevention of mixing of USB archiving products with hardcopy/burned
    // archiving products.

    [CLSCompliant(false)]
    public class MakeUSBAppController : ApplicationControllerBase
    {
        #region Data Members
        /// <summary>
        /// Rebuilt on every SetStateValues call, so each state receives its own helper.
        /// </summary>
        private IUSBHelper _helperClass;
     
        #endregion

        #region Constructors
        public MakeUSBAppController()
            : base()
        {
        }
        #endregion

        #region Overrides

        protected override bool CheckOutputDevice(string dev)
        {
            bool deviceOK = false;
            bool enablersOK = false;
            try
            {
                // Enablers are checked only after the base device check passes.
                deviceOK = base.CheckOutputDevice(dev);
                if (deviceOK == true)
                {
                    if (CheckEnablers() == true)
                        enablersOK = true;
                }
            }
            catch (Exception Ex)
            {
                // An exception from either check is logged and the device is reported unusable.
                _log.LogErr("CheckOutputDevice failure: " + Ex.ToString());
            }
            return enablersOK;
        }

        protected override int MaxPrintCount
        {
            get
            {
                // One million serves as the per-order limit for archiving.
                return 1000000;
            }
        }

        protected override string DefaultProduct
        {
            get
            {
                string defaultProductID = _settings["State\\default-product"];
                if (defaultProductID == null)
                {
                    // Falls back to "ArchiveUSB" when the state does not name a default product.
                    defaultProductID = "ArchiveUSB";
                }
                return defaultProductID;
            }
        }

        protected override bool CheckOther()
        {
            bool show = true;
            ISession taskSession = SessionManager.Instance.GetTaskSession(Guid.Empty);
            if (taskSession != null)
            {
                MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                if (mike != null)
                {
                    IProductInstance[] products = mike.GetSelectedProducts();
                    // A missing session, a missing "mike" object or a null array leaves the option
                    // shown.
                    if (products != null)
                    {
                        for (int Index = 0; Index < products.Length; Index++)
                        {
                            if (products[Index] is ICDProductInstance || products[Index] is IDVDProductInstance || products[Index] is IUSBProductInstance)
                            {
                                show = false;
                                break;
                            }
                        }
                    }
                }
            }
            return show;
        }

        protected override void SetStateValues(State state)
        {
            _helperClass = new SetupArchiveUSB(this.DefaultProduct);

            // The helper is stored under "usb-helper" before base.SetStateValues runs.
            state["usb-helper"] = _helperClass;
            
            base.SetStateValues(state);
        }

        #endregion
    }
}
