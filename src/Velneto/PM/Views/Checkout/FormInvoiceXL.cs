/*
 * Runs the invoice step of a kiosk checkout and shows a movie while it waits. The constructor
 * reads its keys, the movie key, a timeout and a "When" value from navigator attributes.
 * InitializeKioskFormView asks the controller once whether the view is needed, and runs the Done
 * action straight away if it is not. On activation the view subscribes to the controller's print
 * events, applies the controller's text and audio keys, plays the movie in a hosted WPF element
 * and may start a dismiss timer. A printed invoice reveals the Done button. An error, a timer tick
 * or Done each stop the timer, unhook the events and call LeavingForm.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Checkout
{
	public class FormInvoiceXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskActionHandler
	{
		private System.ComponentModel.Container components = null;
		
		#region MemberVariables
	
		protected LoggingHelper _logger;
		/// <summary>
		/// Null when Controller does not implement IController; callers dereference it without a
		/// check, so the controller must implement it.
		/// </summary>
		private FormInvoice.IController MyController
		{
			get { return Controller as FormInvoice.IController; }
		}

		/// <summary>
		/// Optional second interface; it is checked for null before use.
		/// </summary>
		private FormInvoice.IController2 MyController2
		{
			get { return Controller as FormInvoice.IController2; }
		}

		protected TransparentLabel instructionBox;
		/// <summary>
		/// Backs ActionVisible; it is set true only by InvoicePrinted and reset to false on every
		/// leave path.
		/// </summary>
		private bool _actionButtonVisible;
		private string _movieKey;
		/// <summary>
		/// Zero, the default when Timeout is missing or empty, means no dismiss timer is created.
		/// </summary>
		private int _dismissAfterSeconds;
		private Timer _dismissTimer;
		private string _when;
		private RpMediaElement mediaElement;
		private System.Windows.Forms.Label frameVideo;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		#endregion MemberVariables

		// The ViewChange method is called to determine whether or not to show this view.
		public override ViewChange InitializeKioskFormView()
		{
			if (MyController2 != null)
			{
				// Only a non-empty When value is forwarded, and it is forwarded before
				// ShouldShowForm is read, so the controller already has it when it answers.
				if (_when != null && _when.Length > 0)
				{
					MyController2.TellWhen(_when);
				}
			}
			bool showForm = MyController.ShouldShowForm;
			if (!showForm)
			{
				// a View should only check with the controller to see if it should be shown 
				// once - at this time.  If it should not be shown, perform the Done action 
				// here to leave this Workflow.
				HandleAction();
			}

			return showForm ? ViewChange.None	// SHOW THE VIEW
							: ViewChange.Skip;	// DO NOT SHOW THE VIEW
		}

		private void MyController_InvoicePrinted()
		{
			// When called off the UI thread, the handler re-invokes itself through Invoke so the
			// flag and the container GUI update run on the form's thread.
			if (InvokeRequired)
			{
                FormInvoice.DatalessEventHandler d = new FormInvoice.DatalessEventHandler(MyController_InvoicePrinted);
				Invoke(d);
			}
			else
			{
				_actionButtonVisible = true;
				ConfigureContainerGuiElements();
			}
		}

		private void MyController_InvoiceError()
		{
			if (InvokeRequired)
			{
                FormInvoice.DatalessEventHandler d = new FormInvoice.DatalessEventHandler(MyController_InvoiceError);
				Invoke(d);
			}
			else
			{
				// Same teardown as HandleAction, so an error leaves the form without waiting for
				// the Done button.
				StopDismissTimer();
				Unhook();
				_actionButtonVisible = false;
				ConfigureContainerGuiElements();
				MyController.LeavingForm();
			}
		}

		public void Unhook()
		{
			// Removing a freshly created delegate works because delegates compare equal by target
			// and method, and removing a handler that is not attached does nothing, so repeated
			// calls are harmless.
			MyController.InvoicePrinted -= new FormInvoice.DatalessEventHandler(MyController_InvoicePrinted);
			MyController.InvoiceError -= new FormInvoice.DatalessEventHandler(MyController_InvoiceError);
		}

		private void _dismissTimer_Tick(object sender, System.EventArgs e)
		{
			// A timeout is treated exactly like pressing Done.
			HandleAction();
		}

		#region Constructors
		////Plain constructors are needed to support the designer, these are not called
		public FormInvoiceXL() : base()
        {
			InitializeComponent();
		} 

		public FormInvoiceXL(ViewSettings viewSettings) : base(viewSettings) 
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormInvoiceXL");

            // Each attribute only overrides the designer default when it is present and non-empty.
            string key = viewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
            if (key != null && key.Length > 0)
            {
                this.MessageTextKey = key;
            }

            // OK text
            string okTextKey = viewSettings.Navigator.GetAttribute("DetailedInstructionsKey", "");
            if (okTextKey != null && okTextKey.Length > 0)
            {
                instructionBox.TextDatabaseKey = okTextKey;
            }

            // movie
            _movieKey = viewSettings.Navigator.GetAttribute("MovieKey", "");
            string timeout = viewSettings.Navigator.GetAttribute("Timeout", "");
            if (timeout != null && timeout.Length > 0)
            {
                // A Timeout of "30" gives 30 seconds, which becomes a 30000 ms timer interval on
                // activation; int.Parse throws FormatException if the text is not a number.
                _dismissAfterSeconds = int.Parse(timeout);
            }
            _when = viewSettings.Navigator.GetAttribute("When", "");
        }

		#endregion Constructors	

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Also releases the WPF media child held by elementHost.
				DisposeElementHostControls();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support. Do not change the 
		///  the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.frameVideo = new System.Windows.Forms.Label();
            this.instructionBox = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            // SuspendLayout
            this.SuspendLayout();

            //
            // elementHost
            //
            this.elementHost.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(227)), ((System.Byte)(222)));
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1, 1);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost";
            this.elementHost.Visible = false;
            this.elementHost.Child = null; // Detach any child element from the ElementHost.
            //
            // LabelFrameVideo
            //
            this.frameVideo.Location = new System.Drawing.Point(214, 116);
            this.frameVideo.Name = "frameVideo";
            this.frameVideo.Size = new System.Drawing.Size(1027, 685);
            this.frameVideo.TabIndex = 10;
            this.frameVideo.Text = "Video frame placeholder";
            this.frameVideo.Visible = false;
            //
            // instructionBox
            //
            this.instructionBox.DatabaseKey = "FormInvoice.DetailedInstructionBox";
            this.instructionBox.Font = new System.Drawing.Font("Arial", 10F);
            this.instructionBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.instructionBox.ForeColor = System.Drawing.Color.White;
            this.instructionBox.IdentifierForControl = null;
            this.instructionBox.Location = new System.Drawing.Point(214, 835);
            this.instructionBox.Name = "instructionBox";
            this.instructionBox.Size = new System.Drawing.Size(1027, 206);
            this.instructionBox.StaticContentControl = true;
            this.instructionBox.TabIndex = 20;
            this.instructionBox.Text = "label";
            this.instructionBox.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.instructionBox.TextAlignLocked = false;
            this.instructionBox.TextColorKey = "Form.SmallButtonLabel";
            this.instructionBox.TextDatabaseKey = "FormInvoice.DetailedInstructionBox";
            this.instructionBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.instructionBox.TextMargin = 0;
            this.instructionBox.TextOpacity = 255;
            this.instructionBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instructionBox.TextUseParentText = true;
            this.instructionBox.Trimming = System.Drawing.StringTrimming.Word;
            // FormInvoiceXL
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.instructionBox);
            this.Controls.Add(this.frameVideo);
            this.Controls.Add(this.elementHost);
            this.MessageTextKey = "";
            this.Name = "FormInvoiceXL";
            this.ShowInTaskbar = false;
            this.Text = "FormInvoiceXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.frameVideo, 0);
            this.Controls.SetChildIndex(this.instructionBox, 0);
            // ResumeLayout
            this.ResumeLayout(false);
        }
        #endregion

        private void StartMovie()
        {
            // The element is reused across activations and recreated after KioskViewRemoved clears
            // the field.
            if (this.mediaElement == null)
                mediaElement = new RpMediaElement();

            // The controller's Movie takes priority over the MovieKey attribute; if neither is
            // set, FileName keeps whatever it held before.
            string movieString = MyController.Movie;
            if (movieString != null)
            {
                mediaElement.FileName = FlashVars.GetMultiMedia(MediaSupport.Instance, movieString);
            }
            else if (_movieKey != null && _movieKey.Length > 0)
            {
                mediaElement.FileName = FlashVars.GetMultiMedia(MediaSupport.Instance, _movieKey);
            }

            // The hidden frameVideo label only marks the area: at 214,116, size 1027x685. The host
            // is moved over it, and the media element is sized to match.
            elementHost.Location = this.frameVideo.Location;
            elementHost.Size = this.frameVideo.Size;
            mediaElement.Width = elementHost.Width;
            mediaElement.Height = elementHost.Height;
            elementHost.Child = mediaElement; // Assign the WPF child window to the ElementHost
            elementHost.Visible = true;
            elementHost.BringToFront();
        }

        public virtual void KioskViewActivated()
        {
            MyController.InvoicePrinted += new FormInvoice.DatalessEventHandler(MyController_InvoicePrinted);
            MyController.InvoiceError += new FormInvoice.DatalessEventHandler(MyController_InvoiceError);
            MyController.EnteringForm();
            
            // update the message
            string messageKey = MyController.Instructions;
            // A null key from the controller keeps the key set by the constructor or the designer.
            if (messageKey != null)
            {
                this.MessageTextKey = messageKey;
            }

            // update instructionBox
            string instructionKey = MyController.DetailedInstructions;
            // The controller's instruction key is applied only if its resolved text passes the
            // duplicate-suppression check.
            if (instructionKey != null &&
                _NeedShowInstructions(MediaSupport.Instance.GetTextString(instructionKey)))
            {
                instructionBox.TextDatabaseKey = instructionKey;
            }

            // audio
            string audioKey = MyController.Audio;
            if (audioKey != null)
            {
                this.AudioKey = audioKey;
            }

            // movie
            StartMovie();

            // play sounds before starting the dismiss timer
            this.PlayAudio();

            // dismiss timer
            if (_dismissTimer == null && _dismissAfterSeconds > 0)
            {
                _dismissTimer = new Timer();
                _dismissTimer.Tick += new System.EventHandler(this._dismissTimer_Tick);
                _dismissTimer.Interval = 1000 * _dismissAfterSeconds;
                _dismissTimer.Enabled = true;
            }
        }
    
        public void KioskViewRemoved()
        {
            StopDismissTimer();
            this.Unhook();
            // Detaching lets the element go. The next activation builds a fresh RpMediaElement
            // because the field is cleared.
            elementHost.Child = null; // Detach any child element from the ElementHost.
            this.mediaElement = null;
        }
        #region Get rid of unmanaged resources

        void DisposeElementHostControls()
        {
            try
            {
                if (this.elementHost != null)
                {
                    System.Windows.FrameworkElement childFrameworkElement = this.elementHost.Child as System.Windows.FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // CreateDelegate binds to a method by that name on elementHost. If the
                        // binding fails, the exception is caught below and logged, and the
                        // remaining cleanup in this block is skipped.
                        System.Windows.SizeChangedEventHandler sizeChangedHandler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChangedHandler;
                    }
                    
                    // The child is detached before the host is disposed. The field is then nulled
                    // so a later call skips the block.
                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }
            }
            catch (System.Exception exc)
            {
                LoggingHelper _logger = new LoggingHelper("ContainerHeader");
                _logger.LogErr("Error disposing ElementHost and associated controls: " + exc.Message);
            }
        }

        #endregion Get rid of unmanaged resources

		#region IIKioskActionSettings members

		/// <summary>
		/// This value is read after ConfigureContainerGuiElements is called, on both the print and
		/// the leave paths.
		/// </summary>
		public bool ActionVisible
		{
			get { return _actionButtonVisible; }
		}

		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public string ActionTextKey
		{
			get { return "Common.Done"; }
		}

		#endregion IIKioskActionSettings members

        // remove the dismiss timer if it is still active
        void StopDismissTimer()
        {
            // The null check and the final reset let error, Done, timer tick and view removal all
            // call this safely in any order.
            if (_dismissTimer != null)
            {
                _dismissTimer.Tick -= new System.EventHandler(this._dismissTimer_Tick);
                _dismissTimer.Enabled = false;
                _dismissTimer.Dispose();
                _dismissTimer = null;
            }
        }

		#region IKioskActionHandler

        public override void HandleAction()
        {
            StopDismissTimer();
            // When reached from InitializeKioskFormView's skip path, the events were never hooked,
            // and unhooking them does nothing.
            this.Unhook();
            _actionButtonVisible = false;
            ConfigureContainerGuiElements();
            MyController.LeavingForm();
        }

		#endregion

         /// <summary>
        /// This method will return true if you should show Instructions for the job.  If the
        /// SuppressDuplicatePickupInstructions is set on Print/Release Settings and the thank you
        /// text is the same as the last thank you text display, this will return false to suppress
        /// the job instructions.
        /// </summary>
        /// <param name="instructionsText">the instructions text to display</param>
        /// <returns></returns>
        private bool _NeedShowInstructions(string instructionsText)
        {
            // Instructions are shown unless suppression is enabled in the configuration and the
            // text matches the recorded text.
            bool show = true;
            const string THANK_YOU_TEXT = "SHOWN_THANK_YOU_TEXT";

            if (Cfg.GetBool("PrintReleaseSettings", "SuppressDuplicatePickupInstructions", false))
            {
                // The task's "session-state" table holds the first instruction text seen in the
                // task. With "Collect at desk" recorded, a later identical text returns false,
                // while different text returns true but is not recorded. Comparisons therefore
                // always use the first text.
                Hashtable printJobInfo = (Hashtable)SessionManager.Instance.GetTaskSession(this.TaskId)
                    .GetBusinessObject("session-state");
                if (printJobInfo.ContainsKey(THANK_YOU_TEXT))
                {
                    show = (instructionsText != (string)printJobInfo[THANK_YOU_TEXT]);
                }
                else
                {
                    printJobInfo[THANK_YOU_TEXT] = instructionsText;
                }
            }
            return show;
        }
    } // END: FormInvoiceXL
} // END: Velneto.PM.Views.Checkout
