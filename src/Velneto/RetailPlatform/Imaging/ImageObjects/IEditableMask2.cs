using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //----------------------------------------------------------------------------------------------
    /// <summary>
    /// 
    /// Internal usage ONLY - UNSTABLE - DO NOT use without explicit authorization!
    /// 
    /// </summary>
    public interface IEditableMask2 : IEditableMask
    {
        //----------------------------------------------------------------------------------------------
        void RestoreTint(ByteRegion region);

        //----------------------------------------------------------------------------------------------
        void RestoreTint(Rectangle rect);

        //----------------------------------------------------------------------------------------------
        void RestoreOpaqueness(ByteRegion region);

        //----------------------------------------------------------------------------------------------
        void RestoreOpaqueness(Rectangle rect);
    }
}
