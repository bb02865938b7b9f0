/*
 * Simple welcome layout: its constructor loads the XAML, then passes its named controls to the
 * base class's Initialize.
 */
namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interaction logic for SubScreenWelcomeSimple.xaml
    /// </summary>
    public partial class SubScreenWelcomeSimple : SubScreenWelcomeBase
    {
        public SubScreenWelcomeSimple()
        {
            InitializeComponent();
            Initialize(HamburgerMenu, SlideShow, SlideActionButton);
        }
    }
}
