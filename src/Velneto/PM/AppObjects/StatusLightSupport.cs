using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LightTower;

namespace Velneto.PM.AppObjects
{
    public class StatusLightSupport : IStatusLightSupport
    {
        #region Private Members

        // Key names
        private const string RUNNING_KEY_NAME = "SystemIsRunning";
        private const string FULFILLING_KEY_NAME = "OrderFulfillment";
        private const string ORDER_NEEDS_ATTENTION_KEY_NAME = "OrderNeedsAttention";
        private const string SYSTEM_NEEDS_ATTENTION_KEY_NAME = "SystemNeedsAttention";
        private const string NETWORK_ORDERS_EXISTS_ATTENTION_KEY_NAME = "NetworkOrdersExist";

        // Settings values
        private const string STATUS_LIGHT_SETTINGS_HIVE_PATH = @"AppObjectsSettings\StatusLightSettings";

        private const string STATUS_LIGHT_ENABLED_VALUE_NAME = @"Enabled";
        private const string STATUS_OPTION_ENABLED_VALUE_NAME = @"StatusOptionEnabled";
        private const string LIGHT_COLOR_VALUE_NAME = @"LightColor";
        private const string LIGHT_PATTERN_VALUE_NAME = @"LightPattern";
        private const string HAS_PRECEDENCE_OVER_VALUE_NAME = @"HasPrecedenceOver";
        private const string ONLY_ALLOWED_ON_IF_THIS_STATUS_IS_ON_VALUE_NAME = @"OnlyAllowedOnIfThisStatusIsOn";

        // Diagnostic data
        private const string OUTPUT_FILE = @"\StatusLightSupport.txt";

        private static StatusLightSupport _statusLightSupportObj;      // Singleton object

        private object _lockObj = new object();
        private LoggingHelper _eventLogger;
        private LightTowerDevice _lightTowerDeviceObj;
        private List<StatusLightsSettingsData> _statusLightsSettingsDataList;
        private List<StatusLightStateData> _statusLightsStateData;

        #endregion

        #region Object Creation & Deletion

        // constructor 
        protected StatusLightSupport()
        {

            _eventLogger = new LoggingHelper("StatusLightSupport");
            try
            {
                ReadConfigurationData();
                SetupStateDataList();
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("Exception creating the LightTowerDevice, ex = {0}", ex);
                _lightTowerDeviceObj = null;
            }
        }

        /// <summary>Instance property to get singleton instance of StatusLightSupport class</summary>
        public static StatusLightSupport Instance
        {
            get
            {
                if (_statusLightSupportObj == null)
                {
                    _statusLightSupportObj = new StatusLightSupport();
                }

                if (_statusLightSupportObj.StatusLightIsEnabled && _statusLightSupportObj._lightTowerDeviceObj == null)
                {
                    var deviceManagerObj = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance0;
                    if (deviceManagerObj != null)
                    {
                        try
                        {
                            _statusLightSupportObj._lightTowerDeviceObj = deviceManagerObj.GetDevice("LIGHTTOWERDEVICE") as LightTowerDevice;
                        }
                        catch (Exception ex)
                        {
                            _statusLightSupportObj._eventLogger.LogInfo("Instance: DevMgr.GetDevice(LIGHTTOWERDEVICE): " + ex.Message);
                        }
                    }
                }
                return _statusLightSupportObj;
            }
        }

        #endregion

        #region Properties

        public bool StatusLightIsEnabled { get; internal set;}

        public bool StatusLightDeviceIsAvailable
        {
            get
            {
                bool returnValue = false;
                if (_lightTowerDeviceObj != null)
                    returnValue = _lightTowerDeviceObj.DeviceHealthy;
                return returnValue;
            }
        }

        public void ResetLightStateStatus()
        {
            SetupStateDataList();
        }

        public bool SystemIsRunning
        {
            get { return GetStatusFromStateData(RUNNING_KEY_NAME); }
            set { UpdateDevice(RUNNING_KEY_NAME, value); }
        }

        public bool OrderFulfillmentInProgress
        {
            get { return GetStatusFromStateData(FULFILLING_KEY_NAME); }
            set { UpdateDevice(FULFILLING_KEY_NAME, value); }
        }

        public bool OrderNeedsAttention
        {
            get { return GetStatusFromStateData(ORDER_NEEDS_ATTENTION_KEY_NAME); }
            set { UpdateDevice(ORDER_NEEDS_ATTENTION_KEY_NAME, value); }
        }

        public bool NetworkOrdersExist
        {
            get { return GetStatusFromStateData(NETWORK_ORDERS_EXISTS_ATTENTION_KEY_NAME); }
            set { UpdateDevice(NETWORK_ORDERS_EXISTS_ATTENTION_KEY_NAME, value); }
        }

        public bool SystemNeedsAttention
        {
            get { return GetStatusFromStateData(SYSTEM_NEEDS_ATTENTION_KEY_NAME); }
            set { UpdateDevice(SYSTEM_NEEDS_ATTENTION_KEY_NAME, value); }
        }

        #endregion

        #region Private Methods

        /// <summary>Read the configuration data</summary>
        private void ReadConfigurationData()
        {
            try
            {
                StatusLightIsEnabled = Cfg.GetBool(STATUS_LIGHT_SETTINGS_HIVE_PATH, STATUS_LIGHT_ENABLED_VALUE_NAME);
                _statusLightsSettingsDataList = new List<StatusLightsSettingsData>();
                string[] keyNames = Cfg.GetSubKeyNames(STATUS_LIGHT_SETTINGS_HIVE_PATH);
                foreach (string statusLightName in keyNames)
                {
                    string statusLightItemsPath = STATUS_LIGHT_SETTINGS_HIVE_PATH + @"\" + statusLightName;
                    bool statusIsEnabled = Cfg.GetBool(statusLightItemsPath, STATUS_OPTION_ENABLED_VALUE_NAME);

                    // read and parse the color
                    string lightColorString = Cfg.GetString(statusLightItemsPath, LIGHT_COLOR_VALUE_NAME);
                    LightColor parsedColor;
                    if (Enum.TryParse(lightColorString, out parsedColor))
                    {
                        if (Enum.IsDefined(typeof(LightColor), parsedColor))
                        {
                            // the string in the cfg file is an underlying value of the enumeration
                        }
                        else
                        {
                            // the string in the cfg file is not an underlying value of the enumeration
                            _eventLogger.LogErr("{0} is not an underlying value of the LightColors enumeration.",
                                lightColorString);
                            parsedColor = default(LightColor);
                        }
                    }
                    else
                    {
                        // parse failed
                        _eventLogger.LogErr(
                            "ReadConfigurationData: {0} is not a member of the LightColors enumeration.",
                            lightColorString);
                    }

                    // read and parse the pattern
                    string lightPatternString = Cfg.GetString(statusLightItemsPath, LIGHT_PATTERN_VALUE_NAME);
                    LightPattern parsedPattern;
                    if (Enum.TryParse(lightPatternString, out parsedPattern))
                    {
                        if (Enum.IsDefined(typeof(LightPattern), parsedPattern))
                        {
                            // the string in the cfg file is an underlying value of the enumeration
                        }
                        else
                        {
                            // the string in the cfg file is not an underlying value of the enumeration
                            _eventLogger.LogErr("ReadConfigurationData: {0} is not an underlying value of " +
                                "the LightPattern enumeration.", lightPatternString);
                            parsedPattern = default(LightPattern);
                        }
                    }
                    else
                    {
                        // parse failed
                        _eventLogger.LogErr("ReadConfigurationData: {0} is not a member of the LightPattern " +
                            "enumeration.", lightPatternString);
                        parsedPattern = default(LightPattern);
                    }

                    // read and parse the has precedence over list
                    var hasPrecedenceOverList = new List<string>();
                    string hasPrecedenceOverString = Cfg.GetString(statusLightItemsPath,
                        HAS_PRECEDENCE_OVER_VALUE_NAME);
                    if (!string.IsNullOrEmpty(hasPrecedenceOverString))
                    {
                        string[] statusKeyNames = hasPrecedenceOverString.Split( ',');
                        foreach (var keyName in statusKeyNames)
                        {
                            hasPrecedenceOverList.Add(keyName);
                        }
                    }

                    // read and parse the only allowed on if status is on
                    string onlyAllowedOnIfStatusIsOnString = Cfg.GetString(statusLightItemsPath,
                        ONLY_ALLOWED_ON_IF_THIS_STATUS_IS_ON_VALUE_NAME);

                    // create the settings data for this status light
                    StatusLightsSettingsData statusLightSettingsDataObj = new StatusLightsSettingsData()
                    {
                        KeyName = statusLightName,
                        StatusIsEnabled = statusIsEnabled,
                        Color = parsedColor,
                        Pattern = parsedPattern,
                        HasPrecedenceOver = hasPrecedenceOverList,
                        OnlyAllowedOnIfThisStatusIsOn = onlyAllowedOnIfStatusIsOnString
                    };
                    _statusLightsSettingsDataList.Add(statusLightSettingsDataObj);
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("ReadConfigurationData: exception during processing: {0}", ex);
            }
        }

        private void SetupStateDataList()
        {
            try
            {
                _statusLightsStateData = new List<StatusLightStateData>();

                // loop through the status lights and set up a state data object for each one
                foreach (var statusLightDataObj in _statusLightsSettingsDataList)
                {
                    if (statusLightDataObj.StatusIsEnabled)
                    {
                        // if the status is enabled set up a state data object for it
                        StatusLightStateData stateDataObj = new StatusLightStateData()
                        {
                            KeyName = statusLightDataObj.KeyName,
                            CurrentStatus = false,
                            DesiredStatus = false,
                            SuppressingKeys = new List<string>()
                        };
                        _statusLightsStateData.Add(stateDataObj);
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("SetupStateDataList: exception during processing: {0}", ex);
            }
        }

        private StatusLightsSettingsData GetLightParameters(string keyName)
        {
            StatusLightsSettingsData statusLightSettingsData = null;
            foreach (var statusObj in _statusLightsSettingsDataList)
            {
                if (statusObj.KeyName.Equals(keyName))
                {
                    statusLightSettingsData = statusObj;
                    break;
                }
            }
            return statusLightSettingsData;
        }

        private StatusLightStateData GetStatusDataForLight(string keyName)
        {
            StatusLightStateData statusLightStateData = null;

            // find status data for each state data object
            foreach (var stateDataObj in _statusLightsStateData)
            {
                if (stateDataObj.KeyName.Equals(keyName))
                {
                    statusLightStateData = stateDataObj;
                    break;
                }
            }
            return statusLightStateData;
        }


        private bool UpdateDevice(string lightParametersKey, bool turnLiteOn)
        {
            bool success = false;
            lock(_lockObj) // ensure that UpdateDevice can run on only one thread at a time
            {
                try
                {
                    StringBuilder updateParamsStringBuilder = new StringBuilder(string.Format(
                        "Key name: {0}\tTurn lite on: {1}", lightParametersKey, turnLiteOn));

                    // write diagnostic data
                    WriteDiagDataToFile("UpdateDevice parameters", new string[] {updateParamsStringBuilder.ToString()});
                    WriteStatusTable("State before update");

                    if (StatusLightIsEnabled)
                    {
                        if (StatusLightDeviceIsAvailable)
                        {
                            // get the light parameters object for the key
                            StatusLightsSettingsData statusLightChangingDataObj = GetLightParameters(
                                lightParametersKey);
                            if (statusLightChangingDataObj != null)
                            {
                                if (statusLightChangingDataObj.StatusIsEnabled)
                                {
                                    // check to see if the status light change is allowed
                                    if (!String.IsNullOrEmpty(statusLightChangingDataObj.OnlyAllowedOnIfThisStatusIsOn))
                                    {
                                        if (CanStatusLightBeTurnedOn(statusLightChangingDataObj
                                                .OnlyAllowedOnIfThisStatusIsOn))
                                        {
                                            // change state as required
                                            ChangeStateAsRequired(statusLightChangingDataObj, turnLiteOn);
                                        }
                                    }
                                    else if (CanLightChangeState(statusLightChangingDataObj))
                                    {
                                        // change state as required
                                        ChangeStateAsRequired(statusLightChangingDataObj, turnLiteOn);
                                    }
                                }
                            }
                            else
                            {
                                // null was returned for the status light settings data
                                _eventLogger.LogWarn("UpdateDevice: no status light settings data was returned for " +
                                    "the key {0}", lightParametersKey);
                            }
                        }
                        else
                        {
                            _eventLogger.LogWarn("UpdateDevice: the status light is not available");
                        }
                    }
                    else
                    {
                        _eventLogger.LogWarn("UpdateDevice: the option to use the status light is not enabled");
                    }
                    // write diagnostic data
                    WriteStatusTable("State after update");
                }
                catch (Exception ex)
                {
                    _eventLogger.LogErr("UpdateDevice: exception during processing, exception = {0}", ex);
                    success = false;
                }
            }
            return success;
        }

        private bool ChangeStateAsRequired(StatusLightsSettingsData statusLightChangingDataObj, bool statusLightChangingIsOn)
        {
            // change the state of the status light represented by the status light data object
            bool success = true;
            try
            {
                Trace.WriteLine("ChangeStateAsRequired: status light that is changing key name = " + 
                    statusLightChangingDataObj.KeyName + ", status = " + statusLightChangingIsOn.ToString());

                // check to see if there is an update needed for the status light by checking state of the lite
                if (GetStatusFromStateData(statusLightChangingDataObj.KeyName) != statusLightChangingIsOn)
                {
                    Trace.WriteLine("ChangeStateAsRequired: status light is changing state");
                    // get the state data object for this key
                    StatusLightStateData statusLightChangingStateDataObj = GetStatusDataForLight(
                        statusLightChangingDataObj.KeyName);

                    if (statusLightChangingStateDataObj.SuppressingKeys.Count > 0)
                    {
                        // if the light is being suppressed change the desired status
                        statusLightChangingStateDataObj.DesiredStatus = statusLightChangingIsOn;
                        Trace.WriteLine("ChangeStateAsRequired: status light is suppressed by " +
                            statusLightChangingStateDataObj.SuppressingKeys.Count.ToString() +
                            " other keys, only setting desired status");
                    }
                    else
                    {
                        // the light is not suppressed so change its current status and turn the light on or off
                        Trace.WriteLine("ChangeStateAsRequired: status light is not suppressed, change the " +
                            "current and desired state of the light");
                        if (statusLightChangingStateDataObj.CurrentStatus != statusLightChangingIsOn)
                        {
                            statusLightChangingStateDataObj.CurrentStatus = statusLightChangingIsOn;
                            statusLightChangingStateDataObj.DesiredStatus = statusLightChangingIsOn;
                            success = _lightTowerDeviceObj.SetLightState(statusLightChangingDataObj.Color,
                                statusLightChangingDataObj.Pattern, statusLightChangingIsOn);
                        }
                    }

                    // check to see if this light has precedence over any other lights and adjust as required
                    if (statusLightChangingDataObj.HasPrecedenceOver.Count > 0)
                    {
                        Trace.WriteLine("ChangeStateAsRequired: status light with key name = " +
                            statusLightChangingDataObj.KeyName + " has precedence over other lights");

                        // loop through the state data looking for a key to this key name
                        foreach (var stateDataObj in _statusLightsStateData)
                        {
                            // skip when keyName is that of this status light or the keyName of the item is not in the
                            // list of exceptions of this status light
                            if (!stateDataObj.KeyName.Equals(statusLightChangingDataObj.KeyName) &&
                                statusLightChangingDataObj.HasPrecedenceOver.Contains(stateDataObj.KeyName))
                            {
                                Trace.WriteLine("ChangeStateAsRequired: changing status of light with key name " +
                                    "that is suppressed = " + stateDataObj.KeyName);

                                if (statusLightChangingIsOn)
                                {
                                    // the light is turning on, this suppresses the other light

                                    // check to see if this other light is on (not already suppressed)
                                    if (stateDataObj.CurrentStatus)
                                    {
                                        // the status of this other light is on
                                        // turn it off
                                        Trace.WriteLine("ChangeStateAsRequired: turing off light with " +
                                            "key name = " + stateDataObj.KeyName + " since it is being suppressed");
                                        StatusLightsSettingsData otherStatusLightsSettingsObj = GetLightParameters(
                                            stateDataObj.KeyName);
                                        var retVal = _lightTowerDeviceObj.SetLightState(
                                            otherStatusLightsSettingsObj.Color, otherStatusLightsSettingsObj.Pattern,
                                            false);
                                        
                                        // set the current state of the other item to off
                                        // set its desired state to equal its current state
                                        stateDataObj.DesiredStatus = stateDataObj.CurrentStatus;
                                        stateDataObj.CurrentStatus = false;
                                    }

                                    // check to see if this key is already in the suppressing keys list
                                    if (!stateDataObj.SuppressingKeys.Contains(statusLightChangingDataObj.KeyName))
                                    {
                                        Trace.WriteLine("ChangeStateAsRequired: update suppressing keys list " +
                                            "with suppressing key name = " + statusLightChangingDataObj.KeyName);
                                        // add the keyName to the suppressing list
                                        stateDataObj.SuppressingKeys.Add(statusLightChangingDataObj.KeyName);
                                    }
                                }
                                else
                                {
                                    // the light is turning off
                                    if (stateDataObj.SuppressingKeys.Contains(statusLightChangingDataObj.KeyName))
                                    {
                                        Trace.WriteLine("ChangeStateAsRequired: remove suppressing key name = " +
                                            statusLightChangingDataObj.KeyName + " from suppressing keys list");
                                        // remove the key from the suppressing keys
                                        stateDataObj.SuppressingKeys.Remove(statusLightChangingDataObj.KeyName);
                                    }
                                    else
                                    {
                                        Trace.WriteLine("ChangeStateAsRequired: the light changing state to off with " +
                                            "key = " + statusLightChangingDataObj.KeyName + " is not in the " +
                                            "suppressing keys list for the light with key = " + stateDataObj.KeyName);
                                        _eventLogger.LogErr("ChangeStateAsRequired: the light changing state to off " +
                                            "with key {0} is not in the suppressing keys list for the light with " +
                                            "key {1}", statusLightChangingDataObj.KeyName, stateDataObj.KeyName);
                                    }
                                    if (stateDataObj.SuppressingKeys.Count <= 0)
                                    {
                                        if (stateDataObj.DesiredStatus)
                                        {
                                            Trace.WriteLine("ChangeStateAsRequired: no more suppressing keys for the " +
                                                "light with key = " + stateDataObj.KeyName + " so turn on the light");
                                            // restore the current status of the other light to its previous state
                                            StatusLightsSettingsData otherStatusLightsSettingsObj = GetLightParameters(
                                                stateDataObj.KeyName);
                                            _lightTowerDeviceObj.SetLightState(otherStatusLightsSettingsObj.Color,
                                                otherStatusLightsSettingsObj.Pattern, true);
                                        }
                                        stateDataObj.CurrentStatus = stateDataObj.DesiredStatus;
                                    }
                                    else
                                    {
                                        Trace.WriteLine("ChangeStateAsRequired: still have suppressing keys for the " +
                                            "light with key = " + stateDataObj.KeyName + ", keep its desired status");
                                        // there are still keys that suppress so the light stays off, its desired
                                        // status (what GetStatusFromStateData returns) is kept
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Trace.WriteLine("ChangeStateAsRequired: no change in state for light with key = ",
                        statusLightChangingDataObj.KeyName);
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("ChangeStateAsRequired: exception during processing, exception = {0}", ex);
            }
            return success;
        }

        private bool GetStatusFromStateData(string statusLightKeyName)
        {
            bool status = false;
            try
            {
                StatusLightStateData statusLightDataObj = GetStatusDataForLight(statusLightKeyName);
                if (statusLightDataObj.SuppressingKeys.Count > 0)
                {
                    status = statusLightDataObj.DesiredStatus;
                }
                else
                {
                    status = statusLightDataObj.CurrentStatus;
                }
            }
            catch (Exception)
            {
                // do not log errori here - this routine can be called before status data has been set up
                status = false;
            }
            return status;
        }

        /// <summary>Determine is the StatusLight can be turned on</summary>
        private bool CanStatusLightBeTurnedOn(string statusLightKeyName)
        {
            bool statusLightCanBeTurnedOn = false;
            try
            {
                // get the stateData for this key
                StatusLightStateData stateDataObj = GetStatusDataForLight(statusLightKeyName);
                if (stateDataObj.SuppressingKeys.Count > 1)
                {
                    // this light is being suppressed by more than one light
                    statusLightCanBeTurnedOn = stateDataObj.DesiredStatus;
                }
                else if (stateDataObj.SuppressingKeys.Count > 0)
                {
                    // this light is being suppressed by only one light
                    // use the the desired state to determine if the status light can be turned on
                    statusLightCanBeTurnedOn = stateDataObj.DesiredStatus;
                }
                else
                {
                    // this light is not suppressed
                    // use the current state to determine if the status light can be turned on
                    statusLightCanBeTurnedOn = stateDataObj.CurrentStatus;
                }

            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("CanStatusLightBeTurnedOn: exception during processing, exception = {0}", ex);
                statusLightCanBeTurnedOn = false;
            }
            return statusLightCanBeTurnedOn;
        }

        /// <summary>Determine if the light changing stated is allowed in light of other lights states</summary>
        private bool CanLightChangeState(StatusLightsSettingsData dataObjChangingState)
        {
            bool canChangeState = true;
            try
            {
                // loop through the status light settings looking at the list of statuses for ones where
                // OnlyAllowedOnIfThisStatusIsOn contains the key for the light changing state
                foreach(var statusLightDataObj in _statusLightsSettingsDataList)
                {
                    // skip if the status data is the entry for the dataObjChangingState
                    // skip if the OnlyAllowedOnIfThisStatusIsOn list is null or empty
                    // skip if the OnlyAllowedOnIfThisStatusIsOn list does not contain the key in the dataObjChangingState
                    if (!statusLightDataObj.KeyName.Equals(dataObjChangingState.KeyName) &&
                        !string.IsNullOrEmpty(statusLightDataObj.OnlyAllowedOnIfThisStatusIsOn) &&
                        statusLightDataObj.OnlyAllowedOnIfThisStatusIsOn.Contains(dataObjChangingState.KeyName))
                    {
                        // check to see if the status of this other light is on
                        if (!GetStatusFromStateData(statusLightDataObj.KeyName))
                        {
                            // the status of this other light is not on so the light can change state
                            break;                          
                        }
                        canChangeState = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("CanLightChangeState: exception during processing, exception = {0}", ex);
                canChangeState = false;
            }
            return canChangeState;
        }

        private void WriteStatusTable(string context)
        {
            try
            {
                // create string with state values for writing
                List<string> statusLighsStateStringList = new List<string>();
                foreach (var stateDataObj in _statusLightsStateData)
                {
                    StringBuilder stateDataStringBuilder = new StringBuilder(string.Format(
                        "Key name: {0}\tCurrent status: {1}\tDesired status: {2}\tSuppressing keys: ",
                        stateDataObj.KeyName, stateDataObj.CurrentStatus, stateDataObj.DesiredStatus));
                    foreach (var suppressingKey in stateDataObj.SuppressingKeys)
                    {
                        stateDataStringBuilder.Append(suppressingKey);
                        stateDataStringBuilder.Append(" ");
                    }
                    statusLighsStateStringList.Add(stateDataStringBuilder.ToString());

                }
                // write the data to a file
                WriteDiagDataToFile(context, statusLighsStateStringList.ToArray());
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("WriteStatusTable: exception during processing, exception = {0}", ex);
            }
        }

        /// <summary>Write data to output file</summary>
        private void WriteDiagDataToFile(string context, string[] linesToWrite)
        {
            try
            {
                if (File.Exists(OUTPUT_FILE))
                {
                    // write to the file
                    using (System.IO.StreamWriter file = new System.IO.StreamWriter(OUTPUT_FILE, true))
                    {
                        file.WriteLine("{0}: {1}", DateTime.Now.ToString("G"), context);
                        foreach (var outputLine in linesToWrite)
                        {
                            file.WriteLine(outputLine);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("WriteDiagDataToFile: exception during processing, {0}", ex);
            }
        }
    }

    #endregion

    internal class StatusLightsSettingsData
    {
        public string KeyName
        {
            get;
            set;
        }
        public bool StatusIsEnabled
        {
            get;
            set;
        }
        public LightColor Color
        {
            get;
            set;
        }
        public LightPattern Pattern
        {
            get;
            set;
        }
        public List<string> HasPrecedenceOver
        {
            get;
            set;
        }
        public string OnlyAllowedOnIfThisStatusIsOn
        {
            get;
            set;
        }
    }
    internal class StatusLightStateData
    {
        public string KeyName
        {
            get;
            set;
        }
        public bool CurrentStatus
        {
            get;
            set;
        }
        public bool DesiredStatus
        {
            get;
            set;

        }
        public List<string> SuppressingKeys
        {
            get;
            set;
        }
    }

}
