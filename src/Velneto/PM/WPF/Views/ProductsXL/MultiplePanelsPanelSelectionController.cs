/*
 * Decides, on each check of the multi-panel selection view, whether to enter it, return Skip, or
 * navigate back. The decision rests on entries in the shared State. ShouldShowForm uses an
 * available-product-ids list when present; otherwise it asks GetProductOptions for the
 * PreselectedProduct, which filters the configured product options by base size. A "panel-type"
 * entry is removed by the first check, so a later check with the same State takes the other
 * branch. ProductCollection is cleared before every Skip and every navigation back.
 */
#region Usings

using System;
using System.Collections.Generic;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion Usings

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// State preparer for MultiPanelPaperSelectionXLView.
    /// </summary>
    public class MultiplePanelsPanelSelectionController : PanelTypeSelectionController
    {
        #region Constants

        /// <summary>
        /// The PanelsPrivate key in configuration file to read all product options for the applications.
        /// </summary>
        private const string PANELS_CONFIG_ROOT = "PanelsPrivate";
        #endregion
        /// <summary>
        /// Initializes a new instance of the MultiplePanelsPanelSelectionController
        /// </summary>
        /// <param name="navigator">The Navigator object to navigate to the next state.</param>
        public MultiplePanelsPanelSelectionController(Navigator navigator)
            : base(navigator)
        { }

        /// <summary>
        /// Gets a value to indicates whether Exiting event should occur or not.
        /// </summary>
        /// <returns>ViewChange.Take to continue as normal, ViewChange.Skip to stay on this view.</returns>
        public override ViewChange ShouldShowForm()
        {
            // Take is the default result; only the branches below change it.
            ViewChange change = ViewChange.Take;
            // Reset on every call so that a true value from an earlier call does not carry over
            // into this one.
            _skipEnteringForm = false;

            List<string> availableProductIDs = null;
            if (State.Contains("available-product-ids") && State["available-product-ids"] != null)
            {
                availableProductIDs = (List<string>)State["available-product-ids"];
            }

            if (State.Contains("panel-type"))
            {
                // Consumed here, so the panel-type branch runs once per entry; a repeated call
                // falls through to the else branch below.
                State.Remove("panel-type");

                if (availableProductIDs != null)
                {
                    _skipEnteringForm = true;
                    // With a list of one ID (or none) there is nothing to choose, so the
                    // collection is emptied and navigation goes to "previous" while change stays
                    // Take. With three IDs the result is Skip instead.
                    if (availableProductIDs.Count <= 1)
                    {
                        if (ProductCollection != null)
                        {
                            ProductCollection.Clear();
                        }
                        Navigate("previous");
                    }
                    else
                    {
                        change = ViewChange.Skip;
                    }
                }
                else
                {
                    // With no list, the count comes from the configured options whose base size
                    // matches the preselected product. A null or empty ID, or no matching options,
                    // leaves change as Take and _skipEnteringForm false.
                    string productID = (string)State["PreselectedProduct"];
                    if (!String.IsNullOrEmpty(productID))
                    {
                        List<IProductOptions> products = GetProductOptions(productID);
                        if (products != null && products.Count > 0)
                        {
                            if (products.Count <= 1)
                            {
                                if (ProductCollection != null)
                                {
                                    ProductCollection.Clear();
                                }
                                _skipEnteringForm = true;
                                Navigate("previous");
                            }
                            else
                            {
                                if (ProductCollection != null)
                                {
                                    ProductCollection.Clear();
                                }
                                // Set explicitly even though it was already reset at the start of
                                // the call.
                                _skipEnteringForm = false;
                                change = ViewChange.Skip;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a panel-type entry, a non-empty list clears the collection and returns
                // Skip. A null or empty list keeps Take.
                if (availableProductIDs != null && availableProductIDs.Count > 0)
                {
                    if (ProductCollection != null)
                    {
                        ProductCollection.Clear();
                    }

                    change = ViewChange.Skip;
                }
            }

            return change;
        }

        /// <summary>
        /// Get all product options available for the given base size.
        /// </summary>
        /// <param name="baseProductID">The base size to retrieve the product options.</param>
        /// <returns>The product options which are relevant to the baseProductID.</returns>
        protected virtual List<IProductOptions> GetProductOptions(string baseProductID)
        {
            // Starts empty, so callers get an empty list, not null, when the lookup finds nothing
            // or throws.
            List<IProductOptions> result = new List<IProductOptions>();

            try
            {
                // The application ID is read from the MultiPanelMenu key under the PanelsPrivate
                // section.
                string appID = Cfg.GetString(PANELS_CONFIG_ROOT, "MultiPanelMenu");

                IAdditionalAppOptions appOptions = AdditionalAppOptionsHelper.Instance.GetApplicationAdditionalAppOptions(appID, false);
                if (appOptions != null && appOptions.ProductOptionsList != null && appOptions.ProductOptionsList.Count > 0)
                {
                    // Exact string match on BaseSizeID; FindAll returns a new list, which is empty
                    // if nothing matches.
                    result = appOptions.ProductOptionsList.FindAll(item => item.BaseSizeID == baseProductID);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the configuration or options lookup is logged and swallowed,
                // and the empty result is returned.
                LoggingHelper log = new LoggingHelper("MultiplePanelsPanelSelectionControlle");
                log.LogErr("Error retrieving base products: {0}", ex);
            }

            return result;
        }
    }
}
