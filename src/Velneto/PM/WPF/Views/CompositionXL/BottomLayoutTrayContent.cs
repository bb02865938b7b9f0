using System.Windows.Controls;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The layout tray of the composition pages (the layouts of the current page, chosen through the page's
    /// ILayoutStyleSelection controller). The page activates it when its layout tray opens: it opens on the first layouts.
    /// </summary>
    public class BottomLayoutTrayContent : UserControl
    {
        private ScrollViewer _layoutsScrollViewer;

        public void Activate()
        {
            _layoutsScrollViewer = UIHelper.FindChild<ScrollViewer>(this, null);
            _layoutsScrollViewer?.ScrollToLeftEnd();
        }

        public void Deactivate()
        {
            _layoutsScrollViewer = null;
        }
    }
}
