/*
 * Shows a progress bar and a wait message while a background high-resolution capture runs, then
 * hands control back to the controller once the capture ends. On activation the view subscribes to
 * the controller's capture progress event and asks the controller to monitor the background
 * capture. Progress events move the bar, and complete or error events run the finish path. If no
 * capture is pending, the view checks for an error, completes processing at once, and defers the
 * controller's CaptureComplete call through a short timer. The finish paths unsubscribe from the
 * event and show help for a reported error before calling CompleteCaptureProcessing and then
 * CaptureComplete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using AppObject=Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Shows the progress of a background high-resolution scan.
    /// </summary>
    public class HiResDataProgressFormXL : KioskFormBaseXL, IKioskViewTransition
    {
        private TextPictureBox textPictureBox1;
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created only when no capture was pending; ReadyToComplete disposes it and sets it back
        /// to null on its first tick, so it fires once per activation.
        /// </summary>
        private Timer DelayCompleteTimer = null;
        private delegate void CaptureCompleteDelegate();
        /// <summary>
        /// Lets a progress event raised on a worker thread be posted to CaptureProgress on the UI
        /// thread through BeginInvoke.
        /// </summary>
        private delegate void CaptureProgressDelegate(int progressAmount);

        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;

        public HiResDataProgressFormXL(ViewSettings viewSettings) : base(viewSettings)
        {

            m_EventLogger = new LoggingHelper("HiResDataProgressForm");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                try
                {
                    m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "Dispose()");
                    // Detaches the progress handler in case the view is disposed while a capture
                    // is still being monitored; an exception here is logged, and the disposal of
                    // components and the base form still goes ahead.
                    MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);
                }
                catch(Exception e)
                {
                    LoggingHelper helper = new LoggingHelper("HiResDataProgressForm");
                    helper.LogErr("Dispose - Exception when disconnecting from capture events, exception = ",e.ToString());
                }
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        #region Operational methods
        /// <summary>
        /// Initialization is delegated entirely to the controller.
        /// </summary>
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
            this.textPictureBox1 = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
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
            new Velneto.RetailPlatform.Gui.WinForm.TextPictureBoxLabel("", "Common.WaitForScan", new System.Drawing.Point(150, 150), new System.Drawing.Size(1000, 96), new System.Drawing.Font("Arial", 15F), Velneto.RetailPlatform.Media.TextCategory.Common, System.Drawing.Color.WhiteSmoke, System.Drawing.ContentAlignment.MiddleCenter, true, "pixBoxMessage")});
            this.textPictureBox1.Location = new System.Drawing.Point(295, 313);
            this.textPictureBox1.Name = "textPictureBox1";
            this.textPictureBox1.Size = new System.Drawing.Size(1327, 450);
            this.textPictureBox1.TabIndex = 5;
            this.textPictureBox1.TabStop = false;
            // 
            // HiResDataProgressFormXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textPictureBox1);
            this.Name = "HiResDataProgressFormXL";
            this.Controls.SetChildIndex(this.textPictureBox1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// Casts the base controller on every access, so this view only works with a
        /// FormDisplayCaptureProgressController; any other controller type throws
        /// InvalidCastException.
        /// </summary>
        private FormDisplayCaptureProgressController MyController
        {
            get
            {
                return (FormDisplayCaptureProgressController)base.Controller;
            }
        }

        /// <summary>
        /// Calls only the controller's CaptureComplete, without the unsubscribe, error check or
        /// CompleteCaptureProcessing steps that the other finish paths perform.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            MyController.CaptureComplete();
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// Resets the bar to zero and applies the media colours, falling back to white and blue,
        /// before subscribing. The subscription comes before MonitorBackgroundCapture, so events
        /// raised as soon as monitoring starts reach the handler.
        /// </summary>
        public void KioskViewActivated()
        {
            m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "KioskViewActivated() - 1");

            // start capture
            progressBar1.Visible = true;
            progressBar1.Value = 0;
            textPictureBox1.Visible = true;

            GuiUtils.SetProgressBarColors(progressBar1, MediaSupport.Instance.GetColor("ProgressBar.Background",Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground",Color.Blue));

            MyController.CaptureProgressEvent += new CaptureProgressEventHandler(MyController_CaptureProgressEvent);

            // A false result means no capture is pending; the handler is removed again, and the
            // finish steps run here instead of from an event.
            if(!MyController.MonitorBackgroundCapture())
            {
                // no capture pending
 
                MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);
                // Since the capture is not raising the CaptureComplete event, we'll just simulate that call
                CheckForCaptureError();
                // CompleteCaptureProcessing runs synchronously here; only the controller's
                // CaptureComplete is deferred to the timer.
                MyController.CompleteCaptureProcessing();

                //############################################
                //::  We cannot call capture complete immediately
                //::  Some places call kiosk view activated
                //::  and then something that might happen in CaptureComplete, 
                //::  may happen in the same button event.
                //::  Let button events finish and the thread return
                //::  to the message loop, and THEN run a timer
                //::  to call capture complete knowing that all button events will have
                //::  been handled.
                DelayCompleteTimer = new Timer();
                DelayCompleteTimer.Tick += new EventHandler(ReadyToComplete);
                // A WinForms timer tick is only handled once the message loop runs again, so the
                // 100 ms delay always lands after the current event handler has returned.
                DelayCompleteTimer.Interval = 100;
                DelayCompleteTimer.Start();
                m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "KioskViewActivated() - 2");
            }
        }

        #endregion

        /// <summary>
        /// Tears the timer down before calling CaptureComplete, so the tick cannot fire a second
        /// time. Any exception from the teardown is swallowed, so CaptureComplete is still reached.
        /// </summary>
        private void ReadyToComplete(Object myObject, EventArgs myEventArgs) 
        {
            //shutdown the DelayCompleteTimer
            try
            {
                DelayCompleteTimer.Stop();
                DelayCompleteTimer.Enabled = false;
                DelayCompleteTimer.Tick -= new EventHandler(ReadyToComplete);
                DelayCompleteTimer.Dispose();
                DelayCompleteTimer = null;
            }
            catch (Exception)
            {
            }
            MyController.CaptureComplete();
        }

        /// <summary>
        /// Both navigation properties return false unconditionally for this view.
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
        /// <summary>
        /// May run on the capture's thread. Progress, error and complete events each reach the UI
        /// through BeginInvoke when InvokeRequired. CaptureStarted only logs, and other event types
        /// or argument classes are ignored.
        /// </summary>
        private void MyController_CaptureProgressEvent(object sender, EventArgs e)
        {

            if(e is CaptureProgressEventArgs)
            {
                switch(((CaptureProgressEventArgs)e).EventType)
                {
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureStarted:
                        m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MyController_CaptureProgressEvent() - (CaptureStarted)");
                        break;

                    case CaptureProgressEventArgs.CaptureProgressEventType.Progress:
                        if(this.InvokeRequired)
                        {
                            // BeginInvoke posts the update without waiting, so the raising thread
                            // is not blocked on the UI.
                            this.BeginInvoke(new CaptureProgressDelegate(this.CaptureProgress),new object[]{((CaptureProgressEventArgs)e).ProgressAmount});
                            break;
                        }
                        else
                        {
                            CaptureProgress(((CaptureProgressEventArgs)e).ProgressAmount);
                            break;
                        }
                    // An error event takes the same path as completion; CheckForCaptureError
                    // inside CaptureComplete2 is what shows help when the controller reports an
                    // error.
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureError:
                        m_EventLogger.LogInfo("MyController_CaptureProgressEvent() - (CaptureError)");
                        // just do what capturecomplete does, don't do anything about the error
                        // because there is no capture yet anyway
                        CaptureComplete2(sender, e as CaptureProgressEventArgs);
                        break;

                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureComplete:
                        m_EventLogger.LogInfo("MyController_CaptureProgressEvent() - (CaptureComplete)");
                        CaptureComplete2(sender, e as CaptureProgressEventArgs);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Assigns the amount directly. The designer leaves Minimum and Maximum at the ProgressBar
        /// defaults of 0 and 100, so an amount of 45 fills 45 percent, and a value outside that
        /// range throws ArgumentOutOfRangeException.
        /// </summary>
        private void CaptureProgress(int progressAmount)
        {
            this.progressBar1.Value = progressAmount;
        }
        /// <summary>
        /// Same finish sequence as CaptureComplete2 but with no thread check, so it must be called
        /// on the UI thread.
        /// </summary>
        private void CaptureComplete()
        {
            // complete the progressbar
            this.progressBar1.Value = 100;

            MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);
            // when you come back here, access the image via the collection
            CheckForCaptureError();

            // Do not erase this image since it is needed to continue the job and
            // is used for Online Orders.
            MyController.CompleteCaptureProcessing();
            MyController.CaptureComplete();

            m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CaptureComplete()");
        }

        /// <summary>
        /// Re-posts itself to the UI thread and returns, so everything below runs only on the UI
        /// thread. The bar is forced to 100, then the handler is removed so later events cannot
        /// rerun this path. The error check (which may show modal help) runs before
        /// CompleteCaptureProcessing and CaptureComplete.
        /// </summary>
        private void CaptureComplete2(object sender, CaptureProgressEventArgs e)
        {
            if(this.InvokeRequired)
            {
                // EventHandler<CaptureProgressEventArgs> matches this method's signature, so
                // BeginInvoke passes sender and e through unchanged.
                this.BeginInvoke( new EventHandler<CaptureProgressEventArgs>(this.CaptureComplete2), new object[] { sender, e} );
                return;
            }

            // complete the progressbar
            this.progressBar1.Value = 100;

            MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);
            // when you come back here, access the image via the collection
            CheckForCaptureError();

            // Do not erase this image since it is needed to continue the job and
            // is used for Online Orders.
            MyController.CompleteCaptureProcessing();
            MyController.CaptureComplete();
            m_EventLogger.LogInfo("CaptureComplete2()");
        }

        /// <summary>
        /// A non-null CaptureError from the controller marks a failed scan. The error is logged,
        /// and a help table is looked up by the key "PRINTSCANNERDEVICE_" plus the scanner type; a
        /// type of "A" gives "PRINTSCANNERDEVICE_A". ShowDialog blocks until the user closes the
        /// help, so the finish path waits before completing.
        /// </summary>
        private void CheckForCaptureError()
        {
            string helpDBTable = null;

            if(MyController.CaptureError() != null)
            {
                m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CheckForCaptureError()");
                LoggingHelper logger = new LoggingHelper("HiResDataProgressForm");

                logger.LogErr("Scan operation failed with error: " + MyController.CaptureError());

                //Get scanner type and set up and show Pop up Help based on that value
                string scanner = null;

                AppObject.DeviceHelper devHlpr = new AppObject.DeviceHelper();
                scanner = devHlpr.GetScannerType();
                helpDBTable = devHlpr.GetHelpDBTable("PRINTSCANNERDEVICE_" + scanner);

                OnlineHelp.PopUpHelpXL PopUpHelp = new OnlineHelp.PopUpHelpXL(helpDBTable, 0, new string[0]);
                PopUpHelp.ShowDialog(this);
                PopUpHelp.Dispose();
                PopUpHelp = null;

            }
        }


    }
}
