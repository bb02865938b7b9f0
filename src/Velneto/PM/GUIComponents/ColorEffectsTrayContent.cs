using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The content of an edit panel's colour effects tray (a TrayPanel): the effects offered
    /// (IEditSubPanelMain.ColorEffectChoices) in a row that scrolls.
    /// </summary>
    public class ColorEffectsTrayContent : UserControl
    {
        private readonly ScrollViewer _scrollViewer;

        public ColorEffectsTrayContent()
        {
            ItemsControl choices = new ItemsControl();
            choices.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("ColorEffectChoices"));
            _scrollViewer = new ScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                Content = choices
            };
            Content = _scrollViewer;
        }

        /// <summary>The row shows its first effects again</summary>
        public void ResetScrollPositionToBeginning()
        {
            _scrollViewer.ScrollToHorizontalOffset(0);
        }
    }
}
