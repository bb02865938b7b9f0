/*
 * Drives the fulfillment error dialog from the most recent error alarm held by the shared
 * OmAlarmMonitor instance. ShouldShowForm leaves the dialog when the monitor reports no errors;
 * otherwise the property getters read the cached alarm and ask the monitor for text, detail, key
 * and button rules. Several getters also store state that later calls depend on: HelpButtonVisible
 * sets the help code that OutOfMedia tests, and ErrorAlarmKey sets the key that the dismiss
 * handler compares. EnteringForm and LeavingForm subscribe to and unsubscribe from the monitor's
 * DismissFED event, which can close the dialog as if OK had been pressed.
 */
using System;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;
using ALARMOBJECTSLib;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Summary description for FulfillmentErrorDialogController.
    /// </summary>
    public class FulfillmentErrorDialogController : KioskFormController, FulfillmentErrorDialog.IController
    {
        /// <summary>
        /// Navigation names passed to Redirect and Navigate; the other navigation targets in this
        /// class are inline literals.
        /// </summary>
        private static string NAV_NO_ERRORS = "No-Errors";
        private static string NAV_ORDER_MAN = "Order-Management";

        public FulfillmentErrorDialogController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FulfillmentErrorDialogController");
        }

        #region FulfillmentErrorDialog.IController implementation

        public virtual void EnteringForm()
        {
            // Must be paired with LeavingForm, because the subscription keeps this controller
            // reachable from the singleton until it is removed.
            OmAlarmMonitor.Instance.DismissFED += new EventHandler(OmAlarmMonitor_DismissFED);
        }

        public virtual void LeavingForm()
        {
            // Removal works with a fresh delegate because delegates compare equal by target and
            // method.
            OmAlarmMonitor.Instance.DismissFED -= new EventHandler(OmAlarmMonitor_DismissFED);
        }

        public virtual ViewChange ShouldShowForm()
        {
            if (IsError)
            {
                return ViewChange.Nothing;
            }
            else
            {
                Redirect(NAV_NO_ERRORS);
                return ViewChange.Exit;
            }
        }

        public bool HelpButtonVisible
        {
            get
            {
                bool visible = false;
                // Resets the help fields first, so a missing alarm or a thrown exception leaves
                // code 0 and an empty source name; the device name is not reset here.
                _helpSourceName = "";
                _helpDBCode = 0;
                try
                {
                    IEpxAlarm anAlarm = TheAlarm;
                    if (anAlarm != null)
                    {
                        _helpSourceName = OmAlarmMonitor.Instance.AlarmHelpComponentName(anAlarm);
                        string alarmErrorCode = OmAlarmMonitor.Instance.AlarmErrorCode(anAlarm);
                        _helpDeviceName = OmAlarmMonitor.Instance.AlarmDeviceName(anAlarm);
                        // Example: an error code of "AB-12" has its dash at index 2, so the text
                        // after it is "12" and _helpDBCode becomes 12.
                        int splitChar = alarmErrorCode.IndexOf("-");
                        if (splitChar > 0)              //-1 = nf, 0..n = normal, so this would actually hide the button for an empty error code field
                        {
                            string errorCodeStr = alarmErrorCode.Substring(splitChar + 1);
                            if (errorCodeStr.Length > 0)
                            {
                                // Int32.Parse throws on non-numeric text; the catch below logs it,
                                // and the button stays hidden.
                                _helpDBCode = Int32.Parse(errorCodeStr);
                                string helpTableName = OmAlarmMonitor.Instance.AlarmHelpTableName(anAlarm);
                                visible = HelpSupport.Instance.isHelpAvailable(helpTableName, _helpDBCode);
                            }
                            // Applied even when nothing follows the dash, where visible is already
                            // false; the monitor can veto the button for specific error codes.
                            visible = visible && !OmAlarmMonitor.Instance.NoHelpButtonOnFED(alarmErrorCode);
                        }
                    }
                }
                catch (Exception exc)
                {
                    _logger.LogErr(exc.ToString());
                }

                return visible;
            }
        }

        public int HelpCode
        {
            get { return _helpDBCode; }
        }

        public string HelpDeviceName
        {
            get { return _helpDeviceName; }
        }

        public string HelpSourceName
        {
            get { return _helpSourceName; }
        }

        public bool OrderManagementButtonVisible
        {
            get
            {
                bool visible = true;
                try
                {
                    // The button is shown unless the monitor says to hide it for this error code;
                    // any exception keeps it shown.
                    visible = !OmAlarmMonitor.Instance.NoOmButtonOnFED(
                        OmAlarmMonitor.Instance.AlarmErrorCode(TheAlarm));
                }
                catch (Exception)
                {
                }
                return visible;
            }
        }

        public bool CancelTransactionButtonVisible
        {
            get
            {
                bool visible = false;
                return visible;
            }
        }

        public string ErrorText
        {
            get
            {
                IEpxAlarm anAlarm = TheAlarm;
                return OmAlarmMonitor.Instance.FormatErrorMessage(anAlarm);
            }
        }

        public string ErrorDetail
        {
            get
            {
                IEpxAlarm anAlarm = TheAlarm;
                return OmAlarmMonitor.Instance.GetErrorDetail(anAlarm);
            }
        }

        public string ErrorAlarmKey
        {
            get
            {
                // Stores the key so OmAlarmMonitor_DismissFED can match incoming dismiss events to
                // this dialog's alarm; until this getter runs, only the initial value is held.
                _alarmKey = OmAlarmMonitor.Instance.GetLastErrorKey(TheAlarm);
                return _alarmKey;
            }
        }

        public string ErrorAlarmBOOderId
        {
            get
            {
                return OmAlarmMonitor.Instance.GetLastErrorBOOrderID(TheAlarm);
            }
        }

        public void OkButtonTouched()
        {
            // Proceeds only when the monitor's confirmation returns true; otherwise nothing is
            // sent and the dialog stays.
            if (OmAlarmMonitor.Instance.OKContinueConfirmed(TheAlarm))
            {
                // After OK is reported, goes to the media reminder only when the config flag is on
                // and OutOfMedia holds. OutOfMedia reads the help code set by HelpButtonVisible,
                // so it is false if that getter has not run.
                OmAlarmMonitor.Instance.OKClicked(TheAlarm);

                //Navigate to Order Media Reminder if out of media and the config setting if so
                if (Cfg.GetBool("AlarmSettings\\OrderMediaReminderEnabled", "Enabled", false) && OutOfMedia)
                {
                    Navigate("ok-order-media-reminder");
                }
                else
                {
                    Navigate("startover-exit");
                }
            }
            else
            {
                _logger.LogInfo("OkButtonTouched: OKContinueConfirmed returned false - user cancelled the confirm dialog.");
            }
        }

        public void HelpButtonTouched()
        {
            //Let the help dialog do this one.
        }

        /// <summary>
        /// Same reminder rule as OkButtonTouched, but it routes to the order management reminder or
        /// straight to order management.
        /// </summary>
        public void OrderManagementButtonTouched()
        {
            //Navigate to Order Media Reminder if out of media and the config setting if so
            if ( Cfg.GetBool("AlarmSettings\\OrderMediaReminderEnabled", "Enabled", false) && OutOfMedia)
            {
                Navigate("om-order-media-reminder");
            }
            else
            {
                Navigate(NAV_ORDER_MAN);
            }
        }

        public void CancelTransactionButtonTouched()
        {
        }

        private void OmAlarmMonitor_DismissFED(object sender, EventArgs args)
        {
            try
            {
                // The monitor passes the alarm key as the sender; a non-string sender throws and
                // is swallowed by the catch.
                string alarmKey = (string)sender;
                if (_alarmKey.Equals(alarmKey))
                {
                    // A matching dismiss runs the same path as a touch on OK, including the
                    // confirmation and navigation.
                    OkButtonTouched();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion FulfillmentErrorDialog.IController implementation

        #region Implement optional local helper methods.

        /// <summary>
        /// Determine if the active error alarm is due to out of media
        /// </summary>
        protected virtual bool OutOfMedia
        {
            // True when the help code is in one of the listed groups; with code 0, as before
            // HelpButtonVisible runs or when parsing failed, the result is false.
            get
            {
                // Supply/Source Roll Empty or supply media remaining message
                if (_helpDBCode == 83 || _helpDBCode == 2006 || _helpDBCode == 2007 || _helpDBCode == 2008 || _helpDBCode == 2009 || _helpDBCode == 2010 ||
                    _helpDBCode == 2011 || _helpDBCode == 2032)
                {
                    return true;
                }
                // Supply Cassette Empty
                if (_helpDBCode == 768 || _helpDBCode == 4008 || _helpDBCode == 4009)
                {
                    return true;
                }
                // Sheet Media Out
                if (_helpDBCode == 1003)
                {
                    return true;
                }
                // Sheets stacking and no handler for the sheets being ejected to stack.
                // Error_La1500Twin_BinFull = 2041; Error_La1500Twin_Left_BinFull = 2042; 
                // Error_La1500Twin_Right_BinFull = 2043; Error_7000_BinFull = 2044
                if (_helpDBCode == 2041 || _helpDBCode == 2042 || _helpDBCode == 2043 || _helpDBCode == 2044)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Determine if an error condition is present (System
        /// tries to resolve errors so FEP states should not see normal ones).
        /// </summary>
        protected virtual bool IsError
        {
            get
            {
                // Reads live monitor state on each call, unlike TheAlarm, which is cached.
                return OmAlarmMonitor.Instance.AnyErrors;
            }
        }

        /// <summary>
        /// Get the alarm to the last reported error condition
        /// </summary>
        protected IEpxAlarm TheAlarm
        {
            get
            {
                // Caches the first non-null LastErrorAlarm for this controller's life, so later
                // alarms do not replace it; a null result is queried again on the next read.
                if (_alarm == null)
                {
                    _alarm = OmAlarmMonitor.Instance.LastErrorAlarm;
                }

                return _alarm;
            }
        }

        #endregion

        private LoggingHelper _logger;
        private IEpxAlarm _alarm;
        /// <summary>
        /// Set only by HelpButtonVisible; read by HelpCode and OutOfMedia.
        /// </summary>
        private int _helpDBCode;
        /// <summary>
        /// Set by ErrorAlarmKey and compared in OmAlarmMonitor_DismissFED.
        /// </summary>
        private string _alarmKey = "";
        private string _helpSourceName = "";
        private string _helpDeviceName = "";
    }
}
