/*
 * Handles clicks on theme items by taking the ThemeViewModel from the clicked element's
 * DataContext. It passes that theme to the control's DataContext when that object implements
 * IThemeSelection, then scrolls the theme into view.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for BottomThemeTrayContent.xaml
    /// </summary>
    public partial class BottomThemeTrayContent : UserControl
    {
        public BottomThemeTrayContent()
        {
            InitializeComponent();
        }

        private void Theme_Click(object sender, RoutedEventArgs e)
        {
            // Elements inside an item template inherit the item's DataContext, so a click anywhere
            // within a theme yields its view model. Other clicks yield null and are ignored.
            ThemeViewModel theme = ((FrameworkElement)e.OriginalSource).DataContext as ThemeViewModel;
            if (theme != null)
            {
                var selectionHandler = DataContext as IThemeSelection;
                if (selectionHandler != null)
                {
                    selectionHandler.ThemeTapped(theme);
                }

                // The theme is scrolled into view even when the DataContext does not handle the
                // selection.
                ScrollHelper.ScrollSelectionIntoView(this.ThemeItemsControl, theme);
            }

        }
    }    
}
