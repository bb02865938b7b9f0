/*
 * Declares a read-write IImageDataSupplier property on an implementing helper.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageEditHelper5
    {
        IImageDataSupplier ImageDataSupplier
        {
            get;
            set;
        }
    }
}
