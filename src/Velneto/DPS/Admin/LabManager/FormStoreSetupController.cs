/*
 * Edits a store's weekly open days and pickup times, which are held by pickup-time helpers keyed
 * by service level. The constructor builds the helper map. EnteringForm must run before the
 * getters, Modify or Save, because it loads the open flags and keeps the form's time grid rows; it
 * also reads values left in the shared State to restore the selected day and dirty flag. Save
 * writes the open flags to every helper, then writes the grid times of open days to chosen service
 * levels, and returns to the previous form.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PickupTime;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.LabManager
{
    class FormStoreSetupController : SetupKioskFormController, FormStoreSetup.IFormStoreSetupController
    {
        /// <summary>
        /// Keys for the helper dictionary; InitializePickupTimeHelpers maps the helper map's
        /// integer keys 2 to 6 onto these in order, so InMinutes pairs with key 2, not 0.
        /// </summary>
        enum ServiceLevel 
        {
            InMinutes = 0,
            OneHour,
            EndofDay,
            NextDay,
            MultiDay
        };

        /// <summary>
        /// Open flags edited in memory; they reach the helpers only when Save runs.
        /// </summary>
        Dictionary<DayOfWeek, bool> _daysOfWeekStoreOpen;
        Dictionary<ServiceLevel, PickupTimeHelperBase> _pickupTimeHelpers;
        Dictionary<DayOfWeek, StoreTimeListItemControl> _timeGridRows;
        bool _isDirty;
        /// <summary>
        /// True when EnteringForm found ModifiedDay or HasChanged in State; the in-memory open
        /// flags are then kept instead of reloaded.
        /// </summary>
        bool _reentering;
       
        private DayOfWeek _defaultSelection = DayOfWeek.Monday;

        public FormStoreSetupController(Navigator navigator)
            : base(navigator)
        {
            InitializePickupTimeHelpers();
        }

        public void Save()
        {            
            // Cancel does neither step, so unsaved flag and grid edits are simply dropped.
            SaveIsStoreOpen();
            SaveTimeGrid();
            Navigator.Navigate("previous");
        }

        public void Cancel()
        {
            Navigator.Navigate("previous");
        }

        public void EnteringForm(Dictionary<DayOfWeek, StoreTimeListItemControl> timeGridRows)
        {
            // Missing keys fall back to not dirty and Monday.
            _isDirty = State.Contains("HasChanged") ? (bool)State["HasChanged"] : false;
            _defaultSelection = State.Contains("ModifiedDay") ? (DayOfWeek)State["ModifiedDay"] : DayOfWeek.Monday;
            // Must be set before InitializeDaysOfWeekStoreOpen, which reads it to decide whether
            // to reload.
            _reentering = State.Contains("ModifiedDay") || State.Contains("HasChanged");
            InitializeDaysOfWeekStoreOpen();
            // Clearing the keys makes the next plain entry count as fresh and reload flags from
            // the helpers.
            State.Remove("ModifiedDay");
            State.Remove("HasChanged");            
            _timeGridRows = timeGridRows;
        }

        public void Modify(DayOfWeek day)
        {            
            // The shared State carries the chosen day and the current grid rows with the "modify"
            // navigation.
            State["DayToModify"] = day;
            State["TimeGrid"] = _timeGridRows;
            Navigator.Navigate("modify");
        }

        public DateTime GetStartUpTime(DayOfWeek day)
        {
            return GetStartupTime(day, ServiceLevel.InMinutes);
        }

        /// <summary>
        /// Each getter reads one level per column; earliest pickup comes from NextDay, although
        /// SaveTimeGrid writes it to both NextDay and MultiDay.
        /// </summary>
        public DateTime GetEarliestPickup(DayOfWeek day)
        {
            return GetPickupTime(day, ServiceLevel.NextDay);
        }

        public DateTime GetLatestPickup(DayOfWeek day)
        {
            return GetCutoffTime(day, ServiceLevel.InMinutes);
        }

        public DateTime GetNextMultiCutoff(DayOfWeek day)
        {
            return GetCutoffTime(day, ServiceLevel.NextDay);
        }

        public DateTime GetSamedayPickup(DayOfWeek day)
        {
            return GetPickupTime(day, ServiceLevel.EndofDay);
        }

        public bool GetIsStoreOpen(DayOfWeek day)
        {
            return _daysOfWeekStoreOpen[day];
        }

        public bool ChangesMade
        {
            get { return _isDirty;}
            set { _isDirty = value;}
        }

        public bool ReEntering
        {
            get { return _reentering; }
        }

        public DayOfWeek DefaultDaySelection
        {
            get { return _defaultSelection; }
        }

        public void SetIsStoreOpen(DayOfWeek day, bool storeOpen)
        {
            _daysOfWeekStoreOpen[day] = storeOpen;
        }

        /// <summary>
        /// Helpers store times as strings; DateTime.Parse of a time-only string puts it on today's
        /// date. A level missing from the map throws KeyNotFoundException.
        /// </summary>
        DateTime GetStartupTime(DayOfWeek day, ServiceLevel level)
        {
            return DateTime.Parse(_pickupTimeHelpers[level].GetStartupTime(day));
        }

        DateTime GetPickupTime(DayOfWeek day, ServiceLevel level)
        {
            return DateTime.Parse(_pickupTimeHelpers[level].GetPickupTime(day));
        }

        DateTime GetCutoffTime(DayOfWeek day, ServiceLevel level)
        {
            return DateTime.Parse(_pickupTimeHelpers[level].GetCutoffTime(day));
        }

        void SetStartupTime(DayOfWeek day, DateTime time)
        {
            // Relies on the enum running without gaps from InMinutes to MultiDay, so every one of
            // the five levels must be present in the map.
            for (ServiceLevel level = ServiceLevel.InMinutes; level <= ServiceLevel.MultiDay; level++)
            {
                _pickupTimeHelpers[level].SetStartupTime(day, time.ToShortTimeString());
            }
        }

        /// <summary>
        /// Only the listed levels get the new short time string; all other levels keep their value.
        /// </summary>
        void SetPickupTime(DayOfWeek day, DateTime time, params ServiceLevel[] argslevel)
        {
            foreach (ServiceLevel level in argslevel)
            {
                _pickupTimeHelpers[level].SetPickupTime(day, time.ToShortTimeString());
            }
        }

        void SetCutoffTime(DayOfWeek day, DateTime time, params ServiceLevel[] argslevel)
        {
            foreach (ServiceLevel level in argslevel)
            {
                _pickupTimeHelpers[level].SetCutoffTime(day, time.ToShortTimeString());
            }
        }        

        void InitializePickupTimeHelpers()
        {
            PickupTimeCalcsMiscHelper pickupTimesMiscHelper = new PickupTimeCalcsMiscHelper();
            Dictionary<int, PickupTimeHelperBase> pickupTimeHelperMap = pickupTimesMiscHelper.GetServiceLevelToPTCHelperMap();
            _pickupTimeHelpers = new Dictionary<ServiceLevel, PickupTimeHelperBase>();
            // With a null map the dictionary stays empty, so later lookups by level throw; keys
            // outside 2 to 6 are ignored.
            if(pickupTimeHelperMap != null)
            {
                foreach(KeyValuePair<int, PickupTimeHelperBase> kvp in pickupTimeHelperMap)
                {
                    switch(kvp.Key)
                    {                        
                        case 2:
                            _pickupTimeHelpers.Add(ServiceLevel.InMinutes, kvp.Value);
                            break;
                        case 3:
                            _pickupTimeHelpers.Add(ServiceLevel.OneHour, kvp.Value);
                            break;
                        case 4:
                            _pickupTimeHelpers.Add(ServiceLevel.EndofDay, kvp.Value);
                            break;
                        case 5:
                            _pickupTimeHelpers.Add(ServiceLevel.NextDay, kvp.Value);
                            break;
                        case 6:
                            _pickupTimeHelpers.Add(ServiceLevel.MultiDay, kvp.Value);
                            break;
                    }
                }
            }            
        }        

        void InitializeDaysOfWeekStoreOpen()
        {
            if (!_reentering)
            {
                _daysOfWeekStoreOpen = new Dictionary<DayOfWeek, bool>();
                for (DayOfWeek day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
                {
                    // Open flags are read from the InMinutes helper alone, for all seven days from
                    // Sunday (0) to Saturday (6).
                    _daysOfWeekStoreOpen[day] = _pickupTimeHelpers[ServiceLevel.InMinutes].GetIsStoreOpen(day);
                }
            }
        }

        void SaveIsStoreOpen()
        {
            // Every helper gets the same flag for each day, so the levels stay consistent.
            foreach (PickupTimeHelperBase ptcHelper in _pickupTimeHelpers.Values)
            {
                foreach (DayOfWeek day in _daysOfWeekStoreOpen.Keys)
                {
                    ptcHelper.SetIsStoreOpen(day, _daysOfWeekStoreOpen[day]);
                }
            }
        }

        void SaveTimeGrid()
        {
            for (DayOfWeek day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                // Closed days are skipped, so their stored times keep their previous values; each
                // open day needs a grid row with parsable time strings.
                if (_daysOfWeekStoreOpen[day])
                {
                    SetStartupTime(day, DateTime.Parse(_timeGridRows[day].StartupTime));
                    // Earliest pickup goes to NextDay and MultiDay, latest pickup to the InMinutes
                    // and OneHour cutoffs, and the next multi cutoff to the NextDay and MultiDay
                    // cutoffs. Same-day pickup goes to EndofDay. The getters read each value back
                    // from one of these levels.
                    SetPickupTime(day, DateTime.Parse(_timeGridRows[day].EarliestPickupTime), ServiceLevel.NextDay, ServiceLevel.MultiDay);
                    SetCutoffTime(day, DateTime.Parse(_timeGridRows[day].LatestPickupTime), ServiceLevel.InMinutes, ServiceLevel.OneHour);
                    SetCutoffTime(day, DateTime.Parse(_timeGridRows[day].NextMultiCutoffTime), ServiceLevel.NextDay, ServiceLevel.MultiDay);
                    SetPickupTime(day, DateTime.Parse(_timeGridRows[day].SamedayPickupTime), ServiceLevel.EndofDay);
                }
            }
        }
    }
}
