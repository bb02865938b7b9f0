/*
 * Controls the order-management main menu. It decides whether the menu is worth showing, silences
 * the order alarm on entry, and maps each queue button to a navigation key. It also reports which
 * optional queue buttons the settings and the enabler manager allow. When only the active queue
 * would be offered, ShouldShowForm redirects straight to it instead of showing the menu.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.OrderManagement;


using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;




namespace Velneto.PM.Views.OrderManagement
{
    public class FormOmMainController : KioskFormController, FormOmMain.IController, FormOmMain2.IController
    {

        /// <summary>
        /// Navigation keys passed to Navigate by the button handlers and to Redirect by
        /// ShouldShowForm.
        /// </summary>
        private static string NAV_ACTIVE_QUEUE = @"activeQueue";
        private static string NAV_COMPLETE_QUEUE = @"completedQueue";
        private static string NAV_UPLOAD_QUEUE = @"uploadQueue";
        private static string NAV_IMPORT_QUEUE = @"importQueue";
        private static string NAV_ALARM_QUEUE = @"alarmQueue";

        private LoggingHelper _logger = null;



		public FormOmMainController(Navigator navigator)
			: base(navigator)
        {

            _logger = new LoggingHelper("FormOmMainController");

		}



        /// <summary>
        /// Decides from a count of visible buttons: more than one keeps this form, while 0 or 1
        /// redirects to the active queue. Example: 1 visible button returns RedirectedToAnotherGui.
        /// </summary>
        public virtual ViewChange ShouldShowForm(int numVisibleButtons)
        {

            if (numVisibleButtons > 1)
            {
                return ViewChange.None; // continue with this GUI
            }
            else
            {
                //  go straight to queueActive
                this.Redirect(NAV_ACTIVE_QUEUE);
                return ViewChange.RedirectedToAnotherGui;
            }

        }

        /// <summary>
        /// Only the N2ROrder sound is stopped, and only when the helper reports itself enabled.
        /// </summary>
        public virtual void EnteringForm()
        {

            //Stop the audible sound whenever the main form is displayed...
            if (Velneto.PM.AppObjects.AlarmSoundHelper.Instance.IsEnabled)
                Velneto.PM.AppObjects.AlarmSoundHelper.Instance.StopSound("N2ROrder");
        }



        /// <summary>
        /// Decides from settings rather than a count; the active queue button is not checked
        /// because it is always available, as its button controller always returns true.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            // here we determine what to do with this particular form
            //
            if (MoreThanJustActiveQueueButtonEnabled() == true)
            {
                return ViewChange.None; // continue with this GUI
            }
            else
            {
                //  go straight to queueActive
                this.Redirect(NAV_ACTIVE_QUEUE);
                return ViewChange.RedirectedToAnotherGui;
            }

        }



        public virtual void ActiveQueueButtonPressed()
        {
            this.Navigate(FormOmMainController.NAV_ACTIVE_QUEUE);
        }

        public virtual void CompletedQueueButtonPressed()
        {
            this.Navigate(FormOmMainController.NAV_COMPLETE_QUEUE);
        }

        public virtual void UploadQueueButtonPressed()
        {
            this.Navigate(FormOmMainController.NAV_UPLOAD_QUEUE);
        }

        public virtual void ImportQueueButtonPressed()
        {
            this.Navigate(FormOmMainController.NAV_IMPORT_QUEUE);
        }

        public virtual void AlarmQueueButtonPressed()
        {
            this.Navigate(FormOmMainController.NAV_ALARM_QUEUE);
        }



        /// <summary>
        /// Each ShouldShow method returns false if reading its setting throws, so a failure hides
        /// the button rather than breaking the form.
        /// </summary>
        public virtual bool ShouldShowCompletedQueueButton()
        {
            try
            {
                bool bEnabled = Velneto.PM.AppObjects.OrderManagementSettings.ViewDoneOrders;

                return bEnabled;
            }
            catch (Exception ex)
            {
                _logger.LogErr("ShouldShowCompletedQueueButton: " + ex.ToString());
                return false;
            }
        }

        public virtual bool ShouldShowImportQueueButton()
        {
            try
            {
                bool bEnabled = Velneto.PM.AppObjects.OrderManagementSettings.ViewImportQueue;


                return bEnabled;
            }
            catch (Exception ex)
            {
                _logger.LogErr("ShouldShowImportQueueButton: " + ex.ToString());
                return false;
            }
        }

        public virtual bool ShouldShowUploadQueueButton()
        {
            try
            {
                bool bEnabled = EnablerManager.IsDeviceEnabled("UploadQueueEnabled");

                return bEnabled;
            }
            catch (Exception ex)
            {
                _logger.LogErr("ShouldShowUploadQueueButton: " + ex.ToString());
                return false;
            }
        }



        /// <summary>
        /// True when any optional button is shown; the checks short-circuit in the order upload,
        /// completed, import, so later settings are not read once one is true.
        /// </summary>
        private bool MoreThanJustActiveQueueButtonEnabled()
        {

            if (ShouldShowUploadQueueButton() == true || ShouldShowCompletedQueueButton() == true || ShouldShowImportQueueButton() == true)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
    }
	}
