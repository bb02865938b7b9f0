/*
 * Base for document controllers. It adds three things: a letter-size mode found during the content
 * check, a rule that hides the option once the task cart holds a product, and a helper that finds
 * which destinations can price given products. CheckContent sets _letterSizeMode and
 * SetStateValues later copies it into UI state, so CheckContent has to run first for the state to
 * match the current catalog.
 */
using System;
using System.Collections.Generic;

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
    [CLSCompliant(false)]
    public class DocumentApplicationControllerBase : ApplicationControllerBase
    {
        #region Data Members
        private const string LetterSizeStateKey = "letter-size-mode";
        protected bool _letterSizeMode = false;
        #endregion

        #region Override methods
        protected override bool CheckContent()
        {
            // The flag is reset on every check so that a letter-size result from an earlier call
            // cannot remain after the catalog changes.
            _letterSizeMode = false;

            // now check for in-stock content and the document categories
            bool foundContent = CheckContent(false);

            // we're going to cash out early if we don't find any doc blackbooks.  this could have
            // some performance payback if this is a db of similar size to the full db
            if (foundContent)
            {
                IRowCollection catRows = null;  // don't forget to dispose.

                try
                {
                    IBOFactory boFactory = new BOFactory();
                    // Loads the category-to-product cross-reference collection, which is then
                    // filtered to the letter document category.
                    catRows = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);

                    IRow[] letterCatRows = catRows.GetRows(true, "CategoryName = 'ProdCat_LetterDocumentProducts'");
                    if (letterCatRows.Length > 0)
                    {
                        Availability productAvailability = Availability.Enabled;

                        foreach (IRow row in letterCatRows)
                        {
                            string productID = row["ProductIdentifier"].ToString();

                            // The first Enabled letter product turns on letter-size mode and ends
                            // the loop. If none is enabled, the mode stays off.
                            productAvailability = GetAvailabilityForProduct(null, productID, "letterDocProd");

                            if (productAvailability == Availability.Enabled)
                            {
                                _letterSizeMode = true;
                                break;
                            }
                        }

                    }
                }
                catch (Exception exc)
                {
                    // A failure here is logged and only leaves the flag as it was. foundContent is
                    // unaffected.
                    _log.LogErr("Exception in CheckContent(): {0}", exc.ToString());
                }
                finally
                {
                    if (catRows != null) catRows.Dispose();
                }
            }

            // The letter-size lookup never changes the result; only the base content check decides
            // it.
            return foundContent;
        }

        protected override bool CheckOther()
        {
            // Check that the cart is not full
            ISession taskSession = SessionManager.Instance.GetTaskSession(System.Guid.Empty);
            if (taskSession != null)
            {
                // There will not be a cart object if this is the first product being selected
                MIKE mike = taskSession.GetBusinessObject("mike") as MIKE;
                if (mike != null)
                {
                    IProductInstance[] products = mike.GetSelectedProducts();
                    // One selected product is enough to hide the option. A missing session, a
                    // missing "mike" object or a null product array all count as an empty cart.
                    if (products != null && products.Length > 0)
                    {
                        //If the cart is full, return false
                        return false;
                    }
                }
            }
            //The Cart is not full, return true
            return true;

        }

        protected override void SetStateValues(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            base.SetStateValues(state);

            // Writing true, or removing the key, keeps a letter-size flag left by an earlier state
            // from carrying into a task where the mode is off.
            if (_letterSizeMode)
                state[LetterSizeStateKey] = true;
            else if (state.Contains(LetterSizeStateKey))
            {
                state.Remove(LetterSizeStateKey);
            }
        }

        #endregion // Override methods

        #region Other methods
        /// <summary>
        /// Returns each destination, once and in first-seen order, for which at least one of the
        /// products has a priceable item. A failing lookup for one product and destination pair is
        /// logged and skipped, so it does not end the search.
        /// </summary>
        protected virtual List<string> GetAvailableDestinations(ProductSelectionList products, List<string> destinations)
        {
            List<string> availableDestinationList = new List<string>();

            foreach (ProductSelectionItem product in products)
            {
                foreach (string destination in destinations)
                {
                    try
                    {
                        PriceableItem priceableItem = PricingHelper.GetPriceableItem(product.ProductID, destination);
                        if (priceableItem != null && !availableDestinationList.Contains(destination))
                        {
                            availableDestinationList.Add(destination);
                        }
                    }
                    catch (Exception exc)
                    {
                        if (string.IsNullOrEmpty(destination))
                        {
                            _log.LogWarn("Error GetPriceableItem: invalid destination");
                        }
                        else
                        {
                            _log.LogWarn("Error GetPriceableItem ID: " + exc.Message);
                        }
                    }
                }
            }
            return availableDestinationList;
        }
        #endregion
    }
}
