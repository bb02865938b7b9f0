using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Sets the operating system's local time to the date and time chosen (kernel32 SetLocalTime, set twice as the
    /// kiosk's date/time setup does, so that a daylight saving change is taken).
    /// </summary>
    public class DateTimeSetup : IDateTimeSetup
    {
        private DateTime _dateTime = DateTime.Now;

        [DllImport("kernel32.dll", EntryPoint = "SetLocalTime")]
        private static extern int SetLocalTime(ref SystemTime st);

        internal struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        public void SaveDateTimeSettings()
        {
            SystemTime st = new SystemTime();
            st.Year = Convert.ToUInt16(_dateTime.Year);
            st.Month = Convert.ToUInt16(_dateTime.Month);
            st.Day = Convert.ToUInt16(_dateTime.Day);
            st.Hour = Convert.ToUInt16(_dateTime.Hour);
            st.Minute = Convert.ToUInt16(_dateTime.Minute);
            st.Second = 0;
            st.Millisecond = 0;

            if (SetLocalTime(ref st) != 0)  // nonzero indicates success
            {
                SetLocalTime(ref st);
            }
        }
    }
}
