using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The tip shown over a composition screen: a popup with the text of HelpWindow.&lt;type&gt; (for instance
    /// HelpWindow.Tip_Color) and a button that closes it; ShowDialog returns when it is closed.
    /// </summary>
    public class HelpWindow : Window
    {
        private readonly HelpWindowType _type;

        public HelpWindow(HelpWindowType type)
        {
            _type = type;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = System.Windows.Media.Brushes.Transparent;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;

            Button close = new Button { Content = MediaSupport.Instance.GetTextString("Common.OK"), Margin = new Thickness(20) };
            close.Click += (sender, args) => CloseHelp();
            StackPanel panel = new StackPanel { Background = System.Windows.Media.Brushes.White };
            panel.Children.Add(new TextBlock
            {
                Text = MediaSupport.Instance.GetTextString(TextKey),
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 800,
                Margin = new Thickness(20)
            });
            panel.Children.Add(close);

            Popup = new Popup { Child = panel, Placement = PlacementMode.Center, PlacementTarget = this, StaysOpen = true };
            Content = new Grid();
            Loaded += (sender, args) => Popup.IsOpen = true;
        }

        public HelpWindowType HelpType
        {
            get { return _type; }
        }

        /// <summary>The text key of the tip: HelpWindow.&lt;type&gt;.</summary>
        public string TextKey
        {
            get { return "HelpWindow." + _type; }
        }

        /// <summary>The popup that shows the tip while the window is open.</summary>
        public Popup Popup { get; private set; }

        private void CloseHelp()
        {
            Popup.IsOpen = false;
            Close();
        }
    }
}
