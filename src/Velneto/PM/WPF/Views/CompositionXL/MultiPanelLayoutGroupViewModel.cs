using System.Collections.ObjectModel;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A group of layouts of the multi-panel composition's layout tray (the layouts with the same number of panels);
    /// a tap hands it to the controller (FormMultiPanelProductCompositionXL.IController.LayoutGroupSelected), which
    /// shows its layouts.
    /// </summary>
    public class MultiPanelLayoutGroupViewModel
    {
        public MultiPanelLayoutGroupViewModel(int panelCount)
        {
            PanelCount = panelCount;
            Layouts = new ObservableCollection<ProductModel>();
        }

        public int PanelCount { get; private set; }

        public ObservableCollection<ProductModel> Layouts { get; private set; }
    }
}
