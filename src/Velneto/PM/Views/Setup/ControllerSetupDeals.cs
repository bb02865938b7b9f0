/*
 * Supplies the deals setup form with product and destination choices read from config, keeping
 * only products the product-support manager reports as active. EnteringForm must run first,
 * because it fills the thermal and lab active-product lists that LoadProduct1List and
 * LoadProduct2List filter against. Without it, product 1 comes out empty and product 2 holds only
 * the CD/DVD entries. Each product load builds three parallel arrays sharing one index: product
 * ID, a form-text key for its media, and a destination name. The LoadDestination and LoadRealDest
 * methods return the arrays that the last product load stored, and bundles pass straight through
 * to ProductBundleSettings.
 */
using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.PM.AppObjects;

using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;

using CfgUtil = Velneto.RetailPlatform.Config.Cfg;

namespace Velneto.PM.Views.Setup
{
    public class ControllerSetupDeals : SetupKioskFormController, FormSetupDeals.IController
    {
        #region Product Lists

        /// <summary>
        /// Parallel arrays: for each index i, mProduct1List[i] is a product ID, mDest1List[i] the
        /// form-text key for its media, and mRealDest1List[i] its destination, and the same holds
        /// for the 2 lists. They stay null until LoadProduct1List or LoadProduct2List runs.
        /// </summary>
        protected string[] mProduct1List;
        protected string[] mProduct2List;
        protected string[] mDest1List;
        protected string[] mDest2List;
        protected string[] mRealDest1List;
        protected string[] mRealDest2List;
        /// <summary>
        /// Filled by EnteringForm and may be null; every reader below checks for null before use.
        /// </summary>
        private ProductSelectionList mThermalProducts;  // active thermal products
        private ProductSelectionList mLabProducts;      // active lab products

        #endregion

        #region Members and methods

        /// <summary>
        /// Product2ChoicesPath is built from SettingsPath, so the product 2 choices live as subkeys
        /// under FormSetupDealsPrivate\Product2Choices, next to the two limit keys.
        /// </summary>
        protected const string SettingsPath = "FormSetupDealsPrivate\\";
        protected const string Product2ChoicesPath = SettingsPath + "Product2Choices";
        protected const string Quantity1MaxKey = "Quantity1Max";
        protected const string MaxNameLengthKey = "MaxNameLength";

        private LoggingHelper _logger;

        public  ControllerSetupDeals(Navigator navigator) : base(navigator) { }

        public virtual void EnteringForm()
        {
            // Both queries pass the same one-element category array holding the name of
            // eCategory.Thermal and differ only in the second argument; the logged counts treat
            // the first result as thermal and the second as lab.
            string[] categories = { System.Enum.GetName(typeof(eCategory), eCategory.Thermal) };
            mThermalProducts = ProductSupportMgr.Mgr.GetProductsStatus(categories, true, false);
            mLabProducts = ProductSupportMgr.Mgr.GetProductsStatus(categories, false, false);
            Logger.LogInfo("{0} thermal products and {1} lab products", mThermalProducts == null ? 0 : mThermalProducts.Count,
                            mLabProducts == null ? 0 : mLabProducts.Count);
        }

        /// <summary>
        /// Load the current product bundles from config.
        /// </summary>
        /// <returns></returns>
        public BundleInfo[] LoadProductBundles()
        {
            return ProductBundleSettings.Instance.LoadProductBundles();
        }

        /// <summary>
        /// Write the product bundle data to config.
        /// </summary>
        /// <param name="list"></param>
        public void SaveProductBundles(BundleInfo[] list)
        {
            ProductBundleSettings.Instance.SaveProductBundles(list);
        }

        /// <summary>
        /// Keeps the thermal and lab default standard-size print products that are also active,
        /// thermal first, each in its default order. For example, thermal defaults {A, B} with only
        /// B active and lab defaults {C} with C active give products {B, C}, form keys {Thermal,
        /// Lab}, and the destinations looked up for B as thermal and C as lab.
        /// </summary>
        public string[] LoadProduct1List()
        {
            Logger.LogDebug("LoadProduct1List");
            string[] t1List = ThermalSettings.Instance.PrintProductsStandardSizeDefaultList;
            string[] lList = LabSettings.Instance.PrintProductsStandardSizeDefaultList;
            Logger.LogInfo("{0} thermal defaults and {1} lab defaults", t1List == null ? 0 : t1List.Length, lList == null ? 0 : lList.Length);

            ArrayList product1ArrayList = new ArrayList();
            ArrayList dest1ArrayList = new ArrayList();
            ArrayList realDest1ArrayList = new ArrayList();

            if (mThermalProducts != null)   // active products
            {
                // Copying the IDs into an ArrayList gives a Contains check per default; a null
                // defaults array skips the loop through its condition.
                ArrayList prodIDs = new ArrayList(mThermalProducts.getProductIDs());
                for (int i = 0; t1List != null && i < t1List.Length; i++)
                {
                    if (prodIDs.Contains(t1List[i]))  // only active products in list
                    {
                        product1ArrayList.Add(t1List[i]);
                        dest1ArrayList.Add("FormSetupDeals.Thermal");
                        realDest1ArrayList.Add(GetDestinationForProduct(t1List[i], eMediaType.thermal));
                    }
                }
            }
            if (mLabProducts != null)   // active products
            {
                ArrayList prodIDs = new ArrayList(mLabProducts.getProductIDs());
                for (int i = 0; lList != null && i < lList.Length; i++)
                {
                    if (prodIDs.Contains(lList[i]))   // only active products in list
                    {
                        product1ArrayList.Add(lList[i]);
                        dest1ArrayList.Add("FormSetupDeals.Lab");
                        realDest1ArrayList.Add(GetDestinationForProduct(lList[i], eMediaType.lab));
                    }
                }
            }
            Logger.LogInfo("filter product1 list has {0} items", product1ArrayList.Count);
            // All three arrays are stored for the later LoadDestination1List and LoadRealDest1List
            // calls; only the product array is returned.
            mProduct1List = (string[])product1ArrayList.ToArray(typeof(string));
            mDest1List = (string[])dest1ArrayList.ToArray(typeof(string));
            mRealDest1List = (string[])realDest1ArrayList.ToArray(typeof(string));
            return mProduct1List;
        }

        /// <summary>
        /// Uses branding order from Settings.
        /// </summary>
        /// <returns></returns>
        public string[] LoadProduct2List()
        {
            Logger.LogDebug("LoadProduct2List");
            // Each subkey name under Product2Choices is taken as a product ID, and its SortOrder
            // value is 1-based and places it in choices.
            string[] branding = CfgUtil.GetSubKeyNames(Product2ChoicesPath);
            Logger.LogInfo("{0} product2 choices", branding.Length);
            string[] choices = new string[branding.Length];

            for (int i = 0; i < branding.Length; i++)
            {
                // SortOrder must run 1..N for N subkeys. With three subkeys whose SortOrder values
                // are 2, 3, 1, choices becomes {third, first, second}. A value outside that range
                // throws IndexOutOfRangeException, and two equal values overwrite one another and
                // leave another slot null.
                int ind = CfgUtil.GetInt(Product2ChoicesPath + "\\" + branding[i], "SortOrder", 1) - 1;
                choices[ind] = branding[i];
            }

            // filter list for whatever is really in the kiosk config
            ArrayList prodArrayList = new ArrayList();
            ArrayList destArrayList = new ArrayList();
            ArrayList realDestArrayList = new ArrayList();

            // Filtering keeps SortOrder order within each media type, but every thermal match
            // comes before any lab match. A product active in both is added twice, once per media.
            if (mThermalProducts != null)   // active products
            {
                ArrayList prodIDs = new ArrayList(mThermalProducts.getProductIDs());
                for (int i = 0; choices != null && i < choices.Length; i++)
                {
                    if (prodIDs.Contains(choices[i]))   // dest is in the kiosk config
                    {
                        prodArrayList.Add(choices[i]);
                        destArrayList.Add("FormSetupDeals.Thermal");
                        realDestArrayList.Add(GetDestinationForProduct(choices[i], eMediaType.thermal));
                    }
                }
            }
            if (mLabProducts != null)   // active products
            {
                ArrayList prodIDs = new ArrayList(mLabProducts.getProductIDs());
                for (int i = 0; choices != null && i < choices.Length; i++)
                {
                    if (prodIDs.Contains(choices[i]))   // dest is in the kiosk config
                    {
                        prodArrayList.Add(choices[i]);
                        destArrayList.Add("FormSetupDeals.Lab");
                        realDestArrayList.Add(GetDestinationForProduct(choices[i], eMediaType.lab));
                    }
                }
            }

            //
            // add the local and lab CD/DVD destinations that the device/destination enablement allows
            //
            prodArrayList.Add("PictureCD"); destArrayList.Add("FormSetupDeals.LocalCD"); realDestArrayList.Add("LocalCD");
            if (EnablerManager.IsDeviceEnabled("CDAutoloader"))
            { prodArrayList.Add("QuickDVD"); destArrayList.Add("FormSetupDeals.LocalDVD"); realDestArrayList.Add("LocalDVD"); }
            if (EnablerManager.IsApplicationEnabled("WriteRetailerCDThermal"))
            {
                RetailerCDHelper rc = new RetailerCDHelper();
                prodArrayList.Add("StoreBrandCD"); destArrayList.Add("FormSetupDeals.RetailerCD"); realDestArrayList.Add("LocalCD");
            }

            if (DestinationMgr.Mgr.IsEnabledLabDestination("DLSCD"))
            { prodArrayList.Add("PictureCD"); destArrayList.Add("FormSetupDeals.DLSCD"); realDestArrayList.Add("DLSCD"); }
            if (DestinationMgr.Mgr.IsEnabledLabDestination("DLSRetailerCD"))
            { prodArrayList.Add("StoreBrandCD"); destArrayList.Add("FormSetupDeals.DLSRetailerCD"); realDestArrayList.Add("DLSRetailerCD"); }

            Logger.LogInfo("filter product2 list has {0} items", prodArrayList.Count);
            // Stored for LoadDestination2List and LoadRealDest2List.
            mProduct2List = (string[])prodArrayList.ToArray(typeof(string));
            mDest2List = (string[])destArrayList.ToArray(typeof(string));
            mRealDest2List = (string[])realDestArrayList.ToArray(typeof(string));

            return mProduct2List;
        }

        public string[] LoadDestination1List()
        {
            // Returns the array from the last LoadProduct1List call, or null before one has run.
            return mDest1List;
        }

        public string[] LoadDestination2List()
        {
            return mDest2List;
        }

        public string[] LoadRealDest1List()
        {
            return mRealDest1List;
        }

        public string[] LoadRealDest2List()
        {
            return mRealDest2List;
        }

        public int Quantity1Max
        {
            // Read from config on every access, with 999 passed as the default.
            get { return CfgUtil.GetInt(SettingsPath, Quantity1MaxKey, 999); }
        }

        public int MaxNameLength
        {
            // Read from config on every access, with 60 passed as the default.
            get { return CfgUtil.GetInt(SettingsPath, MaxNameLengthKey, 60); }
        }

        #region IForm Controller Implementation

        public override void HandleAction()
        {
            base.HandleAction();
        }
        #endregion

        /// <summary>
        /// Gets a destination that is appropriate for the product.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        /// <remarks>
        /// When multiple destinations are defined, the first one is used.
        /// </remarks>
        protected string GetDestinationForProduct(string productId, eMediaType mediaType)
        {
            string[] destList;
            // Stays "unknown" when the lookup fails or finds no destinations, so callers always
            // get a non-null string and the problem shows only in the log.
            string dest = "unknown";

            // The media type is passed by its enum name, e.g. eMediaType.lab as "lab".
            if (ProductSupportMgr.Mgr.GetProductDestinations(productId, System.Enum.GetName(typeof(eMediaType), mediaType), out destList))
            {
                if (destList == null || destList.Length == 0)
                {
                    Logger.LogErr("ProductSupportMgr.Mgr.GetProductDestinations for {0} {1} found no destinations",
                        mediaType, productId);
                }
                else
                {
                    if (destList.Length > 1)
                    {
                        Logger.LogWarn("ProductSupportMgr.Mgr.GetProductDestinations for {0} {1} found {2} destinations",
                            mediaType, productId, destList.Length);
                    }
                    // With several destinations the first one wins, after the warning above.
                    dest = destList[0];
                }
            }
            else
            {
                Logger.LogErr("ProductSupportMgr.Mgr.GetProductDestinations failed for {0} {1}", mediaType, productId);
            }
            return dest;
        }

        protected LoggingHelper Logger
        {
            get
            {
                // Created on first use, so any method can log without setup in the constructor.
                if (_logger == null)
                    _logger = new LoggingHelper("ControllerSetupDeals");

                return _logger;
            }
        }

        #endregion

    }
}
