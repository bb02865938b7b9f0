using System;
using System.Text;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.PickupTime
{
    /// <summary>
    /// This class encapsulates the logic for reading and writing pick-up time calculator settings from the
    /// XML Configuration Set Path.
    /// In order for the C# code to read correctly the pick-up time calculator settings, the XML configuration 
    /// file must be formatted in a particular way. 
    /// Please see the added settings to GTMStoreManagerSettings.xml to get an idea of what is required.
    /// The configuration set path for the PickupTimeInMinutes algorithm is PickupTimeInMinutes\Settings
    /// </summary>
    public abstract class PickupTimeHelperBase
    {
        #region Constants
        /// <summary>
        /// The string constant for the XML node that contains the current day's settings 
        /// </summary>
        protected const string CurrentVal = "CurrentValue";

        /// <summary>
        /// The string constant for the enabled setting key name.
        /// </summary>
        protected const string EnabledKey = "Enabled";

        /// <summary>
        /// The string constant for the cutoff time setting key name.
        /// </summary>
        protected const string CutoffTimeKey = "CutoffTime";

        /// <summary>
        /// The string constant for the minimum time setting key name.
        /// </summary>
        protected const string MinimumTimeKey = "MinimumTime";

        /// <summary>
        /// The string constant for the round time setting key name.
        /// </summary>
        protected const string RoundTimeKey = "RoundTime";

        /// <summary>
        /// The string constant for the startup time setting key name.
        /// </summary>
        protected const string StartupTimeKey = "StartupTime";

        /// <summary>
        /// The string constant for the pick-up time setting key name.
        /// </summary>
        protected const string PickupTimeKey = "PickupTime";

        /// <summary>
        /// The string constant for the turnaround time setting key name.
        /// </summary>
        protected const string TurnaroundTimeKey = "TurnaroundTime";

        /// <summary>
        /// The string constant for the is open setting key name.
        /// </summary>
        protected const string IsStoreOpenKey = "StoreIsOpen";
        #endregion

        #region Fields
        /// <summary>
        /// The string for the XML Configuration set path
        /// </summary>
        private string SettingsDirectory = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for this class
        /// </summary>
        public PickupTimeHelperBase()
            : base()
        {
            SettingsDirectory = "PickupTimeInMinutes\\Settings";
        }

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="configSetPath">A string for the XML Configuration Set Path</param>
        public PickupTimeHelperBase(string configSetPath)
            :base()
        {
            SettingsDirectory = configSetPath;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Boolean, when true then the pick-up time calculator algorithm is enabled. Setting this to false
        /// will prevent the pick-up time calculator algorithm from running.
        /// </summary>
        public bool Enabled
        {
            get { return Cfg.GetBool(SettingsDirectory + "\\Enabled", CurrentVal, false); }
            set { Cfg.SetBool(SettingsDirectory + "\\Enabled", CurrentVal, value); }
        }

        /// <summary>
        /// DateTime expressed in small time with AM/PM which determines the order's deadline for getting a pick-up
        /// time of the same day. Order requiring completion time past this time will have the computed Pick-up Time
        /// override to the next calendar day. This property is a wrapper around the GetCutOffTime and SetCutOffTime 
        /// methods.
        /// </summary>
        public string CutoffTime
        {
            get
            {
                return GetCutoffTime(DateTime.Today.DayOfWeek);
            }
            set
            {
                SetCutoffTime(DateTime.Today.DayOfWeek, value);
            }
        }

        /// <summary>
        /// DateTime expressed in small time with AM/PM which determines the first allowable time for a pick-up time. 
        /// This property is a wrapper around the GetStartupTime and SetStartupTime methods.
        /// </summary>
        public string StartupTime
        {
            get
            {
                return GetStartupTime(DateTime.Today.DayOfWeek);
            }
            set
            {
                SetStartupTime(DateTime.Today.DayOfWeek, value);
            }
        }

        /// <summary>
        /// Integer representing the minimum time that all Pick-up times must not be less than. Since this is in 
        /// minutes, the Pick-up Time will have at least thirty (30) minutes added to it. If any Pick-up time 
        /// requirement would fall under the minimum time then the minimum time is added to it. Enforcing a
        /// minimum time allows the lab a window for moving the orders through the lab.
        /// </summary>
        public int MinimumTime
        {
            get { return Cfg.GetInt(SettingsDirectory + "\\MinimumTime", CurrentVal, 30); }
            set { Cfg.SetInt(SettingsDirectory + "\\MinimumTime",  CurrentVal, value); }
        }

        /// <summary>
        /// Integer representing minutes denoting the time unit to place a Pick-up Time into. The general business rule
        /// is that a pick-up time must be five (5) minutes intervals. If a computed Pick-up Time falls into a time that
        /// is not divisible by five (5) then compute the Pick-up Time differential minutes and add them to Pick-up Time. 
        /// This logic must be performed before all other Pick-up Time logic so if the computed Pick-up Time is moved
        /// in the future it is still divisible by five (5)
        /// </summary>
        public int RoundTime
        {
            get { return Cfg.GetInt(SettingsDirectory + "\\RoundTime", CurrentVal, 5); }
            set { Cfg.SetInt(SettingsDirectory + "\\RoundTime", CurrentVal, value); }
        }

        /// <summary>
        /// DateTime expressed in small time with AM/PM which determines what all Pick-up Time requirements must be at least.
        /// This property is a wrapper around the GetPickupTime and SetPickupTime methods.
        /// 
        /// </summary>
        public string PickupTime
        {
            get
            {
                return GetPickupTime(DateTime.Today.DayOfWeek);
            }
            set
            {
                SetPickupTime(DateTime.Today.DayOfWeek, value);
            }
        }

        /// <summary>
        /// Integer representing extra time needed to prepare an order for pick-up at some time in the future, should
        /// sent in the next day. This should be specified in whole days.
        /// </summary>
        public int TurnaroundTime
        {
            get { return Cfg.GetInt(SettingsDirectory + "\\TurnaroundTime", CurrentVal, 3); }
            set { Cfg.SetInt(SettingsDirectory + "\\TurnaroundTime", CurrentVal, value); }
        }

        /// <summary>
        /// Boolean that when set to "True" denotes the store for the current day which is determined when this property
        /// was created else where in some other class, is open.
        /// </summary>
        public bool StoreOpen
        {
            get 
            {
                return GetIsStoreOpen(DateTime.Today.DayOfWeek);
            }
            set
            { 
                SetIsStoreOpen(DateTime.Today.DayOfWeek, value);

            }
        }

        /// <summary>
        /// Read-only int property that returns the number of days to add to the pickup time due to the store being closed.
        /// </summary>
        public int DaysToAddFromToday
        {
            get
            {
                return DaysToAdd(DateTime.Today.DayOfWeek); 
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the string for the cutoff time for the relevant day of the week from the current configuration
        /// settings or a default value.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <returns>Returns the string for the cutoff time for the relevant day of the week from the current configuration
        /// settings or a default value.</returns>
        public string GetCutoffTime(DayOfWeek day)
        {
            return Cfg.GetString(SettingsDirectory + @"\" + day + @"\CutoffTime", CurrentVal, "8:45:00 PM"); 
        }

        /// <summary>
        /// Set the cutoff time for the relevant day of the week in the current configuration settings.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <param name="time">String for the cutoff time.</param>
        /// <returns>True if successful otherwise false.</returns>
        public bool SetCutoffTime(DayOfWeek day, string time)
        {
            return Cfg.SetString(SettingsDirectory + @"\" + day + @"\CutoffTime", CurrentVal, time);
        }

        /// <summary>
        /// Returns the string for the startup time for the relevant day of the week from the current configuration
        /// settings or a default value.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <returns>Returns the string for the startup time for the relevant day of the week from the current configuration
        /// settings or a default value.</returns>
        public string GetStartupTime(DayOfWeek day)
        {
            return Cfg.GetString(SettingsDirectory + @"\" + day + @"\StartupTime", CurrentVal, "9:30:00 AM"); 
        }

        /// <summary>
        /// Set the startup time for the relevant day of the week in the current configuration settings.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <param name="time">String for the startup time.</param>
        /// <returns>True if successful otherwise false.</returns>
        public bool SetStartupTime(DayOfWeek day, string time)
        {
            return Cfg.SetString(SettingsDirectory + @"\" + day + @"\StartupTime", CurrentVal, time);
        }

        /// <summary>
        /// Returns the string for the pickup time for the relevant day of the week from the current configuration
        /// settings or a default value.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <returns>Returns the string for the pickup time for the relevant day of the week from the current configuration
        /// settings or a default value.</returns>
        public string GetPickupTime(DayOfWeek day)
        {
            return Cfg.GetString(SettingsDirectory + @"\" + day + @"\PickupTime", CurrentVal, "10:30:00 AM"); 
        }

        /// <summary>
        /// Set the pickup time for the relevant day of the week in the current configuration settings.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <param name="time">String for the pickup time.</param>
        /// <returns>True if successful otherwise false.</returns>
        public bool SetPickupTime(DayOfWeek day, string time)
        {
            return Cfg.SetString(SettingsDirectory + @"\" + day + @"\PickupTime", CurrentVal, time);
        }

        /// <summary>
        /// Returns the boolean for the store is open for the relevant day of the week from the current 
        /// configuration settings or a default value.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <returns>Returns the boolean for the store is open for the relevant day of the week from the current 
        /// configuration settings or a default value.</returns>
        public bool GetIsStoreOpen(DayOfWeek day)
        {
            return Cfg.GetBool(SettingsDirectory + @"\" + day + @"\" + IsStoreOpenKey, CurrentVal, false); 
        }

        /// <summary>
        /// Set the store is open key's value for the relevant day of the week in the current configuration settings.
        /// </summary>
        /// <param name="day">DayOfWeek</param>
        /// <param name="value">Boolean value</param>
        /// <returns>True if successful otherwise false.</returns>
        public bool SetIsStoreOpen(DayOfWeek day, bool value)
        {
            return Cfg.SetBool(SettingsDirectory + @"\" + day + @"\" + IsStoreOpenKey, CurrentVal, value);
        }

        /// <summary>
        /// Method that calculates the number of days that must be added to the computed Pick-up Time because the store is closed on that
        /// date.
        /// </summary>
        /// <returns>Int representing the date(s) needed for adding to the computed Pick-up Time as a result of a store being closed.</returns>
        public virtual int DaysToAdd(DayOfWeek day)
        {
            int daysToAdd = 0;
            DayOfWeek today = day;
            if (!GetIsStoreOpen(today)) // the store is closed today
            {
                // increment days to add by 1 since this day is closed
                daysToAdd += 1;

                // Since it is closed this day, go through to find a day we are open.
                // We must finish the loop by checking tomorrow. This should protect us from an infinite loop
                // in the case where all days are closed. 
                for (DayOfWeek tomorrow = AddDays(today, 1); tomorrow != day && !GetIsStoreOpen(tomorrow); tomorrow = AddDays(tomorrow, 1))
                {
                    daysToAdd += 1;
                }
            }

            return daysToAdd;
        }
        #endregion

        #region Misc Helper Methods

        /// <summary>
        /// Return the day after day + numDays
        /// </summary>
        /// <param name="day">A DayOfWeek day.</param>
        /// <param name="numDays">The number of days to add</param>
        /// <returns>The resulting DayOfWeek.</returns>
        protected static DayOfWeek AddDays(DayOfWeek day, int numDays)
        {
            DayOfWeek newDay = day;

            int newDayTimesSeven = (int)day+1 + Math.Abs(numDays);

            if (newDayTimesSeven != 7)
                newDayTimesSeven %= 7;

            newDay = (DayOfWeek)(newDayTimesSeven - 1);
            return newDay;
        }
        #endregion
    }
}
