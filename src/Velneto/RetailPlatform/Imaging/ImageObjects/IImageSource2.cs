/*
 * Adds to IImageSource a read-write flag for readability checks during shopping-cart conversion.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageSource2 : IImageSource
    {
        bool CheckSourceReadabilityDuringShoppingCartConversion
        {
             get;set;
        }
    }
}
