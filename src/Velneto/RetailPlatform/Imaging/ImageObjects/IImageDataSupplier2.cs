/*
 * Exposes an implementer's height and width as read-only integer pixel counts.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageDataSupplier2
    {
        int HeightPixels
        {
            get;
        }

        int WidthPixels
        {
            get;
        }
    }
}
