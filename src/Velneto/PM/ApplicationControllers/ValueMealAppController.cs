/*
 * Builds a kiosk "value meal" application around one product bundle chosen from the bundle
 * settings by a 1-based index. GetAvailability reads the index once, and LoadBundleInfo picks the
 * matching bundle into myBundle. The availability checks, state setup, task start and text lookup
 * all read that field, and when no bundle was found they report the application as disabled. Load
 * results and destination checks are kept in AvailabilityInformationCache, keyed by index or
 * destination, so repeated availability passes skip the work. TaskInitialize adds the bundle to
 * the order's session object only when the order has no bundle yet.
 */
using System;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.KioskMenuManagement;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class ValueMealAppController : ApplicationControllerBaseLab
    {
        /// <summary>
        /// Cache key prefix; the bundle index is appended to it, so index 2 gives "BundleLoaded2".
        /// </summary>
        public const string BundleLoaded = "BundleLoaded";
        /// <summary>
        /// Stays null until LoadBundleInfo finds an entry for myBundleIndex; several checks below
        /// treat null as "application unavailable".
        /// </summary>
        protected BundleInfo myBundle = null;
        /// <summary>
        /// Set in LoadBundleInfo when either bundle destination is a CD destination; CheckOther
        /// then rejects orders that already hold a CD product.
        /// </summary>
        protected bool usesCD = false;
        protected bool usesDVD = false;
        /// <summary>
        /// -1 means the index setting has not been read yet; GetAvailability replaces it on its
        /// first call.
        /// </summary>
        protected int myBundleIndex = -1;

        public ValueMealAppController()
            : base()
        {
        }  // ValueMealAppController()

        public override void TaskInitialize(Guid taskId)
        {
            // Base setup runs first, and the bundle is added only after it.
            base.TaskInitialize(taskId);

            // Create the BundleProduct, if required.
            ISession session = SessionManager.Instance.GetTaskSession(taskId);
            if (session != null)
            {
                try
                {
                    IProductBundleMgmt pbm = session.GetBusinessObject("mike") as IProductBundleMgmt;
                    if (pbm != null)
                    {
                        IProductBundle[] bundles = pbm.GetProductBundles();
                        // A bundle is created only when the order has none, so starting the task
                        // again does not add a second bundle.
                        if (bundles.Length <= 0)
                        {
                            string appName = this._settings["State\\application-name"];
                            IProductBundle productBundle = pbm.CreateProductBundle(myBundle.BundleName,
                                                                                   myBundle.BundleProductIdentifier,
                                                                                   null, null,              // no default product category or media type
                                                                                   appName);
                            // Each entry pairs a product with its destination, and its maximum
                            // quantity caps how many of that product the bundle may hold.
                            IProductBundleEntry item1 = new ProductBundleEntry(myBundle.Product1, myBundle.Dest1, "thermal", appName, session);
                            item1.MaximumProductQuantityInBundle = myBundle.Quantity1;
                            IProductBundleEntry item2 = new ProductBundleEntry(myBundle.Product2, myBundle.Dest2, "thermal", appName, session);
                            item2.MaximumProductQuantityInBundle = myBundle.Quantity2;
                            productBundle.AddBundleEntry(item1);
                            productBundle.AddBundleEntry(item2);
                            productBundle.BundleEnabled = true;
                        }
                    }
                }
                catch (Exception e) 
                {
                    // Any failure while building the bundle is rethrown with this context, and the
                    // original exception is kept as the inner exception.
                    throw new Exception("ValueMealAppController - exception setting up a product bundle", e);
                }
            }
        }   // TaskInitialize()


        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);
            if (myBundle !=  null)
            {
                if(DestinationMgr.Mgr.IsThermalDestination(myBundle.Dest2) 
                   || DestinationMgr.Mgr.IsLabDestination(myBundle.Dest2)
                   )
                {
                    // For Print Value Bundle, the second item will be a thermal or lab 4x6 item, but
                    // the 'default-product' is set for Gallery_8x10. Force these products to be the 
                    // same, so you don't see a 4x6 and a bunch of 8x10 products in the print menu.
                    state["FormBatchSelect.QuickEnlargementOverride"] = myBundle.Product2;
                }
                // Applies only when a bundle is loaded: a thermal first destination sets "seconds"
                // immediacy, and any other destination sets "hours".
                if (DestinationMgr.Mgr.IsThermalDestination(myBundle.Dest1))
                {
                    state["output-immediacy"] = "seconds";
                }
                else
                {
                    state["output-immediacy"] = "hours";
                }
            }

        }

        public override Availability GetAvailability(Velneto.PM.KioskMenuManagement.ISettingsSource settings)
        {
            if (-1 == myBundleIndex)
            {
                // int.Parse throws if the setting is missing or not numeric. Because the -1
                // sentinel is replaced here, the setting is read only once per instance.
                myBundleIndex = int.Parse(settings["State\\value-meal-index"]);
                _log.LogInfo("ValueMealApp: index {0}", myBundleIndex);
            }

            LoadBundleInfo();
            if ( null == myBundle )
            {
                // Without a bundle, the base availability checks are skipped.
                return Availability.CheckStateOnly;
            }

            return base.GetAvailability(settings);

        }   // GetAvailability()

        protected void LoadBundleInfo()
        {
            // The loaded flag is cached before the index is range-checked, so an index past the
            // end is logged once and not tried again while the flag stays cached.
            if (!AvailabilityInformationCache.Contains(BundleLoaded + myBundleIndex))
            {
                Velneto.PM.AppObjects.ProductBundleSettings pbs = new Velneto.PM.AppObjects.ProductBundleSettings();
                Velneto.PM.AppObjects.BundleInfo[] bundles = pbs.LoadProductBundles();
                AvailabilityInformationCache.SetBool(BundleLoaded + myBundleIndex, true);
                // The index is 1-based: with 3 bundles, index 3 selects bundles[2], and index 4
                // takes the else branch.
                if (myBundleIndex <= bundles.Length)
                {
                    myBundle = bundles[myBundleIndex - 1];
                    _log.LogInfo("Loaded the product bundle '{0}'", myBundle.BundleName);
                    usesCD = DestinationMgr.Mgr.IsCDDestination(myBundle.Dest1) || DestinationMgr.Mgr.IsCDDestination(myBundle.Dest2);
                    usesDVD = DestinationMgr.Mgr.IsDVDDestination(myBundle.Dest1) || DestinationMgr.Mgr.IsDVDDestination(myBundle.Dest2);
                }
                else
                {
                    _log.LogInfo("value-meal-index > #bundles");
                    myBundle = null;
                }
            }
        }   // LoadBundleInfo()


        protected override bool CheckUserModeSettings()
        {
            // Enabled only when a bundle is loaded and that bundle's own Enabled flag is set.
            bool enabled = false;
            if (null != myBundle)
            {
                if(myBundle.Enabled)
                {
                    enabled = true;
                }
            }
            _log.LogDebug("Bundle is {0}", enabled ? "enabled" : "disabled");
            return enabled;
        }

        protected override bool CheckOutputDevices()
        {
            // Every destination must be usable. The loop stops at the first disabled one, so the
            // result is the last value tested.
            bool enabled = true;
            if (null != myBundle)
            {
                string[] dests = new string[] { myBundle.Dest1, myBundle.Dest2 };
                foreach (string dest in dests)
                {
                    // The result for each destination is cached under "output:" plus its name, and
                    // other controllers that use the same destination can reuse it.
                    string destkey = "output:" + dest;
                    if (AvailabilityInformationCache.Contains(destkey))
                    {
                        enabled = AvailabilityInformationCache.GetBool(destkey);
                    }
                    else
                    {
                        // A destination counts when it is of a known kind and enabled for that
                        // kind. Example: Dest1 is an enabled thermal destination, so it gives
                        // true; Dest2 is a CD destination that is not enabled, so it gives false,
                        // the loop breaks and the method returns false.
                        if (DestinationMgr.Mgr.IsThermalDestination(dest) && DestinationMgr.Mgr.IsEnabledThermalDestination(dest))
                        {
                            enabled = true;
                        }
                        else if (DestinationMgr.Mgr.IsLabDestination(dest) && DestinationMgr.Mgr.IsEnabledLabDestination(dest))
                        {
                            enabled = true;
                        }
                        else if (DestinationMgr.Mgr.IsCDDestination(dest) && DestinationMgr.Mgr.IsEnabledCDDestination(dest))
                        {
                            enabled = true;
                        }
                        else if (DestinationMgr.Mgr.IsDVDDestination(dest))
                        {
                            enabled = DestinationMgr.Mgr.IsEnabledDVDDestination(dest);
                        }
                        else
                        {
                            enabled = false;
                        }
                        AvailabilityInformationCache.SetBool(destkey, enabled);
                    }
                    _log.LogInfo("Destination {0} is {1} enabled", dest, enabled ? "" : "not");
                    if (!enabled)
                        break;
                }
            }
            else
            {
                // No bundle loaded means there are no destinations to check, so the output check
                // fails.
                enabled = false;
            }
            return enabled;
        }


        protected override bool CheckOther()
        {
            bool ok = true;
            // The session is looked up with Guid.Empty and not with a task id. If there is no
            // session, or its business object is not a MIKE, ok stays true.
            ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
            if (session != null)
            {
                MIKE mk = session.GetBusinessObject("mike") as MIKE;
                if (mk != null)
                {
                    // Only allow a single value-meal-app in the order.
                    IProductBundle[] bundles = mk.GetProductBundles();
                    // Any enabled bundle already in the order blocks a second value meal.
                    if (bundles.Length > 0)
                    {
                        for (int i = 0; i < bundles.Length; i++)
                        {
                            if (bundles[i].BundleEnabled)
                            {
                                ok = false;
                                break;
                            }
                        }
                    }
                    if (ok)
                    {
                        IProductInstance[] products = mk.GetSelectedProducts();
                        if (products != null)
                        {
                            // The ok condition ends the scan at the first conflicting product.
                            for (int i = 0; ok && i < products.Length; i++)
                            {
                                if (usesCD && products[i] is ICDProductInstance)
                                {
                                    // No other CDs can be in the order.
                                    ok = false;
                                }
                                else if (products[i].ProductID == "ProductBundle1" || products[i].ProductID == "ProductBundle2")
                                {
                                    // No other Product Bundle uses can be in the order.
                                    ok = false;
                                }
                            }
                        }
                    }
                }
            }
            return ok;
        }

        public override string this[string valName]
        {
            get
            {
                switch (valName)
                {
                    // This key returns the loaded bundle's name as the menu text; every other key
                    // is looked up by the base class.
                    case "GUI\\TextKey":
                        return myBundle.BundleName;
                    default:
                        return base[valName];
                }
            }   // get
        }   // this

    }
}
