/*
 * Shows the instructions step for a file input device on a kiosk form. When the view is activated,
 * the form asks its controller whether to display itself at all. If so, it validates the device,
 * then shows the instruction text, a Flash movie and audio. It also routes the controller's
 * media-wait events to a please-wait dialog and an error box. Every key and decision comes through
 * IController, and the view settings handed over in InitializeKioskFormView reach the controller
 * before activation queries it.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Resources;
using System.Windows.Forms;

using System.Xml.XPath;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
	public class FormFileInputDeviceInstructions : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
	{
		/// <summary>
		/// Controller with fixed answers, used by MyController in debug mode when no real
		/// controller is set. It reports the device valid, the form displayable and the start-over
		/// check shown, returns null for every text, media and button key, and its navigation
		/// methods do nothing.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator)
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
				get
				{
					return true;
				}
			}

			public string InstuctionsText
			{
				get
				{
					return null;
				}
			}

			public string InstuctionsAudio
			{
				get
				{
					return null;
				}
			}

			public string InstuctionsVideo
			{
				get
				{
					return null;
				}
			}

			public string BrowseButton
			{
				get
				{
					return null;
				}
			}

			public string BrowseLabel
			{
				get
				{
					return null;
				}
			}

			public bool ShowVerifyStartOver
			{
				get
				{
					return true;
				}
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

			public event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin;
			public event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd;
			public event MediaNotAvailable_Handler MediaNotAvailable;
		}

		/// <summary>
		/// The contract the form drives. The three events tell the form when the controller starts
		/// and stops waiting for media, or that media is missing. The string passed with
		/// MediaNotAvailable is used as a message database key.
		/// </summary>
		public interface IController
		{
			ViewSettings vs
			{
				set;
			}

			bool ValidateInputDevice();

			bool DisplayForm { get; }

			string InstuctionsText { get; }

			string InstuctionsAudio { get; } 

			string InstuctionsVideo { get; }
			
			string BrowseButton { get; }
			
			string BrowseLabel { get; }

			bool ShowVerifyStartOver { get; } 
						
			void NavigateToNextView();

			void NavigatePrevious();

			void EnteringForm();

			void KioskViewRemoved();

			event WaitForMediaAvailableBegin_Handler 	WaitForMediaAvailableBegin;
			event WaitForMediaAvailableEnd_Handler		WaitForMediaAvailableEnd;
			event MediaNotAvailable_Handler 			MediaNotAvailable;

		}

		#region members
		private System.ComponentModel.IContainer components;
		private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;

		private ViewSettings mViewSettings;
			
		/// <summary>
		/// Set after the first subscription so that repeated activations do not attach the media
		/// handlers more than once.
		/// </summary>
		bool _setupEvents = false;

		/// <summary>
		/// Shared media instance that resolves text keys and the movie for the Flash control.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

		protected PleaseWaitDialog _pleaseWaitBox;

		// This dummies up the controller work
		private DummyController _dummy = null;

		/// <summary>
		/// Cleared only by a TimeoutEnabled attribute of "false"; when cleared, HandleTimeout
		/// ignores timeouts.
		/// </summary>
		private bool _timeoutEnabled = true;
		#endregion members


		#region construct_destruct
		public FormFileInputDeviceInstructions() : base()
		{	
		}

		public FormFileInputDeviceInstructions(ViewSettings settings)
			: base(settings)
		{
			mViewSettings = settings;
			// XPathNavigator.GetAttribute returns an empty string for a missing attribute, so
			// timeouts stay on. The comparison ignores case, so "False" or "FALSE" also turns them
			// off.
			string tmpNavValue = settings.Navigator.GetAttribute("TimeoutEnabled", "");
			if (tmpNavValue != null)
			{
				if (tmpNavValue.ToLower().Equals("false") == true)
				{
					_timeoutEnabled = false;
				}
			}
			InitializeComponent();

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			// Delegate removal matches by target and method, so these new delegates remove the
			// ones added in KioskViewActivated; removing one that was never added has no effect.
			MyController.WaitForMediaAvailableBegin -= new WaitForMediaAvailableBegin_Handler(MediaAvailableBegin);
			MyController.WaitForMediaAvailableEnd -= new WaitForMediaAvailableEnd_Handler(MediaAvailableEnd);
			MyController.MediaNotAvailable -= new MediaNotAvailable_Handler(MediaNotAvailable);

			base.Dispose( disposing );
		}
		#endregion construct_destruct

		/// <summary>
		/// Falls back to the lazily created, reused DummyController only when Controller is null
		/// and DebugMode is set. Otherwise the "as" cast yields null if Controller does not
		/// implement IController.
		/// </summary>
		private IController MyController
		{
			get
			{
				if (Controller == null && DebugMode == true)
				{
					if(_dummy == null)
					{
						_dummy = new DummyController(null);
					}

					return _dummy;
				}

				return  Controller as IController;
			}

		}

		#region Windows_Form_Designer_generated_code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormFileInputDeviceInstructions));

			this.SuspendLayout();
			// 
			// FormFileInputDeviceInstructions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Name = "FormFileInputDeviceInstructions";
			this.ResumeLayout(false);

		}
		#endregion  Windows_Form_Designer_generated_code

		/// <summary>
		/// Builds the Flash control at run time and returns early if one already exists, so
		/// reactivation never adds a second control. It places the control at child index 4 and
		/// loads the movie resolved from the controller's video key, shown at 705x633 from (0,112).
		/// </summary>
		private void StartMovie()
		{
			if (flashViewer != null) return;
			flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
			flashViewer.BeginInit();
			flashViewer.Enabled = true;
			flashViewer.Name = "flashViewer";
			flashViewer.TabIndex = 0;
			this.Controls.Add(flashViewer);
			this.Controls.SetChildIndex(flashViewer, 4);
			flashViewer.EndInit();

			flashViewer.Movie =  FlashVars.GetMultiMedia(_mm,  MyController.InstuctionsVideo);
			FlashVars.SetFlashVars(flashViewer);
			flashViewer.Size = new System.Drawing.Size(705, 633);
			flashViewer.Location = new System.Drawing.Point(0, 112);

			flashViewer.ScaleMode = 2;
			flashViewer.Visible = true;
			flashViewer.Play();
		}

		/// <summary>
		/// Stops and blanks the movie, then removes and disposes the control. Setting the field to
		/// null lets StartMovie create a fresh control on the next activation.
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


		#region IKioskViewTransition Members

		public void KioskViewRemoved()
		{
			// The controller is notified before the movie is torn down.
			MyController.KioskViewRemoved();

			StopMovie();
		}

		#endregion

		#region IKioskFormView Members

		public override ViewChange InitializeKioskFormView()
		{
			// Hands the settings stored by the constructor to the controller and requests no view
			// change.
			MyController.vs = mViewSettings;
			return Microsoft.ApplicationBlocks.UIProcess.ViewChange.None;
		}
		protected override bool VerifyStartOver()
		{
			// When the controller turns off the confirmation, start-over proceeds without asking
			// the base class.
			if (MyController.ShowVerifyStartOver == false)
			{
				return true;
			}
			else
			{
				return base.VerifyStartOver();
			}
		}

		public override void HandleTimeout()
		{
			if (_timeoutEnabled == false)
			{
				return;
			}
			base.HandleTimeout();
		}

		public virtual void KioskViewActivated()
		{

			#region Check if form should be Displayed
			// A form the controller hides is skipped by moving straight to the next view.
			if(MyController.DisplayForm == false)
			{
				MyController.NavigateToNextView();
				return;
			}
			#endregion


			// Verify that the device exists, is a File Input Device
			if (MyController.ValidateInputDevice() == false)
			{
				// Could not find the device.
				LoggingHelper logger = new LoggingHelper("FormFileInputDeviceInstructions");
				// On an invalid device the form logs, shows a modal generic error and returns. No
				// text or movie is shown and the media events stay unsubscribed.
				logger.LogErr("Device is not a file input device!");
			
				// Display an error
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.TextColor = System.Drawing.Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = "Common.UnknownError";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
				messageBox.Dispose();
				messageBox = null;

				return;
			}

			#region  Show on form

			// The controller is told the form is being entered before its text and video keys are
			// read.
			MyController.EnteringForm();

			MessageText = _mm.GetTextString(MyController.InstuctionsText);

			StartMovie();
			
			#endregion

			// Subscribed only after validation succeeds, and only once per form instance.
			if (!_setupEvents)
			{
				MyController.WaitForMediaAvailableBegin += new WaitForMediaAvailableBegin_Handler(this.MediaAvailableBegin);
				MyController.WaitForMediaAvailableEnd += new WaitForMediaAvailableEnd_Handler(this.MediaAvailableEnd);
				MyController.MediaNotAvailable += new MediaNotAvailable_Handler(this.MediaNotAvailable);
				_setupEvents = true;
			}

			PlayAudio();
		} 
	
		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is always visible; its graphic and label keys come from the
		/// controller.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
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
		#endregion

		/// <summary>
		/// Events may arrive on another thread, so the call is re-run on the UI thread through
		/// Invoke. The dialog is created lazily and reused while it exists, and Update forces it to
		/// paint immediately.
		/// </summary>
		protected virtual void MediaAvailableBegin()
		{
			if (this.InvokeRequired == true)
			{
				this.Invoke(new WaitForMediaAvailableBegin_Handler(this.MediaAvailableBegin), null);
				return;
			}

			if (_pleaseWaitBox == null)
			{
				_pleaseWaitBox = new PleaseWaitDialog();
				_pleaseWaitBox.SetLabelText("Dialog.PleaseWait");
				_pleaseWaitBox.SetLabelFontCategory(TextCategory.CustomerMessage);
			}

			_pleaseWaitBox.Visible = true;
			_pleaseWaitBox.Update();
		}

		/// <summary>
		/// Disposes the dialog and clears the field so the next wait builds a new one. The form is
		/// re-enabled only when a dialog existed.
		/// </summary>
		protected virtual void MediaAvailableEnd()
		{
			if (this.InvokeRequired == true)
			{
				this.Invoke(new WaitForMediaAvailableEnd_Handler(this.MediaAvailableEnd), null);
				return;
			}

			if (_pleaseWaitBox != null)
			{
				_pleaseWaitBox.SendToBack();
				_pleaseWaitBox.Visible = false;
				_pleaseWaitBox.Dispose();
				_pleaseWaitBox = null;

				this.Enabled = true;

			}
		}

		/// <summary>
		/// Also marshalled to the UI thread; the controller's tag selects the message shown in a
		/// modal alert.
		/// </summary>
		protected virtual void MediaNotAvailable(string tag)
		{
			if (this.InvokeRequired == true)
			{
				this.Invoke(new MediaNotAvailable_Handler(this.MediaNotAvailable), tag);
				return;
			}

			// Display an error

			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.TextColor = System.Drawing.Color.White;
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.MessageDatabaseKey = tag;
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			messageBox.ShowDialog();
		}
	}
}
