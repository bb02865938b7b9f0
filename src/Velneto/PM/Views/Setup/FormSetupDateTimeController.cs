/*
 * Lets a setup screen edit a date and time one field at a time and then apply it as the operating
 * system's local time. The DateTime getter loads the current clock whenever _needData is set, so
 * it must be read before any Change method, which otherwise works on the default DateTime. Each
 * Change method steps one field with wraparound, zeroes the seconds and marks the edit dirty.
 * HandleAction writes the value through SetLocalTime, resets scheduled jobs, and runs a retailer
 * info sync when the year or quarter changed. HandleAction, HandlePrevious and HandleStartOver all
 * set _needData, so unsaved edits are dropped on the next read.
 */
using System;
using System.Runtime.InteropServices;
using static Velneto.PM.Views.Setup.FormSetupDateTime;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.JobScheduler;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupDateTimeController: SetupKioskFormController, IController
    {
        /// <summary>
        /// Years outside 2005 to 2040 wrap to the other end in ChangeYear, and the getter lifts an
        /// earlier clock year to 2005.
        /// </summary>
        private const int YearMax = 2040;
        private const int YearMin = 2005;
        private const int MonthMax = 12;
        private const int MonthMin = 1;
        private const int DayMin = 1;
        private const int MinuteMax = 59;
        private const int MinuteMin = 0;
        private const int HourMin = 0;
        private const int HourMax = 23;

        private DateTime _dateTime;
        /// <summary>
        /// While true, the next DateTime read reloads from the clock and clears _dirty.
        /// </summary>
        private bool _needData = true;
        private bool _dirty;

        public FormSetupDateTimeController(Navigator navigator)
            : base(navigator)
        {

		}

        #region Change Values

        /// <summary>
        /// Wrapping happens only once at each end, not as a modulus: hour 0 with delta -1 gives 23,
        /// but hour 20 with delta 10 gives 30, which becomes 0.
        /// </summary>
        public virtual void ChangeHour(int delta)
        {
            _dirty = true;
            int newHour = _dateTime.Hour + delta;

            if (newHour < 0)
                newHour = HourMax;
            if (newHour > HourMax)
                newHour = 0;

            _dateTime = new DateTime(_dateTime.Year, _dateTime.Month, _dateTime.Day, newHour, _dateTime.Minute, 0);
        }

        public virtual DateTime DateTime
        {
            get
            {
                if (_needData)
                {
                    _dateTime = DateTime.Now;
                    _dirty = false;
                    _needData = false;

                    // This goes through ChangeYear, which sets _dirty again, so a clock year of
                    // 2003 becomes 2005 and the screen reports a change.
                    if (_dateTime.Year < YearMin)
                        ChangeYear(YearMin - _dateTime.Year);
                }

                return _dateTime;
            }
        }

        public virtual void ChangeDay(int delta)
        {
            _dirty = true;
            // The month length comes from the current year and month, so in February 2024 day 29
            // plus 1 gives 1, and day 1 minus 1 gives 29.
            int daysInMonth = DateTime.DaysInMonth(_dateTime.Year, _dateTime.Month);

            int newDay = _dateTime.Day + delta;

            if (newDay < DayMin)
                newDay = daysInMonth;
            if (newDay > daysInMonth)
                newDay = DayMin;

            _dateTime = new DateTime(_dateTime.Year, _dateTime.Month, newDay, _dateTime.Hour, _dateTime.Minute, 0);
        }

        public virtual void ChangeMonth(int delta)
        {
            _dirty = true;
            int newMonth = _dateTime.Month + delta;

            if (newMonth < MonthMin)
                newMonth = MonthMax;
            if (newMonth > MonthMax)
                newMonth = MonthMin;

            // The day is clamped to the new month's length so the constructor cannot throw: 31
            // January 2023 moved forward gives 28 February.
            int newDay = _dateTime.Day;
            if (newDay > DateTime.DaysInMonth(_dateTime.Year, newMonth))
                newDay = DateTime.DaysInMonth(_dateTime.Year, newMonth);

            _dateTime = new DateTime(_dateTime.Year, newMonth, newDay, _dateTime.Hour, _dateTime.Minute, 0);
        }

        public virtual void ChangeMinute(int delta)
        {
            _dirty = true;
            int newMinute = _dateTime.Minute + delta;

            if (newMinute < MinuteMin)
                newMinute = MinuteMax;
            if (newMinute > MinuteMax)
                newMinute = MinuteMin;

            _dateTime = new DateTime(_dateTime.Year, _dateTime.Month, _dateTime.Day, _dateTime.Hour, newMinute, 0);
        }

        public virtual void ChangeYear(int delta)
        {
            _dirty = true;
            int newYear = _dateTime.Year + delta;

            if (newYear < YearMin)
                newYear = YearMax;
            if (newYear > YearMax)
                newYear = YearMin;

            // The day is clamped again for leap years: 29 February 2024 moved to 2025 gives 28
            // February.
            int newDay = _dateTime.Day;
            if (newDay > DateTime.DaysInMonth(newYear, _dateTime.Month))
                newDay = DateTime.DaysInMonth(newYear, _dateTime.Month);

            _dateTime = new DateTime(newYear, _dateTime.Month, newDay, _dateTime.Hour, _dateTime.Minute, 0);
        }

        #endregion

        /// <summary>
        /// Stays true after any Change call since the last load, even if the edits put the value
        /// back where it started.
        /// </summary>
        public virtual bool ChangesMade
        {
            get { return _dirty; }
        }

        public override void HandleAction()
        {
            // The clock is set before the job reset, so the reset runs under the new time.
            bool needRetailerInfoSyncOCF = SaveDateTimeSettings();
            JobScheduler.JobScheduler.Instance.ResetScheduledJobs();
            _needData = true;

            if (needRetailerInfoSyncOCF)
            {
                RetailerInfoSyncHelper retailerInfoSyncHelper = new RetailerInfoSyncHelper();
                retailerInfoSyncHelper.Sync2();
            }

            HandlePrevious(); // bypass superclass's action implementation because we don't wish to change to our action state yet
        }

        public override void HandlePrevious()
        {
            _needData = true; // remove changes made
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            _needData = true;
            return base.HandleStartOver();
        }

        [DllImport("kernel32.dll", EntryPoint = "SetLocalTime")]
        private static extern int SetLocalTime(ref SystemTime st);

        /// <summary>
        /// The eight 16-bit fields follow the Win32 SYSTEMTIME layout in order. DayOfWeek is left
        /// at 0 because SetLocalTime ignores it.
        /// </summary>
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

        /// <summary>
        /// Set the operating system's local time to the edited date/time.
        /// </summary>
        /// <returns>
		///  <see cref="bool"/> Tells whether the year or the quarter differs from the time before the change
        /// </returns>
        private	bool	SaveDateTimeSettings()
        {
            SystemTime st = new SystemTime();
            st.Year = Convert.ToUInt16(_dateTime.Year);
            st.Month = Convert.ToUInt16(_dateTime.Month);
            st.Day = Convert.ToUInt16(_dateTime.Day);
            st.Hour = Convert.ToUInt16(_dateTime.Hour);
            st.Minute = Convert.ToUInt16(_dateTime.Minute);
            st.Second = 0;
            st.Millisecond = 0;

            // The time before the change is captured first, so the year and quarter can be
            // compared afterwards.
            DateTime old = DateTime.Now;

            int retVal = SetLocalTime(ref st);

            // A second call is made after success because SetLocalTime converts using the
            // daylight-saving setting in force at the moment of the call.
            if (retVal != 0)  // nonzero indicates success
            {
                // set a second time
                retVal = SetLocalTime(ref st);
            }

            // For example, moving from March (quarter 1) to April (quarter 2) of the same year
            // returns true.
            return old.Year != _dateTime.Year || !(Quarter(old) == Quarter(_dateTime));
        }

        private int Quarter(DateTime dateTime)
        {
            // Integer division maps months to quarters: January gives 3/3 = 1, March gives 5/3 =
            // 1, April gives 6/3 = 2, and December gives 14/3 = 4.
            return (dateTime.Month + 2) / 3;
        }
    }
}
