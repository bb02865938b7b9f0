/*
 * Hosts a tray of filter buttons: when one is clicked, it raises the bubbling FilterTapped routed
 * event with the clicked button as its source, then scrolls FilterItemsControl to that button's
 * data item.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for FiltersTrayContent.xaml
    /// </summary>
    public partial class FiltersTrayContent : UserControl
    {
        public FiltersTrayContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bubble routing lets any ancestor element handle the tap without holding a reference to
        /// this control.
        /// </summary>
        public static readonly RoutedEvent FilterTappedEvent =
    EventManager.RegisterRoutedEvent("FilterTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FiltersTrayContent));

        /// <summary>
        /// Raised when an item has been Filter tapped.
        /// </summary>
        public event RoutedEventHandler FilterTapped
        {
            add { AddHandler(FilterTappedEvent, value); }
            remove { RemoveHandler(FilterTappedEvent, value); }
        }

        protected void RaiseFilterTappedEvent(object filterButton)
        {
            // The button passed in becomes the event's Source, so handlers can tell which filter
            // was tapped.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(FilterTappedEvent, filterButton);
            RaiseEvent(newEventArgs);
        }

        private void Filter_Click(object sender, RoutedEventArgs e)
        {
            RaiseFilterTappedEvent(sender);

            // This DataContext is the item that ScrollHelper looks for in FilterItemsControl.
            object dataContext = ((FrameworkElement)sender).DataContext as object;

            ScrollHelper.ScrollSelectionIntoView(FilterItemsControl, dataContext);
        }
    }
}
