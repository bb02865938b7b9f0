/*
 * Drives a quantity-selection screen that covers several product categories. It works from a list
 * of per-product quantity records kept in the navigator State under "PreviewListForMoreSizes":
 * EnteringForm loads that list, and the quantity methods find records in it by product id through
 * GetMyInfo, adding a record the first time a quantity is set. EnteringForm therefore needs to run
 * before those methods. SaveClicked returns with the list left in State, while CancelClicked
 * removes it first.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.CommonForms;

namespace Velneto.DPS.Preview2
{
	public class FormMoreSizesSelectProductController : FormGenericSelectProductController, FormGenericSelectProduct.IController
	{
        #region VARIABLES
        private List<GenericSelectProductInfo> _genSelProdInfoList;// list of product quantities
        /// <summary>
        /// Cleared by each EnteringForm, set by any SetProductQty call, and exposed through
        /// AnyPendingQuantityChanges.
        /// </summary>
        private bool _anyChanges = false;

        /// <summary>
        /// ProductList scans these categories in this order to build the displayed list.
        /// </summary>
        private List<string> _moresizescategories = new List<string>() { ProductSetupHelper.CAT_SmallFormat, ProductSetupHelper.CAT_DPrints,
                                                                         ProductSetupHelper.CAT_5InchPrint, ProductSetupHelper.CAT_LargeFormat,
                                                                         ProductSetupHelper.CAT_Poster};
        #endregion  VARIABLES

        public FormMoreSizesSelectProductController(Navigator navigator)
            : base(navigator)
        {
            m_log.Source = "FormMoreSizesSelectProductController";
            m_Category = ProductSetupHelper.CAT_SmallFormat;//The 2x3 is technically in the small format category.
        }

        #region IController Interface
        public new List<string> ProductList
        {
            get
            {
                List<string> productList = new List<string>();
                foreach (string cat in _moresizescategories)
                {
                    List<string> prods = ProductSetupHelper.Instance.GetProductsAvailableByCategory(cat);
                    foreach (string prod in prods)
                    {
                        // Drops index-print, DVD and CD products and three named ids, and skips
                        // ids already added, so a product found in several categories is listed
                        // once.
                        if (!ProductSetupHelper.Instance.IsIndexPrintProduct(prod) && !ProductSetupHelper.Instance.IsDVDproduct(prod) && !ProductSetupHelper.Instance.IsCDproduct(prod) && prod != "DVDCoverSheet" && prod != "TargetCD" && prod != "VelnetoCDWithThumbnails" && -1 == productList.IndexOf(prod))
                        {
                            // Delayed-print products go in at index 1 once the list is non-empty,
                            // so each later one lands ahead of the earlier ones; for example, from
                            // [A, B], adding D1 then D2 gives [A, D2, D1, B].
                            if (ProductSetupHelper.Instance.IsProductInCategory(prod, ProductSetupHelper.CAT_DPrints) && productList.Count > 0)
                            {
                                productList.Insert(1, prod);//One is the delayed prints combo product, 0 is the 2X3 PaperProd
                            }
                            else
                            {
                                productList.Add(prod);
                            }
                        }
                    }
                }
                return productList;
            }
        }
        public new string GetProductQty(string prodId)
        {
            string qty = "0";

            GenericSelectProductInfo info = GetMyInfo(prodId);
            if (info != null)
            {
                qty = info.ProdQty.ToString();
            }

            return qty;
        }

        public new void SetProductQty(string prodId, string qty)
        {
            GenericSelectProductInfo info = GetMyInfo(prodId);
            if (info != null)
            {
                _anyChanges = true;
                info.ProdQty = int.Parse(qty);
            }
            else
            {
                _anyChanges = true;
                // For a new record, a quantity that does not parse falls back to 1.
                int q = 1;
                try
                {
                    q = int.Parse(qty);
                }
                catch (Exception)
                {
                }
                // The parsed quantity fills the count and the last two arguments, and the record
                // starts with AmbiguousQty false.
                info = new GenericSelectProductInfo(prodId, q, ProductSetupHelper.Instance.MaxCopiesForProduct(prodId), false, q, q);
                _genSelProdInfoList.Add(info);
            }
        }
        public new bool AmbiguousQtyEnabled(string prodId)
        {
            bool res = false;
            GenericSelectProductInfo info = GetMyInfo(prodId);
            if (info != null)
                res = info.AmbiguousQty;

            return res;
        }
        public new string GetProductMaxQty(string prodId)
        {
            // The product's copy limit is cut by HighestQty only when the record is ambiguous; for
            // example, a limit of 99 with HighestQty 4 gives "95".
            int maxQty = ProductSetupHelper.Instance.MaxCopiesForProduct(prodId);
            GenericSelectProductInfo info = GetMyInfo(prodId);
            if (info != null && info.AmbiguousQty)
                maxQty -= info.HighestQty;
            return maxQty.ToString();
        }
        public new string GetProductMinQty(string prodId)
        {
            // The minimum is zero unless the record is ambiguous, in which case it goes negative;
            // for example, HighestQty 4 gives "-4".
            int minQty = 0;
            GenericSelectProductInfo info = GetMyInfo(prodId);
            if (info != null && info.AmbiguousQty)
                minQty -= info.HighestQty;

            return minQty.ToString();
        }

        public void EnteringForm(bool bReentry)
        {
            _anyChanges = false;
            // When the key is absent, the list from the previous entry is kept.
            if (State.Contains("PreviewListForMoreSizes"))
            {
                _genSelProdInfoList = (List<GenericSelectProductInfo>)State["PreviewListForMoreSizes"];
            }
        }

        public bool AnyPendingQuantityChanges
        {
            get
            {
                return _anyChanges;
            }
        }

        public void SaveClicked()
        {
            HandlePrevious();
        }
        public void CancelClicked()
        { 
            //remove saved cnt list, like the Cancel button does in the previous page
            if (State.Contains("PreviewListForMoreSizes"))
            {
                // With the key removed, the next EnteringForm finds no list to load.
                State.Remove("PreviewListForMoreSizes");
            }
            HandlePrevious();
        }
        #endregion IController Interface
        #region INTERNAL METHODS
        /// <summary>
        /// Linear search that returns the first record whose ProductId matches, or null if there is
        /// none.
        /// </summary>
        private GenericSelectProductInfo GetMyInfo(string prodId)
        {
            foreach (GenericSelectProductInfo info in _genSelProdInfoList)
            {
                if (info.ProductId == prodId)
                {
                    return info;
                }
            }
            return null;
        }
        #endregion INTERNAL METHODS
                
    }
}
