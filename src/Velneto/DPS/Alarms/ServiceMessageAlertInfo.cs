/*
 * Loads one alert's settings from the Cfg store when it is built and exposes them read-only
 * through IAlertInfo. The constructor first reads the alarm ID and the action-button flag. Only
 * when that flag is set does it read the label, the graphic, the type and every value under the
 * ActionSettings subkey. It then reads the names listed under RequiredEnablers. Any exception is
 * logged and swallowed, so fields read after the failure keep their defaults. The properties only
 * return those fields, and Dismiss only logs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;
using System .Xml ;

namespace Velneto.DPS.Alarms
{
    /// <summary>
    /// This class holds the configuration information for service messages
    /// 
    /// </summary>
    class ServiceMessageAlertInfo : IAlertInfo
    {
        private const string ALERTS_CONFIG_PATH = "AlertsPrivate";

        // Keys for alert settings		
        private const string ALERT_ALARMID_VALUE = "AlarmID";
        private const string ALERT_REMINDMEBUTTON_VALUE = "RemindMeButton";
        private const string ALERT_ACTIONBUTTON_VALUE = "ActionButton";
        private const string ALERT_ACTIONLABELUIKEY_VALUE = "ActionLabelUIKey";
        private const string ALERT_ACTIONGRAPHICUIKEY_VALUE = "ActionGraphicUIKey";
        private const string ALERT_ACTIONTYPE_VALUE = "Type";
        private const string ALERT_ACTIONSETTINGS_KEY = "ActionSettings";
        private const string ALERT_REQUIREDENABLERS = "RequiredEnablers";
        private const string ALERT_TIMEDISMISSED_VALUE = "TimeDismissed";
        private const string ALERT_REMINDMESET_VALUE = "RemindMeSet";

        private string _strAlarmID = "";
        private bool _bRemindMeButton = false;        
        private bool _bActionButton = false;
        private string _strActionLabelUIKey = "";
        /// <summary>
        /// Default graphic key, replaced only when the configuration gives a non-empty
        /// ActionGraphicUIKey.
        /// </summary>
        private string _strActionGraphicUIKey = "FormManageAlarms.AlarmResponseBtn";
        private string _strActionType = "";
        /// <summary>
        /// Stays null unless the action-button flag is set, so ActionSettings returns null for
        /// alerts without an action.
        /// </summary>
        private Dictionary<string, string> _dictActionSettings = null;
        private string _strConfigPath = "";
        private bool _bRemindMeSet = false;
        /// <summary>
        /// Null until the constructor reaches the enabler read, so a failure before that point
        /// leaves it null.
        /// </summary>
        private List<string> _lstEnablers;

        bool dismissAlarmActionButton = false;

       private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging. LoggingHelper("ServiceMessagingAlertInfo");

       /// <summary>
       /// Initalize the all the values need for a serive alert
       /// </summary>
        public ServiceMessageAlertInfo(string strConfigPath)
        {            
            try
            {
                // get the path for settings outside of "Messages" key				
                _strConfigPath = strConfigPath;

                // set the internal variables
                _strAlarmID = Cfg.GetString(strConfigPath, ALERT_ALARMID_VALUE);                
                
                _bActionButton = Cfg.GetBool(strConfigPath, ALERT_ACTIONBUTTON_VALUE);

                // Without an action button, the label, graphic, type and settings all keep their
                // field defaults.
                if (_bActionButton)
                {
                    _strActionLabelUIKey = Cfg.GetString(strConfigPath, ALERT_ACTIONLABELUIKEY_VALUE);
                    string strActionGraphicUIKey = Cfg.GetString(strConfigPath, ALERT_ACTIONGRAPHICUIKEY_VALUE);
                    if (strActionGraphicUIKey !=null && strActionGraphicUIKey.Length >0)
                        _strActionGraphicUIKey = strActionGraphicUIKey;
                    _strActionType = Cfg.GetString(strConfigPath, ALERT_ACTIONTYPE_VALUE);
                    // get action settings config path + key
                    strConfigPath = strConfigPath + "\\" + ALERT_ACTIONSETTINGS_KEY;

                    _dictActionSettings = new Dictionary<string, string>();

                    string[] strKeys = Cfg.GetValueNames(strConfigPath);
                    string strValue;

                    // Each value name under ActionSettings becomes a dictionary key. A repeated
                    // name would make Add throw and end loading at that point.
                    foreach (string strKey in strKeys)
                    {
                        strValue = Cfg.GetString(strConfigPath, strKey);
                        _dictActionSettings.Add(strKey, strValue);
                    }
                }

                // Uses the saved _strConfigPath because the parameter may already carry the
                // ActionSettings suffix.
                string[] strEnablers = Cfg.GetValueNames ( _strConfigPath + "\\" +  ALERT_REQUIREDENABLERS );
                _lstEnablers = new  List<string> ();

                foreach ( string str in strEnablers )
                {
                    _lstEnablers.Add(str);
                }
            }
            catch (Exception e)
            {

                // Errors are only logged, and the object keeps whatever fields were read before
                // the failure.
                _log.LogErr("Exception occurred while reading in configuration settings for an alert with config path = {0}. {1}", strConfigPath, e.ToString());
            }
        }
        #region IAlertInfo Members

        public bool ActionButton
        {
            get { return _bActionButton; }
        }

        public string ActionLabelUIKey
        {
            get { return _strActionLabelUIKey; }
        }

        public string ActionType
        {
            get { return _strActionType; }
        }

        public Dictionary<string, string> ActionSettings
        {
            get { return _dictActionSettings; }
        }

        public string AlarmID
        {
            get { return _strAlarmID; }
        }

        /// <summary>
        /// Only writes a log entry: bRemindMe is ignored and no state changes.
        /// </summary>
        public void Dismiss( bool bRemindMe )
        {
            _log.LogInfo("Dismissed");
        }

        public bool Display
        {
            // Returns true whatever the configuration holds.
            get { 
              
                    return true;

            }
        }

        public int NumberOfChoices
        {
            get
            {
                // Starts at 1 and adds one for each button flag that is set. For example, an
                // action button without a remind-me button gives 2.
                int iChoices = 1;
                if (_bRemindMeButton)
                    iChoices++;
                if (_bActionButton)
                    iChoices++;
                
                return iChoices;
            }
        }

        public bool RemindMeButton
        {
            get { return _bRemindMeButton; }
        }

        #endregion
    }


}
