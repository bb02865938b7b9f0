/*
 * Adds collage access to IProductInstance: the collage itself, a settable background item, a text
 * edit helper, and ways to replace one item or add a list of items.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
    public interface ICollageProductInstance : IProductInstance
    {
        Velneto.RetailPlatform.Collage.Collage Collage { get; }

        IProductItem BackgroundUserImage { get; set; }

        IImageEditHelper GetTextEditHelper();

        void ReplaceProductItem(IProductItem originalItem, IProductItem replacementItem);

        void AddProductItems(List<IProductItem> items);
    }
}
