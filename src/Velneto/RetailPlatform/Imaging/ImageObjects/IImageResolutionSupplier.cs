/*
 * Exposes maximum horizontal and vertical resolutions as read-only integers.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageResolutionSupplier
    {
        int MaxHorizontalResolution { get; }
        int MaxVerticalResolution { get; }
    }
}
