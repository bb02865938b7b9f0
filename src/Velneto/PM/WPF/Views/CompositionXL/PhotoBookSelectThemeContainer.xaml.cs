/*
 * Wires the theme screen to the controller in its DataContext. EnteringForm subscribes to the
 * controller's tip events and, when the controller implements INotifyPropertyChanged, to its
 * property changes, then shows its title. LeavingForm hides the tip and removes the same
 * subscriptions. Tip and title updates are queued onto this control's dispatcher with BeginInvoke,
 * so they may be raised from another thread and take effect later. Button and theme taps go
 * straight to whatever controller DataContext currently holds.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The page of the photo book theme screen (FormPhotoBookSelectThemeXL): its title, the current page set of the
    /// book with previous/next page set, the themes to tap (the controller's ThemeTapped), and the tip the controller
    /// shows once the themes are there and hides once one is chosen.
    /// </summary>
    public partial class PhotoBookSelectThemeContainer : UserControl
    {
        /// <summary>
        /// The controller is kept so LeavingForm detaches from the one it attached to. Queued title
        /// updates also check it, and skip their work once it is null.
        /// </summary>
        private FormPhotoBookSelectThemeXL.IController _activeController;

        public PhotoBookSelectThemeContainer()
        {
            InitializeComponent();
        }

        private FormPhotoBookSelectThemeXL.IController MyController
        {
            get { return DataContext as FormPhotoBookSelectThemeXL.IController; }
        }

        public void EnteringForm()
        {
            // Leaving first drops the old subscriptions and collapses the tip, so each entry
            // starts with the tip hidden.
            LeavingForm();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.OnDisplaySelectThemeTip += Controller_OnDisplaySelectThemeTip;
                _activeController.OnHideSelectThemeTip += Controller_OnHideSelectThemeTip;
                // Title changes are followed only when the controller raises PropertyChanged;
                // otherwise the title is set once, below.
                INotifyPropertyChanged notifier = _activeController as INotifyPropertyChanged;
                if (notifier != null)
                {
                    notifier.PropertyChanged += Controller_PropertyChanged;
                }
                TitleTextBlock.RpTextTag = _activeController.TitleText;
            }
        }

        public void LeavingForm()
        {
            SelectThemeTip.Visibility = Visibility.Collapsed;
            if (_activeController != null)
            {
                _activeController.OnDisplaySelectThemeTip -= Controller_OnDisplaySelectThemeTip;
                _activeController.OnHideSelectThemeTip -= Controller_OnHideSelectThemeTip;
                INotifyPropertyChanged notifier = _activeController as INotifyPropertyChanged;
                if (notifier != null)
                {
                    notifier.PropertyChanged -= Controller_PropertyChanged;
                }
                _activeController = null;
            }
        }

        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TitleText" && _activeController != null)
            {
                // The controller is checked again when the queued update runs, because LeavingForm
                // may have cleared it in between; in that case the title is left as it is.
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    if (_activeController != null)
                    {
                        TitleTextBlock.RpTextTag = _activeController.TitleText;
                    }
                }));
            }
        }

        private void Controller_OnDisplaySelectThemeTip()
        {
            // Queued rather than set directly; a hide raised right after a display is queued
            // behind it, so the tip ends collapsed.
            Dispatcher.BeginInvoke(new System.Action(() => SelectThemeTip.Visibility = Visibility.Visible));
        }

        private void Controller_OnHideSelectThemeTip()
        {
            Dispatcher.BeginInvoke(new System.Action(() => SelectThemeTip.Visibility = Visibility.Collapsed));
        }

        private void PreviousPageSetButton_Click(object sender, RoutedEventArgs e)
        {
            // No CanPrev check is made here; the call goes to the controller whenever one is
            // present.
            if (MyController != null)
            {
                MyController.PrevPageSet();
            }
        }

        private void NextPageSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null)
            {
                MyController.NextPageSet();
            }
        }

        private void Theme_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            // A sender that is not a FrameworkElement, or a DataContext that is not a
            // ThemeViewModel, is ignored.
            ThemeViewModel theme = element != null ? element.DataContext as ThemeViewModel : null;
            if (theme != null && MyController != null)
            {
                MyController.ThemeTapped(theme);
            }
        }
    }
}
