using System;
using System.Text;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.AlarmHelper;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// This is a base class for all receipt printer devices.  It contains the basic required implementations
    /// of the IReceiptPrinterDevice interface.  Device implementers should extend this class and 
    /// implement the abstract interface methods.
    /// </summary>
    public abstract class ReceiptPrinterDeviceBase : DeviceBase, IReceiptPrinterDevice2, IAlarmHelperCB2
    {
        #region private attributes
        // this is the language that we are supposed to use for printing.
        string _language;           
        
        // configuration file values
        string _printProcessorType;
        float _leftMargin;
        float _rightMargin;
        float _topMargin;
        float _bottomMargin;
        float _dotsPerInch;
        float _pageWidth;
        float _headPosition;       // only used on PR8, but not all Device implementions that use PR8
        float _minimumPageLength;  // the minimum length of page the printer is physically capable of printing
        float _maximumPageLength;  // the maximum length of page the printer is physically capable of printing
        float _paperEjectLength;   // the length of paper in inches that has to be ejected after last piece of data is printed.
        AlarmHelper.AlarmHelper _alarmHelper;

        PageCutStyle _cutStyle;
        
        #endregion
        
        #region public and protected members

        #region printing and status
        public abstract ReceiptPrinterDeviceStatus PrinterStatus();
        public abstract bool PrintPages(object[] pages);
        #endregion printing and status
        #region events
        // For synchronous mode, the sender parameter in the event handler must be a reference to a public 
        // device implementing class. This allows DeviceObjectFactory.GetDeviceObject to return the correct 
        // reference when it is called due to an event raised from within the dll surrounding the device class.
        public event ReceiptDeviceProgressEventHandler OnReceiptDeviceProgress;
        public event ReceiptDeviceErrorEventHandler OnReceiptDeviceError;
        #endregion events
        #region implementation

        public ReceiptPrinterDeviceBase()
        {
        }

        public bool Init()
        {
            return true;
        }

        public string Language
        {
            set
            {
                _language = value;
            }
        }

        public string PrintProcessorType
        {
            get { return _printProcessorType; }
        }

        #region page geometry member accessors
        /// <summary>
        /// PageWidth - full width of printable area
        /// </summary>
        public virtual float PageWidth
        {
            get { return _pageWidth; }
        }

        public float MinimumPageLength
        {
            get { return _minimumPageLength; }
        }

        public virtual float MaximumPageLength
        {
            get { return _maximumPageLength; }
        }

        /// <summary>
        /// TopMargin - blank area before pages are printed
        /// </summary>
        public virtual float TopMargin
        {
            get { return _topMargin;  }
        }
        // added for PR8 - may be 0 if printer does not support head positioning
        public float HeadPosition
        {
            get { return _headPosition; }
        }
        /// <summary>
        /// BottomMargin - gap since last line
        /// </summary>
        public virtual float BottomMargin
        {
            get { return _bottomMargin; }
        }

        /// <summary>
        /// DotsPerInch - resolution
        /// </summary>
        public float DotsPerInch
        {
            get { return _dotsPerInch; }
        }
        #endregion page geometry member accessors

        public bool CancelPrinting()
        {
            return false;
        }

        public PageCutStyle CutStyle
        {
            get { return _cutStyle; }
        }

        public float PaperEjectLength
        {
            get { return _paperEjectLength; }
        }

        public bool LoadPrinterDefinitionFile()
        {
            bool ok = false;
            
            string configRoot = PrivateConfigurationKey;
            string settingsPath = configRoot + "\\Settings\\";
            _leftMargin = Cfg.GetFloat(settingsPath, "LeftMargin", 0);
            _rightMargin = Cfg.GetFloat(settingsPath, "RightMargin", 0);
            _topMargin = (float)Cfg.GetFloat(settingsPath, "TopMargin", 0);
            _headPosition = (float)Cfg.GetFloat(settingsPath, "HeadPosition", 0);
            _bottomMargin = (float)Cfg.GetFloat(settingsPath, "BottomMargin", 0);
            _dotsPerInch = (float)Cfg.GetFloat(settingsPath, "DotsPerInch", 0);
            _paperEjectLength = (float)Cfg.GetFloat(settingsPath, "PaperEjectLength", 0);

            // this config item wasn't in the speicifcation, but here for making future implementations more plugable
            // and also easier.  Each devices printer manager will have an option to set the cut style, or at anytime
            // set a new cut style.  The parsing of the enumeration will all be done here
            string cutStyle = null;
            {
                cutStyle = Cfg.GetString(settingsPath, "PageCutStyle");
                if ((cutStyle != null) && (cutStyle != ""))
                {
                    _cutStyle = (PageCutStyle)Enum.Parse(typeof(PageCutStyle), cutStyle, false);
                }
            }

            string pageSizePath = configRoot + "\\Page Size\\";
            _pageWidth = Cfg.GetFloat(pageSizePath, "Width", 0);
            _minimumPageLength = Cfg.GetFloat(pageSizePath, "Minimum Length", 0);
            _maximumPageLength = Cfg.GetFloat(pageSizePath, "Maximum Length", 0);

            string printProcessorsPath = configRoot + "\\Print Processors\\";
            _printProcessorType = Cfg.GetString(printProcessorsPath, "default", "");
            ok = (_printProcessorType == "" ? false : true);
            
            return ok;
        }

        public virtual float LeftMargin
        {
            get 
            {
                return _leftMargin;
            }
        }

        public virtual float RightMargin
        {
            get
            {
                return _rightMargin; 
            }
        }
        #endregion  implementation

        #region protected helpers

        protected void SendReceiptDeviceProgressEvent(ReceiptProgressEventArgs args)
        {
            if (this.OnReceiptDeviceProgress != null)
            {
                try
                {
                    OnReceiptDeviceProgress(this, args);
                }
                catch (Exception e)
                {
                    this._eventLogger.LogDebug("ReceiptPrinterDeviceBase:SendReceiptDeviceProgressEvent - Exception caught sending OnReceiptDeviceProgress: "
                        + e.ToString());
                }
            }
        }

        protected void SendReceiptDeviceErrorEvent(ReceiptErrorEventArgs args)
        {
            // user needs to acknowledge alarm also
            SendAlarm(args);

            if (this.OnReceiptDeviceError != null)
            {
               try
               {
                  OnReceiptDeviceError(this, args);
               }
               catch (Exception e)
               {
                        this._eventLogger.LogDebug("ReceiptPrinterDeviceBase:SendReceiptDeviceErrorEvent - Exception caught sending OnReceiptDeviceError: "
                            + e.ToString());
               }
            }
        }
        #endregion protected helpers
              #endregion public and protected members
        #region IAlarmHelperCB Members
        /// <summary>
        /// Required funcion to implement the IAlarmHelperCB interface.
        /// </summary>
        /// <param name="alarmId"></param>
        /// <param name="alarmChoice"></param>
        public void AlarmClearedCallback(string alarmId, string alarmChoice)
        {
            AlarmClearedCallback2(alarmId, alarmChoice, null);
        }

        /// <summary>
        /// Required funcion to implement the IAlarmHelperCB2 interface.
        /// </summary>
        /// <param name="alarmId"></param>
        /// <param name="alarmChoice"></param>
        /// <param name="alarmSource"></param>
        public void AlarmClearedCallback2(string alarmId, string alarmChoice, string alarmSource)
        {
            _eventLogger.LogDebug("{0}.AlarmClearedCallback - user acknowledged alarm {1} with choice {2} from source {3}. The alarm will be cleared when the error condition is resolved.",
                 "ReceiptPrinterDeviceBase", alarmId, alarmChoice, (string.IsNullOrEmpty(alarmSource) ? "UNKNOWN" : alarmSource));
        }
        #endregion

        #region private helpers
        private void SendAlarm(ReceiptErrorEventArgs args)
        {
            if (_alarmHelper == null)
            {
                _alarmHelper = new AlarmHelper.AlarmHelper();
                _alarmHelper.Init("ReceiptPrinterDeviceBase", this.DeviceName,
                     "ReceiptPrinterDeviceBase", this);
            }

            ReceiptPrinterDeviceStatus status = args.Status;
            switch (status)
            {
                case ReceiptPrinterDeviceStatus.Offline:
                    _alarmHelper.RaiseError("11-54", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.OutOfPaper:
                    _alarmHelper.RaiseError("11-56", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.PaperJam:
                    _alarmHelper.RaiseError("11-58", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.CommunicationError:
                    _alarmHelper.RaiseError("11-52", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.Paper_Low:
                    _alarmHelper.RaiseWarning("11-91", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.Head_Open:
                    _alarmHelper.RaiseError("11-55", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.Paper_End:
                    _alarmHelper.RaiseError("11-56", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.Abnormal_Head_Temp:
                    _alarmHelper.RaiseError("11-57", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.Cutter_Error:
                    _alarmHelper.RaiseError("11-53", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.Presenter_Error:
                    _alarmHelper.RaiseWarning("11-92", new string[] { "OK" });
                    return;
                case ReceiptPrinterDeviceStatus.UnknownErrorCondition:
                    // if we can't specifically identify the error then send a generic error to the alarm handler
                    _alarmHelper.RaiseError("11-51", new string[] { "OK" });
                    return;
                // the following cases are not considered errors, just send info messages, but don't send an alarm
                case ReceiptPrinterDeviceStatus.OnlineAndIdle:
                case ReceiptPrinterDeviceStatus.OnlineButNotReady:
                case ReceiptPrinterDeviceStatus.OnlineAndBusy:
                    // there was no error, so don't send an alarm
                    break;
                default:
                    _eventLogger.LogWarn("Was not able to determine receipt printer error status: {0}.  Sending receipt printer generic error alarm.",
                        status.ToString());
                    _alarmHelper.RaiseError("11-51", new string[] { "OK" });
                    break;
            }
        }
        #endregion
 
    }
}
