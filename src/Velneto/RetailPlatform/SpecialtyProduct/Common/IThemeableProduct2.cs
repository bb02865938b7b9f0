/*
 * Extends IThemeableProduct with a readable and writable background.
 */
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface IThemeableProduct2: IThemeableProduct
    {
        IBackground Background { get; set; }
    }
}
