/*
 * User control listing design categories. A click on a group button raises a bubbling
 * DesignGroupTapped event carrying that button as its source. It then scrolls the clicked item
 * into view within DesignCategoriesItemsControl.
 */
using Velneto.PM.GUIComponents;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for DesignBorderCategoriesControl.xaml
    /// </summary>
    public partial class DesignBorderCategoriesControl : UserControl
    {
        public static readonly RoutedEvent DesignGroupTappedEvent = EventManager.RegisterRoutedEvent("DesignGroupTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DesignBorderCategoriesControl));

        public event RoutedEventHandler DesignGroupTapped
        {
            add { this.AddHandler(DesignGroupTappedEvent, value); }
            remove { this.RemoveHandler(DesignGroupTappedEvent, value); }
        }

        protected void RaiseDesignGroupTappedEvent(object designGroupButton)
        {
            // Passing the button as the source lets handlers read e.Source to find which group was
            // tapped.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DesignGroupTappedEvent, designGroupButton);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DesignBorderCategoriesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles mouse-down events on design categories.
        /// </summary>
        private void DesignGroup_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised before the scroll.
            RaiseDesignGroupTappedEvent(sender);
            // The clicked element's DataContext is the item used to locate and scroll it. The cast
            // throws if the sender is not a FrameworkElement.
            object dataContext = ((FrameworkElement)sender).DataContext;
            ScrollHelper.ScrollSelectionIntoView(this.DesignCategoriesItemsControl, dataContext);
        }
    }
}
