using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor
{
    /// <summary>
    /// The view of a multi-panel product's picture cut into its print panels, which the multi-panel review page
    /// places (127 ReviewMultipanelProductContainer.xaml).
    /// </summary>
    public class MultiPanelCropEditor : Grid
    {
    }
}
