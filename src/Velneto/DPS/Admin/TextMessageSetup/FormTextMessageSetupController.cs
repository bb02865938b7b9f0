/*
 * Lets a kiosk admin choose whether the retailer name is included in user messages, and send test
 * text and email messages. EnteringForm copies the stored setting into a field, and the form reads
 * and changes it through IncludeStoreNameInMessage. Save writes the field back to configuration
 * and returns to the previous screen. Cancel returns without writing, so any change is dropped.
 * Each test send pauses, loads its text from media strings, hands it to MessageSender and turns
 * the outcome into a bool.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using System.Threading;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MessageServices;
using System.Media;

namespace Velneto.DPS.Admin.TextMessageSetup
{
	class FormTextMessageSetupController : SetupKioskFormController, FormTextMessageSetup.IController
	{
        /// <summary>
        /// Working copy of the setting, valid only after EnteringForm has run; configuration
        /// changes only when Save is called.
        /// </summary>
        private bool _includeStoreNameInMessage;
        private LoggingHelper _log = new LoggingHelper("FormTextMessageSetupController");

		//-----------------------------------------------------------------------------

		public FormTextMessageSetupController(Navigator navigator)
            : base(navigator)
		{
		}

		//-----------------------------------------------------------------------------
		public void EnteringForm()
		{
            // Get value from configuration and save in member variable
            _includeStoreNameInMessage = Cfg.GetBool("MessageServices\\AppSettings\\", "IncludeRetailerNameInUserMsg");
        }

        //-----------------------------------------------------------------------------
		public void Save()
		{
            // Save member variable in configuration file
            Cfg.SetBool("MessageServices\\AppSettings\\", "IncludeRetailerNameInUserMsg", _includeStoreNameInMessage);

            //Navigate to the previous UI
            base.Navigator.Navigate("previous");
        }

        //-----------------------------------------------------------------------------
        public void Cancel()
		{
            //Navigate to the previous UI
            base.Navigator.Navigate("previous");
        }

        //-----------------------------------------------------------------------------
        public bool IncludeStoreNameInMessage
        {
            get { return _includeStoreNameInMessage; }
            set { _includeStoreNameInMessage = value; }
        }

        //-----------------------------------------------------------------------------
        public bool SendTextMessage(string phone)
        {
            // Return true if successful, false otherwise
            bool success = true;

            try
            {
                // Blocks the calling thread for 750 ms before each send, so the call never returns
                // sooner than that.
                Thread.Sleep(750);

                string message = MediaSupport.Instance.GetTextString("NOTIFY.ORDERSTATUS.SMS.TEST");
                StatusCode rc = MessageSender.Instance.SendTextMsg(phone, message);

                // Any status other than SUCCESS counts as failure, and the status is logged in
                // both cases.
                success = (rc == StatusCode.SUCCESS);
                _log.LogInfo("SendTextMessage MessageSender.SendTextMsg returned: {0}", rc);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace; the error is turned
                // into a false result instead of being rethrown.
                _log.LogErr("SendTextMessage: error: {0}", ex.Message);
                success = false;
            }

            return success;
        }

        //-----------------------------------------------------------------------------
        public bool SendEmail(string email)
        {
            // Return true if successful, false otherwise
            bool success = true;

            try
            {
                Thread.Sleep(750);

                string subject = MediaSupport.Instance.GetTextString("NOTIFY.ORDERSTATUS.EMAIL.SUBJECT");
                // The email body uses the same text key as the test text message; only the subject
                // has its own key.
                string message = MediaSupport.Instance.GetTextString("NOTIFY.ORDERSTATUS.SMS.TEST");
                StatusCode rc = MessageSender.Instance.SendEmailMsg(email, subject, message);

                success = (rc == StatusCode.SUCCESS);
                _log.LogInfo("SendEmail MessageSender.SendEmailMsg returned: {0}", rc);
            }
            catch (Exception ex)
            {
                _log.LogErr("SendEmail: error: {0}", ex.Message);
                success = false;
            }

            // A false result can mean either a non-SUCCESS status or an exception, and only the
            // log shows which.
            return success;
        }
    }
}
