/*
 * Shows a small topmost dialog while polling the PTPDEVICE tethered capture device, and reports
 * how the wait ended. ShowWindow returns at once when there is no device or it is already
 * connected; otherwise it starts a quarter-second timer and shows the window modally, and
 * Timer_Tick or the Cancel button end the wait through Finish, which stores the shared _result
 * that ShowWindow returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The small window shown while the kiosk looks for a phone tethered by cable (PTPDEVICE). ShowWindow waits until
    /// the phone is connected (2), the customer cancels (1), or the wait ends with no phone (0: the screens then show
    /// the phone detection dialog's instructions).
    /// </summary>
    public class SimpleTetheringWindow : Window
    {
        private const int WaitSeconds = 5;

        private ITetheredCaptureDevice _device;
        private DispatcherTimer _timer;
        private DateTime _started;
        private int _result;

        public SimpleTetheringWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            Topmost = true;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Width = 500;
            SizeToContent = SizeToContent.Height;

            TextBlock message = new TextBlock();
            message.Text = MediaSupport.Instance.GetTextString("TetheringProgress.DetectingDevice");
            message.TextWrapping = TextWrapping.Wrap;
            message.Margin = new Thickness(20);
            Button cancel = new Button();
            cancel.Content = MediaSupport.Instance.GetTextString("Common.Cancel");
            cancel.Margin = new Thickness(20, 0, 20, 20);
            cancel.Click += delegate { Finish(1); };
            StackPanel panel = new StackPanel();
            panel.Children.Add(message);
            panel.Children.Add(cancel);
            Content = panel;

            _device = DeviceManager.Instance.GetDevice("PTPDEVICE") as ITetheredCaptureDevice;
        }

        public int ShowWindow()
        {
            _result = 0;
            if (_device == null)
                return _result;
            if (_device.Connected)
                return 2;
            _started = DateTime.Now;
            // Polls every 250 ms on this window's dispatcher, so with WaitSeconds at 5 about
            // twenty ticks pass before a missing phone gives 0.
            _timer = new DispatcherTimer(TimeSpan.FromMilliseconds(250), DispatcherPriority.Normal, Timer_Tick, Dispatcher);
            _timer.Start();
            ShowDialog();
            return _result;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Connection is checked before the time limit, so a phone found on the tick at 5 s
            // still gives 2.
            if (_device.Connected)
                Finish(2);
            else if ((DateTime.Now - _started).TotalSeconds >= WaitSeconds)
                Finish(0);
        }

        private void Finish(int result)
        {
            _result = result;
            // Finish can run twice, for example Cancel after a tick already finished; stopping and
            // dropping the timer keeps a later tick from overwriting the result.
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }
            Hide();
        }
    }
}
