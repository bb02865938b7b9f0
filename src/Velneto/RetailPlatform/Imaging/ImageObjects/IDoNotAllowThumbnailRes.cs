/*
 * Exposes one read-only boolean, DoNotAllowThumbnailRes, that an implementer returns to say
 * whether thumbnail resolution is disallowed.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public interface IDoNotAllowThumbnailRes
    {
        //--------------------------------------------------------------------------------------------
        bool DoNotAllowThumbnailRes
        {
            get;
        }
    }
}
