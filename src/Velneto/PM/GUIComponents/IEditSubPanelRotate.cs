/*
 * Contract for a rotation sub-panel: one command for the picture and one for the crop box, plus
 * read-only flags for which rotate controls and separator appear.
 */
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.GUIComponents
{
    public interface IEditSubPanelRotate
    {
        RpDelegateCommand RotatePictureCommand { get; }
        RpDelegateCommand RotateCropBoxCommand { get; }
        bool ShowRotateCropBoxButton { get; }
        bool ShowEditRotatePicture { get; }
        bool ShowEditRotateFrame { get; }
        bool ShowEditRotateChoiceSeparator { get; }
    }
}
