/*
 * Exposes an implementer's minimum and maximum transform precedence as read-only integers.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IImageEditHelper4
    {
        int MinTransformPrecedence
        {
            get;
        }

        int MaxTransformPrecedence
        {
            get;
        }
    }
}
