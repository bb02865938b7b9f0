/*
 * Turns each product of a shopping cart into a one-element list of preview products. Items are
 * read only through IShoppingCart3; a cart that isn't one, or an item that isn't an IProductInfo,
 * contributes nothing. Each item is built under its own try, so a failing item is logged and left
 * out while the rest go on, and the result may hold fewer lists than the cart has products.
 */
using System;
using System.Collections.Generic;

using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// The cart to preview products part of the converter: one list a product of the cart, holding the preview
    /// product of that product (its first picture, its quantity, whether it may be edited, cropped, re-sized).
    /// </summary>
    public partial class PreviewProductImageConverter
    {
        public static List<List<PreviewProductImage>> CreatePreviewProductsFromCart(IShoppingCart cart, IBOFactory bofactory, bool initiallyaccepted)
        {
            List<List<PreviewProductImage>> result = new List<List<PreviewProductImage>>();

            // The index drives GetItemAt and is also written into the error log.
            for (int index = 0; index < cart.NumberOfProducts; index++)
            {
                IShoppingCart3 cart3 = cart as IShoppingCart3;
                IProductInfo product = cart3 == null ? null : cart3.GetItemAt(index) as IProductInfo;
                if (product == null)
                    continue;

                try
                {
                    string orderedprod = product.ProductTag;
                    // A null or empty fulfilled tag falls back to the ordered tag, so both tags
                    // are then the same.
                    string fulfilledprod = string.IsNullOrEmpty(product.FulfilledProductTag) ? orderedprod : product.FulfilledProductTag;

                    PreviewProductImage newprod = new PreviewProductImage();
                    InitPreviewProductImageFromShoppingCartItem(cart, bofactory, initiallyaccepted, product, fulfilledprod, orderedprod, newprod);

                    // CD, DVD and index print products show their pictures but are neither edited nor re-sized
                    bool printable = !ProductSetupHelper.Instance.IsCDproduct(orderedprod, bofactory)
                        && !ProductSetupHelper.Instance.IsDVDproduct(orderedprod, bofactory)
                        && !ProductSetupHelper.Instance.IsIndexPrintProduct(orderedprod, bofactory);
                    // The product-type checks above use the ordered tag, not the fulfilled one.
                    newprod._editable = printable;
                    newprod._cropable = printable;
                    newprod._rotatecropboxable = printable;
                    newprod._moresizeable = printable;
                    // Quantity stays updatable even for CD, DVD and index print products.
                    newprod._quantityupdatable = true;
                    // Every product starts out not yet previewed.
                    newprod._previewed = false;

                    if (newprod.Edits != null)
                    {
                        // A failure reading the original file name is swallowed, so the product
                        // still gets its renderable and is added.
                        try
                        {
                            newprod._filename = newprod.Edits.Source.OriginalFileName;
                        }
                        catch (Exception)
                        {
                        }
                        // Set only when Edits exists, and null when the image isn't an
                        // IRenderable.
                        newprod._irenderable = newprod.Image as IRenderable;
                    }

                    result.Add(new List<PreviewProductImage>() { newprod });
                }
                catch (Exception e)
                {
                    // The failing item is logged with its index and omitted, and the loop moves on
                    // to the next item.
                    new LoggingHelper("PreviewProductImageConverter").LogErr("Exception caught making the preview product of cart item {0}. {1}", index, e.ToString());
                }
            }

            return result;
        }
    }
}
