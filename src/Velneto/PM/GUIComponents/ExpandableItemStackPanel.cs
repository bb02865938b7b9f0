/*
 * Gives a stack of ExpandableItem children accordion behaviour. While loaded, it listens for their
 * bubbling expand-state and expand-complete routed events, collapses every other expanded direct
 * child when one expands, and scrolls the finished item into view. Handlers are attached on Loaded
 * and detached on Unloaded, so the panel ignores these events while it is out of the visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    public class ExpandableItemStackPanel : StackPanel
    {
        public ExpandableItemStackPanel()
        {
            Loaded += new RoutedEventHandler(ExpandableItemStackPanel_Loaded);
            Unloaded += new RoutedEventHandler(ExpandableItemStackPanel_Unloaded);
        }

        private void ExpandableItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            AddHandler(ExpandableItem.IsContentExpandedChangedEvent, new RoutedEventHandler(ExpandableItem_IsContentExpandedChanged));
            AddHandler(ExpandableItem.ContentExpandCompleteEvent, new RoutedEventHandler(ExpandableItem_ContentExpandComplete));
        }

        private void ExpandableItemStackPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // A fresh delegate removes the earlier one because delegates compare equal by target
            // and method.
            RemoveHandler(ExpandableItem.IsContentExpandedChangedEvent, new RoutedEventHandler(ExpandableItem_IsContentExpandedChanged));
            RemoveHandler(ExpandableItem.ContentExpandCompleteEvent, new RoutedEventHandler(ExpandableItem_ContentExpandComplete));
        }

        private void ExpandableItem_IsContentExpandedChanged(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops ancestor handlers registered without
            // handledEventsToo from also reacting to it.
            e.Handled = true;
            ExpandableItem item = e.OriginalSource as ExpandableItem;

            if (item != null)
            {
                // An item collapsing while it has content leaves its siblings alone. An item
                // without ExpandableContent closes the others even when it is collapsing.
                if (item.IsContentExpanded || item.ExpandableContent == null)
                {
                    foreach (UIElement elem in Children)
                    {
                        ExpandableItem it = elem as ExpandableItem;
                        // Only direct children are checked and the source is skipped, so expanding
                        // the second of three items closes whichever of the first and third is
                        // open.
                        if (it != null && it.IsContentExpanded && item != it)
                        {
                            it.IsContentExpanded = false;
                        }
                    }
                }
            }
        }

        private void ExpandableItem_ContentExpandComplete(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ExpandableItem x = (ExpandableItem)e.OriginalSource;
            // This runs after the expansion finishes, so the item's full expanded size is scrolled
            // into view.
            x.BringIntoView();
        }

        public void CollapseAllExpandableItems()
        {
            foreach (UIElement elem in this.Children)
            {
                ExpandableItem it = elem as ExpandableItem;
                if (it != null && it.IsContentExpanded)
                {
                    it.IsContentExpanded = false;
                }
            }
        }
    }
}
