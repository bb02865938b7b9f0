/*
 * Shows the greeting card design screen's designs as a list bound to the data context's Designs
 * and turns a touched card into a preview window. A touch goes to the controller's
 * PreviewDesignCommand, and the controller answers through its ShowDesignWindow event. This page
 * then builds a borderless window whose Select button runs ChooseDesignCommand for that design.
 * The handlers are attached in KioskViewActivated and detached in KioskViewRemoved, which also
 * closes any open preview, so the data context must be the controller before activation.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// The page of the greeting card design screen (FormGreetingCardDesign), its data context the screen's controller:
    /// the designs found as cards; a touched card opens its preview window, whose choose button chooses the design.
    /// </summary>
    public class GreetingCardDesignContainer : UserControl
    {
        private readonly ListBox _designs;
        /// <summary>
        /// The one open preview window, or null; ViewModel_ShowDesignWindow sets it and
        /// ViewModel_CloseDesignWindow clears it.
        /// </summary>
        private Window _previewWindow;

        public GreetingCardDesignContainer()
        {
            _designs = new ListBox();
            _designs.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Designs"));
            _designs.SelectionChanged += Designs_SelectionChanged;
            Content = _designs;
        }

        private FormGreetingCardDesign.IController ViewModel
        {
            get { return DataContext as FormGreetingCardDesign.IController; }
        }

        public void KioskViewActivated()
        {
            ViewModel.ShowDesignWindow += ViewModel_ShowDesignWindow;
            ViewModel.CloseDesignWindow += ViewModel_CloseDesignWindow;
            ViewModel.RefreshDesignCards += ViewModel_RefreshDesignCards;
        }

        public void KioskViewRemoved()
        {
            ViewModel.ShowDesignWindow -= ViewModel_ShowDesignWindow;
            ViewModel.CloseDesignWindow -= ViewModel_CloseDesignWindow;
            ViewModel.RefreshDesignCards -= ViewModel_RefreshDesignCards;
            // Closes a preview that is still open when the view goes away, so no window outlives
            // the page.
            ViewModel_CloseDesignWindow();
        }

        // a touched card: its preview (the controller's PreviewDesignCommand)
        private void Designs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GreetingCardDesignViewModel design = _designs.SelectedItem as GreetingCardDesignViewModel;
            FormGreetingCardDesignController controller = DataContext as FormGreetingCardDesignController;
            if (design != null && controller != null)
            {
                // Clearing the selection lets the same card be touched again; the SelectionChanged
                // this raises finds no selected item and does nothing.
                _designs.SelectedItem = null;
                controller.PreviewDesignCommand.Execute(design);
            }
        }

        private void ViewModel_ShowDesignWindow(GreetingCardDesignViewModel design)
        {
            // Closes any earlier preview first, so at most one preview window is open at a time.
            ViewModel_CloseDesignWindow();
            FormGreetingCardDesignController controller = DataContext as FormGreetingCardDesignController;
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = design.ToString(), HorizontalAlignment = HorizontalAlignment.Center });
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            Button choose = new Button { Content = MediaSupport.Instance.GetTextString("Common.Select"), CommandParameter = design };
            if (controller != null)
            {
                // If the data context is not the controller type, the Select button has no command
                // and only Cancel acts.
                choose.Command = controller.ChooseDesignCommand;
            }
            Button close = new Button { Content = MediaSupport.Instance.GetTextString("Common.Cancel") };
            close.Click += (sender, e) => ViewModel_CloseDesignWindow();
            buttons.Children.Add(choose);
            buttons.Children.Add(close);
            panel.Children.Add(buttons);
            _previewWindow = new Window
            {
                Content = panel,
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            _previewWindow.Show();
        }

        private void ViewModel_CloseDesignWindow()
        {
            if (_previewWindow != null)
            {
                _previewWindow.Close();
                _previewWindow = null;
            }
        }

        private void ViewModel_RefreshDesignCards()
        {
            // Regenerates the cards from the current items of Designs.
            _designs.Items.Refresh();
        }
    }
}
