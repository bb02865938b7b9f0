using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections.Generic;
using System.ComponentModel;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.JobScheduler;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// The Controller class for the Setup Auto Shutdown/Startup Form.
    /// </summary>
    public class FormSetupAutoShutdownStartupController : SetupKioskFormController
    {
        private const int HOUR_MIN = 0;
        private const int HOUR_MAX = 23;
        private const int MINUTE_MIN = 0;
        private const int MINUTE_MAX = 59;
        private const int TWELVE_HOUR_MIN = 1;
        private const int TWELVE_HOUR_MAX = 12;

        private int _mainStartupHour = 0;
        private int _mainStartupMinute = 0;
        private int _mainShutdownHour = 0;
        private int _mainShutdownMinute = 0;
        private bool _isAutoShutdownEnabled = false;
        private bool _isOutputOnlyEnabled = false;
        private string _outputOnlyText = string.Empty;
        private bool _isTwelveHour = false;
        private bool _settingsChanged = false;
        private string _amTranslation = null;
        private string _pmTranslation = null;

        /// <summary>
        /// Component container.
        /// </summary>
        private Container components;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">Navigator</param>
        public FormSetupAutoShutdownStartupController(Navigator navigator)
            : base(navigator)
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Loads the current settings when the form is entered.
        /// </summary>
        public void EnteringForm()
        {
            _settingsChanged = false;
            _mainStartupHour = AutoShutdownStartupSettings.StartupHour;
            _mainStartupMinute = AutoShutdownStartupSettings.StartupMinute;
            _mainShutdownHour = AutoShutdownStartupSettings.ShutdownHour;
            _mainShutdownMinute = AutoShutdownStartupSettings.ShutdownMinute;
            _isAutoShutdownEnabled = AutoShutdownStartupSettings.AutoShutdownEnabled;
            _isOutputOnlyEnabled = AutoShutdownStartupSettings.OutputOnlyEnabled;
            _outputOnlyText = AutoShutdownStartupSettings.OutputOnlyText;
            _isTwelveHour = AutoShutdownStartupSettings.TwelveHourClock;

            // reload the day settings on next access
            _dayOfWeekDictionary = null;
        }

        /// <summary>
        /// An inner class that holds the values of the hours and minutes for the day.
        /// </summary>
        private class AutoShutdownStartupDay
        {
            private DayOfWeek _day;
            private int _startupHour;
            private int _startupMinute;
            private int _shutdownHour;
            private int _shutdownMinute;

            public AutoShutdownStartupDay(DayOfWeek day)
            {
                _day = day;

                // read in the file immediately
                StartupHour = AutoShutdownStartupSettings.GetStartupHourForDay(day);
                StartupMinute = AutoShutdownStartupSettings.GetStartupMinuteForDay(day);
                ShutdownHour = AutoShutdownStartupSettings.GetShutdownHourForDay(day);
                ShutdownMinute = AutoShutdownStartupSettings.GetShutdownMinuteForDay(day);
            }

            public void SaveValues()
            {
                AutoShutdownStartupSettings.SetStartupHourForDay(_day, StartupHour);
                AutoShutdownStartupSettings.SetStartupMinuteForDay(_day, StartupMinute);
                AutoShutdownStartupSettings.SetShutdownHourForDay(_day, ShutdownHour);
                AutoShutdownStartupSettings.SetShutdownMinuteForDay(_day, ShutdownMinute);
            }

            public int StartupHour
            {
                get { return _startupHour; }
                set { _startupHour = value; }
            }

            public int StartupMinute
            {
                get { return _startupMinute; }
                set { _startupMinute = value; }
            }

            public int ShutdownHour
            {
                get { return _shutdownHour; }
                set { _shutdownHour = value; }
            }

            public int ShutdownMinute
            {
                get { return _shutdownMinute; }
                set { _shutdownMinute = value; }
            }
        }

        /// <summary>
        /// The DayOfWeek Dictionary used to hold all the days and their settings.
        /// </summary>
        Dictionary<DayOfWeek, AutoShutdownStartupDay> _dayOfWeekDictionary = null;

        /// <summary>
        /// Lazily loaded dictionary of the settings for each day of the week.
        /// </summary>
        private Dictionary<DayOfWeek, AutoShutdownStartupDay> DayOfWeekDictionary
        {
            get
            {
                if (_dayOfWeekDictionary == null)
                {
                    _dayOfWeekDictionary = new Dictionary<DayOfWeek, AutoShutdownStartupDay>();
                    foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                    {
                        AutoShutdownStartupDay autoShutdownDay = new AutoShutdownStartupDay(day);
                        _dayOfWeekDictionary.Add(day, autoShutdownDay);
                    }
                }
                return _dayOfWeekDictionary;
            }
        }

        /// <summary>
        /// Returns the day's property time value.
        /// </summary>
        /// <param name="dayOfWeek">The day of the week.</param>
        /// <param name="property">The time property.</param>
        /// <returns></returns>
        public int GetTimeValue(DayOfWeek dayOfWeek, DayProperty property)
        {
            int result = 0;

            switch (property)
            {
                case DayProperty.STARTUP_HOUR:
                    result = DayOfWeekDictionary[dayOfWeek].StartupHour;
                    break;
                case DayProperty.STARTUP_MINUTE:
                    result = DayOfWeekDictionary[dayOfWeek].StartupMinute;
                    break;
                case DayProperty.SHUTDOWN_HOUR:
                    result = DayOfWeekDictionary[dayOfWeek].ShutdownHour;
                    break;
                case DayProperty.SHUTDOWN_MINUTE:
                    result = DayOfWeekDictionary[dayOfWeek].ShutdownMinute;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Sets the day's property time value.
        /// </summary>
        /// <param name="dayOfWeek">The day of the week.</param>
        /// <param name="property">The time property.</param>
        /// <param name="value">The new value.</param>
        public void SetTimeValue(DayOfWeek dayOfWeek, DayProperty property, int value)
        {
            switch (property)
            {
                case DayProperty.STARTUP_HOUR:
                    DayOfWeekDictionary[dayOfWeek].StartupHour = value;
                    break;
                case DayProperty.STARTUP_MINUTE:
                    DayOfWeekDictionary[dayOfWeek].StartupMinute = value;
                    break;
                case DayProperty.SHUTDOWN_HOUR:
                    DayOfWeekDictionary[dayOfWeek].ShutdownHour = value;
                    break;
                case DayProperty.SHUTDOWN_MINUTE:
                    DayOfWeekDictionary[dayOfWeek].ShutdownMinute = value;
                    break;
            }
        }

        /// <summary>
        /// Gets the next day's startup minutes from midnight.
        /// For Saturday this value is equal to Sunday's time.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public int GetNextDayStartupMinutes(DayOfWeek dayOfWeek)
        {
            int minutes = 0;
            DayOfWeek nextDay = dayOfWeek;

            /* change to use the value for the next day. Sunday is SAT+1 */
            if (dayOfWeek == DayOfWeek.Saturday)
            {
                nextDay = DayOfWeek.Sunday;
            }
            else
            {
                nextDay = (DayOfWeek)((int)dayOfWeek + 1);
            }
            minutes = DayOfWeekDictionary[nextDay].StartupHour * 60 + DayOfWeekDictionary[nextDay].StartupMinute;

            return minutes;
        }

        /// <summary>
        /// Gets the previous day's shutdown minutes from midnight.
        /// For Sunday this value is equal to Saturday's value.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public int GetPreviousDayStartupMinutes(DayOfWeek dayOfWeek)
        {
            int minutes = 0;
            DayOfWeek previousDay = dayOfWeek;

            /* change to use the value for the previous day. Saturday is SUN-1 */
            if (dayOfWeek == DayOfWeek.Sunday)
            {
                previousDay = DayOfWeek.Saturday;
            }
            else
            {
                previousDay = (DayOfWeek)((int)dayOfWeek - 1);
            }
            minutes = DayOfWeekDictionary[previousDay].ShutdownHour * 60 + DayOfWeekDictionary[previousDay].ShutdownMinute;

            return minutes;
        }


        #region Properties

        /// <summary>
        /// Get/Set auto shutdown/startup enabled state
        /// </summary>
        public bool IsAutoShutdownEnabled
        {
            get { return _isAutoShutdownEnabled; }
            set 
            {
                _settingsChanged |= (_isAutoShutdownEnabled != value);
                _isAutoShutdownEnabled = value;
                AutoShutdownStartupHelper.AutoShutdownEnabledChanged = (value == AutoShutdownStartupSettings.AutoShutdownEnabled) ? false : true;
            }
        }

        /// <summary>
        /// Get/Set output only enabled state
        /// </summary>
        public bool IsOutputOnlyEnabled
        {
            get { return _isOutputOnlyEnabled; }
            set
            {
                _settingsChanged |= (_isOutputOnlyEnabled != value);
                _isOutputOnlyEnabled = value;
            }
        }

        /// <summary>
        /// Get/Set output only text
        /// </summary>
        public string OutputOnlyText
        {
            get { return _outputOnlyText; }
            set
            {
                _settingsChanged |= (value != _outputOnlyText);
                _outputOnlyText = value;
            }
        }

        /// <summary>
        /// Get/Set 12 hour clock setting
        /// </summary>
        public bool IsTwelveHour
        {
            get { return _isTwelveHour; }
            set 
            {
                _settingsChanged |= !(value == _isTwelveHour);
                _isTwelveHour = value;
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Saves the settings to the settings file
        /// </summary>
        /// <returns></returns>
        public bool SaveAllSettings()
        {
            bool ret = true;

            if (ChangesMade)
            {
                AutoShutdownStartupSettings.StartupHour = _mainStartupHour;
                AutoShutdownStartupSettings.StartupMinute = _mainStartupMinute;
                AutoShutdownStartupSettings.ShutdownHour = _mainShutdownHour;
                AutoShutdownStartupSettings.ShutdownMinute = _mainShutdownMinute;
                AutoShutdownStartupSettings.AutoShutdownEnabled = IsAutoShutdownEnabled;
                AutoShutdownStartupSettings.OutputOnlyEnabled = IsOutputOnlyEnabled;
                AutoShutdownStartupSettings.OutputOnlyText = OutputOnlyText;
                AutoShutdownStartupSettings.TwelveHourClock = IsTwelveHour;

                /* save all the different day settings */
                foreach (DayOfWeek day in DayOfWeekDictionary.Keys)
                {
                    DayOfWeekDictionary[day].SaveValues();
                }
            }

            try
            {
                AutoShutdownStartupHelper.RescheduleShutdownStartup();
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        
        /// <summary>
        /// Gets the twelve hour string for the day specified.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <param name="isStartup"></param>
        /// <returns></returns>
        public string GetTwelveHourString(DayOfWeek dayOfWeek, bool isStartup)
        {
            int hour = 0;
            int minute = 0;
            string hourResult = "";
            string minuteResult = "";
            string amPmResult = AmTranslation;
            AutoShutdownStartupDay day = DayOfWeekDictionary[dayOfWeek];
            
            // get the hour and minute values for the startup/shutdown time
            if (isStartup)
            {
                hour = day.StartupHour;
                minute = day.StartupMinute;
            }
            else
            {
                hour = day.ShutdownHour;
                minute = day.ShutdownMinute;
            }

            if (hour == 0)
            {
                hour = TWELVE_HOUR_MAX;
            }
            else if (hour >= TWELVE_HOUR_MAX)
            {
                if (hour > TWELVE_HOUR_MAX)
                {
                    hour -= TWELVE_HOUR_MAX;
                }
                amPmResult = PmTranslation;
            }
            
            // produce hours String
            hourResult = hour.ToString();

            // produce minutes string
            minuteResult = minute < 10 ? ("0" + minute.ToString()) : minute.ToString();

            // combine results and return
            return hourResult + ":" + minuteResult + " " + amPmResult;
        }

        /// <summary>
        /// Gets the twenty four hour string for the day specified.
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <param name="isStartup"></param>
        /// <returns></returns>
        public string GetTwentyFourHourString(DayOfWeek dayOfWeek, bool isStartup)
        {
            int hour = 0;
            int minute = 0;
            string hourResult = "";
            string minuteResult = "";

            AutoShutdownStartupDay day = DayOfWeekDictionary[dayOfWeek];

            // get the hour and minute values for the startup/shutdown time
            if (isStartup)
            {
                hour = day.StartupHour;
                minute = day.StartupMinute;
            }
            else
            {
                hour = day.ShutdownHour;
                minute = day.ShutdownMinute;
            }

            // produce hours String
            hourResult = hour < 10 ? ("0" + hour.ToString()) : hour.ToString();

            // produce minutes string
            minuteResult = minute < 10 ? ("0" + minute.ToString()) : minute.ToString();

            // combine results and return
            return hourResult + minuteResult;
        }

        private string AmTranslation
        {
            get
            {
                if (_amTranslation == null)
                {
                    _amTranslation = MediaSupport.Instance.GetTextString("DialogAutoShutdownStartupXL.AM");
                }

                return _amTranslation;
            }
        }

        private string PmTranslation
        {
            get
            {
                if (_pmTranslation == null)
                {
                    _pmTranslation = MediaSupport.Instance.GetTextString("DialogAutoShutdownStartupXL.PM");
                }

                return _pmTranslation;
            }
        }

        #endregion


        /// <summary>
        /// Returns a boolean of if the changes were made.
        /// </summary>
        public virtual bool ChangesMade
        {
            get { return _settingsChanged; }
            set { _settingsChanged = true; }
        }

        /// <summary>
        /// Returns MainStartupHour.
        /// </summary>
        /// <returns></returns>
        public int getStartupHour()
        {
            return _mainStartupHour;
        }


        /// <summary>
        /// Returns MainStartupMinute.
        /// </summary>
        /// <returns></returns>
        public int getStartupMinute()
        {
            return _mainStartupMinute;
        }


        /// <summary>
        /// Returns MainShutdownHour
        /// </summary>
        /// <returns></returns>
        public int getShutdownHour()
        {
            return _mainShutdownHour;
        }


        /// <summary>
        /// Returns MainShutdownMinute.
        /// </summary>
        /// <returns></returns>
        public int getShutdownMinute()
        {
            return _mainShutdownMinute;
        }


        /// <summary>
        /// Returns boolean value for auto shutdown is enabled
        /// </summary>
        /// <returns></returns>
        public bool getAutoShutdownEnabled()
        {
            return _isAutoShutdownEnabled;
        }

        /// <summary>
        /// Increases the startup hour.
        /// </summary>
        /// <returns></returns>
        public int incrementStartupHour()
        {
            _settingsChanged = true;
            if (_mainStartupHour < HOUR_MAX)
            {
                _mainStartupHour = _mainStartupHour + 1;
            }
            else
            {
                _mainStartupHour = 0;
            }
            return _mainStartupHour;
        }

        /// <summary>
        /// Decreases the startup hour.
        /// </summary>
        /// <returns></returns>
        public int decrementStartupHour()
        {
            _settingsChanged = true;
            if (_mainStartupHour > 0)
            {
                _mainStartupHour = _mainStartupHour - 1;
            }
            else
            {
                _mainStartupHour = HOUR_MAX;
            }
            return _mainStartupHour;
        }

        /// <summary>
        /// Increases the shutdown hour.
        /// </summary>
        /// <returns></returns>
        public int incrementShutdownHour()
        {
            _settingsChanged = true;
            if (_mainShutdownHour < HOUR_MAX)
            {
                _mainShutdownHour = _mainShutdownHour + 1;
            }
            else
            {
                _mainShutdownHour = 0;
            }
            return _mainShutdownHour;
        }

        /// <summary>
        /// Decreases the shutdown hour.
        /// </summary>
        /// <returns></returns>
        public int decrementShutdownHour()
        {
            _settingsChanged = true;
            if (_mainShutdownHour > 0)
            {
                _mainShutdownHour = _mainShutdownHour - 1;
            }
            else
            {
                _mainShutdownHour = HOUR_MAX;
            }
            return _mainShutdownHour;
        }


        /// <summary>
        /// Increases the startup minute.
        /// </summary>
        /// <returns></returns>
        public int incrementStartupMinute()
        {
            _settingsChanged = true;
            if (_mainStartupMinute < MINUTE_MAX)
            {
                _mainStartupMinute = _mainStartupMinute + 1;
            }
            else
            {
                _mainStartupMinute = 0;
            }
            return _mainStartupMinute;
        }

        /// <summary>
        /// Decreases the startup minute.
        /// </summary>
        /// <returns></returns>
        public int decrementStartupMinute()
        {
            _settingsChanged = true;
            if (_mainStartupMinute > 0)
            {
                _mainStartupMinute = _mainStartupMinute - 1;
            }
            else
            {
                _mainStartupMinute = MINUTE_MAX;
            }
            return _mainStartupMinute;
        }

        /// <summary>
        /// Increases the shutdown minute.
        /// </summary>
        /// <returns></returns>
        public int incrementShutdownMinute()
        {
            _settingsChanged = true;
            if (_mainShutdownMinute < MINUTE_MAX)
            {
                _mainShutdownMinute = _mainShutdownMinute + 1;
            }
            else
            {
                _mainShutdownMinute = 0;
            }
            return _mainShutdownMinute;
        }

        /// <summary>
        /// Decreases the shutdown minute.
        /// </summary>
        /// <returns></returns>
        public int decrementShutdownMinute()
        {
            _settingsChanged = true;
            if (_mainShutdownMinute > 0)
            {
                _mainShutdownMinute = _mainShutdownMinute - 1;
            }
            else
            {
                _mainShutdownMinute = MINUTE_MAX;
            }
            return _mainShutdownMinute;
        }

        /// <summary>
        /// Creates the component container.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }


}
