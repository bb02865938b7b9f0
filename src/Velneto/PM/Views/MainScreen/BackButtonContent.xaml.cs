/*
 * Back-button content control with a label that can be bound or styled through the ButtonText
 * dependency property. ColorKey is a plain property whose setter copies the key onto three named
 * elements from the XAML.
 */
using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interaction logic for BackButtonContent.xaml
    /// </summary>
    public partial class BackButtonContent : UserControl
    {
        /// <summary>
        /// Every instance shows this default until ButtonText is set or bound.
        /// </summary>
        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register(
            "ButtonText", typeof(string), typeof(BackButtonContent), new PropertyMetadata("XL.NewMainScreen.Back"));

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        /// <summary>
        /// The parts do not receive "default" at construction. Only the ColorKey setter pushes a
        /// key to them.
        /// </summary>
        private string _colorKey = "default";

        public BackButtonContent()
        {
            InitializeComponent();
        }


        public string ColorKey
        {
            get { return _colorKey; }
            set
            {
                _colorKey = value;
                // Line1, Line2 and CloseText all receive the same key, so they change color
                // together.
                RetailPlatform.Gui.WPF.WpfGuiUtils.SetRpColorKey(Line1, _colorKey);
                RetailPlatform.Gui.WPF.WpfGuiUtils.SetRpColorKey(Line2, _colorKey);
                RetailPlatform.Gui.WPF.WpfGuiUtils.SetRpColorKey(CloseText, _colorKey);
            }
        }


        /// <summary>
        /// Gets String representation of a class instance
        /// </summary>
        /// <returns>String representation of a class instance</returns>

        public override string ToString()
        {
            // The result looks like "Class:<base ToString>; (< Back)".
            return String.Format("Class:{0}; {1}", base.ToString(), "(< Back)");
        }

    }
}
