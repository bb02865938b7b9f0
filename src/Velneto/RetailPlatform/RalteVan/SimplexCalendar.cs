/*
 * Builds a calendar order as a series of separate single-page prints. Init creates one
 * TemplatePrint per consecutive numbered image in the folder and gives each its page number.
 * AddToShoppingCart hands the calendar's product attributes and modifiers to every print, then
 * adds the prints to the cart in order.
 */
namespace Velneto.RetailPlatform.RalteVan
{
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.ShoppingCart;
	using System.Collections.Generic;
	using System;

	class SimplexCalendar : Product
    {
        private List<TemplatePrint> _listPrints = null;

        public SimplexCalendar()
        { }

        public SimplexCalendar(string strProductID, string strDestination, int nPages)
            : base (strProductID, strDestination, nPages)
        {
        }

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

                _listPrints = new List<TemplatePrint>();

                // Create pages and put in the list - loop until a page is not found
                for (int i = 0; ++i <= 999; )
                {
                    if (!System.IO.File.Exists(strFolder + "\\" + i.ToString() + ".jpg"))
                        break;

                    // Each print gets the calendar's product, destination and page count plus its
                    // own page number i, and is initialized from the same folder.
                    TemplatePrint tp = new TemplatePrint(ProductID, Destination, NumberOfPagesInOrder, i);
                    tp.Init(strFolder);
                    _listPrints.Add(tp);
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while initializing the order from the zaldano files in folder \"{0}\". {1}", strFolder, ex.ToString());
                return false;
            }

            return true;	// Succeeded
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

                // The list is null until Init runs, and the foreach then throws into the catch
                // below. Prints are added one by one and the loop stops at the first failure;
                // prints already added stay in the cart.
                foreach (TemplatePrint print in _listPrints)
                {
                    // Every print is given the calendar-level attributes and modifiers before it
                    // adds itself.
                    print.ProductAttributes = _collProductAttributes;
                    print.ProductModifiers = _collProductModifiers;
                    if (!print.AddToShoppingCart(cart, mediaObj, strOnRampEnhanceMode))
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while adding the simplex calendar product to the shopping cart. {0}", ex.ToString());
                return false;
            }

            return true;    // Succeeded
        }
    }
}
