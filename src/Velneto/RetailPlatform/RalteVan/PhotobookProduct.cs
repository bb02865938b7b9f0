/*
 * Adds a photobook order to the cart as a single item instead of one product per page. Init reuses
 * the multi-page folder scan and bundle lookup. AddToShoppingCart creates the photobook item by
 * reflection and has it load itself from OrderFilePath with the MyOrderConverter converter. It
 * then adds the item under a new value of the group counter shared with MultiPageProduct. Both
 * properties are passed to the item's loader, so they need to be set before AddToShoppingCart.
 */
namespace Velneto.RetailPlatform.RalteVan
{
    using System;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.ShoppingCart;
	using Velneto.RetailPlatform.ShoppingCart.Conversion;

    class PhotobookProduct : MultiPageProduct
    {
        private IRalteVan _myDOC = null;
        private string _strOrderFilePath = "";

        public PhotobookProduct()
        {
        }

        public PhotobookProduct(string strProductID, string strDestination, int nPages)
            : base(strProductID, strDestination, nPages)
        {
        }

        public override bool Init(string strFolder)
        {
            // Only the base checks apply; the page list the base builds is used here just to
            // release sources in the finally block.
            if (!base.Init(strFolder))
                return false;

            return true;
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

                int nItemsAdded = 0;

                try
                {
                    // Create the main product
                    IShoppingCartItem pig = (IShoppingCartItem)Activator.CreateInstance(Type.GetType("Velneto.RetailPlatform.PhotoBook.PhotoBook, Velneto.RetailPlatform.PhotoBook, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"));

                    (pig as ILoadFromZaldanoOrder).LoadFromZaldanoOrder(MyOrderConverter, OrderFilePath, false);

                    pig.NumberOfCopies = Quantity;
                    // Increments the same static counter as MultiPageProduct, so photobooks and
                    // other multi-page products do not share a group number.
                    pig.MultiPageGroupNumber = ++MultiPageProduct._nMultiPageGroupNumber; //_nMultiPageGroupNumber is a static, shared number that is unique for each multi-page order

                    AddProductAttributesAndModifiers(pig);

                    // Finally add the product to the cart
                    ((IShoppingCart3)cart).AddItem(pig);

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
                    foreach (ProductPage pg in _listPages)
                    {
                        pg.DumpSourceObj();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception while adding the phoobook product to the shopping cart. {0}", ex.ToString());
                return false;
            }

            return true;    // Succeeded
        }

        public string OrderFilePath
        {
            get { return _strOrderFilePath; }
            set { _strOrderFilePath = value; }
        }

        public IRalteVan MyOrderConverter
        {
            get { return _myDOC; }
            set { _myDOC = value; }
        }
    }
}
