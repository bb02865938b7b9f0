/*
 * Declares a read-only IsMaskEdit flag for implementers to report.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageEditHelper6
    {
        bool IsMaskEdit
        {
            get;
        }

    }
}
