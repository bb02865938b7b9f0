using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// This class is used as a message box to alert users to insert more pictures into their photobook as well as ones in the photobook that will not fit in
    /// the user-generated photobook.  It also provides users the option to sort photobook contents by either chronologically or alphabetically.
    /// </summary>
    public partial class PhotoBookBestFitWindow : Window
    {
        #region Local Fields & Properties

        /// <summary>
        /// This field is the timer that closes the custom message box automatically once the configured number of seconds has passed.
        /// </summary>
        private DispatcherTimer _closeTimer;

        /// <summary>
        /// This field holds the number of seconds, it must be more than 0.
        /// </summary>
        private int _seconds;

        public int AutoDismissSeconds
        {
            get
            {
                int ret = _seconds;
                if (DataContext is BestFitModel && (DataContext as BestFitModel).AutoDismissSeconds > 0)
                    ret = (DataContext as BestFitModel).AutoDismissSeconds;

                return ret;
            }
            set { _seconds = value; }
        }

        public bool AutoDismissed
        {
            set { if (DataContext is BestFitModel) (DataContext as BestFitModel).AutoDismissed = value; }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Event notification raised when the window is closed by the timeout.
        /// </summary>
        public event TimeOutWindowHandler TimeOutWindow;

        #endregion

        #region Constructor

        public PhotoBookBestFitWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Window Functions

        /// <summary>
        /// This method draws the custom message box to prompt users to alert them to either add more photos into the photobook or to alert them regarding
        /// photos being dropped because the user-generated photobook is too small.
        /// </summary>
        public new Nullable<bool> ShowDialog()
        {
            this.AutoDismissed = false;

            if (AutoDismissSeconds > 0)
            {
                _closeTimer = new DispatcherTimer(DispatcherPriority.Normal);
                _closeTimer.Interval = TimeSpan.FromMilliseconds(AutoDismissSeconds * 1000);
                _closeTimer.Tick += Timer_Tick;
                _closeTimer.Start();
            }

            return base.ShowDialog();
        }

        #endregion

        #region Close/Timer Tick

        /// <summary>
        /// This method is called when users click the 'x' button or any other button of the custom message box.
        /// </summary>
        private void Close_Window(Object sender, RoutedEventArgs e)
        {
            CleanUpWindow();
        }

        /// <summary>
        /// This method is the ticker that serves as the clock for the custom message box to alert users whether to add more photos into
        /// the photobook or to alert them regarding photos that are being eliminated because they are dropping too many photos into the
        /// photobook.
        /// </summary>
        private void Timer_Tick(Object sender, EventArgs e)
        {
            if (_closeTimer == null)
                return;

            AutoDismissed = true;

            // called when the close timer is up.
            if (TimeOutWindow != null)
                TimeOutWindow();

            CleanUpWindow();
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Performs any clean up necessary. When screen times out or one of the cancel/back buttons are pressed.
        /// </summary>
        private void CleanUpWindow()
        {
            if (_closeTimer != null)
            {
                _closeTimer.Stop();
                _closeTimer.Tick -= Timer_Tick;
                _closeTimer = null;
            }

            messagePopup.IsOpen = false;

            Close();
        }
        #endregion
    }
}
