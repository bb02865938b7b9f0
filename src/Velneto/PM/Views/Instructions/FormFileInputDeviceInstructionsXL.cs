/*
 * Shows the instructions view for a file input device: instruction text plus a Flash animation,
 * with a batch-scanner subclass. On activation the controller decides the path. If the form is not
 * to be displayed, the view navigates on. If the device fails validation, an error is logged and
 * shown. Otherwise the controller is told the form is entering, the text and movie start, and
 * media-wait events are subscribed once; they show or clear a please-wait dialog or raise an
 * alert. Removing the view stops the movie and Dispose detaches the events. In debug mode with no
 * controller, a dummy controller with fixed answers stands in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Instructions
{
	#region KioskFormBase with dummy controller

	/// <summary>
	/// Summary description for FormFileInputDeviceInstructions.
	/// </summary>
	public class FormFileInputDeviceInstructionsXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
	{
		#region Designer & Member Variables

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created by StartMovie and set back to null by StopMovie, so null means no movie is
		/// loaded.
		/// </summary>
		AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
		private ViewSettings mViewSettings = null;
		/// <summary>
		/// Keeps the three media event handlers from being attached again when the view is
		/// activated more than once.
		/// </summary>
		private bool _setupEvents = false;
		/// <summary>
		/// Non-null only while the please-wait dialog exists: MediaAvailableBegin creates it and
		/// MediaAvailableEnd disposes it.
		/// </summary>
		protected PleaseWaitDialogXL _pleaseWaitBox = null;
		/// <summary>
		/// Becomes false only when the view's TimeoutEnabled attribute reads "false" in any letter
		/// case.
		/// </summary>
		private bool _timeoutEnabled = true;
		#endregion Designer & Member Variables 
		IMediaSupport _mm = MediaSupport.Instance;

		#region Constructor and Destructor
		/// <summary>
		/// Required for designer.
		/// </summary>
		public FormFileInputDeviceInstructionsXL()
		{	}
		public FormFileInputDeviceInstructionsXL(ViewSettings settings) : base(settings)
		{
			mViewSettings = settings;
			string str = settings.Navigator.GetAttribute("TimeoutEnabled", "");
			// The match ignores case, so "False" or "FALSE" disables timeouts, while any other
			// value, including the empty default, keeps them on.
			if ((str != null) && str.ToLower().Equals("false"))
			{
				_timeoutEnabled = false;
			}

			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}

			// These lines build new delegates for the same methods; delegate removal matches on
			// target and method, so they detach the handlers that KioskViewActivated attached.
			MyController.WaitForMediaAvailableBegin -= new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin);
			MyController.WaitForMediaAvailableEnd -= new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd);
			MyController.MediaNotAvailable -= new MediaNotAvailable_Handler(MediaNotAvailable);

			base.Dispose( disposing );
		}
		#endregion 

		#region Properties
		/// <summary>
		/// In debug mode with no controller, this returns one DummyController, made on first use
		/// and cached in _dummy. Otherwise it casts Controller, which gives null if Controller
		/// lacks the interface.
		/// </summary>
		private FormFileInputDeviceInstructions.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					
					return _dummy;
				}
				else
				{
					return Controller as FormFileInputDeviceInstructions.IController;
				}					
			}
		}
		DummyController _dummy;
		#endregion 


		#region Designer Code
		private void InitializeComponent()
		{ 
            this.animationBckgnd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // animationBckgnd
            // 
            this.animationBckgnd.DatabaseKey = "FormFileInputDeviceInstructionsXL.AnimationBckgnd";
            this.animationBckgnd.Location = new System.Drawing.Point(384, 265);
            this.animationBckgnd.Name = "animationBckgnd";
            this.animationBckgnd.Size = new System.Drawing.Size(711, 639);
            this.animationBckgnd.TabIndex = 8;
            // 
            // FormFileInputDeviceInstructionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.animationBckgnd);
            this.Name = "FormFileInputDeviceInstructionsXL";
            this.Controls.SetChildIndex(this.animationBckgnd, 0);
            this.ResumeLayout(false);

		}

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox animationBckgnd;

		/// <summary>
		/// Builds the Flash control only when none exists. The video key comes from the controller.
		/// The control sits 3 pixels inside animationBckgnd on each side: 384 + 3 = 387 and 711 − 6
		/// = 705.
		/// </summary>
		private void StartMovie()
		{
			if (flashViewer != null)
			{
				return; // already playing
			}

            // flash viewer
            this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
            this.flashViewer.Enabled = true;
            this.flashViewer.Name = "flashViewer";
            this.flashViewer.TabIndex = 0;
            this.Controls.Add(this.flashViewer);
            this.Controls.SetChildIndex(this.flashViewer, 4);
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();

            flashViewer.Movie = FlashVars.GetMultiMedia(_mm, MyController.InstuctionsVideo);
            FlashVars.SetFlashVars(flashViewer);
            flashViewer.Size = new System.Drawing.Size(705, 633);
            flashViewer.Location = new System.Drawing.Point(387, 268);
            flashViewer.ScaleMode = 2; // show entire movie
            flashViewer.Visible = true;
            flashViewer.BringToFront();
            flashViewer.Play();
		}
		/// <summary>
		/// Stops the movie, clears it, removes and disposes the control, then nulls the field so
		/// the next StartMovie builds a fresh one.
		/// </summary>
		private void StopMovie()
		{
			if (flashViewer != null)
			{
				flashViewer.Stop();
				flashViewer.Movie = "";
				flashViewer.Visible = false;
				this.Controls.Remove(flashViewer);
				flashViewer.Dispose();
				flashViewer = null;
			}
		}

		#endregion 

		#region Kiosk Core Code
		/// <summary>
		/// The controller is notified before the movie is torn down.
		/// </summary>
		public void KioskViewRemoved()
		{
			MyController.KioskViewRemoved();

			StopMovie();
		}
		/// <summary>
		/// Hands the view settings to the controller before any activation uses it. The base
		/// ViewChange.Default is always returned.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			MyController.vs = mViewSettings;

			return ViewChange.Default;
		}
		/// <summary>
		/// When the controller reports ShowVerifyStartOver as false, start-over proceeds without
		/// asking the base prompt.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			// CR36037 - fix starting over during checkout
			return !MyController.ShowVerifyStartOver || base.VerifyStartOver();
		}

		/// <summary>
		/// With timeouts disabled, the base timeout handling is skipped entirely.
		/// </summary>
		public override void HandleTimeout()
		{
			if (_timeoutEnabled == false)
			{
				return;
			}
			base.HandleTimeout ();
		}
		/// <summary>
		/// Runs in three branches. If the form is hidden, the view navigates on. If the device is
		/// invalid, a modal error box appears and the view stays. Otherwise the view is set up.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			if (!MyController.DisplayForm)
			{
				MyController.NavigateToNextView();
			}
			else
			{

				if (!MyController.ValidateInputDevice())
				{
                    LoggingHelper logHelper = new LoggingHelper("FormFileInputDeviceInstructions");
                    logHelper.LogErr("Device is not a file input device!");

					// The error box is modal, so the view waits until it is dismissed; it is
					// disposed right after.
					KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
						
					messageBox.TextColor = Color.White;
					messageBox.LabelDatabaseKeys = "Common.OK";
					messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
					messageBox.MessageDatabaseKey = "Common.UnknownError";
					messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
					messageBox.ShowDialog();
					messageBox.Dispose();
					messageBox = null;					
				}
				else
				{
					// EnteringForm runs before the instruction text is fetched and the movie
					// starts.
					MyController.EnteringForm();
					MessageText = _mm.GetTextString(MyController.InstuctionsText);
					StartMovie();
					// Wait for the media available event handlers
					if(!_setupEvents)
					{
						MyController.WaitForMediaAvailableBegin += new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin);
						MyController.WaitForMediaAvailableEnd += new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd);
						MyController.MediaNotAvailable += new MediaNotAvailable_Handler(MediaNotAvailable);
						// The flag is set once all three subscriptions succeed, so later
						// activations skip them.
						_setupEvents = true;
					}
				}
			}
		}

		#endregion

		#region Action Button Settings
		///////////////// Action button interfaces ///////////////////////
		public bool ActionVisible
		{
			get
			{
				// The action button is shown in every case; only its graphic and label keys come
				// from the controller.
				return true;
			}
		}
		public string ActionGraphicKey
		{
			get
			{
				return MyController.BrowseButton;
			}
		}
		public string ActionTextKey
		{
			get
			{
				return MyController.BrowseLabel;
			}
		}
		#endregion Action Button Settings

		#region Dummy Controller
		/// <summary>
		/// Answers with fixed values: the device validates, the form displays, start-over is
		/// verified, text and media keys are null, and navigation calls do nothing. It stores event
		/// subscribers but has no code here that raises them.
		/// </summary>
		public class DummyController : KioskFormController, FormFileInputDeviceInstructions.IController
		{
			public DummyController(Navigator navigator)
				: base(navigator)
			{

			}


			public ViewSettings vs
			{
				set
				{
				}
			}

			public bool ValidateInputDevice()
			{
				return true;
			}

			public bool DisplayForm
			{
				get { return true; }
			}


			public string InstuctionsText
			{
				get { return null; }
			}

			public string InstuctionsAudio
			{
				get { return null; }
			}

			public string InstuctionsVideo
			{
				get { return null; }
			}

			public string BrowseButton
			{
				get { return null; }
			}

			public string BrowseLabel
			{
				get { return null; }
			}

			public bool ShowVerifyStartOver
			{
				get { return true; }
			}

			public void NavigateToNextView()
			{

			}

			public void NavigatePrevious()
			{
			}


			public void EnteringForm()
			{

			}

			public void KioskViewRemoved()
			{

			}


			WaitForMediaAvailableBegin_Handler _mediaAvailableBegin;
			WaitForMediaAvailableEnd_Handler _mediaAvailableEnd;
			MediaNotAvailable_Handler _mediaNotAvailable;

			///<summary>
			///Managed property for event called when we begin waiting for the
			///media to become available
			///</summary>
			public event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin
			{
				// This is a lock-free add. It reads the current delegate and tries to swap in the
				// combined one. If another thread changed the field in between, CompareExchange
				// returns a different reference and the loop retries.
				add
				{
					WaitForMediaAvailableBegin_Handler handlerCopy;
					WaitForMediaAvailableBegin_Handler handlerOrig;
					do
					{
						handlerCopy = _mediaAvailableBegin;
						handlerOrig = (WaitForMediaAvailableBegin_Handler)
							System.Threading.Interlocked.CompareExchange(
							ref _mediaAvailableBegin,
							(WaitForMediaAvailableBegin_Handler)Delegate.Combine(handlerCopy,value),
							handlerCopy );
					}
					while (object.ReferenceEquals(handlerCopy, handlerOrig) == false);
				}
				// This uses the same retry loop as add, with Delegate.Remove. Removing a handler
				// that was never added leaves the field as it was.
				remove
				{
					WaitForMediaAvailableBegin_Handler handlerCopy;
					WaitForMediaAvailableBegin_Handler handlerOrig;
					do
					{
						handlerCopy = _mediaAvailableBegin;
						handlerOrig = (WaitForMediaAvailableBegin_Handler)
							System.Threading.Interlocked.CompareExchange(
							ref _mediaAvailableBegin,
							(WaitForMediaAvailableBegin_Handler)Delegate.Remove(handlerCopy,value),
							handlerCopy );
					}
					while (object.ReferenceEquals(handlerCopy, handlerOrig) == false);
				}
			}

			///<summary>
			///Managed property for event called when we have are done waiting for the
			///media to become available
			///</summary>
			public event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd
			{
				// This uses the same CompareExchange retry pattern as the begin-wait event.
				add
				{
					WaitForMediaAvailableEnd_Handler handlerCopy;
					WaitForMediaAvailableEnd_Handler handlerOrig;
					do
					{
						handlerCopy = _mediaAvailableEnd;
						handlerOrig = (WaitForMediaAvailableEnd_Handler)
							System.Threading.Interlocked.CompareExchange(
							ref _mediaAvailableEnd,
							(WaitForMediaAvailableEnd_Handler)Delegate.Combine(handlerCopy,value),
							handlerCopy );
					}
					while (object.ReferenceEquals(handlerCopy, handlerOrig) == false);
				}
				remove
				{
					WaitForMediaAvailableEnd_Handler handlerCopy;
					WaitForMediaAvailableEnd_Handler handlerOrig;
					do
					{
						handlerCopy = _mediaAvailableEnd;
						handlerOrig = (WaitForMediaAvailableEnd_Handler)
							System.Threading.Interlocked.CompareExchange(
							ref _mediaAvailableEnd,
							(WaitForMediaAvailableEnd_Handler)Delegate.Remove(handlerCopy,value),
							handlerCopy );
					}
					while (object.ReferenceEquals(handlerCopy, handlerOrig) == false);
				}
			}

			///<summary>
			///Managed property for event called when the media is not available
			///</summary>
			public event MediaNotAvailable_Handler MediaNotAvailable
			{
				// This uses the same CompareExchange retry pattern as the other two events.
				add
				{
					MediaNotAvailable_Handler handlerCopy;
					MediaNotAvailable_Handler handlerOrig;
					do
					{
						handlerCopy = _mediaNotAvailable;
						handlerOrig = (MediaNotAvailable_Handler)
							System.Threading.Interlocked.CompareExchange(
							ref _mediaNotAvailable,
							(MediaNotAvailable_Handler)Delegate.Combine(handlerCopy,value),
							handlerCopy );
					}
					while (object.ReferenceEquals(handlerCopy, handlerOrig) == false);
				}
				remove
				{
					MediaNotAvailable_Handler handlerCopy;
					MediaNotAvailable_Handler handlerOrig;
					do
					{
						handlerCopy = _mediaNotAvailable;
						handlerOrig = (MediaNotAvailable_Handler)
							System.Threading.Interlocked.CompareExchange(
							ref _mediaNotAvailable,
							(MediaNotAvailable_Handler)Delegate.Remove(handlerCopy,value),
							handlerCopy );
					}
					while (object.ReferenceEquals(handlerCopy, handlerOrig) == false);
				}
			}
		}
		#endregion

		#region Media managed events
		/// <summary>
		/// Calls from other threads are re-run on the UI thread through Invoke. The dialog is
		/// created on the first call and then shown and painted immediately.
		/// </summary>
		protected virtual void MediaAvailableBegin()
		{
			if(this.InvokeRequired)
			{
				this.Invoke( new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin), null);
			}
			else
			{
				if(_pleaseWaitBox == null)
				{
					_pleaseWaitBox = new PleaseWaitDialogXL();
					_pleaseWaitBox.SetLabelText("Dialog.PleaseWait");
					_pleaseWaitBox.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.LargeDialogFont);
				}
				_pleaseWaitBox.Visible = true;
				_pleaseWaitBox.Update();
			}
		}
		/// <summary>
		/// Re-runs on the UI thread when needed. When a dialog exists, it is hidden and disposed
		/// and the form is re-enabled. With no dialog, nothing happens.
		/// </summary>
		protected virtual void MediaAvailableEnd()
		{
			if(this.InvokeRequired)
			{
				this.Invoke( new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd), null);
			}
			else
			{
				if(_pleaseWaitBox != null)
				{
					_pleaseWaitBox.SendToBack();
					_pleaseWaitBox.Visible = false;
					_pleaseWaitBox.Dispose();
					_pleaseWaitBox = null;
					this.Enabled = true;
				}
			}
		}
		/// <summary>
		/// The tag is used as the message key of a modal alert, shown on the UI thread.
		/// </summary>
		protected virtual void MediaNotAvailable(string tag)
		{
			if(this.InvokeRequired)
			{
				this.Invoke( new MediaNotAvailable_Handler(MediaNotAvailable), new object[]{tag});
			}
			else
			{
				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();

				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = tag;
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
			}
		}
		#endregion
	}

	#endregion

	#region Worked BatchScanner version

	/// <summary>
	/// Summary description for FormFileInputDeviceInstructions.
	/// </summary>
	public class BatchScannerInputDeviceInstructionsXL : FormFileInputDeviceInstructionsXL
	{
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel InstructionsLabel;
		private delegate void DamagedPrintsWarningDelegate();
		#region Controller Property
		/// <summary>
		/// Works like the base property but casts to the batch-scanner interface. It keeps its own
		/// cached dummy, separate from the base one.
		/// </summary>
		private BatchScannerInputDeviceInstructions.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}

					return _dummy as BatchScannerInputDeviceInstructions.IController;
				}
				else
				{
					return Controller as BatchScannerInputDeviceInstructions.IController;
				}
			}
		}
		FormFileInputDeviceInstructionsXL.DummyController _dummy;
		#endregion Controller Property

		Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
		/// <summary>
		/// Required for designer.
		/// </summary>
		public BatchScannerInputDeviceInstructionsXL(ViewSettings settings)
			: base(settings)
		{
			InitializeComponent();
		}

		#region Kiosk Core Code
		/// <summary>
		/// The base call passes the view settings to the controller. The view change it returns is
		/// discarded in favour of the controller's ThinkAndNavigate result.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			base.InitializeKioskFormView();

			return MyController.ThinkAndNavigate();
		}

		public override void KioskViewActivated()
		{
			// The controller decides whether the label is shown. Its text is only rebuilt when it
			// is visible.
			this.InstructionsLabel.Visible = MyController.ShowMaxCDPictureInfo;

			if (this.InstructionsLabel.Visible)
			{
				SetupPictureCD pictureCD = new SetupPictureCD();
				// The batch size is the CD count times the pictures per CD. For example, 2 CDs of
				// 50 pictures gives 100, which is substituted into the instruction text.
				int batchSize = pictureCD.MaxCDs * pictureCD.MaxPictures;
				string maxText = _mm.GetTextStringSubst("FileInputDeviceInstructions.BatchScannerInstructions", new string[1] { batchSize.ToString() });
				// The key is cleared so the label shows the substituted Text instead of its
				// database text.
				this.InstructionsLabel.TextDatabaseKey = null;
				this.InstructionsLabel.Text = maxText;

			}
			// Display Damaged Print warning
			if (MyController.ShowDamagedPrintWarning)
			{
				// BeginInvoke queues the warning, so the message box appears after this
				// activation, including base.KioskViewActivated, has finished.
				this.BeginInvoke(new DamagedPrintsWarningDelegate(DamagedPrintWarning));
			}
			base.KioskViewActivated();
		}

		/// <summary>
		/// The warning is re-invoked on the UI thread if needed, then shown as a modal Continue box
		/// with text looked up directly.
		/// </summary>
		private void DamagedPrintWarning()
		{
			if (this.InvokeRequired)  // RC2 change for thread violation
			{
				this.Invoke(new DamagedPrintsWarningDelegate(DamagedPrintWarning), new object[] { });
			}
			else
			{
				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();

				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.MessageText = MediaSupport.Instance.GetTextString("FormBatchScannerInput.OriginalPictureWarning");
				messageBox.ShowDialog();
			}
		}

		#endregion

		#region Designer Code
		private void InitializeComponent()
		{
			this.InstructionsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// InstructionsLabel
			// 
			this.InstructionsLabel.DatabaseKey = "FileInputDeviceInstructions.BatchScannerInstructions";
			this.InstructionsLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.InstructionsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScanCDInstructionsFont;
			this.InstructionsLabel.ForeColor = System.Drawing.Color.White;
			this.InstructionsLabel.IdentifierForControl = null;
			this.InstructionsLabel.Location = new System.Drawing.Point(1531, 928);
			this.InstructionsLabel.Name = "InstructionsLabel";
			this.InstructionsLabel.Size = new System.Drawing.Size(355, 120);
			this.InstructionsLabel.StaticContentControl = true;
			this.InstructionsLabel.TabIndex = 101;
			this.InstructionsLabel.Text = "transparentLabel1";
			this.InstructionsLabel.TextAlignLocked = false;
			this.InstructionsLabel.TextColorKey = "Dialog.ButtonText";
			this.InstructionsLabel.TextDatabaseKey = "FileInputDeviceInstructions.BatchScannerInstructions";
			this.InstructionsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScanCDInstructionsFont;
			this.InstructionsLabel.TextMargin = 0;
			this.InstructionsLabel.TextOpacity = 255;
			this.InstructionsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.InstructionsLabel.TextUseParentText = true;
			this.InstructionsLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BatchScannerInputDeviceInstructions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.InstructionsLabel);
			this.Name = "BatchScannerInputDeviceInstructions";
			this.Controls.SetChildIndex(this.InstructionsLabel, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}

	#endregion
}
