using System;
using System.Collections;
using System.Drawing;
using ALARMOBJECTSLib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Watches the kiosk's alarms for order management: it keeps the alarms of the system alarm collection that are
    /// raised and not cleared (AlarmList, by "number:alarmid", so that the numbers of one kind share a prefix) and
    /// tells whether a printer has one. The health checks set SystemIsReady once the start-up is over: before that,
    /// alarms are not checked (checking them during start-up hangs the kiosk).
    /// The fulfillment error dialog shows the last error alarm raised (an operator or service alarm; warnings and
    /// attentions are no errors) and is dismissed (DismissFED, sender = the alarm's key) when that alarm is cleared
    /// elsewhere; its OK acknowledges the alarm and clears it.
    /// </summary>
    public class OmAlarmMonitor
    {
        private static readonly object _lock = new object();
        private static OmAlarmMonitor _instance;
        private readonly Hashtable _alarms = Hashtable.Synchronized(new Hashtable());
        private readonly LoggingHelper _log = new LoggingHelper("OmAlarmMonitor");
        private EpxSystemAlarmCollectionClass _systemAlarms;
        private volatile bool _systemIsReady;
        private readonly ArrayList _raisedOrder = ArrayList.Synchronized(new ArrayList());
        private readonly Hashtable _acknowledged = Hashtable.Synchronized(new Hashtable());
        private const string FED_SETTINGS = "AlarmSettings\\FulfillmentErrorDialog";

        /// <summary>Raised when an alarm is cleared other than by OKClicked; the sender is the alarm's key.</summary>
        public event EventHandler DismissFED;

        public static OmAlarmMonitor Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new OmAlarmMonitor();
                    return _instance;
                }
            }
        }

        private OmAlarmMonitor()
        {
            try
            {
                _systemAlarms = new EpxSystemAlarmCollectionClass();
                _systemAlarms.AlarmRaised += OnAlarmRaised;
                _systemAlarms.AlarmCleared += OnAlarmCleared;
                for (int i = 1; i <= _systemAlarms.Count; i++)
                    OnAlarmRaised(_systemAlarms.get_Alarm(i));
            }
            catch (Exception e)
            {
                _log.LogErr("OmAlarmMonitor: the system alarm collection can't be watched: {0}", e.ToString());
            }
        }

        /// <summary>
        /// True once the kiosk has started and its alarms may be checked.
        /// </summary>
        public bool SystemIsReady
        {
            get { return _systemIsReady; }
            set { _systemIsReady = value; }
        }

        /// <summary>The alarms raised and not cleared, by "number:alarmid".</summary>
        public Hashtable AlarmList
        {
            get { return (Hashtable)_alarms.Clone(); }
        }

        /// <summary>The name of the device that raised the alarm (its "sourcename").</summary>
        public string AlarmSourcename(IEpxAlarm alarm)
        {
            object name = alarm == null ? null : alarm.get_value("sourcename");
            return name == null ? string.Empty : name.ToString();
        }

        /// <summary>True when an alarm raised by a printer (its source type or component names one) is not cleared.</summary>
        public bool AnyPrinterErrors
        {
            get
            {
                foreach (IEpxAlarm alarm in AlarmList.Values)
                {
                    if (IsPrinterAlarm(alarm))
                        return true;
                }
                return false;
            }
        }

        /// <summary>True when an error alarm is raised and not cleared.</summary>
        public bool AnyErrors
        {
            get { return LastErrorAlarm != null; }
        }

        /// <summary>The error alarm raised last and not cleared (null: none).</summary>
        public IEpxAlarm LastErrorAlarm
        {
            get
            {
                object[] raised = _raisedOrder.ToArray();
                for (int i = raised.Length - 1; i >= 0; i--)
                {
                    IEpxAlarm alarm = _alarms[raised[i]] as IEpxAlarm;
                    if (alarm != null && IsErrorAlarm(alarm))
                        return alarm;
                }
                return null;
            }
        }

        /// <summary>The component whose help the alarm's help pages come under (its "componentname").</summary>
        public string AlarmHelpComponentName(IEpxAlarm alarm)
        {
            return BagString(alarm, "componentname");
        }

        /// <summary>The alarm's error code, "component-number" (its "number").</summary>
        public string AlarmErrorCode(IEpxAlarm alarm)
        {
            return BagString(alarm, "number");
        }

        /// <summary>The device that raised the alarm.</summary>
        public string AlarmDeviceName(IEpxAlarm alarm)
        {
            return AlarmSourcename(alarm);
        }

        /// <summary>The help table of the device that raised the alarm (the device's HelpDBTable).</summary>
        public string AlarmHelpTableName(IEpxAlarm alarm)
        {
            return new DeviceHelper().GetHelpDBTable(AlarmDeviceName(alarm));
        }

        /// <summary>True when the error code is listed in the dialog's NoHelpButton setting.</summary>
        public bool NoHelpButtonOnFED(string errorCode)
        {
            return IsListed("NoHelpButton", errorCode);
        }

        /// <summary>True when the error code is listed in the dialog's NoOmButton setting.</summary>
        public bool NoOmButtonOnFED(string errorCode)
        {
            return IsListed("NoOmButton", errorCode);
        }

        /// <summary>The alarm's message: the text DESC+number, else the alarm's own text.</summary>
        public string FormatErrorMessage(IEpxAlarm alarm)
        {
            if (alarm == null)
                return string.Empty;
            string message = MediaSupport.Instance.GetTextString("DESC" + AlarmErrorCode(alarm));
            return string.IsNullOrEmpty(message) ? BagString(alarm, "text") : message;
        }

        /// <summary>The printer's detail of the error (its "printererrordetail").</summary>
        public string GetErrorDetail(IEpxAlarm alarm)
        {
            return BagString(alarm, "printererrordetail");
        }

        /// <summary>The alarm's key, as DismissFED names it.</summary>
        public string GetLastErrorKey(IEpxAlarm alarm)
        {
            return alarm == null ? string.Empty : Key(alarm);
        }

        /// <summary>The order the alarm is about (its "boorderid").</summary>
        public string GetLastErrorBOOrderID(IEpxAlarm alarm)
        {
            return BagString(alarm, "boorderid");
        }

        /// <summary>
        /// True when the OK of the alarm may go on: an error code listed in the dialog's ConfirmOK setting asks the
        /// user first (Continue / Cancel).
        /// </summary>
        public bool OKContinueConfirmed(IEpxAlarm alarm)
        {
            if (!IsListed("ConfirmOK", AlarmErrorCode(alarm)))
                return true;
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = Color.White;
            messageBox.LabelDatabaseKeys = "TOD_CONTINUE,Common.Cancel";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            messageBox.MessageDatabaseKey = "FulfillmentErrorDialog.ConfirmOK";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBox.TopMost = true;
            messageBox.ShowDialog();
            return messageBox.ButtonPressed == 0;
        }

        /// <summary>The user acknowledged the alarm: it is cleared (with no DismissFED).</summary>
        public void OKClicked(IEpxAlarm alarm)
        {
            if (alarm == null)
                return;
            string key = Key(alarm);
            _acknowledged[key] = true;
            _log.LogInfo("OKClicked: alarm {0} acknowledged", key);
            alarm.Clear();
            OnAlarmCleared(alarm);
            _acknowledged.Remove(key);
        }

        private static bool IsErrorAlarm(IEpxAlarm alarm)
        {
            object alarmClass = alarm.get_value("alarmclass");
            if (alarmClass == null)
                return true;
            int cls = Convert.ToInt32(alarmClass);
            return cls == (int)tagAlarmClass.kOperatorAlarmClass || cls == (int)tagAlarmClass.kServiceAlarmClass;
        }

        private static string BagString(IEpxAlarm alarm, string bag)
        {
            object value = alarm == null ? null : alarm.get_value(bag);
            return value == null ? string.Empty : value.ToString();
        }

        private static bool IsListed(string setting, string errorCode)
        {
            if (string.IsNullOrEmpty(errorCode))
                return false;
            string list = Cfg.GetString(FED_SETTINGS, setting, "");
            return Array.IndexOf(list.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries), errorCode) >= 0;
        }

        private static bool IsPrinterAlarm(IEpxAlarm alarm)
        {
            foreach (string bag in new[] { "sourcetype", "componentname" })
            {
                object value = alarm.get_value(bag);
                if (value != null && value.ToString().IndexOf("Printer", StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        private static string Key(IEpxAlarm alarm)
        {
            return Convert.ToString(alarm.get_value("number")) + ":" + Convert.ToString(alarm.get_value("alarmid"));
        }

        private void OnAlarmRaised(object alarm)
        {
            IEpxAlarm epxAlarm = alarm as IEpxAlarm;
            if (epxAlarm != null)
            {
                string key = Key(epxAlarm);
                _alarms[key] = epxAlarm;
                _raisedOrder.Remove(key);
                _raisedOrder.Add(key);
            }
        }

        private void OnAlarmCleared(object alarm)
        {
            IEpxAlarm epxAlarm = alarm as IEpxAlarm;
            if (epxAlarm == null)
                return;
            string key = Key(epxAlarm);
            if (!_alarms.ContainsKey(key))
                return;
            _alarms.Remove(key);
            _raisedOrder.Remove(key);
            EventHandler dismiss = DismissFED;
            if (dismiss != null && !_acknowledged.ContainsKey(key))
                dismiss(key, EventArgs.Empty);
        }
    }
}
