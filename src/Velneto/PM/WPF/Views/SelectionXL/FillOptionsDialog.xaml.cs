using System;
using System.Windows;
using System.Windows.Threading;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The mini prints' fill options (its data context a FillOptionsViewModel): a button an option; a choice, or the
    /// end of AutoDismissSeconds without one, closes the dialog.
    /// </summary>
    public partial class FillOptionsDialog : Window
    {
        private DispatcherTimer _closeTimer;

        public FillOptionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Seconds after which the dialog closes by itself (0: never).
        /// </summary>
        public int AutoDismissSeconds { get; set; }

        public new bool? ShowDialog()
        {
            if (AutoDismissSeconds > 0)
            {
                _closeTimer = new DispatcherTimer(DispatcherPriority.Normal);
                _closeTimer.Interval = TimeSpan.FromSeconds(AutoDismissSeconds);
                _closeTimer.Tick += Timer_Tick;
                _closeTimer.Start();
            }
            return base.ShowDialog();
        }

        private void Option_Click(object sender, RoutedEventArgs e)
        {
            CleanUpWindow();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            CleanUpWindow();
        }

        private void CleanUpWindow()
        {
            if (_closeTimer != null)
            {
                _closeTimer.Stop();
                _closeTimer.Tick -= Timer_Tick;
                _closeTimer = null;
            }
            Close();
        }
    }
}
