/*
 * Handles single-image print orders. Init accepts only the folder's 1.jpg and builds a one-page
 * list from it. AddToShoppingCart turns that page into one cart product carrying the page's
 * attributes, modifiers and image edits. Init must succeed first, because AddToShoppingCart reads
 * the first page of the list directly.
 */
namespace Velneto.RetailPlatform.RalteVan
{
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.ShoppingCart;
	using Velneto.RetailPlatform.ShoppingCart.Conversion;
	using System.Collections.Generic;
	using System;
	using System.IO;

	class PrintProduct : Product
    {
        public PrintProduct()
        {
        }

        public PrintProduct(string strProductID, string strDestination, int nPages)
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
                if (0 == Destination.Length)
                {
                    _log.LogErr("Couldn't add the product with ID \"{0}\" to the shopping cart because the destination is not set for elviro order in folder \"{1}\".", _strProductID, _strFolder);
                    return false;
                }

                // At most one item is added, so the rollback loop below removes either nothing or
                // that single product from the end of the cart.
                int nItemsAdded = 0;

                try
                {
                    // Create the product
                    ProductInfo pig = new ProductInfo(_strProductID, _strDestination);
                    pig.NumberOfCopies = Quantity;

                    // There is no separate main product here, so the single product takes the
                    // page-specific attributes and modifiers directly.
                    AddProductAttributesAndModifiers(pig, _listPages[0].ProductSpecificAttributes, _listPages[0].ProductSpecificModifiers);

                    // Any page rotation comes along as a reorient edit inside the returned edits.
                    ProductEdits peg = _listPages[0].GetProductEdits(mediaObj, strOnRampEnhanceMode);
                    pig.AddInput((IConvertProductInput)peg);

                    cart.AddProduct(pig);
                    ++nItemsAdded;
                }
                catch (System.Exception ex)
                {
                    _log.LogErr("Exception when creating product \"{0}\" with destination \"{1}\" for order in folder file \"{2}\"): {3}", _strProductID, _strDestination, _strFolder, ex.ToString());
                    for (; 0 < nItemsAdded; nItemsAdded--)
                    {
                        cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
                    }
                    return false;
                }
                finally // Finally get rid of the source objects
                {
                    // Releases the cached image source whether the add succeeded or failed.
                    foreach (ProductPage pg in _listPages)
                    {
                        pg.DumpSourceObj();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while adding the product to the shopping cart. {0}", ex.ToString());
                return false;
            }

            return true;    // Succeeded
        }

        // Initialize the order with the files in the specified folder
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

                // Capacity 1 because only the first image is used; any other numbered files in the
                // folder are ignored.
                _listPages = new List<ProductPage>(1);

                // Only 1.jpg is probed; unlike MultiPageProduct there is no page count check and
                // no bundle lookup.
                string strImageFilepath = strFolder + "\\1.jpg";
                if (File.Exists(strImageFilepath))
                {
                    ProductPage pg = new ProductPage(strImageFilepath);
                    _listPages.Add(pg);
                }
                else
                {
                    _log.LogErr("Could not find the image file for the Zaldano order in folder \"{0}\".", strFolder);
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while initializing the order from the zaldano files in folder \"{0}\". {1}", strFolder, ex.ToString());
                return false;
            }

            return true;	// Succeeded
        }
    }
}
