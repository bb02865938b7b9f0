using System;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The layout chosen for a page of the composition (kept with the page's background in PageCompositionInfo):
    /// the layout style's id, and the layout's title and index among the style's layouts.
    /// </summary>
    [Serializable]
    public class PageStyleInfo
    {
        public PageStyleInfo()
        {
            SelectedLayoutIndex = -1;
        }

        public string SelectedStyleID { get; set; }

        public string SelectedLayoutTitle { get; set; }

        public int SelectedLayoutIndex { get; set; }
    }
}
