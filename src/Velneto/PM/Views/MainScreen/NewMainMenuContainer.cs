using System.Windows.Controls;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The WPF page that FormKioskNewMainMenu hosts: the screens of the new main screen stacked by one TransitionManager
    /// over a full screen grid. The customer starts at the welcome screen (MainMenuSettings WelcomeScreen: Simple,
    /// Complex; the video one on a kiosk that runs only its web app); in more shopping or a hybrid order the main menu
    /// shows at once. Start Over goes back to the first screen. Its data context is the FormKioskNewMainMenuController.
    /// </summary>
    public class NewMainMenuContainer : UserControl
    {
        private readonly Grid _layoutRoot = new Grid();
        private TransitionManager _transitionManager = new TransitionManager();
        private bool _eventsAttached;

        public NewMainMenuContainer()
        {
            Content = _layoutRoot;
        }

        public bool MoreShoppingMode { get; set; }

        public bool IsHybridMode { get; set; }

        private FormKioskNewMainMenuController ViewModel
        {
            get { return DataContext as FormKioskNewMainMenuController; }
        }

        /// <summary>Follows the controller's requests to show the main menu from the top (ResetScrollViewer).</summary>
        public void AttachEvents()
        {
            if (!_eventsAttached && ViewModel != null)
            {
                ViewModel.ResetScrollViewer += StartOver;
                _eventsAttached = true;
            }
        }

        /// <summary>Shows the first screen of the mode, unless a screen shows already.</summary>
        public void SetScreenState()
        {
            if (_transitionManager.ManagedControlsCount == 0)
            {
                _transitionManager.RevealWithoutTransition(MakeFirstScreen, _layoutRoot, true);
            }
        }

        private TransitioningUserControl MakeFirstScreen()
        {
            TransitioningUserControl screen;
            if (MoreShoppingMode || IsHybridMode)
            {
                screen = new SubScreenMainMenu();
            }
            else if (ViewModel != null && ViewModel.IsSingleKaasKiosk)
            {
                screen = new SubScreenWelcomeVideo();
            }
            else if (Cfg.GetString("MainMenuSettings", "WelcomeScreen", "Simple") == "Complex")
            {
                screen = new SubScreenWelcomeComplex();
            }
            else
            {
                screen = new SubScreenWelcomeSimple();
            }
            screen.DataContext = DataContext;
            return screen;
        }

        public void KioskViewActivated()
        {
            IsEnabled = true;
        }

        public void KioskViewSuspended()
        {
            IsEnabled = false;
        }

        /// <summary>Removes every screen and shows the first one again.</summary>
        public void StartOver()
        {
            _layoutRoot.Children.Clear();
            _transitionManager = new TransitionManager();
            if (ViewModel != null)
            {
                ViewModel.SelectedSubCategory = null;
                ViewModel.SelectedCategory = null;
            }
            SetScreenState();
        }
    }
}
