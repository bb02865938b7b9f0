/*
 * Edits five store times (startup, earliest pickup, latest pickup, next multi-day cutoff, same-day
 * pickup) for one weekday and applies them to chosen days. EnteringForm reads the day and a
 * per-day grid of row controls from navigator State and parses that day's times into fields. The
 * form reads and writes those fields through properties, and Save copies them back as short time
 * strings into each requested open day before navigating back. EnteringForm must run first,
 * because the properties and GetIsStoreOpen depend on the loaded grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

namespace Velneto.DPS.Admin.LabManager
{
    internal class FormModifyStoreSettingsController : SetupKioskFormController, FormModifyStoreSettings.IFormModifyStoreSettingsController
    {

        #region Types

        private enum ServiceLevel
        {
            InMinutes = 0,
            OneHour = 1,
            EndofDay = 2,
            NextDay = 3,
            MultiDay = 4
        }

        #endregion

        #region FormModifyStoreSettings.IFormModifyStoreSettingsController

        #region Constructors
        public FormModifyStoreSettingsController(Navigator navigator)
            : base(navigator)
        {

            // Reports a missing time grid from both Save and EnteringForm.
            _logger = new LoggingHelper("FormModifyStoreSettings");

        }

        #endregion

        #region Methods

        /// <summary>
        /// The grid rows are the same objects held in State, so writing to them updates what the
        /// previous form sees. With no days passed nothing is written, but State is still set and
        /// navigation still happens.
        /// </summary>
        public void Save(params DayOfWeek[] arrDays)
        {
            if (_timeGridRows != null)
            {
                foreach (DayOfWeek d in arrDays)
                {
                    // Closed days are skipped, so Save(Monday, Tuesday) with Tuesday closed
                    // updates Monday only. A day missing from the dictionary throws
                    // KeyNotFoundException.
                    if (_timeGridRows[d].IsStoreOpen)
                    {
                        // ToShortTimeString drops seconds and uses the current culture's format.
                        _timeGridRows[d].StartupTime = _startupTime.ToShortTimeString();
                        _timeGridRows[d].EarliestPickupTime = _earliestPickupTime.ToShortTimeString();
                        _timeGridRows[d].LatestPickupTime = _latestPickupTime.ToShortTimeString();
                        _timeGridRows[d].NextMultiCutoffTime = _nextMultiCutoffTime.ToShortTimeString();
                        _timeGridRows[d].SamedayPickupTime = _samedayPickupTime.ToShortTimeString();
                    }
                }
            }
            else
            {
                _logger.LogErr("TimeGridRows is not initialized. Could not save times.");
            }

            // Set even when the grid is missing, so the previous form always receives both keys.
            State["HasChanged"] = _isDirty;
            State["ModifiedDay"] = _dayToModify;

            Navigator.Navigate("previous");
        }

        public void Cancel()
        {
            // HasChanged is not written here, so the previous form gets only the day back.
            State["ModifiedDay"] = _dayToModify;
            Navigator.Navigate("previous");
        }

        public void EnteringForm()
        {
            // Falls back to Monday when no day was passed in.
            _dayToModify = (State.Contains("DayToModify") ? (DayOfWeek)State["DayToModify"] : DayOfWeek.Monday);

            _timeGridRows = (State.Contains("TimeGrid") ? (Dictionary<DayOfWeek, StoreTimeListItemControl>)State["TimeGrid"] : null);

            if (_timeGridRows != null)
            {
                // Parse yields today's date with the stored time and throws FormatException on
                // unparsable text.
                _startupTime = DateTime.Parse(_timeGridRows[_dayToModify].StartupTime);
                _earliestPickupTime = DateTime.Parse(_timeGridRows[_dayToModify].EarliestPickupTime);
                _latestPickupTime = DateTime.Parse(_timeGridRows[_dayToModify].LatestPickupTime);
                _nextMultiCutoffTime = DateTime.Parse(_timeGridRows[_dayToModify].NextMultiCutoffTime);
                _samedayPickupTime = DateTime.Parse(_timeGridRows[_dayToModify].SamedayPickupTime);
            }
            else
            {
                _logger.LogErr("TimeGridRows is not initialized. Could not load times.");
            }
        }

        #endregion

        #region Properties

        public bool HasChanged
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public DateTime StartUpTime
        {
            get { return _startupTime; }
            set { _startupTime = value; }
        }

        public DateTime EarliestPickup
        {
            get { return _earliestPickupTime; }
            set { _earliestPickupTime = value; }
        }

        public DateTime LatestPickup
        {
            get { return _latestPickupTime; }
            set { _latestPickupTime = value; }
        }

        public DateTime MultiNextCutoffTime
        {
            get { return _nextMultiCutoffTime; }
            set { _nextMultiCutoffTime = value; }
        }

        public DateTime SameDayPickupTime
        {
            get { return _samedayPickupTime; }
            set { _samedayPickupTime = value; }
        }

        public DayOfWeek DayToModify
        {
            get { return _dayToModify; }
        }

        /// <summary>
        /// Throws if EnteringForm found no grid or the day has no row.
        /// </summary>
        public bool GetIsStoreOpen(DayOfWeek day)
        {
            return _timeGridRows[day].IsStoreOpen;
        }

        #endregion
        #endregion
        #region Member Variables

        /// <summary>
        /// Shared with the previous form through State["TimeGrid"]; null until EnteringForm loads
        /// it.
        /// </summary>
        private Dictionary<DayOfWeek, StoreTimeListItemControl> _timeGridRows;

        private DateTime _startupTime;
        private DateTime _earliestPickupTime;
        private DateTime _latestPickupTime;
        private DateTime _nextMultiCutoffTime;
        private DateTime _samedayPickupTime;
        /// <summary>
        /// Changed only through the HasChanged setter and reported to State by Save.
        /// </summary>
        private bool _isDirty;


        #endregion

        /// <summary>
        /// Monday matches the fallback EnteringForm uses when State has no day.
        /// </summary>
        private DayOfWeek _dayToModify = DayOfWeek.Monday;
        private LoggingHelper _logger;
    }
}
