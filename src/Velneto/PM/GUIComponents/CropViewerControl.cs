using System.Windows.Controls;
using System.Windows.Data;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The crop view of an edit panel: the crop rendering's image of the panel's model (IEditSubPanelMain.CropRendering).
    /// </summary>
    public class CropViewerControl : ContentControl
    {
        public CropViewerControl()
        {
            Image image = new Image();
            image.SetBinding(Image.SourceProperty, new Binding("CropRendering.ImageData"));
            Content = image;
        }
    }
}
