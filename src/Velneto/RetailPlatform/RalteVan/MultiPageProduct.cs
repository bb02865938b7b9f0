/*
 * Turns a folder of numbered page images into one bundled multi-page product in the shopping cart.
 * Init must run first: it loads 1.jpg, 2.jpg and so on up to the first gap, and checks the count
 * against the order. It also looks up the bundle definition to get the bundle group, the page
 * product identifier and how many pages the bundle holds, plus an extra-page identifier when the
 * order is longer. AddToShoppingCart then adds a main product and one product per page, all tied
 * by one group number, and removes them again if anything throws.
 */
namespace Velneto.RetailPlatform.RalteVan
{
    using Velneto.RetailPlatform.BusinessObjects;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.ShoppingCart;
	using Velneto.RetailPlatform.ShoppingCart.Conversion;
	using System.Collections.Generic;
	using System;
	using System.IO;

	public class MultiPageProduct: Product
    {
        private string _strPageProductID = "";
        /// <summary>
        /// Shared by every instance and subclass; each main product pre-increments it so that its
        /// pages can reuse the new value as their group number.
        /// </summary>
        protected static int _nMultiPageGroupNumber = 0;
        private string _strAdditionalPageIdentifier = "";
        /// <summary>
        /// Filled from the bundle row's BundleGroupId by Init; stays -1 until then.
        /// </summary>
        private int _nBundleGroup = -1;
        private BOFactory _BOFactory = new BOFactory();
        /// <summary>
        /// Largest number of pages that use the bundle's own page product; read from the bundle
        /// row's Quantity and at least 1 after a successful Init.
        /// </summary>
        private int _nMaxPagesInBundle = 0;

        public MultiPageProduct()
        {
        }

        public MultiPageProduct(string strProductID, string strDestination, int nPages)
            : base(strProductID, strDestination, nPages)
        {
        }

        public override bool AddToShoppingCart(IShoppingCart cart, InputMedia mediaObj, string strOnRampEnhanceMode)
        {
            //Sanity check
            if (null == cart)
            {
                _log.LogErr("Couldn't add the product with ID \"{0}\" to the shopping cart because the cart is null for elviro order in folder \"{1}\".", _strProductID, _strFolder);
                return false;
            }

            try
            {
                // An empty destination fails before anything is put in the cart, so no rollback is
                // needed here.
                if (0 == Destination.Length)
                {
                    _log.LogErr("Couldn't add the product with ID \"{0}\" to the shopping cart because the destination is not set for elviro order in folder \"{1}\".", _strProductID, _strFolder);
                    return false;
                }

                // Counts the products placed in the cart, so the catch below can remove exactly
                // that many from the end of the cart.
                int nItemsAdded = 0;

                try
                {
                    // Create the main product
                    ProductInfo pig = new ProductInfo(_strProductID, _strDestination);
                    pig.NumberOfCopies = Quantity;
                    // Pre-increment, so the first multi-page product in the process gets 1, the
                    // next gets 2, and so on.
                    pig.MultiPageGroupNumber = ++MultiPageProduct._nMultiPageGroupNumber; //_nMultiPageGroupNumber is a static, shared number that is unique for each multipage order
                    AddProductAttributesAndModifiers(pig);

                    // Set the bundle group id
                    IProductInfo2 pig2 = (IProductInfo2)pig;
                    // pig2 keeps referring to the main product after pig is reused for the pages,
                    // and it receives the bundle parts once the loop ends.
                    pig2.BundleGroupId = _nBundleGroup;

                    // Finally add the product to the cart
                    cart.AddProduct(pig);

                    ++nItemsAdded;

                    // Now add all the pages
                    IProductInfo2[] productBundles = new IProductInfo2[Math.Min(NumberOfPagesInOrder, _nMaxPagesInBundle)];
                    for (int i = 0; i < NumberOfPagesInOrder; ++i)
                    {
                        if (i < productBundles.Length)
                        {
                            pig = new ProductInfo(_strPageProductID, _strDestination);
                            productBundles[i] = (IProductInfo2)pig;
                        }
                        else
                        {
                            pig = new ProductInfo(_strAdditionalPageIdentifier, _strDestination);
                        }
                        pig.NumberOfCopies = Quantity;
                        // Reads the static after the increment above, so every page carries the
                        // same number as its main product.
                        pig.MultiPageGroupNumber = _nMultiPageGroupNumber; // Pages share the group number of the main product
                        // Each page gets its own page-specific attributes and modifiers, while the
                        // main product got only the product-level ones.
                        AddProductAttributesAndModifiers(pig, _listPages[i].ProductSpecificAttributes, _listPages[i].ProductSpecificModifiers);

                        ProductEdits peg = _listPages[i].GetProductEdits(mediaObj, strOnRampEnhanceMode);
                        pig.AddInput((IConvertProductInput)peg);

                        CreateCTSFile(pig);

                        // Finally add the product to the cart
                        cart.AddProduct(pig);
                        ++nItemsAdded;
                    }
                    // Bundle parts are attached to the main product only after every page is in
                    // the cart; if this call throws, the catch still removes all pages and the
                    // main product.
                    pig2.AddBundleParts(productBundles);
                }
                catch (System.Exception ex)
                {
                    _log.LogErr("Exception when creating product \"{0}\" with destination \"{1}\" for order in folder file \"{2}\"): {3}", _strProductID, _strDestination, _strFolder, ex.ToString());
                    // Removes from the end of the cart, one item per count, relying on the items
                    // just added being the last ones.
                    for (; 0 < nItemsAdded; nItemsAdded--)
                    {
                        cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
                    }
                    return false;
                }
                finally // Finally get rid of the source objects
                {
                    // Runs on success and on failure, releasing each page's cached source so the
                    // next call creates it again.
                    foreach (ProductPage pg in _listPages)
                    {
                        pg.DumpSourceObj();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while adding the multi-page product to the shopping cart. {0}", ex.ToString());
                return false;
            }

            return true;    // Succeeded
        }

        // Initialize the order with the files in the specified folder
        // Inheriting classes must call this someone in their implemetation of Init()
        public override bool Init(string strFolder)
        {
            //Sanity check
            if (null == strFolder || 0 == strFolder.Length)
            {
                _log.LogErr("The path to the order's files is NULL or empty.");
                return false;
            }

            try
            {
                _strFolder = strFolder;

                _listPages = new List<ProductPage>();

                // Create pages and put in the list - loop until a page is not found
                for (int i = 0; ++i <= 999; )
                {
                    string strImageFilepath = strFolder + "\\" + i.ToString() + ".jpg";
                    if (!System.IO.File.Exists(strImageFilepath))
                        break;

                    ProductPage pg = new ProductPage(strImageFilepath);
                    _listPages.Add(pg);
                }

                if (0 >= NumberOfPagesFound)
                {
                    _log.LogErr("Could not find any pages for the Zaldano order in folder \"{0}\".", strFolder);
                    return false;
                }
                else
                {
                    _log.LogInfo("The total number of pages found for zaldano order in folder \"{0}\" is {1}.", strFolder, NumberOfPagesFound);
                }

                // A count of zero or less means the order gave none, so the found count is taken;
                // otherwise the two must agree exactly.
                if (0 >= NumberOfPagesInOrder)
                    NumberOfPagesInOrder = NumberOfPagesFound;
                else
                {
                    // Check if the number of pages found match the expected number
                    if (NumberOfPagesFound != NumberOfPagesInOrder)
                    {
                        _log.LogErr("The Zaldano order in file \"{0}\" has {1} pages and we were expecting {2}.", strFolder, NumberOfPagesFound, NumberOfPagesInOrder);
                        return false;
                    }
                }

                // Use the business object to get the ProductBundle for the BundleName = "_strProductID" & Destination = "_strDestination"
                IRowCollectionBase BundleCollection;
                BundleCollection = (IRowCollectionBase)_BOFactory.GetBO("ProductBundleCollection");
                // Both values are escaped so that a quote inside an identifier cannot end the
                // literal early.
                string filter = "BundleName = '" + EscapeFilterValue(_strProductID) + "' AND Destination = '" + EscapeFilterValue(_strDestination) + "'";
                IRow[] foundBundles = BundleCollection.GetRows(true, filter);
                if (null == foundBundles || 0 == foundBundles.Length)
                {
                    _log.LogErr("No ProductBundle business object matching filter \"{0}\" for product \"{1}\" in zaldano order in folder \"{2}\"", filter, _strProductID, strFolder);
                    return false;
                }

                // Exactly one row is required, because one page product identifier and one
                // quantity apply to every page.
                if (1 < foundBundles.Length)
                {
                    _log.LogErr("Multiple ProductBundle business objects returned for filter \"{0}\" (expected only 1 ProductBundle object -- i.e., all pages same type) for product \"{1}\" in zaldano order in folder \"{2}\".", filter, _strProductID, strFolder);
                    return false;
                }

                // Get the BundlegroupId (expect just one found row because this is a multi-page product
                _nBundleGroup = (int)foundBundles[0]["BundleGroupId"];

                // Get the page ID
                _strPageProductID = foundBundles[0]["ProductIdentifier"] as string;
                if (null == _strPageProductID || 0 == _strPageProductID.Length)
                {
                    _log.LogErr("ProductBundle business object returned for filter \"{0}\" has null or empty page identifier product \"{1}\" in zaldano order in folder \"{2}\".", filter, _strPageProductID, _strFolder);
                    return false;
                }

                _nMaxPagesInBundle = (int)foundBundles[0]["Quantity"];
                if (1 > _nMaxPagesInBundle)
                {
                    _log.LogErr("ProductBundle business object returned for filter \"{0}\" has quantity {1} for product \"{2}\" in zaldano order in folder \"{3}\")", filter, _nMaxPagesInBundle, _strProductID, _strFolder);
                    return false;
                }

                // The extra-page identifier is looked up only when needed. An order within the
                // bundle quantity succeeds even if the product has no
                // AdditionalPageProductIdentifier property.
                if (NumberOfPagesInOrder > this._nMaxPagesInBundle )
                {
                    //need additional page product, get that:
                    IRowCollectionBase collectionPG = (IRowCollectionBase)_BOFactory.GetBO("ProductPropertyCollection");
                    string filter2 = "ProductIdentifier = '" + EscapeFilterValue(_strProductID) + "' AND Destination = '" + EscapeFilterValue(_strDestination) + "' AND PropertyName = 'AdditionalPageProductIdentifier'";
                    IRow[] foundRows = collectionPG.GetRows(true,filter2);
                    if (null == foundRows || 0 == foundRows.Length)
                    {
                        _log.LogErr("No ProductProperty business object matching filter \"{0}\" for product \"{1}\" in zaldano order in folder \"{2}\". Order has more pages than allowed in product.", filter2, _strProductID, _strFolder);
                        return false;
                    }

                    if (1 < foundRows.Length)
                    {
                        _log.LogErr("Multiple ProductProperty business objects returned for filter \"{0}\" (expected only 1 ProductProperty object -- i.e., all additional pages same type) for product \"{1}\" in zaldano order in folder \"{2}\"", filter2, _strProductID, _strFolder);
                        return false;
                    }

                    // Get the AdditionalPageProductIdentifier
                    _strAdditionalPageIdentifier = foundRows[0]["PropertyValue"] as string;
                    if (null == _strAdditionalPageIdentifier || 0 == _strAdditionalPageIdentifier.Length)
                    {
                        _log.LogErr("ProductProperty business object returned for filter \"{0}\" has null or empty property value for product \"{1}\" in zaldano order in folder \"{2}\". Order has more pages than allowed in product.", filter2, _strProductID, _strFolder);
                        return false;
                    }

                }

            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while initializing the order from the zaldano files in folder \"{0}\". {1}", strFolder, ex.ToString());
                return false;
            }

            return true;	// Succeeded
        }

        // Doubles single quotes so a value can be placed inside a quoted filter literal
        private static string EscapeFilterValue(string strValue)
        {
            // Example: it's becomes it''s. A null is returned unchanged, and when concatenated
            // into the filter it adds nothing, leaving an empty literal.
            if (null == strValue)
                return strValue;

            return strValue.Replace("'", "''");
        }
    }
}
