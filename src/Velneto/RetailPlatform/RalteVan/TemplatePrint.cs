using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.RalteVan
{
    /// <summary>
    /// Used for products that only use a single picture (template based products), such as collage prints, standard prints, 4x6 prints, wallet prints, stickers, etc.
    /// </summary>
    class TemplatePrint : Product
    {
        private int _nPageNumber;

         public TemplatePrint()
        {
        }

        /// <summary>
        /// Constructor to set various member variables.
        /// </summary>
        /// <param name="strProductID">ProductID to use for this product</param>
        /// <param name="strDestination">Destination to use for this product</param>
        /// <param name="nPages">Number of pages to use for this product</param>
        /// <param name="nPageNumber">Number of the page whose image this product uses</param>
        public TemplatePrint(string strProductID, string strDestination, int nPages, int nPageNumber)
            : base(strProductID, strDestination, nPages)
        {
            _nPageNumber = nPageNumber;
        }

        /// <summary>
        /// Take the information in this product class and create any information/files needed to create a product in the shoppging cart.  Then add the product to the shopping cart.
        /// </summary>
        /// <param name="cart">The shopping cart to which to add this product</param>
        /// <returns>true=Success</returns>
        public override bool AddToShoppingCart(IShoppingCart cart, InputMedia mediaObj, string strOnRampEnhanceMode)
        {
            if (cart == null)
            {
                _log.LogErr("Couldn't add the product with ID \"{0}\" to the shopping cart because the cart is null for elviro order in folder \"{1}\".", _strProductID, _strFolder);
                return false;
            }

            try
            {
                if (Destination.Length == 0)
                {
                    _log.LogErr("Couldn't add the product with ID \"{0}\" to the shopping cart because the destination is not set for elviro order in folder \"{1}\".", _strProductID, _strFolder);
                    return false;
                }

                //Count the number of products that have been added to the cart.
                //This allows us to clean up processing if anything goes wrong.
                int nProductCount = 0;

                try
                {
                    ProductInfo product = new ProductInfo(_strProductID, _strDestination);

                    //Set the number of copies.
                    product.NumberOfCopies = Quantity;

                    //Add product specific attributes and modifiers
                    AddProductAttributesAndModifiers(product, _listPages[0].ProductSpecificAttributes, _listPages[0].ProductSpecificModifiers);

                    //Create the ProductEdits object that will handle the edits for the product.
                    ProductEdits productEdits = _listPages[0].GetProductEdits(mediaObj, strOnRampEnhanceMode);
                    product.AddInput(productEdits);

                    CreateCTSFile(product);

                    cart.AddProduct(product);

                    //Increment the product count here so that the catch block will work correctly.
                    //If it is incremented after adding this product and an exception occurs while adding the
                    // second product then cleanup processing and logging will not occur correctly.
                    nProductCount++;

                }
                catch (Exception e)
                {
                    _log.LogErr("Exception when creating product \"{0}\" with destination \"{1}\" for order in folder file \"{2}\"): {3}",
                                _strProductID, _strDestination, _strFolder, e.ToString());

                    //Clean up.
                    for (; nProductCount > 0; nProductCount--)
                    {
                        cart.RemoveProduct(cart[cart.NumberOfProducts - 1]);
                    }
                    return false;
                }
                finally
                {
                    //Clean up copies of the source images
                    foreach (ProductPage page in _listPages)
                    {
                        page.DumpSourceObj();
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception while adding the product to the shopping cart. {0}", e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Find the image for this product's page in the order folder (strFolder) and create the page list from it.
        /// </summary>
        /// <param name="strFolder">Folder to load</param>
        /// <returns>true=Success</returns>
        public override bool Init(string strFolder)
        {
            //Check inputs.
            if ((strFolder == null) || (strFolder.Length == 0))
            {
                _log.LogErr("The path to the order's files is NULL or empty.");
                return false;
            }

            if (_nPageNumber <= 0)
            {
                _log.LogErr("The page number is invalid. page number = {0}", _nPageNumber);
                return false;
            }

            try
            {
                _strFolder = strFolder;

                //Each product only uses a single picture, and there will only ever be one of them.
                _listPages = new List<ProductPage>(1);

                string imgFileName = strFolder + "\\" + _nPageNumber.ToString() + ".jpg";
                if (File.Exists(imgFileName))
                {
                    ProductPage page = new ProductPage(imgFileName);
                    _listPages.Add(page);
                }
                else
                {
                    _log.LogErr("Could not find the image file for the Zaldano order in folder \"{0}\".", strFolder);
                    return false;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception while initializing the order from the zaldano files in folder \"{0}\". {1}", strFolder, e.ToString());
                return false;
            }

            return true;
        }
    }
}
