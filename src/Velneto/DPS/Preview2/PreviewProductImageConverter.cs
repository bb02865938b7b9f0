/*
 * Moves preview product images between a shopping cart and the preview screens, and writes the
 * user's choices back into the cart. Preview products are built from cart items through
 * InitPreviewProductImageFromShoppingCartItem and held as a list of lists. SortedPreviewProdList
 * and Convert2DListto1DList reorder or flatten them for display. After the user accepts, rejects
 * or changes quantities, UpdateShoppingCartFromPreviewProducts applies copy counts and removals to
 * the cart and then fills missing service levels. UpdateShoppingCartFromParentProduct strips
 * unaccepted images from a parent product such as an index print or CD. Most of the public methods
 * catch their own exceptions, logging some, so callers get a partial or unchanged result instead
 * of a throw.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Drawing.Drawing2D;

using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.BiometricIDImage;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Imaging.Transforms;


namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// Provides common methods for converting between a Shopping Cart and a list of PreviewProduct Lists.
    /// There is one version of SortedPreviewProdList() which should be used from moving standard edited product images 
    /// to front end.
    /// Convert2DListto1DList() can either include Index and CD products, or not.
    /// The cart is updated from the preview products by UpdateShoppingCartFromPreviewProducts and 
    /// UpdateShoppingCartFromParentProduct.
    /// </summary>
    public partial class PreviewProductImageConverter
    {
        /// <summary>
        /// Comparison used by SortedPreviewProdList. A null entry sorts before any non-null one,
        /// and two non-null entries are ordered by _productName through string.CompareTo, so "4x6"
        /// comes before "5x7".
        /// </summary>
        static int ComparePreviewProducts(PreviewProductImage x, PreviewProductImage y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    // If x is null and y is null, they're
                    // equal. 
                    return 0;
                }
                else
                {
                    
                    return -1;
                }
            }
            else
            {
                if (y == null)
                    return 1;
                else
                    return x._productName.CompareTo(y._productName);
            }

        }

        /// <summary>
        /// Returns a new list with the entries of prods reordered. Eligible products (no subspecs,
        /// with Edits, and not index print, CD or DVD) are grouped by their Edits.Source, in the
        /// order each source first appears, and each group is sorted by product name. All remaining
        /// entries follow in their original order. For example, A(source S1, "5x7"), B(S2, "4x6"),
        /// C(S1, "4x6") and D(index print) come back as C, A, B, D. The input list itself is not
        /// reordered.
        /// </summary>
        public static List<PreviewProductImage> SortedPreviewProdList(List<PreviewProductImage> prods)
        {
            List<PreviewProductImage> newlist = new List<PreviewProductImage>();

            try
            {
                // The first pass collects the distinct edit sources in order of first appearance.
                // The IndexOf check keeps a source shared by several products from producing a
                // second group.
                List<object> ImageEditsList = new List<object>();
                foreach (PreviewProductImage prod in prods)
                {
                    if ((prod._subspecs.Count <= 0) &&
                        (prod.Edits != null) &&
                        (!ProductSetupHelper.Instance.IsIndexPrintProduct(prod._productName)) &&
                        (!ProductSetupHelper.Instance.IsCDproduct(prod._productName)) &&
                        (!ProductSetupHelper.Instance.IsDVDproduct(prod._productName)) &&
                        (ImageEditsList.IndexOf(prod.Edits.Source) == -1))
                    {
                        ImageEditsList.Add(prod.Edits.Source);
                    }
                }
                foreach (object ProductImageEdits in ImageEditsList)
                {
                    List<PreviewProductImage> sublist = new List<PreviewProductImage>();
                    // For each collected source, the whole of prods is rescanned with the same
                    // eligibility test, so the work grows with the number of sources times the
                    // number of products.
                    foreach (PreviewProductImage prod in prods)
                    {
                        if ((prod._subspecs.Count <= 0) &&
                            (prod.Edits != null) &&
                            (!ProductSetupHelper.Instance.IsIndexPrintProduct(prod._productName)) &&
                            (!ProductSetupHelper.Instance.IsCDproduct(prod._productName)) &&
                            (!ProductSetupHelper.Instance.IsDVDproduct(prod._productName)) &&
                            (ProductImageEdits == prod.Edits.Source))
                        {
                            sublist.Add(prod);
                        }
                    }
                    sublist.Sort(ComparePreviewProducts);
                    foreach (PreviewProductImage prod in sublist)
                    {
                        newlist.Add(prod);
                    }
                }

                // Appends the products the grouping skipped (multipart, edit-less, index print,
                // CD, DVD) in their original order. The Contains check stops grouped products from
                // being added a second time.
                foreach (PreviewProductImage prod in prods)
                {
                    if (!newlist.Contains(prod))
                    {
                        newlist.Add(prod);
                    }
                }

                return newlist;
            }
            catch (System.Exception param)
            {
                // On any failure the error is logged and the partly built list is returned, so
                // entries may be missing from the result.
                LoggingHelper _logger = new LoggingHelper("PreviewProductImageConverter");
                _logger.LogErr("Exception caught sorting products.  This is bad!!");
            }

            return newlist;
        }

        /// <summary>
        /// Convert the 2D table of products to a one dimensional list of products.  Either 
        /// include the CD and index print products or not (your call).  If yes, then those
        /// elements in the 2D list will be combined with all the rest into one big list.  Otherwise,
        /// those products will be excluded from teh list.
        /// </summary>
        /// <param name="TwoDList"></param>
        /// <param name="IncludeIndexandCD"></param>
        /// <returns></returns>
        public static List<PreviewProductImage> Convert2DListto1DList(List<List<PreviewProductImage>> TwoDList, bool IncludeIndexandCD, BOFactory boFactory)
        {
            List<PreviewProductImage> newlist = new List<PreviewProductImage>();

            try
            {
                // Rows are walked in order and each row's items left to right, so the result keeps
                // row-major order. When IncludeIndexandCD is false, items whose _orderedproduct is
                // judged through boFactory to be a CD, DVD or index print product are left out.
                for (int i = 0; i < TwoDList.Count; i++)
                {
                    for (int j = 0; j < TwoDList[i].Count; j++)
                    {
                        // also build the list for CD/Index print
                        if (IncludeIndexandCD)
                        {
                            newlist.Add(TwoDList[i][j]);
                        }
                        else
                        {
                            if ((ProductSetupHelper.Instance.IsCDproduct(TwoDList[i][j]._orderedproduct, boFactory) == false) &&
                                (ProductSetupHelper.Instance.IsDVDproduct(TwoDList[i][j]._orderedproduct, boFactory) == false) &&
                                (ProductSetupHelper.Instance.IsIndexPrintProduct(TwoDList[i][j]._orderedproduct, boFactory) == false))
                            {
                                newlist.Add(TwoDList[i][j]);
                            }
                        }
                    }
                }
            }
            catch (System.Exception param)
            {
            }
            // Any exception was swallowed above, so this may be only the items added before the
            // failure.
            return newlist;
        }

        /// <summary>
        /// Convenience overload that creates a new BOFactory and passes false as the third
        /// argument.
        /// </summary>
        public static List<List<PreviewProductImage>> CreatePreviewProductsFromCart(IShoppingCart cart)
        {
            return CreatePreviewProductsFromCart(cart, new BOFactory(), false);
        }
        /// <summary>
        /// Same as the overload above, but uses the caller's factory.
        /// </summary>
        public static List<List<PreviewProductImage>> CreatePreviewProductsFromCart(IShoppingCart cart, IBOFactory bofactory)
        {
            return CreatePreviewProductsFromCart(cart, bofactory, false);
        }

        /// <summary>
        /// Fills a freshly created PreviewProductImage from one cart item. Acceptance comes from
        /// initiallyaccepted and the item starts unselected. The original, current and maximum
        /// makeover quantities all start at the item's NumberOfCopies. The item must be both an
        /// IProductInfo8 and a ProductInfo, since those casts are not guarded.
        /// </summary>
        private static void InitPreviewProductImageFromShoppingCartItem(IShoppingCart cart, IBOFactory bofactory, bool initiallyaccepted,
            IShoppingCartItem currentCartItem, string fulfilledprod, string orderedprod, PreviewProductImage newprod)
        {
            newprod._accepted = initiallyaccepted;
            newprod._selected = false;
            newprod._orderedproduct = orderedprod;
            newprod._maxqty = ProductSetupHelper.Instance.MaxCopiesForProduct(orderedprod);
            newprod._orgQty = currentCartItem.NumberOfCopies;
            newprod._currentqty = currentCartItem.NumberOfCopies;
            newprod._maxmakeoverqty = currentCartItem.NumberOfCopies;
            newprod._productUID = ((IProductInfo8)currentCartItem).ProductBO.Id.ToString();
            newprod.ProductInfoRecord = (ProductInfo)currentCartItem;
            newprod._pagenumber = -1;
            // The passport country comes from the customer attribute "country"; a missing
            // attribute leaves the field null.
            newprod._productPassportCountry = (string)cart.GetCustomerAttribute("country"); // get customer passport country

	      
        // Chooses the display name. Index prints show the ordered product. Products whose ordered
        // name starts with "PictureCD" may show a product named through a modifier. Everything
        // else shows the fulfilled product.
        if (ProductSetupHelper.Instance.IsIndexPrintProduct(orderedprod, bofactory) == true)
            {
                newprod._productName = orderedprod;
            }
            // handle the situation where we should display the CD image for another product
            else if (orderedprod.StartsWith("PictureCD") == true)
            {
	        // check each modifier to see if the user can see it, otherwise use the ordered product
                ArrayList modlist = currentCartItem.Modifiers.GetArrayList();

                bool foundprod = false;
                for (int modcount = 0; modcount < modlist.Count; modcount++)
                {
                    // Each modifier's text is looked up in the DPSPreview\ModifierToDisplayable
                    // config section, where the default "null" string means no mapping. The first
                    // modifier that has a mapping wins.
                    string useprod = Cfg.GetString("DPSPreview\\ModifierToDisplayable", modlist[modcount].ToString(), "null");
                    if (useprod != "null")
                    {
                        newprod._productName = useprod;
                        foundprod = true;
                        break;
                    }
                }
                // With no mapped modifier, the CD falls back to the fulfilled product name.
                if (foundprod == false)
                {
                 newprod._productName = fulfilledprod;
                }
            }
            else
            {
                newprod._productName = fulfilledprod;
            }
            // Duplex status is keyed on the fulfilled product, while the folded-card test uses the
            // ordered product. At most one of the two flags ends up true.
            if (ProductSetupHelper.Instance.IsDuplexPrintProduct(fulfilledprod) == true)
            {
                if (ProductSetupHelper.Instance.IsDuplexFoldedCardProduct(orderedprod, bofactory) == true)
                {
                    newprod._duplexproduct = false;
                    newprod._duplexgreetingcard = true;
                }
                else
                {
                    newprod._duplexproduct = true;
                    newprod._duplexgreetingcard = false;
                }
            }
            else
            {
                newprod._duplexproduct = false;
                newprod._duplexgreetingcard = false;
            }
            try
            {
                // The first input of the item, cast to ProductEdits, becomes the preview image. An
                // item with no inputs, or with an input of another type, leaves Image unset
                // because the exception is ignored.
                newprod.Image = (ProductEdits)((IProductInfo)currentCartItem)[0];
            }
            catch (System.Exception)
            {
            }
        }

        // return true if everything ok, false if an unrecoverable error occured
        // the UpdateQtyOnly is needed when a user hits cancel, and we don't want to delete any products
        public static bool UpdateShoppingCartFromPreviewProducts(IShoppingCart cart, List<List<PreviewProductImage>> previewprods)
        {
            return UpdateShoppingCartFromPreviewProducts(cart, previewprods, false);
        }
        /// <summary>
        /// For each preview product, accepted ones push their current quantity into the cart.
        /// Rejected ones either drop to zero copies (UpdateQtyOnly) or are removed from the cart.
        /// Passport items held in _biometricIDImage go through the IShoppingCartItem and
        /// IShoppingCart3 interfaces; everything else goes through ProductInfoRecord. When removal
        /// is allowed, a later pass fills in missing service levels. The result is true even after
        /// a logged failure in the update loop.
        /// </summary>
        public static bool UpdateShoppingCartFromPreviewProducts(IShoppingCart cart, List<List<PreviewProductImage>> previewprods,
            bool UpdateQtyOnly)
        {
            try
            {
                IDPhotoHelper _idphotohelper = new IDPhotoHelper();
                foreach (List<PreviewProductImage> list in previewprods)
                {
                    foreach (PreviewProductImage prod in list)
                    {
                        if (prod._accepted == true)
                        {
                            if (prod._biometricIDImage != null)
                            {
                                ((IShoppingCartItem)prod._biometricIDImage).NumberOfCopies = prod._currentqty;
                            }
                            else // not passport, so just update quantity
                            {
                                prod.ProductInfoRecord.NumberOfCopies = prod._currentqty;
                            }
                            // Multipart products (_multipartpagenum non-zero) carry their pages in
                            // _subspecs. Each page either takes the parent's quantity, keeps its
                            // own, or is removed.
                            if ((prod._multipartpagenum != 0)) 
                            {
                                // These products are aggregates of products--like id prints.  They all have the same qty.
                                // remove products if qty==0
                                foreach (PreviewProductImage subspecprod in prod._subspecs)
                                {
                                    // Since prod is already accepted here, this branch takes any
                                    // page never previewed, or whose quantity is zero or less, and
                                    // copies the parent's quantity onto it. For example, parent
                                    // quantity 3 and an unpreviewed page give that page 3 copies.
                                    if ((prod._accepted == true) &&
                                        ((!subspecprod._previewed) || (subspecprod._currentqty <= 0)))
                                    {
                                        // initially, or if user has zeroed it out, we accept and dispose of on sender the image
                                        subspecprod.ProductInfoRecord.NumberOfCopies = prod._currentqty;
                                    }
                                    else if (subspecprod._accepted == true)
                                    {
                                        //For pages 2 and above, we reset the number of copies to 1
                                        prod.ProductInfoRecord.NumberOfCopies = 1;
                                        // This comes after the parent's copies were set above, so
                                        // the parent ends at 1 copy whenever any previewed page
                                        // with a positive quantity is accepted. That page keeps
                                        // its own count, for example 4.
                                        subspecprod.ProductInfoRecord.NumberOfCopies = subspecprod._currentqty;
                                    }
                                    else // not accepted and already edited - remove it
                                    {
                                        // Reached only for a previewed page with a positive
                                        // quantity that the user did not accept.
                                        cart.RemoveProduct(subspecprod.ProductInfoRecord);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // if _accepted == false
                            if (UpdateQtyOnly == true)
                            {
                                // On this path rejected items stay in the cart with zero copies
                                // instead of being deleted.
                                if (prod._biometricIDImage != null)
                                {
                                    ((IShoppingCartItem)prod._biometricIDImage).NumberOfCopies = 0;
                                }
                                else
                                {
                                    prod.ProductInfoRecord.NumberOfCopies = 0;
                                }
                            }
                            else
                            {
                                if (prod._biometricIDImage != null)
                                {
                                    // this is a 4x6 photo, in a passport package - so we remove
                                    IShoppingCart3 cart3 = (IShoppingCart3)cart;
                                    // Passport items are removed as cart items, so the cart must
                                    // implement IShoppingCart3.
                                    cart3.RemoveItem((IShoppingCartItem)prod._biometricIDImage);
                                }
                                else  // all other products
                                {
                                    cart.RemoveProduct(prod.ProductInfoRecord);
                                }
                                if ((prod._multipartpagenum != 0)) // is multipart -- multipart prints only
                                {
                                    // These products are aggregates of products--like id prints.  They all have the same qty.
                                    foreach (PreviewProductImage subspecprod in prod._subspecs)
                                    {
                                        // Every page of a rejected multipart product is removed
                                        // along with its parent.
                                        cart.RemoveProduct(subspecprod.ProductInfoRecord);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // A failure part way through leaves earlier products already updated. The error is
                // logged without details, and the service-level step below still runs.
                LoggingHelper _logger = new LoggingHelper("PreviewProductImageConverter");
                _logger.LogErr("Exception caught updating cart for order.");
            }

            //just to be safe, not 100 percent sure this is necessary, but need to be safe:
            // Ensure that all the products have the smallest service level in the order
            if (UpdateQtyOnly == false)
            {
                // 7 acts as both the no-level-found marker and the upper bound. The scan keeps the
                // smallest service level below 7 other than 1: levels 1, 3 and 5 give 3, while
                // levels 1 and 7 leave it at 7 and skip the second pass.
                int onesl = 7;
                object sl = null;
                ProductInfo pi = null;
                IShoppingCartItem sci = null;

                for (int i = 0; i < cart.NumberOfProducts; i++)
                {
                    try
                    {
                        // Each position is read as a ProductInfo first. When that is null, the
                        // item is fetched through GetItemAt on the IShoppingCart5/IShoppingCart3
                        // interfaces instead.
                        pi = (ProductInfo)cart[i];
                        if(pi != null)
                        {
                            sl = pi.GetAttribute("servicelevel");
                        }
                        else
                        {
                            IShoppingCart5 cart5 = (IShoppingCart5)cart;
                            sci = ((IShoppingCart3)cart5).GetItemAt(i);
                            if(sci != null)
                            {
                                sl = sci.GetAttribute("servicelevel");
                            }
                        }
                        int nextonesl = 7;
                        if (sl != null)
                        {
                            // A servicelevel that is not a boxed int throws here, and the catch
                            // skips that item.
                            nextonesl = (int)sl;
                        }

                        if ((1 != nextonesl) &&
                            (nextonesl < onesl))
                        {
                            onesl = nextonesl;
                        }

                    }
                    catch (System.Exception d)
                    {
                    }
                }
                // The second pass sets the chosen level only on items with no servicelevel
                // attribute. Items that already have one, including 1, keep it.
                if (onesl != 7)
                {
                    for (int i = 0; i < cart.NumberOfProducts; i++)
                    {
                        try
                        {
                            pi = (ProductInfo)cart[i];
                            if (pi == null)
                            {
                                sci = ((IShoppingCart3)(IShoppingCart5)cart).GetItemAt(i);
                            }
                            // The object can either be in pi or sci at this point.
                            if(pi != null)
                            {
                                sl = pi.GetAttribute("servicelevel");
                                if (sl == null)
                                {
                                    pi.SetAttribute("servicelevel", onesl);
                                }
                            }
                            // sci
                            else if(sci != null)
                            {
                                sl = sci.GetAttribute("servicelevel");
                                if (sl == null)
                                {
                                    sci.SetAttribute("servicelevel", onesl);
                                }
                            }
                        }
                        catch (System.Exception e)
                        {
                        }
                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Removes from the parent product's inputs each image whose edits were accepted by no
        /// preview product sharing them. The first pass records, per Edits.BO.Id, whether any
        /// product with those edits is accepted, so one accepted copy keeps the image. For example,
        /// two products with edit id 12, one rejected and one accepted, leave id 12 marked true.
        /// Only products without subspecs and with Edits take part. Errors are logged with message
        /// and stack trace, and the result is true.
        /// </summary>
        public static bool UpdateShoppingCartFromParentProduct(PreviewProductImage parentprodinfo, List<PreviewProductImage> previewprods)
        {
            try
            {
                Hashtable imageedits = new Hashtable();
                // first pass to get all edits for all products in order
                foreach (PreviewProductImage prod in previewprods)
                {
                    if ((prod._subspecs.Count <= 0) &&
                        (prod.Edits != null))
                    {
                        if (imageedits.Contains(prod.Edits.BO.Id) == true)
                        {
                            // Accepted will die with a false.  If at least one image edits accepted is true,
                            // then all image edits state will return true.
                            if (((bool)imageedits[prod.Edits.BO.Id]) == false)
                            {
                                imageedits[prod.Edits.BO.Id] = prod._accepted;
                            }
                        }
                        else
                        {
                            imageedits.Add(prod.Edits.BO.Id, prod._accepted);
                        }
                    }
                }

                int numprodinparent = parentprodinfo.ProductInfoRecord.CurrentNumberOfInputs;
                foreach (PreviewProductImage prod in previewprods)
                {
                    // Uses the same filter as the first pass, so each looked-up Id is present in
                    // imageedits.
                    if ((prod._subspecs.Count <= 0) &&
                        (prod.Edits != null) &&
                        (((bool)imageedits[prod.Edits.BO.Id]) == false)) // and not accepted
                    {
                        // remove the image from the parent product
                        for (int pictureID = 0; pictureID < numprodinparent; pictureID++)
                        {
                            // Inputs are matched by the Id of their Source edits' business object;
                            // empty slots and inputs without a Source are skipped.
                            if ((parentprodinfo.ProductInfoRecord != null) &&
                                (parentprodinfo.ProductInfoRecord[pictureID] != null) &&
                                (((ProductEdits)parentprodinfo.ProductInfoRecord[pictureID]).Source != null) &&
                                (((ProductEdits)parentprodinfo.ProductInfoRecord[pictureID]).Source.BO.Id == prod.Edits.BO.Id))
                            {
                                parentprodinfo.ProductInfoRecord.RemoveInput((ProductEdits)parentprodinfo.ProductInfoRecord[pictureID]);
                                // Only the first matching input is removed for each rejected
                                // preview product.
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ee)
            {
                LoggingHelper _logger = new LoggingHelper();
                _logger.LogErr("Exception caught trying to update CD and/or index print images. " + ee.Message + ee.StackTrace);
            }

            return true;
        }

    }
}
