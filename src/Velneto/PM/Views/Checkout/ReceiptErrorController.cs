/*
 * Builds the receipt-error dialog for checkout. GetMessageArgs reads the printer status,
 * claim-ticket flag and receipt-created flag from the shared State, then picks a localized message
 * and decides which buttons to offer. It must run before ShouldShowButton, HelpCode or HelpTable,
 * because those return the fields it fills. Button presses go to a FormDialogController. When the
 * QuestPaymentProc device is enabled, timeout and start-over are suppressed.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
namespace Velneto.PM.Views.Checkout
{
    public class ReceiptErrorController : KioskFormController, FormDialogReceiptError.IController,
        FormDialogReceiptError.IController2, FormDialogReceiptError.IController3
    {

        /// <summary>
        /// Receives button presses through ThinkAndNavigate.
        /// </summary>
        protected FormDialogController _helper;
        /// <summary>
        /// Stays NO_ERROR unless HelpButtonVisible finds help for the current printer and error
        /// code.
        /// </summary>
        private int _helpCode = NO_ERROR;
        private string _helpSourceName = "";
        private const int NO_ERROR = -999;

        /// <summary>
        /// Both button flags stay false until GetMessageArgs sets them, so calling ShouldShowButton
        /// first hides these buttons.
        /// </summary>
        protected bool _showHelpButton = false;
        protected bool _showContinueWithoutReceiptButton = false;

        private static LoggingHelper _logger;

        public ReceiptErrorController(Navigator navigator)
            : base(navigator)
        {
            _helper = new FormDialogController(navigator);
        }

        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.ChangeView;
        }

        public string[] GetMessageArgs()
        {
            // Default to "please see clerk"
            string message;
            string key = "ReceiptError.SeeClerk";
            bool isClaimTicket = false;
            bool receiptCreated = false;

            try
            {
                // If the entry is missing or is not a bool, the empty catch leaves the default
                // false, which selects the "failed to create" text below.
                receiptCreated = (bool)State["ReceiptCreated"];
            }
            catch { }

            ReceiptPrinterDeviceStatus status = ReceiptPrinterDeviceStatus.Unknown;
            try
            {
                // The status is removed after it is read, so a later showing of the dialog falls
                // back to Unknown instead of reusing a stale error.
                status = (ReceiptPrinterDeviceStatus)State["ReceiptError"];
                State.Remove("ReceiptError");
            }
            catch { }

            // Get the error code and help information  
            bool correctableError = false;
            // The status has to be known before the help lookup, because the alarm code it maps to
            // drives both the help table code and the help button.
            string errorCode = ReceiptErrorAlarmMapper.MapToAlarm(status, out correctableError);
            _showHelpButton = HelpButtonVisible(errorCode);
            _showContinueWithoutReceiptButton = IsContinueWithoutReceiptButtonVisible();
            
            // For Single Kaas, we should not show Continue button on receipt error screens
            if(SingleKaasAppHelper.Instance.IsSingleKaasKiosk && SingleKaasAppHelper.Instance.IsSingleKaasKiosk)
            {
                _showContinueWithoutReceiptButton = false;
            }

            try
            {
                // Removed after reading so the flag does not carry into the next error; if it is
                // absent, the order is treated as a normal receipt.
                isClaimTicket = (bool)State["IsClaimTicketError"];
                State.Remove("IsClaimTicketError");
            }
            catch { }

            // Use different keys depending on whether the order is a claim order or not
            if (isClaimTicket)
            {
                if (_showHelpButton)
                {
                    key = "ClaimTicketError.SeeClerk.ShowMeHow";
                }
                else
                {
                    key = "ClaimTicketError.SeeClerk";
                }
            }
            else
            {
                if (_showHelpButton)
                {
                    key = "ReceiptError.SeeClerk.ShowMeHow";
                }
                else
                {
                    key = "ReceiptError.SeeClerk";
                }
            }

            // The mapper called with "{0}" yields only the localized status text, which is then
            // substituted into the chosen key's text.
            message = MediaSupport.Instance.GetTextStringSubst(key, ReceiptErrorMessageMapper.GetMessageArgs("{0}", status));

            // Concat message appropriately!
            //
            // NOTE: NOTE: Currently there doesn't seem to be a good way to determine if a receipt is actually in the system.  At this time we concat
            //             "please see clerk" depending on known errors.  Otherwise, we concat "Please see attendant. Receipt will be printed"
            if (receiptCreated ||           // normally this will never be false, but we check it just to be sure
                isClaimTicket ||
                status == ReceiptPrinterDeviceStatus.ReceiptPresenterError)
            {
                // Concat appropriate message
                return ReceiptErrorMessageMapper.GetMessageArgs(message, status);
            }
            else
            {
                // No receipt was recorded and the error is not a presenter fault, so the status
                // detail is dropped in favour of a single fixed text.
                return new string[] { MediaSupport.Instance.GetTextString("ReceiptError.FailedToCreate") };
            }
        }

        private bool HelpButtonVisible(string errorCode)
        {
            bool helpVisible = false;

            // Resetting first stops help data from an earlier error leaking into HelpCode and
            // HelpTable when no help is found this time.
            _helpSourceName = "";
            _helpCode = NO_ERROR;

            // A missing printer leaves help hidden. A stored object that is not an IReceiptPrinter
            // makes the cast throw.
            IReceiptPrinter rp = (IReceiptPrinter)State["ReceiptPrinter"];
            if (rp != null)
            {
                string helpTable = GetHelpTableName(rp.ReceiptPrinterDevice.DeviceName);
                int helpCode = GetPopupHelpCode(errorCode);

                if (HelpSupport.Instance.isHelpAvailable(helpTable, helpCode))
                {
                    _helpSourceName = helpTable;
                    _helpCode = helpCode;
                    helpVisible = true;
                }
            }

            return helpVisible;
        }

        private bool IsContinueWithoutReceiptButtonVisible(){

            bool isDmDeviceEnabled = EnablerManager.IsDeviceEnabled("DM");
            bool isOrderPrivacyEnabled = Cfg.GetBool("CompletedOrderPrivacySettings", "IsEnabled", false);
               
            // The button is hidden only when the DM device is enabled and order privacy is on; a
            // missing config entry counts as off.
            return !(isDmDeviceEnabled && isOrderPrivacyEnabled);
            
        }

        private string GetHelpTableName(string deviceName)
        {
            try
            {
                DeviceHelper helper = new DeviceHelper();
                string helpTable = helper.GetHelpDBTable(deviceName);

                // An empty or null table name and any lookup exception both come back as null.
                if (null == helpTable || helpTable.Length == 0)
                {
                    return null;
                }

                return helpTable;
            }
            catch
            {
                return null;
            }
        }

        private int GetPopupHelpCode(string ec)
        {
            int ret = NO_ERROR;

            if (ec == null)
            {
                return ret;
            }

            try
            {
                // The number is the text after the first dash. For example, "RP-12" gives 12,
                // while "-5" has its dash at index 0 and parses whole as -5.
                if (ec != null && ec.Length > 0 && ec.IndexOf('-') > 0)
                {
                    // Use next string for number
                    string codeString = ec.Substring(ec.IndexOf("-") + 1);
                    ret = Convert.ToInt32(codeString);
                }
                else
                {
                    // "ABC" or an empty string makes Convert throw, and the catch turns that into
                    // NO_ERROR.
                    ret = Convert.ToInt32(ec);
                }
            }
            catch (Exception)
            {
                ret = NO_ERROR;
            }

            return ret;
        }

        public bool ShouldShowButton(int index, string labelKey)
        {
            // Later checks override earlier ones. Every label not listed is shown, and labelKey
            // must not be null because Equals is called on it.
            bool show = true;

            if (labelKey.Equals("OmFed.ShowMeHow"))
            {
                // See if there is any help table available
                // And there are images assoicated with the help text
                show = _showHelpButton;
            }

            if (labelKey.Equals("Common.CancelTransaction"))
            {
                // The cancel-transaction button is never offered on this dialog.
                show = false;
            }

            if (labelKey == "ReceiptErrorDialog.ContinueWithoutReceipt")
            {
                show = _showContinueWithoutReceiptButton;
            }

            return show;
        }

        public int HelpCode
        {
            get
            {
                return _helpCode;
            }
        }

        public string HelpTable
        {
            get
            {
                return _helpSourceName;
            }
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            _helper.ThinkAndNavigate(settings, buttonpressed);
        } 

        /// <summary>
        /// Log access method
        /// </summary>
        public static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                    _logger = new LoggingHelper("ControllerOutputProgress");
                return _logger;
            }
        }

        /// <summary>
        /// Handles the behavior of the controller when the system times out.
        /// </summary>
        public override void HandleTimeout()
        {
            Logger.LogInfo("ReceiptErrorController: HandleTimeout called");
            // While QuestPaymentProc is enabled, the timeout is only logged and the base handling
            // is skipped, so the dialog stays up.
            if (!EnablerManager.IsDeviceEnabled("QuestPaymentProc"))
            {
                base.HandleTimeout();
            }           
        }

        /// <summary>
        /// Handles the behavior of the controller when kiosk start-over is invoked.
        /// </summary>
        public override bool HandleStartOver()
        {
            Logger.LogInfo("ReceiptErrorController: HandleStartOver called");
            if (!EnablerManager.IsDeviceEnabled("QuestPaymentProc"))
            {
                return base.HandleStartOver();
            }
            // Reports that start-over was not handled, without running the base behaviour.
            return false;
        }

    }
}
