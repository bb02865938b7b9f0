/*
 * Mirrors the close-button content: setting ColorKey stores the key and applies it to Line1, Line2
 * and CloseText through WpfGuiUtils.SetRpColorKey, and ToString adds a main-menu label.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interaction logic for GoToMainMenuButtonContent.xaml
    /// </summary>
    public partial class GoToMainMenuButtonContent : UserControl
    {
        private string _colorKey = "default";

        public GoToMainMenuButtonContent()
        {
            InitializeComponent();
        }

        public string ColorKey
        {
            get { return _colorKey; }
            set
            {
                // Each set reapplies the key to all three elements, even when the value is
                // unchanged, and a null value reaches SetRpColorKey without a check.
                _colorKey = value;
                WpfGuiUtils.SetRpColorKey(Line1, _colorKey);
                WpfGuiUtils.SetRpColorKey(Line2, _colorKey);
                WpfGuiUtils.SetRpColorKey(CloseText, _colorKey);
            }
        }

        public override string ToString()
        {
            return string.Format("Class:{0}; {1}", base.ToString(), "(< Main Menu)");
        }
    }
}
