/*
 * Drives a drill-down picker over photo-gift products. EnteringForm loads the sorted members of
 * the product group named in State, SaveSelectedProductOnStack descends into the chosen entry's
 * own product list, and RemoveSelectedProductOnStack climbs back out. The current list, index and
 * product name are shared by the paging, lookup and navigation members, while two stacks hold the
 * parent names and page indexes in step. HandleAction sets "CURRENTPRODUCTID" only for products
 * with images before navigating on, and that key is removed both on entry and on going back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.PhotoGiftingSupport;
using Velneto.PM.AppObjects;
using ProductType = Velneto.PM.PhotoGiftingSupport.ProductType;


namespace Velneto.PM.Views.Products
{
    class FormSelectPhotoGiftProductController : KioskFormController, FormSelectPhotoGiftProduct.IController
    {
        LoggingHelper _logger;
        private Velneto.PM.PhotoGiftingSupport.PhotoGiftingSupport _photoGiftInstance; // Used to check if this product is configured
        private List<String> _productList;
        private int _productIndex;
        string productGroup;
        string _currentProduct;

        /// <summary>
        /// Pushed and popped together with selectedPageIndex, so both hold the same count; an empty
        /// stack means the list shown is the top-level product group.
        /// </summary>
        Stack<string> selectedProductList = new Stack<string>();
        Stack<int> selectedPageIndex = new Stack<int>();

        private enum ParentType { ProductGroup = 0, Product };

        public FormSelectPhotoGiftProductController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSelectPhotoGiftProductController");
            _photoGiftInstance = Velneto.PM.PhotoGiftingSupport.PhotoGiftingSupport.Instance;
        }

        /// <summary>
        /// Must run before the paging and lookup members, since they read the _productList set
        /// here; _currentProduct starts as the group name.
        /// </summary>
        public void EnteringForm()
        {
            // Remove current checkout product ID, to avoid accidental purchases
            if (State.Contains("CURRENTPRODUCTID"))
            {
                State.Remove("CURRENTPRODUCTID");
            }

            productGroup = State["PhotoGiftingProductGroup"] as string;
            _productList = new List<string>(_photoGiftInstance.GetSortedMembersInProductGroup(productGroup).Values);
            _currentProduct = productGroup;
        }

        public int ProductIndex
        {
            get { return _productIndex; }
            set { _productIndex = value; }
        }

        /// <summary>
        /// Opens the entry at ProductIndex, so that index must be set first; e.g. with index 2, the
        /// index and the old current name are pushed, the entry at 2 becomes current and its own
        /// sub-list replaces _productList.
        /// </summary>
        public void SaveSelectedProductOnStack()
        {
            selectedPageIndex.Push(ProductIndex);
            selectedProductList.Push(_currentProduct);
            _currentProduct = _productList[ProductIndex];
            _productList = new List<string>(_photoGiftInstance.GetSortedMembersInProductList(_currentProduct).Values);
        }

        public void RemoveSelectedProductOnStack()
        {
            if (selectedProductList.Count > 0)
            {
                _productIndex = selectedPageIndex.Pop();
                _currentProduct = selectedProductList.Pop();
                // An empty stack after popping means the restored name is the group name from
                // EnteringForm, which needs the group lookup rather than the product-list lookup.
                if (selectedProductList.Count == 0)
                    _productList = new List<string>(_photoGiftInstance.GetSortedMembersInProductGroup(_currentProduct).Values);
                else
                    _productList = new List<string>(_photoGiftInstance.GetSortedMembersInProductList(_currentProduct).Values);
            }
        }

        public bool MoreAttributesOnStack
        {
            get { return selectedProductList.Count > 0; }
        }
        /// <summary>
        /// True when the named product has a non-empty ProductList, that is, an entry
        /// SaveSelectedProductOnStack can descend into.
        /// </summary>
        public bool MoreAttributes(string productName)
        {
            ProductType product = _photoGiftInstance.FindProduct(productName);
            return product.ProductList != null && product.ProductList.Length > 0;
        }

        /// <summary>
        /// Returns the number of products in the current product group
        /// </summary>
        public int NumProductsInProductGroup
        {
            get { return _productList.Count; }
        }

        public List<String> ProductsOnPage(int pageIndex, int pageCount)
        {
            List<string> selectedProduct = new List<string>();
            // Pages are zero-based; e.g. pageIndex 1 and pageCount 4 with 6 products gives start 4
            // and an end clamped from 8 to 6, so items 4 and 5 are returned; a page past the end
            // returns an empty list.
            int startProductIndex = (pageIndex * pageCount);

            int eachPageItemIndex;
            int totalNumItemsToDisplay = startProductIndex + pageCount;
            if (totalNumItemsToDisplay > _productList.Count)
                totalNumItemsToDisplay = _productList.Count;

            for (eachPageItemIndex = startProductIndex; eachPageItemIndex < totalNumItemsToDisplay; eachPageItemIndex++)
            {
                selectedProduct.Add(_productList[eachPageItemIndex]);
            }
            return selectedProduct;
        }

        /// <summary>
        /// Returns the current product group's description key (for review screen)
        /// </summary>
        public string ProductGroupDescriptionKey
        {
            get { return _photoGiftInstance.FindProductGroup(productGroup).DescriptionKey; }
        }

        public void GetProductInfo(string productName, ref string price, ref string iconKey, ref string descKey)
        {
            ProductType product = _photoGiftInstance.FindProduct(productName);
            price = GetPrice(productName);
            iconKey = product.IconKey;
            descKey = product.DescriptionKey;
        }

        private string GetPrice(string productName)
        {
            // Only products with no members of their own get a price; a product with a sub-list
            // returns null.
            if (_photoGiftInstance.GetSortedMembersInProductList(productName).Count == 0)
            {
                // Falls back to "EIA" when State has no "Destination".
                string destination = "EIA";
                if (State.Contains("Destination"))
                    destination = State["Destination"] as string;
                PriceableItem priceableItem = PricingHelper.GetPriceableItem(productName, destination);
                if (priceableItem == null)
                {
                    return null;
                }
                int stdPriceTier = 0,
                    stdPriceIndex = 0;
                decimal listPrice = 0,
                        disPrice = 0;
                // Only price band 0 is read, and its list price decides whether a formatted price
                // or null is returned.
                priceableItem.GetPriceBandInfo(0, ref stdPriceTier, ref stdPriceIndex, ref listPrice, ref disPrice);
                if (listPrice == 0) // Then this is not a price product and the price should not be displayed
                {
                    return null;
                }
                else
                {
                    return PricingHelper.FormatAmount(listPrice);
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Handle the next action
        /// </summary>
        public override void HandleAction()
        {
            // Relies on ProductIndex having been set to a position in the current _productList.
            string product = _productList[_productIndex];
            ProductType prod = _photoGiftInstance.FindProduct(product);

            if (!NeedsImage(prod))
            {
                Navigate("continue_no_images");
            }
            else
            {
                // The no-images branch leaves the ID absent, as EnteringForm removed it.
                State["CURRENTPRODUCTID"] = product;
                Navigate("continue");
            }
        }

        public override void HandlePrevious()
        {
            // Clears the checkout product ID so a choice made here does not stay in State after
            // going back.
            if (State.Contains("CURRENTPRODUCTID"))
                State.Remove("CURRENTPRODUCTID");

            base.HandlePrevious();
        }

        /// <summary>
        /// Check to see if the product instance has attached images.
        /// </summary>
        private bool NeedsImage(ProductType product)
        {
            return product.Images != null && product.Images.Length > 0;
        }

        public string ProductListName(int productListIndex)
        {
            return _productList[productListIndex];
        }
    }
}
