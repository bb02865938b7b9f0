/*
 * Keeps alarm settings in memory while the form is open and writes them back only on save, using
 * two AlarmSoundHelper instances: one for system alarms and one for network-order alarms.
 * EnteringForm copies each helper's enabled flag and duration into fields. The form then reads and
 * changes those fields through the properties. SaveBtnClicked writes the fields back to the
 * helpers. Save and Cancel both return to the previous form through HandlePrevious.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.SystemConfig
{
    internal class FormSetupAlarmsController : KioskFormController
          ,FormSetupAlarms.IController
    {
        #region Private Data

        private LoggingHelper       _log = new LoggingHelper("FormSetupAlarms");
        /// <summary>
        /// The two helpers differ only in their settings path; the network-order path sits under
        /// the system path.
        /// </summary>
        private AlarmSoundHelper    _systemAlarmHelper = new AlarmSoundHelper("AlarmSound\\Settings");
        private AlarmSoundHelper    _networkOrderAlarmHelper = new AlarmSoundHelper("AlarmSound\\Settings\\NetworkOrderAlarms");
        /// <summary>
        /// These four fields are a working copy, so edits made through the properties reach the
        /// helpers only in SaveBtnClicked.
        /// </summary>
        private bool                _bSystemAlarmsEnabled;
        private bool                _bNetworkOrderAlarmsEnabled;
        private int                 _nSystemAlarmDuration;
        private int                 _nNetworkOrderAlarmDuration;
        #endregion

        #region Constructors

        public FormSetupAlarmsController(Navigator navigator) : base(navigator)
        {
        }

        #endregion

        #region FormSetupAlarms.IController overrides

        public void EnteringForm()
        {
            // If a read throws, the error is only logged and the remaining fields keep their
            // earlier values. For example, system values may load while the network-order fields
            // stay at their defaults.
            try
            {
                _bSystemAlarmsEnabled = _systemAlarmHelper.IsEnabled;
                _nSystemAlarmDuration = _systemAlarmHelper.AlarmDuration;

                _bNetworkOrderAlarmsEnabled = _networkOrderAlarmHelper.IsEnabled;
                _nNetworkOrderAlarmDuration = _networkOrderAlarmHelper.AlarmDuration;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
            }
        }

        public void SaveBtnClicked()
        {
            try
            {
                // If an assignment throws, the ones before it stay applied and the ones after it
                // are skipped.
                _systemAlarmHelper.IsEnabled = _bSystemAlarmsEnabled;
                _systemAlarmHelper.AlarmDuration = _nSystemAlarmDuration;

                _networkOrderAlarmHelper.IsEnabled = _bNetworkOrderAlarmsEnabled;
                _networkOrderAlarmHelper.AlarmDuration = _nNetworkOrderAlarmDuration;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while saving configuration settings. {0}", ex.ToString());
            }

            // Runs even when saving failed, so the form still closes and the failure shows only in
            // the log.
            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            // Nothing is written here, so edits are dropped and the next EnteringForm reloads
            // values from the helpers.
            HandlePrevious();
        }

        #endregion

        #region FormSetupAlarms.IController properties

        public bool SystemAlarmsEnabled
        {
            set 
            {
                // The comparison only skips an assignment that would change nothing, so the
                // setter's result is the same either way.
                if (value != _bSystemAlarmsEnabled)
                {
                    _bSystemAlarmsEnabled = value;
                }
            }
            get { return _bSystemAlarmsEnabled; }
        }

        public bool NetworkOrderAlarmsEnabled
        {
            set
            {
                if (value != _bNetworkOrderAlarmsEnabled)
                {
                    _bNetworkOrderAlarmsEnabled = value;
                }
            }
            get { return _bNetworkOrderAlarmsEnabled; }
        }

        public int SystemAlarmDuration
        {
            set
            {
                if (_nSystemAlarmDuration != value)
                {
                    _nSystemAlarmDuration = value;
                }
            }
            get { return _nSystemAlarmDuration; }
        }

        public int NetworkOrderAlarmDuration
        {
            set
            {
                if (_nNetworkOrderAlarmDuration != value)
                {
                    _nNetworkOrderAlarmDuration = value;
                }
            }
            get { return _nNetworkOrderAlarmDuration; }
        }

        #endregion

    }
}
