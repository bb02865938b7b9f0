/*
 * Wraps either a live IEpxAlarm or a poster alert with no alarm behind it, together with order and
 * customer details, and turns them into the text of a release prompt. When an alarm is attached,
 * the Alarm* properties read named values from it. When none is attached and the four-argument
 * constructor set the poster flag, they return fixed values instead, so GetReleaseMessageText
 * follows one path for both kinds. That path picks a text key from the alarm number or task, looks
 * the text up through MediaSupport and fills in the printer description.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Alarm;
using Velneto.DPS.AppObjects;


namespace Velneto.DPS.SimpleAlerts
{
    public class AlertMessageInfo 
    {
        /// <summary>
        /// Set only by the poster constructor. When it is true and no alarm is attached,
        /// AlarmNumber, AlarmTask and AlarmOrderID return fixed or OrderNumber-based values instead
        /// of empty or -1.
        /// </summary>
        private bool _simpleModePoster;
        private LoggingHelper _log = new LoggingHelper("AlertMessageInfo");
        /// <summary>
        /// Names of the values read from the attached alarm through get_value.
        /// </summary>
        private const string ALARM_ORDER_ID_NAME = "BOOrderId";
        private const string ALARM_PRINTER_DESC_NAME = "PPDescription";
        private const string ALARM_PFW_TASK_NAME = "PFWTask";
        /// <summary>
        /// Text key chosen from the column label in poster mode. GetReleaseMessageText uses it when
        /// AlarmTask is "Print_Media", which is what poster mode reports.
        /// </summary>
        private string _taskString="";
        private ColumnInfo _alertColumnInfo;

        public AlertMessageInfo() : base()
        {
            EPXAlarm = null;
            Priority = SimpleAlertHandler.AlertPriority.Low;
            AlarmCleared = false;
            MyCustomDlg = null;
        }
        public AlertMessageInfo(IEpxAlarm alarm, SimpleAlertHandler.AlertPriority priority) : base()
        {
            EPXAlarm = alarm;
            Priority = priority;
            AlarmCleared = false;
            MyCustomDlg = null;
        }
        public AlertMessageInfo(WindowsFormView customDlg, IEpxAlarm alarm, SimpleAlertHandler.AlertPriority priority) : base()
        {
            EPXAlarm = alarm;
            Priority = priority;
            AlarmCleared = false;
            MyCustomDlg = customDlg;
        }
        public AlertMessageInfo(SimpleAlertHandler.AlertPriority priority, bool simpleModePoster, ColumnInfo columnInfo)
        {
            EPXAlarm = null;
            Priority = priority;
            AlarmCleared = false;
            MyCustomDlg = null;

            // columnInfo is only read inside this branch, so a null columnInfo is accepted when
            // simpleModePoster is false, and AlertColumnInfo then stays null.
            if (simpleModePoster)
            {
                _simpleModePoster = true;
                _taskString = MapColToReleaseKey(columnInfo.LabelKey);
                AlertColumnInfo = columnInfo;
            }
        }

        public IEpxAlarm EPXAlarm { get; set; }
        public SimpleAlertHandler.AlertPriority Priority { get; set; }
        public int OrderID { get; set; }
        public string OrderNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public bool OrderComplete { get; set; }
        public string DestinationLP { get; set; }   // the LP a poster alert asks to confirm
        public WindowsFormView MyCustomDlg { get; set; }

        public ColumnInfo AlertColumnInfo
        {
            get { return _alertColumnInfo;  }
            set { _alertColumnInfo = value; }
        }

        public string AlarmNumber
        {
            get
            {
                string retVal = "";
                // Each read calls into the alarm again. A failure is logged and yields an empty
                // string, which GetReleaseMessageText treats as having no task part.
                try
                {
                    if (EPXAlarm != null)
                    {
                        retVal = (string)EPXAlarm.get_value("number");
                    }
                    else if (_simpleModePoster)
                    {
                        // Non-empty so that poster alerts still get a task line in
                        // GetReleaseMessageText.
                        retVal = "-1";
                    }
                }
                catch (Exception eX)
                {
                    _log.LogErr("Exception while getting the alarm ID. {0}", eX.ToString());
                    retVal = "";
                }
                return retVal;
            }
        }
        /// <summary>
        /// Does not use OrderID: with an alarm it unboxes the BOOrderId value, and in poster mode
        /// it parses OrderNumber. "123" gives 123, while "A12" throws in int.Parse and gives -1, as
        /// does having neither source.
        /// </summary>
        public int AlarmOrderID
        {
            get
            {
                int retVal = -1;
                try
                {
                    if (EPXAlarm != null) 
                    {
                        retVal = (int)EPXAlarm.get_value(ALARM_ORDER_ID_NAME);
                    }
                    else if (_simpleModePoster && OrderNumber!=null)
                    {
                        retVal = int.Parse(OrderNumber);
                    }
                }
                catch (Exception) { retVal = -1; }
                return retVal;
            }
        }
        public string AlarmTask
        {
            get
            {
                string retVal = "";
                try
                {
                    if (EPXAlarm != null)
                    {
                        retVal = (string)EPXAlarm.get_value(ALARM_PFW_TASK_NAME);
                    }
                    else if (_simpleModePoster)
                    {
                        // Matches the Print_Media case in GetReleaseMessageText, which routes
                        // poster alerts to _taskString.
                        retVal = "Print_Media";
                    }
                }
                catch (Exception) { retVal = ""; }
                return retVal;
            }
        }
        /// <summary>
        /// Has no poster-mode value, so poster prompts are formatted with an empty printer
        /// description.
        /// </summary>
        public string AlarmPrinter
        {
            get
            {
                string retVal = "";
                try
                {
                    if (EPXAlarm != null)
                    {
                        retVal = (string)EPXAlarm.get_value(ALARM_PRINTER_DESC_NAME);
                    }
                }
                catch (Exception) { retVal = ""; }
                return retVal;
            }
        }
        /// <summary>
        /// Joins first and last name with a space, so "Ann" and "Lee" give "Ann Lee". Only an empty
        /// result falls back to Phone, and a null Phone gives an empty string.
        /// </summary>
        public string CustomerInfo
        {
            get
            {
                string retVal = FirstName ?? "";
                if (retVal.Length > 0) { retVal += " "; }
                retVal += LastName;
                if (retVal.Length <= 0) { retVal = Phone ?? ""; }
                return retVal;
            }
        }
        /// <summary>
        /// Builds the prompt in up to three parts: a customer line when CustomerInfo is non-empty,
        /// a task line when AlarmNumber is non-empty, and an order-complete line when OrderComplete
        /// is set. For example, Ann Lee with AlarmTask "PrintAll_PosterLP" and printer "P1" gives
        /// the customer label and ": Ann Lee", then the msgReleasePoster text with {0} replaced by
        /// P1.
        /// </summary>
        public string GetReleaseMessageText
        {
            get
            {
                string retVal = "";

                if (CustomerInfo.Length > 0)
                {
                    retVal = MediaSupport.Instance.GetTextString("SimpleAlerts.lblCustomer") + ": " + CustomerInfo;
                }
                string taskKey = "";
                if (AlarmNumber.Length > 0)
                {
                    // These alarm numbers choose their text key before the task is looked at.
                    // Every other number falls through to the task switch.
                    if (AlarmNumber.Equals("13-1047") || AlarmNumber.Equals("21-1047"))
                    {
                        taskKey = "SimpleAlerts.msgReleaseCD";
                    }
                    else if (AlarmNumber.Equals("27-6"))
                    {
                        taskKey = "SimpleAlerts.msgReleaseUSB";
                    }
                    else
                    {
                        // A task not listed here leaves taskKey empty.
                        switch (AlarmTask)
                        {
                            case "PrintAll_SmallPrints":
                                taskKey = "SimpleAlerts.msgReleaseSmallPrints";
                                break;
                            case "PrintAll_5InchPrints":
                                taskKey = "SimpleAlerts.msgRelease5InchPrints";
                                break;
                            case "PrintAll_LargePrints":
                                taskKey = "SimpleAlerts.msgReleaseLargePrints";
                                break;
                            case "PrintAll_8xDuplexThermalLP":
                                taskKey = "SimpleAlerts.msgReleaseDuplexThermal";
                                break;
                            case "PrintAll_DuplexEPLP":
                                taskKey = "SimpleAlerts.msgReleaseDuplex";
                                break;
                            case "PrintAll_PosterLP":
                                taskKey = "SimpleAlerts.msgReleasePoster";
                                break;
                            case "Print_Media":
                                taskKey = _taskString;
                                break;
                        }
                    }
                    // The looked-up text is a format string, and {0} receives AlarmPrinter.
                    string taskString = MediaSupport.Instance.GetTextString(taskKey);
                    retVal += "\\n\\n" + String.Format(taskString, AlarmPrinter);
                }

                if (OrderComplete)
                {
                    string prompt = MediaSupport.Instance.GetTextString("SimpleAlerts.msgOrderComplete");
                    retVal += "\\n\\n" + prompt;
                }

                return retVal;
            }
        }
        public bool AlarmCleared { get; set; }

        /// <summary>
        /// Maps a column label key to a confirm text key; some labels are accepted from both
        /// FormManageOrders and FormManageOrdersXP. Any unlisted label gives an empty key.
        /// </summary>
        private string MapColToReleaseKey(string colLabelKey)
        {
            switch (colLabelKey)
            {
                case "FormManageOrders.lblEnlargementPrinter":
                case "FormManageOrdersXP.lblEnlargementPrinter":
                    return "SimpleAlerts.lblConfirmEnlargementPoster";
                case "FormManageOrders.lblLustreEnlargementPrinter":
                case "FormManageOrdersXP.lblLustreEnlargementPrinter":
                    return "SimpleAlerts.lblConfirmLustreEnlargementPoster";
                case "FormManageOrders.lblMatteEnlargementPrinter":
                case "FormManageOrdersXP.lblMatteEnlargementPrinter":
                    return "SimpleAlerts.lblConfirmMatteEnlargementPoster";
                case "FormManageOrders.lblPosterPrinter":
                    return "SimpleAlerts.lblConfirmPaperPoster";
                case "FormManageOrders.lblCanvasPosterPrinter":
                case "FormManageOrders.lblCutSheetCanvasPosterPrinter":
                    return "SimpleAlerts.lblConfirmCanvasPoster";
                case "FormManageOrders.lblFauxCanvasPosterPrinter":
                    return "SimpleAlerts.lblConfirmFauxCanvasPoster";
                case "FormManageOrders.lblMatteFauxCanvasPosterPrinter":
                    return "SimpleAlerts.lblConfirmMatteFauxCanvasPoster";
                case "FormManageOrders.lbl42InchCanvasPosterPrinter":
                    return "SimpleAlerts.lblConfirm42InchCanvasPoster";
                case "FormManageOrders.lblMetallicPosterPrinter":
                    return "SimpleAlerts.lblConfirmMetallicPoster";
                case "FormManageOrders.lblAdhesivePosterPrinter":
                    return "SimpleAlerts.lblConfirmAdhesivePoster";
                default:
                    return "";
            }
        }

    }
}
