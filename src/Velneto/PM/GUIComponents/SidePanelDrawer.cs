using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.GUIComponents
{
    public delegate void SidePanelExpandedChangedHandler(bool isExpanded);

    /// <summary>
    /// The new main screen's side menu drawer (the "hamburger" menu): a button at the screen's left edge opens and closes
    /// a panel over the screen that holds DrawerContent. Tells each change of IsExpanded (ExpandedChanged).
    /// </summary>
    public class SidePanelDrawer : UserControl
    {
        private readonly ContentButton _drawerButton = new ContentButton();
        private readonly Border _drawer = new Border();
        private bool _isExpanded;

        public event SidePanelExpandedChangedHandler ExpandedChanged;

        public SidePanelDrawer()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            _drawerButton.VerticalAlignment = VerticalAlignment.Top;
            _drawerButton.HorizontalAlignment = HorizontalAlignment.Left;
            _drawerButton.Content = new RpTextBlock { RpTextTag = "XL.NewMainScreen.Menu" };
            _drawerButton.Click += (sender, args) => IsExpanded = !IsExpanded;
            _drawer.Background = Brushes.White;
            _drawer.Visibility = Visibility.Collapsed;

            Grid layoutRoot = new Grid();
            layoutRoot.Children.Add(_drawer);
            layoutRoot.Children.Add(_drawerButton);
            Content = layoutRoot;
        }

        /// <summary>What the open drawer shows (the side menu's items).</summary>
        public object DrawerContent
        {
            get { return _drawer.Child; }
            set { _drawer.Child = value as UIElement; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }
                _isExpanded = value;
                _drawer.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                SidePanelExpandedChangedHandler handler = ExpandedChanged;
                if (handler != null)
                {
                    handler(value);
                }
            }
        }
    }
}
