/*
 * Declares one read-write boolean, IsInROXLoad, that callers can set on any implementer and read
 * back later.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public interface IEditImageInternal
    {
        //--------------------------------------------------------------------------------------------
        bool IsInROXLoad
        {
            get;
            set;
        }
    }
}
