/*
 * Builds a fixed modal dialog that sets one day's startup and shutdown times. Each time is a
 * TimeEntry row with hour and minute spinners, plus an AM/PM list that is shown only on the
 * 12-hour clock. The caller sets DayOfWeekTextKey, IsTwelveHour and the four hour and minute
 * properties, shows the dialog, and on OK reads the same properties back. Hours always pass in and
 * out as 0-23, whatever the display mode. Texts come from MediaSupport, with a plain fallback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// The dialog of the auto shutdown/startup setup screen (FormSetupAutoShutdownStartupXL) that sets one day's startup
    /// and shutdown times: hours (24-hour, or 1-12 with AM/PM when IsTwelveHour) and minutes; OK hands them back.
    /// </summary>
    public class DialogAutoShutdownStartupXL : Form
    {
        private readonly Label _dayLabel = new Label();
        private readonly TimeEntry _startup;
        private readonly TimeEntry _shutdown;
        private bool _isTwelveHour;

        /// <summary>
        /// With no control box the dialog closes only through OK or Cancel, whose DialogResult ends
        /// ShowDialog with that result. AcceptButton and CancelButton also map Enter and Escape to
        /// those buttons.
        /// </summary>
        public DialogAutoShutdownStartupXL()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 220);
            ControlBox = false;
            _dayLabel.SetBounds(20, 15, 380, 30);
            _dayLabel.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            Controls.Add(_dayLabel);
            // The two rows sit 50 pixels apart (tops 60 and 110), below the day label and above
            // the buttons at 165.
            _startup = new TimeEntry(this, "FormSetupAutoShutdownStartupXL.AutoStartup", 60);
            _shutdown = new TimeEntry(this, "FormSetupAutoShutdownStartupXL.AutoShutdown", 110);
            Button ok = new Button { Text = Text("Common.OK", "OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Text("Common.Cancel", "Cancel"), DialogResult = DialogResult.Cancel };
            ok.SetBounds(200, 165, 90, 35);
            cancel.SetBounds(305, 165, 90, 35);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string DayOfWeekTextKey
        {
            // An unknown key shows the key itself as the day text.
            set { _dayLabel.Text = Text(value, value); }
        }

        public bool IsTwelveHour
        {
            get { return _isTwelveHour; }
            // Both rows switch together, so the startup and shutdown times always use the same
            // clock.
            set { _isTwelveHour = value; _startup.SetTwelveHour(value); _shutdown.SetTwelveHour(value); }
        }

        public int StartupHour { get { return _startup.Hour; } set { _startup.Hour = value; } }
        public int StartupMinute { get { return _startup.Minute; } set { _startup.Minute = value; } }
        public int ShutdownHour { get { return _shutdown.Hour; } set { _shutdown.Hour = value; } }
        public int ShutdownMinute { get { return _shutdown.Minute; } set { _shutdown.Minute = value; } }

        /// <summary>The next day's startup, minutes after midnight (as the screen hands it on).</summary>
        public int NextDayStartupTimeInMinutes { get; set; }

        /// <summary>The previous day's shutdown, minutes after midnight (as the screen hands it on).</summary>
        public int PreviousDayShutdownTimeInMinutes { get; set; }

        /// <summary>
        /// An exception from the lookup, a null or an empty text all give the fallback, so a
        /// missing text entry never stops the dialog from being built.
        /// </summary>
        private static string Text(string key, string fallback)
        {
            string text = null;
            try { text = MediaSupport.Instance.GetTextString(key); } catch (Exception) { }
            return string.IsNullOrEmpty(text) ? fallback : text;
        }

        // one time of day: label, hour, minute and (12-hour clock) AM/PM
        private class TimeEntry
        {
            private readonly NumericUpDown _hour = new NumericUpDown { Minimum = 0, Maximum = 23 };
            private readonly NumericUpDown _minute = new NumericUpDown { Minimum = 0, Maximum = 59 };
            private readonly ComboBox _amPm = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
            private bool _twelveHour;

            public TimeEntry(Form owner, string labelKey, int top)
            {
                Label label = new Label { Text = DialogAutoShutdownStartupXL.Text(labelKey, labelKey) };
                label.SetBounds(20, top + 3, 150, 25);
                _hour.SetBounds(180, top, 60, 25);
                _minute.SetBounds(250, top, 60, 25);
                _amPm.SetBounds(320, top, 70, 25);
                _amPm.Items.AddRange(new object[] { "AM", "PM" });
                _amPm.SelectedIndex = 0;
                owner.Controls.AddRange(new Control[] { label, _hour, _minute, _amPm });
            }

            /// <summary>
            /// The hour is read in the old mode before the range and mode change, then written back
            /// in the new mode, so the time of day survives the switch. For example, 15 becomes 3
            /// with PM selected, and switching back gives 15 again.
            /// </summary>
            public void SetTwelveHour(bool twelveHour)
            {
                int hour = Hour;
                _twelveHour = twelveHour;
                _hour.Minimum = twelveHour ? 1 : 0;
                _hour.Maximum = twelveHour ? 12 : 23;
                _amPm.Visible = twelveHour;
                Hour = hour;
            }

            public int Hour
            {
                get
                {
                    int hour = (int)_hour.Value;
                    if (!_twelveHour)
                        return hour;
                    // On the 12-hour clock, 12 maps to 0 before PM adds 12. So 12 AM reads 0, 12
                    // PM reads 12, and 3 PM reads 15.
                    return (hour % 12) + (_amPm.SelectedIndex == 1 ? 12 : 0);
                }
                set
                {
                    if (_twelveHour)
                    {
                        // Hours 0 and 12 both show as 12, with PM chosen when the value is 12 or
                        // more; 13 shows as 1 PM.
                        _amPm.SelectedIndex = value >= 12 ? 1 : 0;
                        _hour.Value = value % 12 == 0 ? 12 : value % 12;
                    }
                    else
                    {
                        // In 24-hour mode the value goes in unchanged; NumericUpDown throws for a
                        // value outside 0-23, and the minute setter throws outside 0-59.
                        _hour.Value = value;
                    }
                }
            }

            public int Minute
            {
                get { return (int)_minute.Value; }
                set { _minute.Value = value; }
            }
        }
    }
}
