using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A row of buttons of which one is selected (the style selectors of the background and photo book trays):
    /// its items are the choices, SelectedItem the chosen one. Choosing a button raises ButtonSelected (bubbling;
    /// its source the chosen button, whose DataContext is the choice), which the trays handle on their grid.
    /// </summary>
    public class SelectableButtonArray : ListBox
    {
        public static readonly RoutedEvent ButtonSelectedEvent = EventManager.RegisterRoutedEvent(
            "ButtonSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectableButtonArray));

        public static void AddButtonSelectedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            UIElement uiElement = element as UIElement;
            if (uiElement != null)
                uiElement.AddHandler(ButtonSelectedEvent, handler);
        }

        public static void RemoveButtonSelectedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            UIElement uiElement = element as UIElement;
            if (uiElement != null)
                uiElement.RemoveHandler(ButtonSelectedEvent, handler);
        }

        public SelectableButtonArray()
        {
            FrameworkElementFactory row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(row);
            SelectionMode = SelectionMode.Single;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem != null)
            {
                UIElement button = ItemContainerGenerator.ContainerFromItem(SelectedItem) as UIElement;
                RaiseEvent(new RoutedEventArgs(ButtonSelectedEvent, button != null ? button : this));
            }
        }
    }
}
