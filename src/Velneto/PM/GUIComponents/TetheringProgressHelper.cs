using System;
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The progress window of a phone tethered by cable (PTPDEVICE): while the kiosk connects to the phone and searches
    /// it for pictures, the window says so; the customer may go on (the window shrinks to a small note, shown or hidden
    /// with the main menu) until the search is finished. One window for the kiosk.
    /// </summary>
    public class TetheringProgressHelper
    {
        private const string TetheredDeviceName = "PTPDEVICE";

        private static readonly TetheringProgressHelper _instance = new TetheringProgressHelper();

        private LoggingHelper _logger = new LoggingHelper("TetheringProgressHelper");
        private ITetheredCaptureDevice _device;
        private Window _window;
        private TextBlock _message;
        private ProgressWindowMode _mode;

        public static TetheringProgressHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>The window is open (shown, or minimized to its note).</summary>
        public bool ShowingProgress { get; private set; }

        /// <summary>The window is shrunk to its note while the customer goes on.</summary>
        public bool IsMinimized { get; private set; }

        /// <summary>The phone is connected and its pictures found.</summary>
        public bool IsFinishedSearching { get; private set; }

        public void ShowWindow(ProgressWindowMode mode, bool documents)
        {
            CloseWindow();
            _mode = mode;
            _device = DeviceManager.Instance.GetDevice(TetheredDeviceName) as ITetheredCaptureDevice;
            if (_device != null)
            {
                _device.FinishedConnection += new EventHandler(Device_FinishedConnection);
                _device.Disconnected += new EventHandler(Device_Disconnected);
            }
            else
            {
                _logger.LogErr("ShowWindow - no tethered capture device {0}", TetheredDeviceName);
            }

            _message = new TextBlock();
            _message.TextWrapping = TextWrapping.Wrap;
            _message.Margin = new Thickness(20);
            ProgressBar bar = new ProgressBar();
            bar.IsIndeterminate = true;
            bar.Height = 20;
            bar.Margin = new Thickness(20, 0, 20, 20);
            StackPanel panel = new StackPanel();
            panel.Children.Add(_message);
            panel.Children.Add(bar);

            _window = new Window();
            _window.WindowStyle = WindowStyle.None;
            _window.ResizeMode = ResizeMode.NoResize;
            _window.Topmost = true;
            _window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _window.Width = 600;
            _window.SizeToContent = SizeToContent.Height;
            _window.Content = panel;
            ShowingProgress = true;
            IsFinishedSearching = false;
            SetMessage(documents);
            _window.Show();
        }

        /// <summary>Shows the whole window again (the customer came back to the phone's screen).</summary>
        public void RedisplayWindow(bool documents)
        {
            if (_window == null)
                return;
            _mode = ProgressWindowMode.Redisplayed;
            IsMinimized = false;
            _window.Width = 600;
            SetMessage(documents);
            _window.Show();
        }

        /// <summary>Shrinks the window to its note and shows it.</summary>
        public void ShowMinimized()
        {
            if (_window == null)
                return;
            _mode = ProgressWindowMode.Minimized;
            IsMinimized = true;
            _window.Width = 300;
            _message.Text = MediaSupport.Instance.GetTextString("TetheringProgress.Minimized");
            _window.Show();
        }

        /// <summary>Hides the note (a screen that the note would cover is shown).</summary>
        public void HideMinimized()
        {
            if (_window != null && IsMinimized)
                _window.Hide();
        }

        public void CloseWindow()
        {
            if (_device != null)
            {
                _device.FinishedConnection -= new EventHandler(Device_FinishedConnection);
                _device.Disconnected -= new EventHandler(Device_Disconnected);
                _device = null;
            }
            if (_window != null)
            {
                _window.Close();
                _window = null;
            }
            ShowingProgress = false;
            IsMinimized = false;
            IsFinishedSearching = false;
        }

        private void SetMessage(bool documents)
        {
            string key = _mode == ProgressWindowMode.DetectingDevce ? "TetheringProgress.DetectingDevice"
                : documents ? "TetheringProgress.SearchPhoneDocuments" : "TetheringProgress.SearchPhoneImages";
            _message.Text = MediaSupport.Instance.GetTextString(key);
        }

        private void Device_FinishedConnection(object sender, EventArgs e)
        {
            IsFinishedSearching = true;
        }

        private void Device_Disconnected(object sender, EventArgs e)
        {
            if (_window != null)
                _window.Dispatcher.BeginInvoke(new Action(CloseWindow));
        }
    }
}
