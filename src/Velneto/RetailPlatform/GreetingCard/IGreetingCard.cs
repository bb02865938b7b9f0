/*
 * Declares what callers can do with a greeting card beyond a specialty product: reach a face by
 * index, read its content and product usage, change the glyph URL and set the creative category.
 */
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.GreetingCard
{
    public interface IGreetingCard : ISpecialtyProduct
    {
        IGreetingCardFace GetFace(int index);
        ICardContent CardContent { get; }
        void SetGlyphURL(string newGlyphURL );
        string CreativeContentCategory { get; set; }
        string ProductUsage { get; }
    }
}
