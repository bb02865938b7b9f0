/*
 * Shows scanner warm-up and scan progress on a kiosk screen, then moves the flow on when the scan
 * ends. KioskViewActivated resets the bar, subscribes to the five events of the nested
 * IPrescanController, calls EnteringForm, plays wait audio, shows the warm-up message and starts
 * the scan. Event handlers may run on any thread, so each UI helper posts itself to the UI thread
 * with BeginInvoke. On ScanEnd the form unsubscribes and, while the controller reports the form
 * active, chooses a path from the ScanEndEventArgs flags: next, help dialog then previous, or
 * no-image dialog then NavigateNoImage. The dialog helpers block a non-UI caller on an
 * AutoResetEvent until the dialog closes.
 */
using System.Threading;
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Views.OnlineHelp;

namespace Velneto.PM.Views.Instructions
{
	public class FormPrintScanInputDevicePrescanProgress : KioskFormBase, IKioskViewTransition, IKioskViewTransition3
	{
		private ProgressBar progressBar1;
		private TextPictureBox pictureBox1;
		private LoggingHelper mLogger;

        /// <summary>
        /// Supplies the localized text and audio used by this form.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Starts unsignaled; being auto-reset, each Set releases one WaitOne, so one dialog is
        /// paired with the thread that asked for it.
        /// </summary>
        private AutoResetEvent _waitForDialog = new AutoResetEvent(false);

		public FormPrintScanInputDevicePrescanProgress()
		{
			InitializeComponent();
			base.MessageText = _mm.GetTextString("ICE_PLEASE_WAIT");
            GuiUtils.SetProgressBarColors(progressBar1, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
            mLogger = new LoggingHelper("FormPrintScanInputDevicePrescanProgress");
		}

		/// <summary>
		/// The settings are ignored; only the default constructor runs.
		/// </summary>
		public FormPrintScanInputDevicePrescanProgress(ViewSettings settings)
			: this()
		{}

		#region Windows Form Designer generated code
		/// <summary>
		/// The single pixBoxMessage label made here has empty keys. The SetDialog helpers replace
		/// it with a label of the same geometry and font but a different text key.
		/// </summary>
		private void InitializeComponent()
		{
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new TextPictureBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(235, 444);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(559, 52);
            this.progressBar1.TabIndex = 4;
            // 
            // pictureBox1
            // 
            this.pictureBox1.DatabaseKey = "Common.ProgressBackground";
            this.pictureBox1.Labels.AddRange(new TextPictureBoxLabel[] {
            new TextPictureBoxLabel("", "", new System.Drawing.Point(50, 150), new System.Drawing.Size(600, 96), new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold), TextCategory.Dynamic, System.Drawing.Color.Black, System.Drawing.ContentAlignment.TopLeft, true, "pixBoxMessage")});
            this.pictureBox1.Location = new System.Drawing.Point(181, 180);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(666, 417);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // FormPrintScanInputDevicePrescanProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pictureBox1);
            this.MessageVisible = false;
            this.Name = "FormPrintScanInputDevicePrescanProgress";
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Returns false, which hides the Previous button for the whole scan; Start Over below is
        /// hidden the same way.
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

        #region IPrescanController definitions
        public delegate void ScanReadyEventHandler(bool status);
        /// <summary>
        /// This signature lets SetProgress call itself again through BeginInvoke with its int
        /// argument.
        /// </summary>
        public delegate void ScanProgressDelegate(int progressAmount);
        private delegate void ScanCompleteDelegate();

        /// <summary>
        /// The contract the form's controller must meet. FormActive is checked at scan end before
        /// any navigation.
        /// </summary>
        public interface IPrescanController
        {
            event ScanProgressEventHandler ScannerWarmupProgress;
            event ScanReadyEventHandler ScannerWarmupEnd;
            event ScanReadyEventHandler ScanStart;
            event ScanProgressEventHandler ScanProgress;
            event EventHandler<ScanEndEventArgs> ScanEnd;
            void EnteringForm();
            void StartScan();
            void NavigatePrevious();
            void NavigateNoImage();
            void NavigateNext();

            bool FormActive { get; }
        }

        /// <summary>
        /// Holds three flags that MyController_ScanEnd reads together. Success picks next or
        /// failure, ScanCompleted separates an unfinished scan from a blank one, and ImageFound is
        /// consulted only after a completed scan.
        /// </summary>
        public class ScanEndEventArgs : EventArgs
        {
            private bool _success;
            private bool _scanCompleted;
            private bool _imageFound;

            #region Construction

            public ScanEndEventArgs(bool success, bool scanCompleted, bool imageFound)
            {
                _success = success;
                _scanCompleted = scanCompleted;
                _imageFound = imageFound;
            }
            #endregion

            public bool Success {get { return _success; } }
            public bool ScanCompleted {get { return _scanCompleted; } }
            public bool ImageFound {get { return _imageFound; } }
        }
        #endregion
 
        /// <summary>
        /// The cast uses as, so a controller of another type yields null; every caller expects the
        /// controller to implement IPrescanController.
        /// </summary>
        private IPrescanController MyPrescanController
        {
            get
            {
                return Controller as IPrescanController;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Detaches from every event first, so no progress or second end event reaches the form
        /// after the outcome is chosen.
        /// </summary>
        private void MyController_ScanEnd(object sender, ScanEndEventArgs args)
        {
            DisconnectFromController();

            if (MyPrescanController.FormActive)
            {
                // A failed result with ScanCompleted and ImageFound both true matches neither
                // branch and takes no action.
                if(args.Success == false)
                {
                    // The scan has failed, but it was due to the scan not completing.
                    if(args.ScanCompleted == false)
                    {
                        mLogger.LogWarn("MyController_ScanEnd - the scan failed to complete, navigating previous.");
                        // Navigation happens only after the dialog closes: the helper either shows
                        // it modally or waits on _waitForDialog.
                        DisplayScannerHelpDialog();
                        MyPrescanController.NavigatePrevious();
                    }
                    // The scan was not successful, but they scanned a blank sheet.
                    else if( args.ScanCompleted && !args.ImageFound)
                    {
                        mLogger.LogWarn("MyController_ScanEnd - the scan completed but no image was found, navigating no image.");
                        DisplayNoImageFoundDialog();
                        MyPrescanController.NavigateNoImage();
                    }
                }
                else  // Scan was successful, go ahead and move on in the user flow.
                {
                    MyPrescanController.NavigateNext();
                }
            }
        }

        /// <summary>
        /// Events that do not carry PrintScanEventArgs are ignored, since only those carry a
        /// progress amount.
        /// </summary>
        private void MyController_ScanProgress(object sender, EventArgs e)
        {
            if (e is PrintScanEventArgs)
            {
                SetProgress(((PrintScanEventArgs)e).ProgressAmount);
            }
        }
        
        private void MyController_ScanStart(bool status)
        {
            SetDialogToScanProgress();
        }

        private void MyController_ScannerWarmupEnd(bool status)
        {
            // Shows the scan message and sets the bar to 5, so the bar moves forward before scan
            // progress events arrive.
            SetDialogToScanProgress();
            SetProgress(5);
        }
        
        private void MyController_ScannerWarmupProgress(object sender, EventArgs e)
        {
            if (e is PrintScanEventArgs)
            {
                SetProgress(((PrintScanEventArgs)e).ProgressAmount);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Off the UI thread BeginInvoke returns at once, so the label change happens later.
        /// Clearing before adding keeps one label, and Refresh repaints it.
        /// </summary>
        private void SetDialogToWarmup()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SetDialogToWarmup));
                return;
            }

            pictureBox1.Labels.Clear();
            TextPictureBoxLabel preScanMessageLabel = new TextPictureBoxLabel("", "Common.WaitForPrintScannerLamp",
                                                                              new Point(50, 150),
                                                                              new Size(600, 96),
                                                                              new Font("Arial", 13F,
                                                                                       System.Drawing.FontStyle.Bold),
                                                                              TextCategory.Dynamic, Color.Black,
                                                                              ContentAlignment.TopLeft, true,
                                                                              "pixBoxMessage");

            pictureBox1.Labels.Add(preScanMessageLabel);
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Same as SetDialogToWarmup, except the label uses the Common.WaitForScan text key; both
        /// warm-up end and scan start call it.
        /// </summary>
        private void SetDialogToScanProgress()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SetDialogToScanProgress));
                return;
            }

            pictureBox1.Labels.Clear();
            TextPictureBoxLabel preScanMessageLabel = new TextPictureBoxLabel("", "Common.WaitForScan",
                                                                              new Point(50, 150),
                                                                              new Size(600, 96),
                                                                              new Font("Arial", 13F,
                                                                                       System.Drawing.FontStyle.Bold),
                                                                              TextCategory.Dynamic, Color.Black,
                                                                              ContentAlignment.TopLeft, true,
                                                                              "pixBoxMessage");

            pictureBox1.Labels.Add(preScanMessageLabel);
            pictureBox1.Refresh();
        }

        /// <summary>
        /// The value goes straight into ProgressBar.Value, which throws ArgumentOutOfRangeException
        /// outside Minimum..Maximum (0..100 by default). The bar is also made visible.
        /// </summary>
        private void SetProgress(int progress)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ScanProgressDelegate(SetProgress), new object[] { progress });
                return;
            }
            progressBar1.Value = progress;
            progressBar1.Visible = true;
        }

        // The scan has failed and the flow is ending, but we will give guidance to the customer about how to not have
        // this solution fail the next time they try a scan.
        void DisplayScannerHelpDialog()
        {
            // Off the UI thread it posts itself and then blocks until the UI-thread run's finally
            // calls Set. On the UI thread it shows the dialog directly, and the Set in finally
            // leaves the event signaled for the next waiter.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(DisplayScannerHelpDialog));
                _waitForDialog.WaitOne();   // Wait for dialog to close.
                return;
            }

            // The finally calls Set even if the lookup or the dialog throws, so a waiting thread
            // is not left blocked.
            try
            {
                DeviceHelper deviceHelper = new DeviceHelper();
                string scannerType = deviceHelper.GetScannerType();
                // The help table key is built from the scanner type; for example, type ABC gives
                // PRINTSCANNERDEVICE_ABC.
                string helpTable = deviceHelper.GetHelpDBTable(string.Format("PRINTSCANNERDEVICE_{0}", scannerType));
                PopUpHelp popUpHelp = new PopUpHelp(helpTable);
                popUpHelp.ShowDialog(this);
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
                // disposed here explicitly.
                popUpHelp.Dispose();
                popUpHelp = null;
            }
            finally
            {
                _waitForDialog.Set();
            }
        }

        /// <summary>
        /// Displays a dialog that informs the customer that a scan was completed, but no images were found on the photo.
        /// </summary>
        void DisplayNoImageFoundDialog()
        {
            // Uses the same post-and-wait handshake on _waitForDialog as DisplayScannerHelpDialog.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(DisplayNoImageFoundDialog));
                _waitForDialog.WaitOne();   // Wait for dialog to close.
                return;
            }

            try
            {
                KioskMessageBox kmb = new KioskMessageBox();
                kmb.TextColor = Color.White;
                kmb.LabelDatabaseKeys = "Common.OK";
                kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
                kmb.MessageDatabaseKey = "FormPrintScanInputDevicePrescanProgress.Failure.NoImagesFound";
                kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";
                kmb.ShowDialog();
                kmb.Dispose();
                kmb = null;
            }
            finally
            {
                _waitForDialog.Set();
            }
        }
        #endregion

        /// <summary>
        /// Unsubscribing first keeps each handler attached at most once if the view is activated
        /// more than once.
        /// </summary>
        private void ConnectToController()
        {
            DisconnectFromController();
            MyPrescanController.ScannerWarmupProgress += new ScanProgressEventHandler(MyController_ScannerWarmupProgress);
            MyPrescanController.ScannerWarmupEnd += new ScanReadyEventHandler(MyController_ScannerWarmupEnd);
            MyPrescanController.ScanStart += new ScanReadyEventHandler(MyController_ScanStart);
            MyPrescanController.ScanProgress += new ScanProgressEventHandler(MyController_ScanProgress);
            MyPrescanController.ScanEnd += new EventHandler<FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs>(MyController_ScanEnd);       
        }

        /// <summary>
        /// Also called at ScanEnd, which makes it the normal way the form stops listening.
        /// </summary>
        private void DisconnectFromController()
        {
            MyPrescanController.ScannerWarmupProgress -= new ScanProgressEventHandler(MyController_ScannerWarmupProgress);
            MyPrescanController.ScannerWarmupEnd -= new ScanReadyEventHandler(MyController_ScannerWarmupEnd);
            MyPrescanController.ScanStart -= new ScanReadyEventHandler(MyController_ScanStart);
            MyPrescanController.ScanProgress -= new ScanProgressEventHandler(MyController_ScanProgress);
            MyPrescanController.ScanEnd -= new EventHandler<FormPrintScanInputDevicePrescanProgress.ScanEndEventArgs>(MyController_ScanEnd);       
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// Handlers are attached before EnteringForm and StartScan so that early warm-up events are
        /// not missed. StartScan comes last, after the warm-up message is requested.
        /// </summary>
        public void KioskViewActivated()
        {
            SetProgress(0);
            ConnectToController();
            MyPrescanController.EnteringForm();
            _mm.PlayAudio(_mm.GetMultiMedia("AUDIO_WAIT"), false);
            SetDialogToWarmup();
            MyPrescanController.StartScan();
        }

        /// <summary>
        /// Does nothing; the controller events stay subscribed until ScanEnd detaches them.
        /// </summary>
        public void KioskViewRemoved()
        {
        }

        #endregion

		#region HandleTimeout
		/// <summary>
		/// Only delegates to the base; the controller events are not detached here.
		/// </summary>
		public override void HandleTimeout()
		{
			base.HandleTimeout(); 
		}
		#endregion
    }
}
