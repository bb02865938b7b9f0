/*
 * Shows a full-screen wait view while the prescan controller warms up the scanner and then scans,
 * with the progress shown on a bar and a text panel. When the scan ends, the view navigates on.
 * KioskViewActivated resets the bar, subscribes the handlers to the controller's events, swaps in
 * the warmup message and only then starts the scan. Controller events may arrive off the UI
 * thread, so every helper that touches the UI re-posts itself with BeginInvoke. The two dialog
 * helpers also block the calling thread on a shared AutoResetEvent until the dialog closes. The
 * ScanEnd handler unsubscribes everything before it chooses where to navigate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;

using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.OnlineHelp;
using System.Threading;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using System.Drawing;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Summary description for FormPrintScanInputDevicePrescanProgress.
    /// </summary>
    public class FormPrintScanInputDevicePrescanProgressXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        private System.Windows.Forms.ProgressBar progressBar1;
        private TextPictureBox pictureBox1;

        /// <summary>
        /// A dialog helper sets this once its dialog closes on the UI thread, and the event thread
        /// that posted the dialog blocks on it. Because it is auto-reset, each Set releases one
        /// waiter and then clears.
        /// </summary>
        private AutoResetEvent _waitForDialog = new AutoResetEvent(false);

        private LoggingHelper mLogger;
        private IMediaSupport _mm = MediaSupport.Instance;

        public FormPrintScanInputDevicePrescanProgressXL()
        {
            InitializeComponent();

            MessageText = _mm.GetTextString("ICE_PLEASE_WAIT");

            // White and Blue are passed as the default arguments to the media colour lookups.
            GuiUtils.SetProgressBarColors(progressBar1, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

            mLogger = new LoggingHelper("FormPrintScanInputDevicePrescanProgress");
        }

        /// <summary>
        /// The settings argument is ignored, so construction is the same as with the parameterless
        /// constructor.
        /// </summary>
        public FormPrintScanInputDevicePrescanProgressXL(ViewSettings settings)
            : this()
        {
        }

        #region Component Designer generated code

        /// <summary>
        /// The bar at (404,576), 1101x52, lies inside the picture box, which spans (295,313) to
        /// (1622,763). The two SetChildIndex(…, 0) calls leave the bar at index 0, in front of the
        /// box.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();

            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(404, 576);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1101, 52);
            this.progressBar1.TabIndex = 4;

            // this picturebox has a textcontrol
            this.pictureBox1.DatabaseKey = "Common.ProgressBackground";
            this.pictureBox1.Labels.AddRange(new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel[] {
            new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel("", "", new System.Drawing.Point(150, 150), new System.Drawing.Size(1000, 96), new System.Drawing.Font("Arial", 15F), RetailPlatform.Media.TextCategory.Dialog_Any_Other_Text_3, Color.WhiteSmoke , System.Drawing.ContentAlignment.MiddleCenter, true, "pixBoxMessage")});
            this.pictureBox1.Location = new System.Drawing.Point(295, 313);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1327, 450);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;

            // 
            // FormPrintScanInputDevicePrescanProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "FormPrintScanInputDevicePrescanProgressXL";
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// This and StartOverVisible return false whatever the base default is.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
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

        #region IKioskView Members

        /// <summary>
        /// This is re-read from Controller on each access. The as-cast yields null if the
        /// controller lacks the prescan interface, and every member access through it would then
        /// throw NullReferenceException.
        /// </summary>
        private FormPrintScanInputDevicePrescanProgress.IPrescanController MyPrescanController
        {
            get
            {
                return Controller as FormPrintScanInputDevicePrescanProgress.IPrescanController;
            }
        }

        /// <summary>
        /// Handles the scan end event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void MyController_ScanEnd(object sender, FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs args)
        {
            // Detaching first means any later warmup, progress or end events from the controller
            // no longer reach this form.
            DisconnectFromController();

            //only do something if we are active
            if (MyPrescanController.FormActive == true)
            {
                //if the scan failded
                if (args.Success == false)
                {
                    //if we failed because of a general problem, go back
                    if (args.ScanCompleted == false)
                    {
                        mLogger.LogWarn("MyController_ScanEnd - the scan failed to complete, navigating previous.");

                        //show the scanner help dialog
                        DisplayScannerHelpDialog();

                        // An off-UI-thread caller is held in DisplayScannerHelpDialog until the
                        // popup closes, so this navigation runs only after it is dismissed.
                        MyPrescanController.NavigatePrevious();
                    }
                    else if (args.ScanCompleted == true)
                    {
                        // Only the no-image case is handled here, so a failed scan that completed
                        // and did find an image leaves the view where it is.
                        if (args.ImageFound == false)
                        {
                            mLogger.LogWarn("MyController_ScanEnd - the scan completed but no image was found, navigating no image.");

                            //show the no image found dialog
                            DisplayNoImageFoundDialog();

                            MyPrescanController.NavigateNoImage();
                        }
                    }
                }
                else
                {
                    // A successful scan navigates forward whatever ScanCompleted and ImageFound
                    // say.
                    MyPrescanController.NavigateNext();
                }
            }
        }

        void MyController_ScanProgress(object sender, EventArgs e)
        {
            // Event args of any other type are ignored.
            if (e is PrintScanEventArgs)
            {
                SetProgress(((PrintScanEventArgs)e).ProgressAmount);
            }
        }

        void MyController_ScanStart(bool status)
        {
            SetDialogToScanProgress();
        }

        void MyController_ScannerWarmupEnd(bool status)
        {
            // Once warmup is over, the message switches to the scan text and the bar is set to 5
            // before scan progress reports arrive.
            SetDialogToScanProgress();
            SetProgress(5);
        }

        void MyController_ScannerWarmupProgress(object sender, EventArgs e)
        {
            if (e is PrintScanEventArgs)
            {
                SetProgress(((PrintScanEventArgs)e).ProgressAmount);
            }
        }

        void SetDialogToWarmup()
        {
            //is this a threading call and we aren't on the right thread, invoke for the right one
            if (this.InvokeRequired == true)
            {
                // BeginInvoke posts this same method to the UI thread and returns at once, and the
                // posted call takes the else branch there.
                this.BeginInvoke(new MethodInvoker(SetDialogToWarmup));
            }
            else
            {
                //clear out all the labels
                pictureBox1.Labels.Clear();

                // This matches the designer label's geometry and name, and only the key argument
                // and the bold 13pt font differ, so it replaces whatever message was showing.
                TextPictureBoxLabel label = new TextPictureBoxLabel("", "Common.WaitForPrintScannerLamp", new Point(150, 150), new Size(1000, 96), new Font("Arial", 13, FontStyle.Bold), TextCategory.Dialog_Any_Other_Text_3, Color.WhiteSmoke, ContentAlignment.MiddleCenter, true, "pixBoxMessage");

                pictureBox1.Labels.Add(label);

                // Refresh repaints at once rather than waiting for the next paint cycle.
                this.pictureBox1.Refresh();
            }
        }

        void SetDialogToScanProgress()
        {
            //is this a threading call and we aren't on the right thread, invoke for the right one
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new MethodInvoker(SetDialogToScanProgress));
            }
            else
            {
                //clear out all the labels
                pictureBox1.Labels.Clear();

                // The layout is the same as the warmup label, and only the key differs.
                TextPictureBoxLabel label =
                    new TextPictureBoxLabel("", "Common.WaitForScan", new Point(150, 150),
                    new Size(1000, 96), new Font("Arial", 13, FontStyle.Bold),
                    TextCategory.Dialog_Any_Other_Text_3, Color.WhiteSmoke,
                    ContentAlignment.MiddleCenter, true, "pixBoxMessage");

                pictureBox1.Labels.Add(label);

                this.pictureBox1.Refresh();
            }
        }

        void SetProgress(int progress)
        {
            if (this.InvokeRequired == true)
            {
                // The value is boxed into the argument array to match the ScanProgressDelegate
                // signature.
                this.BeginInvoke(new FormPrintScanInputDevicePrescanProgress.ScanProgressDelegate(SetProgress), new object[] { progress });
            }
            else
            {
                // The bar's range is left at the WinForms default of 0 to 100, and a value outside
                // it makes this setter throw ArgumentOutOfRangeException.
                progressBar1.Value = progress;
                progressBar1.Visible = true;
            }
        }

        void DisplayScannerHelpDialog()
        {
            //is this a threading call and we aren't on the right thread, invoke for the right one
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new MethodInvoker(DisplayScannerHelpDialog));
                // This blocks until the UI-thread invocation sets the event in its finally block,
                // so the caller's next step waits for the popup to close.
                _waitForDialog.WaitOne();
            }
            else
            {
                try
                {
                    DeviceHelper devices = new DeviceHelper();
                    string scannerType = devices.GetScannerType();
                    // The key is built from the scanner type, so a type "A" gives
                    // PRINTSCANNERDEVICE_A.
                    string helpTable = devices.GetHelpDBTable(string.Format("PRINTSCANNERDEVICE_{0}", scannerType));
                    Velneto.PM.Views.OnlineHelp.PopUpHelpXL popupScannerHelp = new PopUpHelpXL(helpTable);
                    // The popup is modal and owned by this form, and ShowDialog does not dispose a
                    // form on close, hence the explicit Dispose.
                    popupScannerHelp.ShowDialog(this);
                    popupScannerHelp.Dispose();
                    popupScannerHelp = null;
                }
                finally
                {
                    // The Set is in finally so the waiting thread is released even if building or
                    // showing the help throws.
                    _waitForDialog.Set();
                }
            }
        }

        void DisplayNoImageFoundDialog()
        {
            //is this a threading call and we aren't on the right thread, invoke for the right one
            if (this.InvokeRequired == true)
            {
                //execute on the right thread
                this.BeginInvoke(new MethodInvoker(DisplayNoImageFoundDialog));
                _waitForDialog.WaitOne();
            }
            else
            {
                try
                {
                    //the winform dialogs are converted.  simply prompt to press yes/no and navigate yes to reset scanner and retry
                    KioskMessageBoxXL noImageFoundDialog = new KioskMessageBoxXL();
                    // The owner is set before ShowDialog so the box stays over this form.
                    noImageFoundDialog.Owner = this;
                    noImageFoundDialog.TextColor = Color.White;
                    noImageFoundDialog.LabelDatabaseKeys = "Common.OK";
                    noImageFoundDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                    noImageFoundDialog.MessageDatabaseKey = "FormPrintScanInputDevicePrescanProgress.Failure.NoImagesFound";
                    noImageFoundDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    noImageFoundDialog.ShowDialog();
                    noImageFoundDialog.Dispose();
                    noImageFoundDialog = null;
                }
                finally
                {
                    // As with the help dialog, the waiting thread is released even if showing the
                    // box throws.
                    _waitForDialog.Set();
                }
            }
        }

        #endregion

        #region HelperFunctions

        private void ConnectToController()
        {
            // Unsubscribing first stops a repeated activation from attaching each handler twice,
            // and removing a handler that is not attached does nothing.
            DisconnectFromController();

            MyPrescanController.ScannerWarmupProgress += new ScanProgressEventHandler(MyController_ScannerWarmupProgress);
            MyPrescanController.ScannerWarmupEnd += new FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler(MyController_ScannerWarmupEnd);

            MyPrescanController.ScanStart += new FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler(MyController_ScanStart);
            MyPrescanController.ScanProgress += new ScanProgressEventHandler(MyController_ScanProgress);
            MyPrescanController.ScanEnd += new EventHandler<FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs>(MyController_ScanEnd);
        }

        private void DisconnectFromController()
        {
            // Each new delegate compares equal to the one added earlier, because delegate equality
            // is by target and method, so -= removes the original.
            MyPrescanController.ScannerWarmupProgress -= new ScanProgressEventHandler(MyController_ScannerWarmupProgress);
            MyPrescanController.ScannerWarmupEnd -= new FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler(MyController_ScannerWarmupEnd);

            MyPrescanController.ScanStart -= new FormPrintScanInputDevicePrescanProgress.ScanReadyEventHandler(MyController_ScanStart);
            MyPrescanController.ScanProgress -= new ScanProgressEventHandler(MyController_ScanProgress);
            MyPrescanController.ScanEnd -= new EventHandler<FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs>(MyController_ScanEnd);
        }

        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // The bar is zeroed so progress from an earlier visit is not shown.
            SetProgress(0);
            ConnectToController();

            MyPrescanController.EnteringForm();
            AudioKey = "AUDIO_WAIT";

            SetDialogToWarmup();

            // StartScan comes last so every handler and the warmup text are in place before the
            // controller raises events.
            MyPrescanController.StartScan();
        }

        /// <summary>
        /// Nothing is cleaned up here, because handlers are detached when ScanEnd arrives or on the
        /// next activation.
        /// </summary>
        public void KioskViewRemoved()
        {
        }
        public override void HandleTimeout()
        {
            // This adds nothing to the base timeout handling.
            base.HandleTimeout();
        }
        #endregion
    }
}
