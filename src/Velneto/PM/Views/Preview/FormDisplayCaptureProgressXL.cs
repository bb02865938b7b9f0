#region File Header

// Class: FormDisplayCaptureProgress
// Derived From: KioskFormBaseXL
// Interfaces: IKioskViewTransition


#endregion

using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.OnlineHelp;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Kiosk screen shown while capture progress is shown
    /// </summary>
    public class FormDisplayCaptureProgressXL : KioskFormBaseXL, IKioskViewTransition
    {
        private delegate void CaptureProgressDelegate(int progressAmount);
        private delegate void CaptureCompleteDelegate();

        private TextPictureBox textPictureBox1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Primary constructor
        /// </summary>
        /// <param name="viewSettings">View transition settings</param>
        public FormDisplayCaptureProgressXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Unhook from capture events
                try
                {
                    MyController.CaptureProgressEvent -= MyController_CaptureProgressEvent;
                }
                catch (Exception exc)
                {
                    // Just log and move on
                    LoggingHelper log = new LoggingHelper("FormDisplayCaptureProgressXL");
                    log.LogErr("Dispose - Exception when disconnecting from capture events, exception = ", exc.ToString());
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Determine how this form is to be initialized
        /// </summary>
        /// <returns>View change parameters</returns>
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.InitializeKioskFormView();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textPictureBox1 = new TextPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(404, 576);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1101, 52);
            this.progressBar1.TabIndex = 4;
            // 
            // textPictureBox1
            // 
            this.textPictureBox1.DatabaseKey = "Common.ProgressBackground";
            this.textPictureBox1.Labels.AddRange(new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel[] {
            new TextPictureBoxLabel("Please wait for image capture to complete.  Do not remove picture from scanner.", "Common.WaitForScan", new System.Drawing.Point(150, 150), new System.Drawing.Size(1000, 96),new System.Drawing.Font("Arial", 15), TextCategory.Secondary, System.Drawing.Color.WhiteSmoke, System.Drawing.ContentAlignment.MiddleCenter, true, "pixBoxMessage")});
            this.textPictureBox1.Location = new System.Drawing.Point(295, 313);
            this.textPictureBox1.Name = "textPictureBox1";
            this.textPictureBox1.Size = new System.Drawing.Size(1327, 450);
            this.textPictureBox1.TabIndex = 5;
            this.textPictureBox1.TabStop = false;
            // 
            // FormDisplayCaptureProgressXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textPictureBox1);
            this.Name = "FormDisplayCaptureProgressXL";
            this.Controls.SetChildIndex(this.textPictureBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private FormDisplayCaptureProgressController MyController
        {
            get
            {
                return ((FormDisplayCaptureProgressController)this.Controller);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MyController.CaptureComplete();
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// Method called by the framework when this view is activated.
        /// </summary>
        public void KioskViewActivated()
        {
            //configure form
            progressBar1.Visible = true;
            progressBar1.Value = 0;
            textPictureBox1.Visible = true;

            //Set colors of progress bar
            GuiUtils.SetProgressBarColors(progressBar1, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

            //Connect to capture events
            MyController.CaptureProgressEvent += new CaptureProgressEventHandler(MyController_CaptureProgressEvent);

            //monitor capture progress, if don't need to wait for capture, capture is now complete
            if (!MyController.MonitorBackgroundCapture())
            {
                MyController.CaptureProgressEvent -= MyController_CaptureProgressEvent;
                CheckForCaptureError();
                MyController.CompleteCaptureProcessing();
                MyController.CaptureComplete();
            }
        }

        /// <summary>
        /// Previous is not available from this form.
        /// <returns>False, never visible.</returns>
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }
        /// <summary>
        /// Start over is not available from this form.
        /// </summary>
        public override bool StartOverVisible
        {
            get { return false; }
        }
        #endregion

        #region Event handlers

        void MyController_CaptureProgressEvent(object sender, EventArgs e)
        {//Progress event data
            if (e is CaptureProgressEventArgs)
            {
                switch ((((CaptureProgressEventArgs)e).EventType))
                {
                    case CaptureProgressEventArgs.CaptureProgressEventType.ProgressUpdate:
                        {//Progress update
                            //Check if event handled from non GUI thread, need to invoke on GUI thread
                            if (this.InvokeRequired)
                            {//Need to invoke on GUI thread
                                CaptureProgressDelegate captureProgressDel =
                                    new CaptureProgressDelegate(CaptureProgress);

                                object[] captureAmount = new object[] { ((CaptureProgressEventArgs)e).ProgressAmount };
                                this.BeginInvoke(captureProgressDel, captureAmount);
                            }
                            else
                            {//No need to invoke on GUI thread
                                CaptureProgress(((CaptureProgressEventArgs)e).ProgressAmount);
                            }
                            break;
                        }
                    case CaptureProgressEventArgs.CaptureProgressEventType.ProgressComplete:
                        {//Scan process has ended
                            //Check if event handled from non GUI thread, need to invoke on GUI thread
                            if (this.InvokeRequired)
                            {//Need to invoke on GUI thread
                                CaptureCompleteDelegate CaptureCompleteDel =
                                    new CaptureCompleteDelegate(CaptureComplete);

                                this.BeginInvoke(CaptureCompleteDel, null);

                            }//Invoke on GUI thread
                            else
                            {//No need to invoke on GUI thread
                                CaptureComplete();
                            }
                            break;
                        }
                }//End switch on type of capture progress event
            }
        }

        private void CaptureProgress(int progressAmount)
        {
            progressBar1.Value = progressAmount;
        }

        private void CaptureComplete()
        {
            progressBar1.Value = 100;

            //Turn off event since capture completed
            MyController.CaptureProgressEvent -= MyController_CaptureProgressEvent;

            //Determine if ended due to error, display message and help info, and cleanup capture process.
            CheckForCaptureError();
            MyController.CompleteCaptureProcessing();

            //Tell capture process is complete
            MyController.CaptureComplete();
        }

        #endregion

        #region Local Functions

        /// <summary>
        /// Check if capture error, if so display task help.
        /// </summary>
        private void CheckForCaptureError()
        {
            //Check if past automatic re-capture attempts
            if (MyController.CaptureError() != null)
            {
                //Error capturing, report error and help info
                LoggingHelper MyLog = new LoggingHelper("HiResDataProgressForm");

                //Add failed message to error log
                MyLog.LogErr("Scan operation failed with error: " + MyController.CaptureError());

                //Display online help to get user back ok (check media availability on this form and the next
                //form (capture error resolved)

                String scannerHelpDBTableName = null;
                DeviceHelper MyDeviceHelper = new DeviceHelper();

                scannerHelpDBTableName = MyDeviceHelper.GetScannerType();

                //Get help data
                String helpDBTableName = MyDeviceHelper.GetHelpDBTable("PRINTSCANNERDEVICE_" + scannerHelpDBTableName);

                //Popup task help menu, automatically set form to top most form
                PopUpHelp popUpHelp = new PopUpHelp(helpDBTableName, 0, new string[0]);

                popUpHelp.ShowDialog(this);

                popUpHelp.Dispose();
                popUpHelp = null;
            }
        }

        #endregion


    }//End class FormDisplayCaptureProgress
}
