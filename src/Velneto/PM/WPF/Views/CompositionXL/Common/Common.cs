namespace Velneto.PM.WPF.Views.CompositionXL.Common
{
    /// <summary>
    /// Displays a picture tray thumb size image in a photobook composition context.
    /// 
    /// This interface is needed in the predecessor interface
    /// IFormPhotoBookCompositionView so we can operate on an IBottomTrayContent object
    /// without having knowledge of the actual class implementation.
    /// </summary>
    public interface IBottomTrayContent
    {
        event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;
        void SetFirstImage(int firstImageIndex);
        void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex);
    }
}
