/*
 * Shows a progress bar while a scan is captured and moves the kiosk on once capture ends. On
 * activation the form resets the bar, subscribes to the controller's capture progress event and
 * asks the controller to monitor a background capture. If monitoring is not available, it
 * unsubscribes and finishes at once. Otherwise, progress and completion events are marshalled onto
 * the UI thread. Both ways end in the same order: check for a capture error (showing scanner
 * help), then CompleteCaptureProcessing, then CaptureComplete on the controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;



using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.OnlineHelp;
using System.Drawing;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Preview
{
    public class FormDisplayCaptureProgress : KioskFormBase, IKioskViewTransition
    {
        /// <summary>
        /// These delegates let BeginInvoke queue the progress and completion handlers onto the
        /// form's UI thread when an event arrives on another thread.
        /// </summary>
        private delegate void CaptureProgressDelegate(int progressAmount);
        private delegate void CaptureCompleteDelegate();

        private TextPictureBox textPictureBox1;
        private ProgressBar progressBar1;
        private System.ComponentModel.IContainer components;

        public FormDisplayCaptureProgress(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this.InitializeComponent();
        }

        #region IDisposable Members
        /// <summary>
        /// The handler is removed again here in case the form is disposed while capture is still
        /// running. Any exception from reaching the controller is logged so that components and the
        /// base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    MyController.CaptureProgressEvent -= new Velneto.PM.Views.Preview.CaptureProgressEventHandler(MyController_CaptureProgressEvent);
                }
                catch (Exception ex)
                {
                    LoggingHelper logger = new LoggingHelper("FormDisplayCaptureProgress");
                    logger.LogErr("Dispose - Exception when disconnecting from capture events, exception = ", ex.ToString());
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        public override ViewChange InitializeKioskFormView()
        {
            return this.MyController.InitializeKioskFormView();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textPictureBox1 = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(235, 444);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(559, 52);
            this.progressBar1.TabIndex = 4;
            // 
            // textPictureBox1
            // 
            this.textPictureBox1.DatabaseKey = "Common.ProgressBackground";
            this.textPictureBox1.Labels.AddRange(new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel[] {
            new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel("Please wait for image capture to complete.  Do not remove picture from scanner.", "Common.WaitForScan", new System.Drawing.Point(50, 150), new System.Drawing.Size(600, 96), new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold), Velneto.RetailPlatform.Media.TextCategory.ErrorText, System.Drawing.Color.Black, System.Drawing.ContentAlignment.TopLeft, true, "pixBoxMessage")});
            this.textPictureBox1.Location = new System.Drawing.Point(181, 180);
            this.textPictureBox1.Name = "textPictureBox1";
            this.textPictureBox1.Size = new System.Drawing.Size(666, 417);
            this.textPictureBox1.TabIndex = 5;
            this.textPictureBox1.TabStop = false;
            // 
            // FormDisplayCaptureProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textPictureBox1);
            this.MessageVisible = false;
            this.Name = "FormDisplayCaptureProgress";
            this.Controls.SetChildIndex(this.textPictureBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Casts the base controller on every access, so it throws InvalidCastException if the form
        /// is given a controller of another type.
        /// </summary>
        private FormDisplayCaptureProgressController MyController
        {
            get { return (FormDisplayCaptureProgressController)base.Controller; }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // This goes straight to the controller, skipping the error check and
            // CompleteCaptureProcessing that the form's own CaptureComplete performs.
            MyController.CaptureComplete();
        }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // The bar and picture are reset on every activation, so a reused form starts again
            // from 0.
            this.progressBar1.Visible = true;
            this.progressBar1.Value = 0;
            this.textPictureBox1.Visible = true;
            GuiUtils.SetProgressBarColors(this.progressBar1, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

            // Subscribing before MonitorBackgroundCapture lets events raised as soon as monitoring
            // starts reach the handler.
            MyController.CaptureProgressEvent += new CaptureProgressEventHandler(MyController_CaptureProgressEvent);

            // checkin first to see if progress events are implemented
            if (!MyController.MonitorBackgroundCapture())
            {
                // scanner doesn't provide progress events
                MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);

                // With no progress events to wait for, completion runs synchronously in the same
                // order as the event-driven CaptureComplete below.
                CheckForCaptureError();
                MyController.CompleteCaptureProcessing();
                MyController.CaptureComplete();
            }
        }

        public override bool PreviousVisible
        {
            get {return false;}
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Only progress and completion events act; CaptureStarted and CaptureError are ignored
        /// here, and errors are read later through CaptureError(). BeginInvoke returns without
        /// waiting, so the raising thread is not blocked by UI work.
        /// </summary>
        private void MyController_CaptureProgressEvent(object sender, System.EventArgs args)
        {
            if (args is CaptureProgressEventArgs)
            {
                switch (((CaptureProgressEventArgs)args).EventType)
                {
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureStarted:
                        break;
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureProgress:
                        if (!this.InvokeRequired)
                        {
                            this.CaptureProgress(((CaptureProgressEventArgs)args).ProgressAmount);
                        }
                        else
                        {
                            CaptureProgressDelegate d = new CaptureProgressDelegate(this.CaptureProgress);
                            this.BeginInvoke(d, new object[] { ((CaptureProgressEventArgs)args).ProgressAmount });
                        }
                        break;
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureComplete:
                        if (!this.InvokeRequired)
                        {
                            this.CaptureComplete();
                        }
                        else
                        {
                            CaptureCompleteDelegate d = new CaptureCompleteDelegate(this.CaptureComplete);
                            this.BeginInvoke(d);
                        }
                        break;
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureError:
                        break;
                }
            }
        }

        private void CaptureProgress(int progressAmount)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, which
            // stay at the default 0..100 here, so progressAmount must be a percentage.
            this.progressBar1.Value = progressAmount;
        }

        private void CaptureComplete()
        {
            this.progressBar1.Value = 100;
            // Unsubscribing first stops further progress events from reaching the form while
            // completion runs.
            MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);

            // The help dialog shown on error is modal, so CompleteCaptureProcessing waits until
            // the customer closes it.
            CheckForCaptureError();
            MyController.CompleteCaptureProcessing();

            MyController.CaptureComplete();
        }

        void CheckForCaptureError()
        {
            // A non-null CaptureError means the scan failed. The help table is looked up by
            // "PRINTSCANNERDEVICE_" plus the scanner type reported by DeviceHelper.
            if (MyController.CaptureError() != null)
            {
                LoggingHelper loggerForDisplayCaptureProgressForm = new LoggingHelper("HiResDataProgressForm");
                loggerForDisplayCaptureProgressForm.LogErr("Scan operation failed with error: " + MyController.CaptureError());
                // Show the scanner's online help
                string scannerType = null;
                DeviceHelper deviceHelper = new DeviceHelper();
                scannerType = deviceHelper.GetScannerType();
                String onlineHelpDBTable = deviceHelper.GetHelpDBTable("PRINTSCANNERDEVICE_" + scannerType);
                PopUpHelp popUpOnlineHelp = new PopUpHelp(onlineHelpDBTable, 0, new String[] { });
                popUpOnlineHelp.ShowDialog(this);
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // explicitly.
                popUpOnlineHelp.Dispose();
                popUpOnlineHelp = null;
            }
        }
    }
}
