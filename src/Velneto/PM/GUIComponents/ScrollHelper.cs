using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Scrolls the trays (an ItemsControl inside a ScrollViewer) so that the selected item shows.
    /// </summary>
    public static class ScrollHelper
    {
        /// <summary>
        /// Brings the container of <paramref name="item"/> in <paramref name="itemsControl"/> into view;
        /// nothing happens while the item has no container yet (not generated, or not in the control).
        /// </summary>
        public static void ScrollSelectionIntoView(ItemsControl itemsControl, object item)
        {
            if (itemsControl == null || item == null)
                return;
            var container = item as FrameworkElement != null && itemsControl.IsAncestorOf((FrameworkElement)item)
                ? (FrameworkElement)item
                : itemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
            if (container != null)
                container.BringIntoView();
        }
    }
}
