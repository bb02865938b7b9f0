using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Show the customer the social networking status and let them submit it
    /// to facebook or twitter
    /// 
    /// </summary>
    public class UpdateOnlineStatusFormXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        #region Private Member Data

        private ILoggingHelper _log;

        private const int _UPDATING_DIALOG_MIN_TIME_SECONDS = 3;
        private const int _AUTO_CLOSE_DIALOG_TIME_SECONDS = 5;
        private const int _AUTO_CLOSE_DIALOG_AFTER_ERROR_TIME_SECONDS = 12;
        private const int _AUTO_DISMISS_QUERY_DIALOG_SECONDS = 60;

        private UpdateOnlineStatusDialogXL _dlg;
        private System.Windows.Forms.Timer _closeDialog;
        private bool _statusUpdateSucceeded;

        #endregion

        #region Construction, Initialization & Destruction

        public UpdateOnlineStatusFormXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        #endregion

        #region Public & Private Properties

        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("UpdateOnlineStatusForm");
                }
                return _log;
            }
        }

        private UpdateOnlineStatusForm.IUpdateOnlineStatusController MyController
        {
            get
            {
                return (UpdateOnlineStatusForm.IUpdateOnlineStatusController)base.Controller;
            }
        }

        private void RemoveCloseDialogTimer()
        {
            // Unhook the close dialog timer so that it cannot go off later,
            // for example after a very slow status update, and interrupt
            // the processing of another form.
            try
            {
                if (_closeDialog != null)
                {
                    _closeDialog.Tick -= new EventHandler(this._closeDialog_Tick);
                    _closeDialog.Stop();
                    _closeDialog.Dispose();
                    _closeDialog = null;
                }
            }
            catch
            {
                // Purposely left blank
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Do all the displaying and waiting
        /// NOTE: this is being run from a BeginInvoke so no BeginInvoke needed
        /// </summary>
        private void DoWork()
        {
            _dlg = new UpdateOnlineStatusDialogXL();
            _dlg.Owner = this;
            _dlg.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
            _dlg.LabelDatabaseKeys = "Common.No,Common.Yes";
            _dlg.BackgroundDatabaseKey = "Dialog.Background.Question";

            // Remember these dialog settings and restore them after ShowDialog() so that ProcessIdleMessage will now auto-dismiss
            int autoDismissButtonIndex = _dlg.AutoDismissButtonIndex;
            int autoDismissSeconds = _dlg.AutoDismissSeconds;
            _dlg.AutoDismissButtonIndex = 0; // No
            _dlg.AutoDismissSeconds = _AUTO_DISMISS_QUERY_DIALOG_SECONDS;

            // Add Question
            _dlg.MessageText = MediaSupport.Instance.GetTextString(MyController.TextDbKeyPrefix + ".DialogQueryForStatusUpdate." + MyController.StatusUpdateProviderID);

            // Add Preview
            _dlg.StatusUpdateName = MyController.StatusName;
            _dlg.StatusUpdateCaption = MyController.StatusCaption;
            _dlg.StatusUpdatePictureUrl = MyController.StatusPictureUrl;
            _dlg.StatusUpdateDescription = MyController.StatusMessage;

            // Ask if they want to send a status update
            _dlg.ShowDialog();
            _dlg.AutoDismissButtonIndex = autoDismissButtonIndex;
            _dlg.AutoDismissSeconds = autoDismissSeconds;

            // Check, and do the update if need be
            if (_dlg.ButtonPressed != 0)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(SendStatusUpdate));

                // Customize dialog for updating
                _dlg.ButtonDatabaseKeys = null;
                _dlg.LabelDatabaseKeys = null;
                _dlg.BackgroundDatabaseKey = "Dialog.Background.Info";
                _dlg.MessageDatabaseKey = MyController.TextDbKeyPrefix + ".UpdatingStatus." + MyController.StatusUpdateProviderID;
                _dlg.UpdateButtonsAndLabels();

                // wait for it to be completed
                _dlg.ShowDialog();
            }

            // success or failure, just clean up and continue
            RemoveCloseDialogTimer();
            if (_dlg != null)
            {
                _dlg.Dispose();
                _dlg = null;
            }
            MyController.NavigateContinue();

        }
        /// <summary>
        /// Send the status update to the selected service
        /// NOTE: This is being run in a seperate thread so BeginInvoke is needed
        /// </summary>
        /// <param name="notUsed">not used</param>
        private void SendStatusUpdate(object notUsed)
        {
            // get the time of now
            DateTime timeStart = DateTime.Now;

            // do the upload
            _statusUpdateSucceeded = MyController.SendStatusUpdate();

            // wait the difference between now and the min time
            TimeSpan timeLapsed = DateTime.Now - timeStart;
            int iWaitMilliseconds = (_UPDATING_DIALOG_MIN_TIME_SECONDS * 1000) - (int)timeLapsed.TotalMilliseconds;
            if (0 < iWaitMilliseconds)
            {
                System.Threading.Thread.CurrentThread.Join(iWaitMilliseconds);
            }

            StatusUpdateIsFinished();
        }

        /// <summary>
        /// Customize dialog for post upload
        /// </summary>
        private void StatusUpdateIsFinished()
        {
            //
            // Make sure this is run from the UI message pump
            //
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(StatusUpdateIsFinished));
                return;
            }

            // nothing to update if the dialog has already been closed
            if (_dlg == null)
            {
                return;
            }

            // close the window in a bit
            RemoveCloseDialogTimer();
            _closeDialog = new System.Windows.Forms.Timer();
            int timeout;
            if (_statusUpdateSucceeded)
            {
                timeout = _AUTO_CLOSE_DIALOG_TIME_SECONDS;
            }
            else
            {
                timeout = _AUTO_CLOSE_DIALOG_AFTER_ERROR_TIME_SECONDS;
            }
            _closeDialog.Interval = timeout * 1000;
            _closeDialog.Tick += new EventHandler(this._closeDialog_Tick);
            _closeDialog.Start();

            // update dialog
            // - remove status display
            // - change message "status update succeeded"
            // - change button caption to "OK"
            _dlg.StatusUpdateVisible = false;
            _dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            _dlg.LabelDatabaseKeys = "Common.OK";
            _dlg.MessageDatabaseKey = _statusUpdateSucceeded ?
                "FormUpdateOnlineStatus.StatusUpdateSucceeded" : "FormUpdateOnlineStatus.StatusUpdateFailed";
            _dlg.BackgroundDatabaseKey = _statusUpdateSucceeded ?
                "Dialog.Background.Info" : "Dialog.Background.Alert";
            _dlg.UpdateButtonsAndLabels();
        }

        /// <summary>
        /// Close the status update dialog that is showing
        /// </summary>
        private void _closeDialog_Tick(object sender, EventArgs e)
        {
            RemoveCloseDialogTimer();
            try
            {
                if (_dlg != null)
                {
                    _dlg.Close();
                }
            }
            catch
            {
                // Purposely left blank
            }
        }

        #endregion

        #region Kiosk Form Overrides

        /// <summary>
        /// See if the form should be shown
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            if (MyController.IsUpdateStatusEnabled == false || MyController.IsOrderThatAllowsStatusUpdate == false ||
                string.IsNullOrEmpty(MyController.StatusMessage) == true)
            {
                Log.LogInfo("InitializeKioskFormView - not showing this form." + 
                    Environment.NewLine + "IsUpdateStatusEnabled: {0}" +
                    Environment.NewLine + "IsOrderThatAllowsStatusUpdate: {1}" +
                    Environment.NewLine + "StatusMessage: '{2}'", 
                    MyController.IsUpdateStatusEnabled, 
                    MyController.IsOrderThatAllowsStatusUpdate, 
                    (MyController.StatusMessage == null ? "NULL" : MyController.StatusMessage));

                MyController.NavigateContinue();
                return ViewChange.OnNavigation;
            }
            Log.LogInfo("InitializeKioskFormView - showing this form." + 
                Environment.NewLine + "IsUpdateStatusEnabled: {0}" + 
                Environment.NewLine + "IsOrderThatAllowsStatusUpdate: {1}" +
                Environment.NewLine + "StatusMessage: '{2}'", 
                MyController.IsUpdateStatusEnabled,
                MyController.IsOrderThatAllowsStatusUpdate, 
                (MyController.StatusMessage == null ? "NULL" : MyController.StatusMessage));

            return ViewChange.OnActivated;
        }

        /// <summary>
        /// Hide Previous Button
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Hide Start Over Button
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A View has been Activated
        /// </summary>
        public void KioskViewActivated()
        {
            // do other stuff
            MyController.ViewActivated();

            // Clear header
            MessageText = string.Empty;

            // hide buttons
            ButtonPlatformVisible = false;

            // Do this in to invoked call so that the form is displayed with out flicker or 
            // white squares before the dialog is shown.  This is needed because dlg.ShowDialog
            // blocks the same thread that this KioskViewActivated runs on.  The previously
            // KioskViewActivated method will complete while the ShowDialog is waiting for user input.
            // This causes problems because the method calling KioskViewActivated begins drawing.  Normally this
            // is fine since the drawing takes place after KioskViewActivated returns.  In this case
            // KioskViewActivated is paused waiting for the user to respond to a dialog.
            this.BeginInvoke(new MethodInvoker( 
                this.DoWork));
        }


        #endregion

        #region IKioskActionSettings Members

        //if Action is Visible set IKioskActionSettings
        public string ActionGraphicKey
        {
            get { return null; }
        }

        public string ActionTextKey
        {
            get { return null; }
        }

        public bool ActionVisible
        {
            get { return false; }
        }

        #endregion

        #region Windows Forms Designer code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UpdateOnlineStatusFormXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Name = "UpdateOnlineStatusFormXL";
            this.Text = "FormUpdateOnlineStatus";
            this.ResumeLayout(false);
        }
        #endregion

        #endregion Windows Forms Designer code

    }
}
