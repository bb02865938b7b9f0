namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Provides a mechanism for clients to specify a tint within the image which 
    /// should be removed during the C-Key color cutout process.  Clients may specify
    /// one or more tints to remove by adding one or more clicks within the image
    /// they wish to indicate a removable tint.
    /// </summary>
    public interface IEditCKeyTintRemoval
    {
        /// <summary>
        /// Specify a click-point within the image, so that prevailing color
        /// at that click-point will result in a tint for color cutout at
        /// the C-Key process.
        /// This method does not clip the image coordinates
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void AddClickPoint(uint x, uint y);

        /// <summary>
        /// Undoes the last click point to remove removable tints
        /// </summary>
        void UndoLastClickPoint();
        
    }
}
