namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The layout tray of the multi-panel composition page (MultiPanelProductCompositionContainer): the layouts of
    /// the product (the controller's ProductModel list). The page activates it when the controller starts a layout
    /// change (it opens on the first layouts) and deactivates it when the change ends, as the other layout trays.
    /// </summary>
    public class BottomMultiPanelLayoutTrayContent : BottomLayoutTrayContent
    {
    }
}
