/*
 * Complex welcome layout: after InitializeComponent builds the XAML, it hands its named hamburger
 * menu, slide show and action button to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interaction logic for SubScreenWelcomeComplex.xaml
    /// </summary>
    public partial class SubScreenWelcomeComplex : SubScreenWelcomeBase
    {
        public SubScreenWelcomeComplex()
        {
            InitializeComponent();
            Initialize(HamburgerMenu, SlideShow, SlideActionButton);
        }
    }
}
