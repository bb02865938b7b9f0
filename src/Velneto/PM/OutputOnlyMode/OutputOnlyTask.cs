using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OutputOnlyMode
{
    /// <summary>
    /// The kiosk's output-only (sleep) mode: run by the job scheduler at the shutdown time while output-only is on
    /// (AutoShutdownStartupHelper's job, class Velneto.PM.OutputOnlyMode.OutputOnlyTask), or from the setup's Shutdown
    /// button (Sleep). The kiosk takes no customer while asleep, its orders go on printing: a screen over the kiosk shows
    /// the output-only text (AutoShutdownStartupSettings.OutputOnlyText) until the day's startup time, or, when the
    /// operator put the kiosk to sleep, until a touch.
    /// </summary>
    public class OutputOnlyTask
    {
        private static readonly LoggingHelper _logger = new LoggingHelper("OutputOnlyTask");

        private Form _sleepScreen;
        private Timer _wakeTimer;

        public void Start(bool wakeOnTouch)
        {
            DateTime wakeAt = NextStartup(DateTime.Now);
            _logger.LogInfo("Output only mode until {0} (wake on touch {1})", wakeAt, wakeOnTouch);

            _sleepScreen = new Form();
            _sleepScreen.FormBorderStyle = FormBorderStyle.None;
            _sleepScreen.WindowState = FormWindowState.Maximized;
            _sleepScreen.TopMost = true;
            _sleepScreen.BackColor = Color.Black;
            Label text = new Label();
            text.Dock = DockStyle.Fill;
            text.TextAlign = ContentAlignment.MiddleCenter;
            text.ForeColor = Color.White;
            text.Font = new Font(FontFamily.GenericSansSerif, 28F);
            text.Text = AutoShutdownStartupSettings.OutputOnlyText;
            _sleepScreen.Controls.Add(text);
            if (wakeOnTouch)
            {
                text.Click += delegate { Stop(); };
                _sleepScreen.Click += delegate { Stop(); };
            }

            _wakeTimer = new Timer();
            _wakeTimer.Interval = (int)Math.Min(int.MaxValue, Math.Max(1, (wakeAt - DateTime.Now).TotalMilliseconds));
            _wakeTimer.Tick += delegate { Stop(); };
            _wakeTimer.Start();
            _sleepScreen.Show();
        }

        private void Stop()
        {
            _logger.LogInfo("Output only mode ends");
            if (_wakeTimer != null)
            {
                _wakeTimer.Dispose();
                _wakeTimer = null;
            }
            if (_sleepScreen != null)
            {
                _sleepScreen.Close();
                _sleepScreen.Dispose();
                _sleepScreen = null;
            }
        }

        // the first startup time of the settings after now: today's, or the next day's
        private static DateTime NextStartup(DateTime now)
        {
            DateTime today = now.Date.AddHours(AutoShutdownStartupSettings.GetStartupHourForDay(now.DayOfWeek))
                .AddMinutes(AutoShutdownStartupSettings.GetStartupMinuteForDay(now.DayOfWeek));
            if (today > now)
                return today;
            DateTime tomorrow = now.Date.AddDays(1);
            return tomorrow.AddHours(AutoShutdownStartupSettings.GetStartupHourForDay(tomorrow.DayOfWeek))
                .AddMinutes(AutoShutdownStartupSettings.GetStartupMinuteForDay(tomorrow.DayOfWeek));
        }
    }
}
