/*
 * Wraps an alarm object from the alarm objects library so the simple alerts display can show it,
 * and adds a small record for queued alarms. SimpleAlarmItem holds the alarm's source device,
 * severity and description key. It builds its description text on request from the wrapped alarm's
 * DVDType value, the currently loaded paper and the media text database. Private helpers read
 * named values from the alarm's property bag, get help details from the order management alarm
 * monitor, and map a source name to a device text key through configuration. AlarmQueueEntry pairs
 * an alarm with its arrival time and a cleared flag.
 */
using System;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Media;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Config;
using Velneto.PM.OrderManagementSupport;

namespace Velneto.DPS.SimpleAlerts
{
    public class SimpleAlarmItem : ISimpleAlarmItem
    {
        private const string CDALARMSUBSTRING = "13";

        private string _alarmSourceName;
        private AlarmSeverityEnum _severity;
        private string _descriptiondatabasekey;
        private CDAlarmType _alarmtype = CDAlarmType.PictureCD;
        private IEpxAlarm _alarm;

        private string m_helpSourceName = "";
        private string m_helpDeviceName = "";
        private int m_helpDBCode = 0;

        private bool m_available = false;

        public SimpleAlarmItem()
        {
        }

        /// <summary>
        /// Only the wrapped alarm object is taken from the incoming item; severity, device,
        /// description key and the other properties keep their defaults.
        /// </summary>
        public SimpleAlarmItem(SimpleAlarmItem incomingalarm)
        {
            this._alarm = incomingalarm.Alarm;
        }

        public CDAlarmType CDAlarm
        {
            get { return _alarmtype; }
        }

        public AlarmSeverityEnum Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }

        public string Description
        {
            get { return _descriptiondatabasekey; }
        }

        /// <summary>
        /// Returns either a text database key or resolved text. The checks run in this order: a
        /// picture CD with a retailer entry, DVD type 0, DVD type 1 or 2, the 13x19 printer
        /// out-of-paper case, and finally the plain key. For example, description key X gives key
        /// ALARMTEXT.SHORT.X and retailer key ALARMTEXT.SHORT.X_RetailerCD.
        /// </summary>
        public string DescriptionText
        {
            get
            {
                string descriptiontext = null;
                string key = "ALARMTEXT.SHORT." + _descriptiondatabasekey;
                string retailerSpecificKey = key + "_RetailerCD";

                // DB: product dependent CD alarm description:
                int dvdType = -1;
                // If the alarm has no usable DVDType value, or Alarm is null, the read or cast
                // throws. The exception is swallowed and dvdType stays -1, so neither DVD branch
                // is taken.
                try { dvdType = (int)Alarm.get_value("DVDType"); } catch (Exception) { }
                string paperWidthCurrentlyLoaded = new PaperSetupHelper().CurrentLoadEnlargementPaperString;

                // A lookup result equal to the key itself is treated as no retailer entry. When a
                // different result comes back, the retailer key is returned, not the looked-up
                // text.
                if (_alarmtype == CDAlarmType.PictureCD &&
                    retailerSpecificKey != MediaSupport.Instance.GetTextString(retailerSpecificKey))
                {
                    descriptiontext = retailerSpecificKey;
                }
                else if (dvdType == 0)
                {
                    // The same DVD name text is passed as both substitution arguments.
                    descriptiontext = MediaSupport.Instance.GetTextStringSubst(key,
                        MediaSupport.Instance.GetTextString("PictureDVDMovie"),
                        MediaSupport.Instance.GetTextString("PictureDVDMovie"));
                }
                else if (dvdType == 1 || dvdType == 2)
                {
                    descriptiontext = MediaSupport.Instance.GetTextStringSubst(key,
                        MediaSupport.Instance.GetTextString("PictureDVDArchive2"),
                        MediaSupport.Instance.GetTextString("PictureDVDArchive2"));
                }
                else
                {
                    // Only the out-of-paper error on the 13x19 printer, with a non-empty paper
                    // string, gets resolved text with the paper appended instead of a bare key.
                    // Device must be set here, since Equals is called on it.
                    if (Device.Equals("13x19Printer") && _descriptiondatabasekey.Equals("ICE_OUT_OF_PAPER_ERROR") &&
                        paperWidthCurrentlyLoaded != null &&
                        paperWidthCurrentlyLoaded.Length > 0)
                    {
                        descriptiontext = MediaSupport.Instance.GetTextString(key) + " - " + paperWidthCurrentlyLoaded;
                    }
                    else
                    {
                        descriptiontext = key;
                    }
                }

                return descriptiontext;
            }
        }

        public string NavigateToView { get; set; }
        public string DeviceText { get; set; }
        public string OrderID { get; set; }
        public string Code { get; set; }

        public string Device
        {
            get { return _alarmSourceName; }
            set { _alarmSourceName = value; }
        }

        public IEpxAlarm Alarm
        {
            get { return _alarm; }
            set { _alarm = value; }
        }
        
        public DateTime Timestamp { get; set; }

        private bool available
        {
            get
            {
                return m_available;
            }

            set
            {
                if (m_available != value)
                {
                    m_available = value;
                }
            }
        }

        /// <summary>
        /// Gets the help component name, error code and device name from the alarm monitor. An
        /// error code such as ABC-42 gives help DB code 42, taken from the text after the first
        /// hyphen. If there is no hyphen, or it is the first character, parsing is skipped. Any
        /// exception, including a non-numeric suffix, is swallowed, and fields set before it keep
        /// their values.
        /// </summary>
        private void InitializeHelp()
        {
            try
            {
                if (Alarm != null)
                {
                    m_helpSourceName = OmAlarmMonitor.Instance.AlarmHelpComponentName(Alarm);

                    string eCode = OmAlarmMonitor.Instance.AlarmErrorCode(Alarm);
                    m_helpDeviceName = OmAlarmMonitor.Instance.AlarmDeviceName(Alarm);

                    int hyphenIndex = eCode.IndexOf("-");

                    if (hyphenIndex > 0)
                    {
                        string dbcode = eCode.Substring(hyphenIndex + 1);
                        if (dbcode.Length > 0)
                        {
                            m_helpDBCode = int.Parse(dbcode);

                            m_helpSourceName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
                        }

                        // Help stays available only if it already was and the monitor does not
                        // suppress the help button for this error code.
                        available = available && !OmAlarmMonitor.Instance.NoHelpButtonOnFED(eCode);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// BOOrderId is used when it is non-empty, even if ordernumber also has a value. If neither
        /// has a value, the result is an empty string.
        /// </summary>
        private string GetOrderIDBagValue(IEpxAlarm alarm)
        {
            string orderId = "";

            string BOOrderId = GetBagValueEx("BOOrderId", alarm);
            string ordernumber = GetBagValueEx("ordernumber", alarm);

            if (!string.IsNullOrEmpty(BOOrderId))
                orderId = BOOrderId;
            else if (!string.IsNullOrEmpty(ordernumber))
                orderId = ordernumber;

            return orderId;
        }

        /// <summary>
        /// Returns null when the bag value is missing or the read throws. A string value comes back
        /// as is, a boxed int comes back as its decimal text (42 gives "42"), and any other type
        /// gives an empty string.
        /// </summary>
        private string GetBagValueEx(string bag, IEpxAlarm alarm)
        {
            string value = null;

            object objValue = null;
            try
            {
                objValue = alarm.get_value(bag);
            }
            catch (Exception) { }

            if (objValue != null)
            {
                try
                {
                    value = (string)objValue;
                }
                catch (Exception) { }

                if (value == null)
                {
                    try
                    {
                        value = "" + (int)objValue;
                    }
                    catch (Exception) { }

                    if (value == null)
                        value = "";
                }
            }

            return value;
        }
       
        /// <summary>
        /// Tries an exact configuration entry first. If that is empty and the partial-match key
        /// exists, it takes the first configured name found, ignoring case, inside sourceName. An
        /// empty or single-space result, or any exception, gives a single space instead of a key.
        /// Otherwise a value such as Printer gives ALARMTEXT.DEVICE.Printer.
        /// </summary>
        private string MapSourceNameToText(string sourceName)
        {
            string val = "";
            try
            {
                val = Cfg.GetString(@"OmAlarmMap\SourceName", sourceName, "");
                string keyNamePartialMatch = @"OmAlarmMap\SourceName_PartialMatch";
                if (string.IsNullOrEmpty(val) && Cfg.KeyExists(keyNamePartialMatch))
                {
                    //Handle old style partial matching, needed if an order comes over from a Unix device with new sourcenames (!)
                    string[] valueNames = Cfg.GetValueNames(keyNamePartialMatch);
                    // When several configured names match, the order returned by GetValueNames
                    // decides which one wins.
                    foreach (string valueName in valueNames)
                    {
                        if (sourceName.ToUpper().IndexOf(valueName.ToUpper()) >= 0)
                        {
                            val = Cfg.GetString(keyNamePartialMatch, valueName, "");
                            break;
                        }
                    }
                }
            }
            catch (Exception) {}

            if (val == "" || val == " ") return " ";

            return "ALARMTEXT.DEVICE." + val;       // TextDB Key for Device Name
        }
    }

    /// <summary>
    /// Alarm Queue Entry
    /// Used by SimpleAlerts to house a received alarm
    /// </summary>
    public class AlarmQueueEntry
    {
        /// <summary>
        /// The timestamp comes from the local clock when the entry is constructed, and the cleared
        /// flag starts false.
        /// </summary>
        public AlarmQueueEntry(IEpxAlarm alarm)
        {
            this.Alarm = alarm;
            this.Timestamp = DateTime.Now;
            this.AlarmWasCleared = false;
        }
        //Alarm object as received from MEM
        public IEpxAlarm Alarm { get; set; } 

        //Time alarm was received
        public DateTime Timestamp { get; set; } 

        //Flag to indicate if a clear of the alarm was received
        public bool AlarmWasCleared { get; set; } 
    }
}
