namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A filter button of the multi-panel composition's filter tray; a tap hands its FilterType to the controller
    /// (FormMultiPanelProductCompositionXL.IController.FilterSelected).
    /// </summary>
    public class MultiPanelFilterViewModel
    {
        public MultiPanelFilterViewModel(MultiPanelFilters filterType)
        {
            FilterType = filterType;
            TextKey = "MultiPanelProductXL.Filter." + filterType;
        }

        public MultiPanelFilters FilterType { get; private set; }

        public string TextKey { get; private set; }
    }
}
