/*
 * Decides whether the multi-panel paper selection step is shown, skipped past or passed through,
 * and loads its products. When device "APEXMetallicPosterLP" is disabled, `ShouldShowForm` makes
 * the preselected product current and redirects onward. Otherwise it restores categories and
 * cached product IDs from `State`. It then toggles `_navigatedContinue` so that the first visit
 * moves on, and the return visit computes the paper choices, going back when there are fewer than
 * two. `_showForm` and `_skipEnteringForm`, set in `ShouldShowForm`, gate whether `EnteringForm`
 * loads products on a background worker. `GetAvailablePaperProductIDs` maps the preselected base
 * size to product IDs and filters them per category.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.MainScreen;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion Usings

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// State preparer for MultiPanelPaperSelectionXLView.
    /// </summary>
    public class MultiPanelPaperSelectionController : PanelPaperSelectionController
    {
        /// <summary>
        /// Indicate whether to show this view or not.
        /// </summary>
        protected bool _showForm;

        /// <summary>
        /// Initializes a new instance of the MultiPanelPaperSelectionController class
        /// </summary>
        /// <param name="navigator">The Navigator object to navigate to the next state.</param>
        public MultiPanelPaperSelectionController(Navigator navigator)
            : base(navigator)
        { }

        /// <summary>
        /// Gets a value to indicates whether Exiting event should occur or not.
        /// </summary>
        /// <returns>ViewChange.Take to continue as normal, ViewChange.Skip to stay on this view.</returns>
        public override ViewChange ShouldShowForm()
        {
            // `_skipEnteringForm` is reset on every call so a value from an earlier pass cannot
            // suppress `EnteringForm`.
            ViewChange change = ViewChange.Take;
            _skipEnteringForm = false;

            // The cached list may be the same object stored under "available-product-ids". In that
            // case clearing it also empties that state entry, and the count check below then sees
            // zero.
            if (_availableProductIDs != null)
            {
                _availableProductIDs.Clear();
                _availableProductIDs = null;
            }

            if (EnablerManager.IsDeviceEnabled("APEXMetallicPosterLP"))
            {
                // Saved categories are moved back into "categories" once, and their key is
                // removed.
                if (State.Contains("saved_categories") && State["saved_categories"] != null)
                {
                    State["categories"] = State["saved_categories"];
                    State.Remove("saved_categories");
                }

                if (this.State.Contains("CategoryProductMap"))
                {
                    // `as` leaves the map null if the stored value has another type.
                    _categoryProductMap = this.State["CategoryProductMap"] as Dictionary<string, ProductAttributes>;
                }

                if (State.Contains("available-product-ids") && State["available-product-ids"] != null)
                {
                    _availableProductIDs = (List<string>)State["available-product-ids"];
                    // Only more than one cached ID keeps the view up (Skip). Old tiles are cleared
                    // so the reload in `EnteringForm` starts empty.
                    if (_availableProductIDs != null && _availableProductIDs.Count > 1)
                    {
                        if (ProductCollection != null)
                        {
                            ProductCollection.Clear();
                        }

                        change = ViewChange.Skip;
                    }
                }

                if (change == ViewChange.Take)
                {
                    // This is the return visit after an earlier "continue". The flag is cleared so
                    // the next visit is treated as a first arrival.
                    if (_navigatedContinue)
                    {
                        _navigatedContinue = false;
                        if (State.Contains("panel-paper-products-removed"))
                        {
                            State.Remove("panel-paper-products-removed");
                        }
                        if (_availableProductIDs == null)
                        {
                            _availableProductIDs = GetAvailablePaperProductIDs();

                            // Zero or one paper product leaves nothing to choose, so the flow goes
                            // back.
                            if (_availableProductIDs.Count <= 1)
                            {
                                Navigate("previous");
                            }
                            else
                            {
                                // The populate and completed handlers run synchronously here with
                                // null arguments, and `ProductCollection` is cleared between them.
                                PopulateProducts(null, null);
                                if (ProductCollection != null)
                                {
                                    ProductCollection.Clear();
                                }
                                PopulateProductsCompleted(null, null);

                                // The IDs are cached in `State` so later calls read them at the
                                // "available-product-ids" check instead of querying again.
                                State["available-product-ids"] = _availableProductIDs;

                                // The view stays (Skip), but `EnteringForm` will return early
                                // because products were already loaded above.
                                _skipEnteringForm = true;
                                change = ViewChange.Skip;
                            }
                        }
                        else
                        {
                            // A list left over from the cache (possibly emptied above) sends the
                            // flow back.
                            Navigate("previous");
                        }
                    }
                    else
                    {
                        // On first arrival the preselected product becomes current and the flow
                        // moves on. Setting `_navigatedContinue` makes the next call take the
                        // return-visit branch.
                        if (State.Contains("PreselectedProduct"))
                        {
                            State["CURRENTPRODUCTID"] = State["PreselectedProduct"];
                        }

                        _navigatedContinue = true;
                        Navigate("continue");
                    }
                }
                else if (_navigatedContinue)
                {
                    // A cached multi-ID list seen after a continue clears the flag and skips the
                    // reload in `EnteringForm`.
                    _navigatedContinue = false;
                    _skipEnteringForm = true;
                }
            }
            else
            {
                // With the device disabled the step is passed through, and neither flag is
                // touched.
                if (State.Contains("PreselectedProduct"))
                {
                    State["CURRENTPRODUCTID"] = State["PreselectedProduct"];
                }

                Redirect("continue");
            }

            // Skip means the view stays on screen, which is what `EnteringForm` checks.
            _showForm = change == ViewChange.Skip;
            return change;
        }

        /// <summary>
        /// Event handler for "previous" action and it will navigate to previous state on button click event.
        /// </summary>
        public override void HandlePrevious()
        {
            // Both multi-panel category keys are dropped. The base handler then resets
            // `_navigatedContinue` and clears `ProductCollection`.
            if (State.Contains("multi-panel-categories"))
            {
                State.Remove("multi-panel-categories");
            }

            if (State.Contains("multi-panel-category"))
            {
                State.Remove("multi-panel-category");
            }

            base.HandlePrevious();
        }

        /// <summary>
        /// Event handler to process "enter the form".
        /// </summary>
        public override void EnteringForm()
        {
            // Loading runs only when the last `ShouldShowForm` kept the view and did not already
            // populate it.
            if (!_showForm || _skipEnteringForm)
            {
                return;
            }

            // In cross-sell edit mode the key is consumed and the view steps back instead of
            // loading.
            if (State.Contains("cross-sell-edit-mode"))
            {
                this.State.Remove("cross-sell-edit-mode");
                this.Previous();
                return;
            }

            if (_dataProvider == null)
            {
                _dataProvider = CreateDataProvider();
            }

            if (_dataProvider != null)
            {
                // Old models are emptied before the worker refills the list.
                if (_dataProvider.ProductModelList != null)
                {
                    _dataProvider.ProductModelList.Clear();
                }
                TitleText = _dataProvider.Title;

                if (_dataProvider.ShowBusy)
                {
                    KioskBusyManager.Instance.IsBusy = true;
                    BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
                    IndeterminateProgress = true;
                    ViewBusy = true;
                }

                // The worker runs `PopulateProducts` off the calling thread, then
                // `PopulateProductsCompleted`, with no progress reporting or cancellation.
                BackgroundWorker m_PopulateProductsWaker = new BackgroundWorker();
                m_PopulateProductsWaker.WorkerReportsProgress = false;
                m_PopulateProductsWaker.WorkerSupportsCancellation = false;
                m_PopulateProductsWaker.DoWork += PopulateProducts;
                m_PopulateProductsWaker.RunWorkerCompleted += PopulateProductsCompleted;
                m_PopulateProductsWaker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Retrieves the available paper products.
        /// </summary>
        /// <returns>The information of available products.</returns>
        protected virtual List<string> GetAvailablePaperProductIDs()
        {
            List<string> availableProductIDs = new List<string>();

            // Step 1: to get the base products
            List<string> baseProductIDs = new List<string>();
            if (State.Contains("PreselectedProduct"))
            {
                // The preselected ID is matched as a `BaseSizeID` property value. Apostrophes are
                // doubled for the filter string, so O'X becomes 'O''X'.
                string baseProductID = (string)State["PreselectedProduct"];
                if (!String.IsNullOrEmpty(baseProductID))
                {
                    IRowCollectionBase productsCollection = (IRowCollectionBase)new BOFactory().GetBO("ProductPropertyCollection");

                    if (productsCollection != null)
                    {
                        StringBuilder query = new StringBuilder();
                        query.Append("PropertyValue = '");
                        query.Append(baseProductID.Replace("'", "''"));
                        query.Append("' AND PropertyName = 'BaseSizeID'");

                        string expression = query.ToString();

                        IRow[] productedProducts = productsCollection.GetRows(true, expression);
                        if (productedProducts != null)
                        {
                            foreach (IRow product in productedProducts)
                            {
                                // Empty and repeated product identifiers are skipped, so each base
                                // product is listed once.
                                string productID = product["ProductIdentifier"].ToString();
                                if (!string.IsNullOrEmpty(productID) && !baseProductIDs.Contains(productID))
                                {
                                    baseProductIDs.Add(productID);
                                }
                            }
                        }

                        // The collection is disposed once its rows are read.
                        productsCollection.Dispose();
                        productsCollection = null;
                    }
                }
            }

            // Step 2: to get available products with the base products
            try
            {
                // Without a "categories" entry, `category` stays null. The loop then throws, and
                // the catch below logs the error and returns whatever was collected.
                string[] category = null;
                if (State.Contains("categories") && State["categories"] != null)
                {
                    category = ExtractCategories(State["categories"].ToString());
                }

                string mediaType = string.Empty;
                if (State.Contains("media-type") && State["media-type"] != null)
                {
                    mediaType = State["media-type"].ToString();
                }

                // `_dataProvider` must already exist here, since it is used without a null check.
                string[] destinations = _dataProvider.GetDestinations(mediaType);

                // Each category is queried on its own, and IDs are added in first-seen order
                // without repeats.
                for (int i = 0; i < category.Length; i++)
                {
                    foreach (ProductSelectionItem product in _dataProvider.GetProducts(new string[] { category[i] },
                                                                                       mediaType,
                                                                                       destinations,
                                                                                       baseProductIDs.ToArray()))
                    {
                        if (!availableProductIDs.Contains(product.ProductID))
                        {
                            availableProductIDs.Add(product.ProductID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown. A short or empty result makes
                // `ShouldShowForm` navigate back.
                LoggingHelper log = new LoggingHelper("MultiPanelPaperSelectionController");
                log.LogErr("Error when getting available product IDs: {0}", ex);
            }

            return availableProductIDs;
        }
    }
}
