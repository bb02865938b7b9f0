/*
 * A kiosk view that logs out IPR devices through its controller and tells the user which devices
 * were logged out. If the controller reports no IPR logged in, initialization moves straight to
 * the next view and the form is never shown. Otherwise, activation queues DoWork. DoWork runs
 * Logout on a thread-pool thread behind a modal please-wait dialog, then shows an auto-dismissing
 * result message built from the device names. After that it clears devices and navigates on. The
 * InCheckout flag is read once in the constructor and decides whether a disconnect is recorded.
 */
namespace Velneto.PM.Views.Input
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.ModuleSupport.FeatureModule;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;

    public class FormLogoutIPRXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        /// <summary>
        /// Floor for how long the please-wait dialog stays up; if Logout takes 500 ms, the worker
        /// waits a further 1500 ms before closing it.
        /// </summary>
        private const int _MIN_PLEASE_WAIT_MILLISECONDS = 2000;
        /// <summary>
        /// Seconds before the logged-out message closes itself without a press on OK.
        /// </summary>
        private const int _LOGGED_OUT_MESSAGE_AUTO_DISMISS_SECONDS = 5;
        protected bool InCheckout;
        private System.ComponentModel.IContainer components;

        // Methods
        public FormLogoutIPRXL(ViewSettings viewSettings) : base(viewSettings)
        {
            this.InitializeComponent();
            string isInCheckout = viewSettings.Navigator.GetAttribute("InCheckout", "");
            // A missing, empty or unparsable attribute leaves InCheckout false.
            bool.TryParse(isInCheckout, out this.InCheckout);
        }

        private void CloseDialog(KioskMessageBoxXL dlg)
        {
            // Called from the worker thread, so it re-enters itself on the UI thread through this
            // form's BeginInvoke before closing the dialog.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new Action<KioskMessageBoxXL>(this.CloseDialog), new object[] { dlg });
            }
            else
            {
                dlg.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void DoWork()
        {
            // With no buttons, this dialog closes only when the worker calls CloseDialog.
            var pleaseWaitDialog = new KioskMessageBoxXL
            {
                BackgroundDatabaseKey = "Dialog.Background.Alert",
                ButtonDatabaseKeys = null,
                LabelDatabaseKeys = null,
                MessageText = "",
                MessageDatabaseKey = "Dialog.PleaseWait"
            };

            // Logout runs off the UI thread so the modal ShowDialog below keeps pumping messages;
            // closing the dialog from here is what lets DoWork continue.
            ThreadPool.QueueUserWorkItem(delegate (object notUsed)
            {
                var pleaseWaitStart = DateTime.Now;

                this.MyController.Logout();

                var workDone = DateTime.Now;
                var duration = workDone - pleaseWaitStart;
                if (duration.TotalMilliseconds < _MIN_PLEASE_WAIT_MILLISECONDS)
                {
                    // Joining the current thread never finishes on its own, so this blocks for the
                    // remaining milliseconds, like a sleep.
                    System.Threading.Thread.CurrentThread.Join(_MIN_PLEASE_WAIT_MILLISECONDS - (int)duration.TotalMilliseconds);
                }

                CloseDialog(pleaseWaitDialog);
            }, null);

            // Blocks until the worker closes the dialog.
            pleaseWaitDialog.ShowDialog(this);
            pleaseWaitDialog.Dispose();
            pleaseWaitDialog = null;

            var resultMsg = new Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL
            {
                BackgroundDatabaseKey = "Dialog.Background.Info",
                ButtonDatabaseKeys = "Dialog.Button.OK",
                LabelDatabaseKeys = "Common.OK",
                MessageText = this.LoggedOutText,
                AutoDismissSeconds = _LOGGED_OUT_MESSAGE_AUTO_DISMISS_SECONDS
            };
            // Modal; returns after OK or the auto-dismiss timeout, and only then are devices
            // cleared and navigation done.
            resultMsg.ShowDialog();
            resultMsg = null;

            MyController.ClearDevices();
            MyController.NavigateNext();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FormLogoutIPR";
        }

        public override ViewChange InitializeKioskFormView()
        {
            // Runs in both branches, before the logged-in check.
            MyController.ClearDevices();

            if (!this.MyController.IsIPRLoggedIn)
            {
                ControllerLogoutIPR.Log.LogInfo("FormLogoutIPR.InitializeKioskFormView - no IPRs are logged in, this form will NOT be shown.");
                // Navigates itself and returns Next, so the form is skipped.
                this.MyController.NavigateNext();
                return ViewChange.Next;
            }

            ControllerLogoutIPR.Log.LogInfo("FormLogoutIPR.InitializeKioskFormView - one or more IPRs are logged in, this form will be shown.");

            if (this.InCheckout)
            {
                MyController.RecordDisconnect();
            }
            // Keeps this view in place; DoWork navigates once logout and the result message are
            // finished.
            return ViewChange.Never;
        }

        public void KioskViewActivated()
        {
            this.MessageVisible = false;//not using flash screen or any other message in this form
            this.ButtonPlatformVisible = false;//not using the standard button platform in this form

            // Queued rather than called, so activation returns and the form finishes showing
            // before the modal dialogs open.
            this.BeginInvoke(new MethodInvoker(DoWork));
        }

        // Properties
        private FormLogoutIPR.IController MyController
        {
            get
            {
                return (FormLogoutIPR.IController)this.Controller;
            }
        }

        private string LoggedOutText
        {
            get
            {
                // Joins the localized device names with commas; names A and B give "textA, textB".
                var loggedOutMsg = new System.Text.StringBuilder();
                foreach (string key in MyController.IPRDeviceNames)
                {
                    if (0 < loggedOutMsg.Length)
                    {
                        loggedOutMsg.Append(", ");
                    }
                    loggedOutMsg.Append(MediaSupport.Instance.GetTextString(key));
                }

                var messageKey = "Logout.IPR.Dialog.Message";
                if (MyController.IPRDeviceNames.Count == 1)
                {
                    // For a single device named X this tries "Logout.IPR.Dialog.Message.X".
                    var alternateKey = messageKey + "." + MyController.IPRDeviceNames[0];
                    // Switches keys only when the lookup returns something other than the key
                    // itself, which the code treats as meaning no text is defined.
                    if (alternateKey != MediaSupport.Instance.GetTextString(alternateKey))
                    {
                        messageKey = alternateKey;
                    }
                }
                // use the IPR-WIFI key if no IPRs are logged in and a mobile device is connected
                else if ((MyController.IPRDeviceNames.Count == 0) && (MyController.AirPrintDevice != null)) // MOBILE feature
                {
                    var alternateKey = messageKey + ".IPR-WIFI";
                    if (alternateKey != MediaSupport.Instance.GetTextString(alternateKey))
                    {
                        messageKey = alternateKey;
                    }
                }

                // The joined device names are substituted into whichever message key was chosen.
                return MediaSupport.Instance.GetTextStringSubst(messageKey, new string[] { loggedOutMsg.ToString() });
            }
        }

        // Properties
        public override bool PreviousVisible
        {
            get
            {
                // The form offers no way back while logout is in progress.
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        #region IKioskActionSettings Members

        public string ActionGraphicKey
        {
            get
            {
                // The action area is unused here, so this form gives no graphic key, no text key
                // and no visible action.
                return null;
            }
        }

        public string ActionTextKey
        {
            get
            {
                return null;
            }
        }

        public bool ActionVisible
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
