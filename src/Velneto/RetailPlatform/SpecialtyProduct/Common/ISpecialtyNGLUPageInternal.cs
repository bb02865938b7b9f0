/*
 * Gathers the page, rendering, editing, persistence, conversion and theming contracts into one
 * internal page type. It adds read access to that page's NGLU layout.
 */
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface ISpecialtyNGLUPageInternal : ISpecialtyPage, ISpecialtyProductPart, IRenderable, IEditImage, IPersistentObject, IPersistentObject2, IPersistentObject3, IConvertProduct, IConvertObject, IConvertToCustomerProject, IPrepareForConversion, IThemeableProductPart, ISpecialtyProductPartInternal
    {
        Velneto.RetailPlatform.NGLU.INGLUPageLayout NGLUPageLayout { get; }
    }
}
