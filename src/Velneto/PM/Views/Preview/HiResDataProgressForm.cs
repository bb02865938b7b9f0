/*
 * Shows a kiosk screen with a progress bar while the controller's high-resolution capture runs in
 * the background. On activation the form subscribes to the controller's capture-progress event and
 * asks whether monitoring is needed. If the capture has already finished, it completes at once and
 * reports completion from a short timer tick. Otherwise progress events move the bar, and an error
 * or completion event is handled on the UI thread. That handling unhooks the event, shows scanner
 * help if an error was recorded, finishes processing and tells the controller. Dispose unhooks the
 * event again in case the screen closes before that happens.
 */
using Velneto.PM.AppObjects;

using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Collections.Generic;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.OnlineHelp;
using System.Drawing;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for HiResDataProgressForm.
	/// </summary>
	public class HiResDataProgressForm : KioskFormBase, IKioskViewTransition
	{
		private TextPictureBox textPictureBox1;
		private ProgressBar progressBar1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created only when the capture is already finished at activation, and released and set
        /// back to null in ReadyToComplete.
        /// </summary>
        private Timer DelayCompleteTimer;
		private LoggingHelper m_EventLogger;

		public HiResDataProgressForm(ViewSettings viewSettings) : base(viewSettings)
		{
			// this logger lives as long as the object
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
			// Only the disposing path unhooks the capture event. A failure there is logged through
			// a fresh logger and not rethrown, so the designer components are still disposed.
			if( disposing )
			{
                try
                {
					m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "Dispose()");
                    // A new delegate for the same method and instance matches the handler added in
                    // KioskViewActivated, so this removes that subscription.
                    MyController.CaptureProgressEvent -= new CaptureProgressEventHandler(MyController_CaptureProgressEvent);
                }
                catch (Exception e)
                {
					LoggingHelper logging = new LoggingHelper("HiResDataProgressForm");
					logging.LogErr("Dispose - Exception when disconnecting from capture events, exception = ", e.ToString());
                }
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region IKioskViewTransition Members

		/// <summary>
		/// The controller decides the initial view change for this screen.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			return MyController.InitializeKioskFormView();
		}
		#endregion // IKioskViewTransition Members

		#region Windows Form Designer generated code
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
			TextPictureBoxLabel label1 = new TextPictureBoxLabel("", "Common.WaitForScan", new Point(50, 150), new Size(600, 96), new Font("Arial", 13F, FontStyle.Bold), TextCategory.Message, Color.Black, ContentAlignment.TopLeft, true, "pixBoxMessage");
            TextPictureBoxLabel[] label = { label1 };

            this.textPictureBox1.Labels.AddRange(label);
            this.textPictureBox1.Location = new System.Drawing.Point(181, 180);
			this.textPictureBox1.Name = "textPictureBox1";
			this.textPictureBox1.Size = new System.Drawing.Size(666, 417);
			this.textPictureBox1.TabIndex = 5;
			this.textPictureBox1.TabStop = false;
			// 
			// HiResDataProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.textPictureBox1);
			this.MessageVisible = false;
			this.Name = "HiResDataProgressForm";
			this.Controls.SetChildIndex(this.textPictureBox1, 0);
			this.Controls.SetChildIndex(this.progressBar1, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Casts the base Controller, so the form only works with a
		/// FormDisplayCaptureProgressController; any other controller type throws
		/// InvalidCastException here.
		/// </summary>
		private FormDisplayCaptureProgressController MyController
		{
			get	{return (FormDisplayCaptureProgressController)Controller;}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			MyController.CaptureComplete();		
		}

        /// <summary>
        /// Resets the bar to 0 on each activation, so a re-shown screen starts empty.
        /// </summary>
        public void KioskViewActivated()
        {
			m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "KioskViewActivated() - 1");

            progressBar1.Visible = true;
            progressBar1.Value = 0;
            textPictureBox1.Visible = true;

            // set color scheme for progress bar
			GuiUtils.SetProgressBarColors(progressBar1, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));

		    // Subscribes before MonitorBackgroundCapture, so events raised once monitoring starts
		    // reach the handler.
		    MyController.CaptureProgressEvent += MyController_CaptureProgressEvent;

            // if the capture is already complete, 
            //  get out of here
            if (!MyController.MonitorBackgroundCapture())
            {
                // unhock because we are already complete
                MyController.CaptureProgressEvent -= MyController_CaptureProgressEvent;

                // The capture had already ended, so it runs the same error check and completion as
                // the event path. CaptureComplete is deferred to a 100 ms Windows Forms timer,
                // whose Tick runs on the UI thread after this method has returned.
                CheckForCaptureError();
				MyController.CompleteCaptureProcessing();
			    
                // delay for now
                DelayCompleteTimer = new System.Windows.Forms.Timer();
                DelayCompleteTimer.Tick += this.ReadyToComplete;
			    // set it for a fast execution
			    DelayCompleteTimer.Interval = 100;
			    
                // start the timer for this screen
			    DelayCompleteTimer.Enabled = true;

				m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "KioskViewActivated() - 2");
            }
        }

        /// <summary>
        /// Stops, unhooks and disposes the one-shot timer before notifying the controller, so the
        /// controller is told only once. Teardown failures are ignored and CaptureComplete still
        /// runs.
        /// </summary>
        private void ReadyToComplete(object myObject, EventArgs myEventArgs)
        {
            try
            {
                DelayCompleteTimer.Stop();
                DelayCompleteTimer.Enabled = false;
                DelayCompleteTimer.Tick -= this.ReadyToComplete;
                DelayCompleteTimer.Dispose();
                DelayCompleteTimer = null;
            }
            catch (Exception)
            {
                // we don't care if this fails (it should not)

            }
            MyController.CaptureComplete();
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }			
        }

        
        /// <summary>
        /// Ignores arguments that are not CaptureProgressEventArgs. Error and completion both take
        /// the CaptureComplete2 path, and CheckForCaptureError there decides whether help is shown.
        /// </summary>
        void MyController_CaptureProgressEvent(object sender, System.EventArgs e)
        {
            CaptureProgressEventArgs args;
            args = e as CaptureProgressEventArgs;
            if (args != null)
            {
                switch (args.EventType)
                {
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureStarted:
						m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MyController_CaptureProgressEvent() - (CaptureStarted)");
                        break;
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureProgress:
                        // When raised off the UI thread, BeginInvoke posts the update to the
                        // form's message loop without waiting for it.
                        if (InvokeRequired)
                        {
                            BeginInvoke(new CaptureProgressDelegate(CaptureProgress), new object[] { args.ProgressAmount });
                        }
                        else
                        {
                            CaptureProgress(args.ProgressAmount);
                        }
                        break;
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureError:
						m_EventLogger.LogInfo("MyController_CaptureProgressEvent() - (CaptureError)");
                        CaptureComplete2(sender, e as CaptureProgressEventArgs);
                        break;
                    case CaptureProgressEventArgs.CaptureProgressEventType.CaptureComplete:
						m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "MyController_CaptureProgressEvent() - (CaptureComplete)");
                        CaptureComplete2(sender, e as CaptureProgressEventArgs);
                        break;
                    default:
                        break;
                }
            }
        }

        private delegate void CaptureProgressDelegate(int progressAmount);

        private void CaptureProgress(int progressAmount)
        {
           // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. No
           // range is set here, so the defaults of 0 to 100 apply, and a ProgressAmount of 100
           // fills the bar.
           progressBar1.Value = progressAmount;
        }

        // when we get the event from the background thread we need to handle it 
        //  on the main UI thread - this is done with an invoke
        private delegate void CaptureCompleteDelegate();
        /// <summary>
        /// Re-posts itself to the UI thread with the same sender and arguments, then runs the
        /// completion steps there.
        /// </summary>
        private void CaptureComplete2(object sender, CaptureProgressEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CaptureProgressEventArgs>(CaptureComplete2), new object[] {sender, e});
            }
            else
            {
                // The steps run in order: fill the bar, unhook, check for an error, complete
                // processing, then notify the controller. The help dialog is modal, so processing
                // and notification wait until the user closes it.
                progressBar1.Value = 100;

                // unhook from the event
                MyController.CaptureProgressEvent -= MyController_CaptureProgressEvent;

                CheckForCaptureError();
                MyController.CompleteCaptureProcessing();

                MyController.CaptureComplete();
				m_EventLogger.LogInfo("CaptureComplete()");
            }
        }

        private void CaptureComplete()
        {
            progressBar1.Value = 100;

            // unhook from the event
            MyController.CaptureProgressEvent -= MyController_CaptureProgressEvent;

            CheckForCaptureError();
            
            MyController.CompleteCaptureProcessing();

            MyController.CaptureComplete();
            m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CaptureComplete()");
        }

        /// <summary>
        /// A null result from CaptureError means no error. Any other value is logged, and the
        /// scanner type selects the help entry to show.
        /// </summary>
        private void CheckForCaptureError()
        {
            string displayError;

            displayError = MyController.CaptureError();
            if (displayError != null)
            {
				m_EventLogger.LogEvent(EventSeverity.Informational, EventCategory.Undefined, "CheckForCaptureError()");
                // log the error
                LoggingHelper logging = new LoggingHelper("HiResDataProgressForm");
                logging.LogErr("Scan operation failed with error: " + MyController.CaptureError());

                // show a help dialog
                string scannerType = null;

                // get the scanner Type
                DeviceHelper device = new DeviceHelper();
                // The help key is built from the scanner type, so each scanner type can map to its
                // own help entry.
                scannerType = device.GetScannerType();

                // this is the entry in PROBLEM_CATALOG that should be shown if there is a scanner error
                string helpKey = device.GetHelpDBTable("PRINTSCANNERDEVICE_" + scannerType);

                // create and display the help dialog
                PopUpHelp scanHelpForm = new PopUpHelp(helpKey, 0, new string[0]);
                // ShowDialog blocks the caller until the user closes the dialog, and the dialog is
                // disposed afterwards.
                scanHelpForm.ShowDialog(this);
                scanHelpForm.Dispose();
                scanHelpForm = null;
            }
        }
	}
}
