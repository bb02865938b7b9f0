/*
 * Loads a set of alerts from configuration, raises each one that should be shown as a warning
 * through an alarm helper, and acts on the user's choice when that alarm is cleared. init reads
 * the enabled flag and, if it is set, builds one IAlertInfo per subkey under the alert list path.
 * It then creates an AlarmHelper with this object registered as the callback. CheckForSystemAlerts
 * raises the alarms, and AlarmClearedCallback finds the matching alert by alarm ID to dismiss it,
 * snooze it or run its action. The alert list and the alarm helper are set in init and shared by
 * the other methods.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.Alarms
{
    /// <summary>
    /// Implements the alarm helper callback so that AlarmClearedCallback receives the button the
    /// user chose for each warning raised here.
    /// </summary>
    public class AlertHelper : IAlarmHelperCB
    {
        #region Constants

        /// <summary>
        /// Root configuration section; both the enabled flag and the per-alert subkeys are read
        /// beneath it.
        /// </summary>
        private const string ALERTS_CONFIG_PATH = @"AlertsPrivate";
        private const string ALERTS_ENABLED_VALUE = @"AlertsEnabled";

        private const string ALERTS_LIST_KEY = @"AlertsList";

        /// <summary>
        /// These button texts are sent as alarm options in RaiseAlarm and compared against
        /// alarmChoice in the callback, so both uses must stay identical.
        /// </summary>
        private const string OK_BUTTON_TEXT = @"OK";
        private const string REMIND_ME_BUTTON_TEXT = @"REMIND_ME_LATER";

        #endregion // Constants

        #region Member Variables

        private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("AlertHelper");

        private List<IAlertInfo> _lstAlerts;
        private IAlarmHelper _alarmHelper;
        /// <summary>
        /// Starts true; if reading the flag in init throws, it stays true while the alert list
        /// stays null, and the null checks still stop all work.
        /// </summary>
        private bool _bAlertsEnabled = true;

        #endregion // Member Variables

        /// <summary>
        /// Actions are created through a parameterless constructor, and Settings is assigned before
        /// DoWork runs; the callback ignores the bool that DoWork returns.
        /// </summary>
        public interface IPerformAlertAction
        {
            bool DoWork();
            Dictionary <string,string> Settings { set;}
        }

        public AlertHelper()
        {
            init(ALERTS_LIST_KEY, ALERTS_ENABLED_VALUE);
        }

        public AlertHelper(string config, string enabledConfig)
        {
            init(config, enabledConfig);
        }

        public void init(string alertConfigVal, string alertEnabledConfig)
        {
            try
            {
                // When disabled, init returns before the list is created, so _lstAlerts remains
                // null.
                _bAlertsEnabled = Cfg.GetBool(ALERTS_CONFIG_PATH, alertEnabledConfig);
                if (!_bAlertsEnabled)
                {
                    _log.LogInfo("Alerts are disabled for config :{0} {1}", alertConfigVal,alertEnabledConfig);
                    return;
                }

                _lstAlerts = new List<IAlertInfo>();

                // Build the config alert data path
                string configPath = ALERTS_CONFIG_PATH + @"\" + alertConfigVal;

                // Go to the configuration section and retrieve the list of alerts.
                string[] names = Cfg.GetSubKeyNames(configPath);

                // Load the alert information for all alerts found in the list.
                foreach (string keyName in names)
                {
                    // For example, the list key AlertsList and the subkey Foo give
                    // AlertsPrivate\AlertsList\Foo, which is passed to the alert's constructor.
                    string alertConfigPath = configPath + @"\" + keyName;

                    string fullAlertClass = Cfg.GetString(alertConfigPath, @"AlertInfoType");
                    if (fullAlertClass != null)
                    {
                        try
                        {
                            // Type.GetType returns null for a name it cannot resolve, and
                            // CreateInstance then throws; the inner catch logs it so the remaining
                            // alerts still load.
                            Type alertType = Type.GetType(fullAlertClass);
                            // A custom alert type needs a constructor that takes the config path
                            // as its single string argument.
                            IAlertInfo alertInfo = (IAlertInfo)Activator.CreateInstance(alertType, new object[] { alertConfigPath });
                            _lstAlerts.Add(alertInfo);
                        }
                        catch (Exception ex)
                        {
                            _log.LogErr("Exception occurred while loading alert {0}. {1}", keyName, ex.ToString());
                        }
                    }
                    else
                    {
                        AlertInfo alertInfo = new AlertInfo(alertConfigPath);
                        if (alertInfo != null)
                        {
                            _lstAlerts.Add(alertInfo);
                        }
                    }
                }


                // Created only after the list is loaded; if Init fails, the field is set to null
                // so that RaiseAlarm logs an error instead of raising.
                _alarmHelper = new AlarmHelper();
                if (!_alarmHelper.Init("AlertHelper", "AlertHelper", "AlertHelper", this))
                {
                    _log.LogErr("Couldn't initialize the RP AlarmHelper.");
                    _alarmHelper = null;
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while constructing the AlertHelper. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Returns how many alerts have Display set and were passed to RaiseAlarm, even if the
        /// raise itself failed there. An exception part way through returns 0, though some alarms
        /// may already have been raised.
        /// </summary>
        public int CheckForSystemAlerts()
        {
            int nAlertsFound = 0;

            // No special case if this is null.  Since this is a list that may or may not
            // be in the configuration file, the init for the AlertHelper could have
            // found a null.
            if (!_bAlertsEnabled || _lstAlerts == null)
            {
                return 0;
            }

            try
            {
                for (int nAlert = 0; nAlert < _lstAlerts.Count; nAlert++)
                {
                    if (_lstAlerts[nAlert].Display)
                    {
                        // Raise the alarm
                        RaiseAlarm(_lstAlerts[nAlert]);

                        nAlertsFound++;
                    }
                }

                _log.LogInfo("There are {0} active system alerts.", nAlertsFound);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while raising active alerts. {0}", ex.ToString());
                nAlertsFound = 0;
            }

            return nAlertsFound;
        }

        /// <summary>
        /// The loop does not stop at the first match, so every alert sharing this alarm ID handles
        /// the same choice.
        /// </summary>
        public void AlarmClearedCallback(string alarmId, string alarmChoice)
        {
            if ( !_bAlertsEnabled || _lstAlerts == null)
            {
                return;
            }

            try
            {
                // Look for an alert with a matching alarm ID
                for (int nAlert = 0; nAlert < _lstAlerts.Count; nAlert++)
                {
                    if (_lstAlerts[nAlert].AlarmID.Equals(alarmId))
                    {
                        // OK dismisses with false, and remind-me dismisses with true; how each
                        // alert uses that flag is up to the alert.
                        if (alarmChoice.Equals(OK_BUTTON_TEXT))
                        {
                            _lstAlerts[nAlert].Dismiss(false);
                        }
                        else if (alarmChoice.Equals(REMIND_ME_BUTTON_TEXT))
                        {
                            _lstAlerts[nAlert].Dismiss(true);
                        }
                        else if (alarmChoice.Equals(_lstAlerts[nAlert].ActionLabelUIKey))
                        {
                            IPerformAlertAction performAction = null;
                            try
                            {
                                Type alertType = Type.GetType(_lstAlerts[nAlert].ActionType);
                                performAction = (IPerformAlertAction)Activator.CreateInstance(alertType);
                                performAction.Settings = _lstAlerts[nAlert].ActionSettings;
                                performAction.DoWork();
                            }
                            catch (Exception ex)
                            {
                                _log.LogErr("Exception occurred while initiating the action for alert with alarmid = {0}. {1}", alarmId, ex.ToString() );
                            }
                            // Check if this action wants the alarm dismissed 
                            if (!_lstAlerts[nAlert].ActionSettings.ContainsKey("DismissAlarmOnActionButton"))
                            {
                                RaiseAlarm(_lstAlerts[nAlert]);
                            }
                        }
                        else
                        {
                            _log.LogErr("Unexpected response to alarm - {0}.", alarmChoice);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling an alarm callback for alarm ID = {0}. {1}", alarmId, ex.ToString());
            }
        }

        #region Helpers

        /// <summary>
        /// Builds the button list in a fixed order (OK, then remind-me if enabled, then the action
        /// label if enabled) and sends it as a warning under the alert's ID.
        /// </summary>
        private void RaiseAlarm(IAlertInfo alert)
        {
            // Make sure we have an alarm helper
            if (_alarmHelper == null)
            {
                _log.LogErr("Can't raise alarm.  No AlarmHelper.");
                return;
            }

            try
            {
                // Define alarm options and raise the alert to the Alarm Controller
                string[] astrOptions = new string[alert.NumberOfChoices];

                int nOption = 0;
                astrOptions[nOption++] = OK_BUTTON_TEXT;
                if (alert.RemindMeButton)
                {
                    astrOptions[nOption++] = REMIND_ME_BUTTON_TEXT;
                }

                if (alert.ActionButton)
                {
                    // The action label takes the next free slot, index 1 or 2, and nOption is not
                    // advanced because it is the last option.
                    astrOptions[nOption] = alert.ActionLabelUIKey;
                }

                _alarmHelper.RaiseWarning(alert.AlarmID, astrOptions);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to raise an alarm. {0}", ex.ToString());
            }
        }

        #endregion // Helpers
    }
}
