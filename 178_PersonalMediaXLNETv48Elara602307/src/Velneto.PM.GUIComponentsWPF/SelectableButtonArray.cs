using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A row of buttons of which one is selected (the style selectors of the background and photo book trays):
    /// its items are the choices, SelectedItem the chosen one.
    /// </summary>
    public class SelectableButtonArray : ListBox
    {
        public SelectableButtonArray()
        {
            FrameworkElementFactory row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(row);
            SelectionMode = SelectionMode.Single;
        }
    }
}
