using System.Windows;
using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor
{
    /// <summary>
    /// The multi-panel crop editor of the multi-panel composition page (222 MultiPanelProductCompositionContainer):
    /// the multi-panel view with the picture being cropped (CropImage); CropImageSizeChanged tells the page when
    /// the shown picture changes size, so that it can place its low resolution button and overlays beside it.
    /// </summary>
    public class MultiPanelCropEditor2 : MultiPanelCropEditor
    {
        public MultiPanelCropEditor2()
        {
            CropImage = new Image();
            CropImage.SizeChanged += (sender, e) =>
            {
                if (CropImageSizeChanged != null)
                {
                    CropImageSizeChanged(this, e);
                }
            };
            Children.Add(CropImage);
        }

        public Image CropImage { get; private set; }

        public event SizeChangedEventHandler CropImageSizeChanged;
    }
}
