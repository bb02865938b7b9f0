using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A kiosk message with a picture (its data context a KioskMessageImageBoxModel): the picture of the model's
    /// graphic key, its message and one button, which runs the model's command and closes the message. With
    /// AutoDismissSeconds set, the message closes by itself after that time (without running the command).
    /// </summary>
    public partial class KioskMessageImageWindowXL : Window
    {
        private DispatcherTimer _closeTimer;

        public KioskMessageImageWindowXL()
        {
            InitializeComponent();
            DataContextChanged += KioskMessageImageWindowXL_DataContextChanged;
        }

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

        private void KioskMessageImageWindowXL_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            KioskMessageImageBoxModel model = e.NewValue as KioskMessageImageBoxModel;
            if (model != null && !string.IsNullOrEmpty(model.MessageBoxGraphicKey))
            {
                string path = MediaSupport.Instance.GetBitmapPath(model.MessageBoxGraphicKey);
                if (!string.IsNullOrEmpty(path))
                {
                    messageImage.Source = new BitmapImage(new Uri(path));
                }
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            KioskMessageImageBoxModel model = DataContext as KioskMessageImageBoxModel;
            CleanUpWindow();
            if (model != null && model.ContinueCommand != null && model.ContinueCommand.CanExecute(model))
            {
                model.ContinueCommand.Execute(model);
            }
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
            messagePopup.IsOpen = false;
            Close();
        }
    }
}
