/*
 * Contract for telling a transform the pixel dimensions of the image being processed.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface IRdipTransform
    {
        void SetSmallImageParam(int imageWidth, int imageHeight);
    }
}
