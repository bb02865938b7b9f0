/*
 * Shows a checkout screen while the controller prints an invoice, then lets the customer leave
 * with a Done button or on a timeout. The constructor reads keys, a timeout in seconds and a When
 * value from the navigation XML. InitializeKioskFormView passes When to the controller and asks
 * whether the form should appear; if not, it runs the leave path at once. KioskViewActivated
 * subscribes to the controller's printed and error events, calls EnteringForm, loads text and
 * audio keys and starts the dismiss timer. A printed invoice shows the Done button, while an
 * error, a timer tick or a Done press stops the timer, unsubscribes, hides the button and calls
 * LeavingForm.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for FormInvoice.
	/// </summary>
	public class FormInvoice : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskActionHandler
	{
		/// <summary>
		/// Disposed in Dispose only when non-null.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set only by the navigation constructor; the parameterless constructor leaves it null.
		/// </summary>
		protected LoggingHelper _logger;

		protected ImageBox panel;
		protected ImageBox smallAnimationBox;
		protected TextField instructionBox;

		/// <summary>
		/// Builds the controls only, so no timeout, When value or navigation keys are applied.
		/// </summary>
		public FormInvoice() : base()
		{
			InitializeComponent();
		}

		public FormInvoice(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) 
			: base (viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormInvoice");

			// setup form base with values from the navigation XML file
			string key = viewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
			// An empty attribute keeps the key set by the designer or base class.
			if (key != null && key.Length > 0)
			{
				MessageTextKey = key;
			}

			key = viewSettings.Navigator.GetAttribute("DetailedInstructionsKey", "");
			if (key != null && key.Length > 0)
			{
				instructionBox.TextDatabaseKey = key;
			}

			_movieKey = viewSettings.Navigator.GetAttribute("MovieKey", "");
            
			string tmp = viewSettings.Navigator.GetAttribute("Timeout", "");
			if (tmp != null && tmp.Length > 0)
			{
				// Int32.Parse throws on a non-numeric value, so a bad Timeout attribute fails
				// construction; "30" gives 30 seconds, later a 30000 ms timer.
				_dismissAfterSeconds = Int32.Parse(tmp);
			}

			// InitializeKioskFormView passes this to TellWhen only when it is non-empty.
			_when = viewSettings.Navigator.GetAttribute("When", "");
		}

		/// <summary>
		/// The controller must implement IController; the members below use this without a null
		/// check.
		/// </summary>
		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		/// <summary>
		/// Optional: null when the controller implements only IController, in which case TellWhen
		/// is not called.
		/// </summary>
		private IController2 MyController2
		{
			get
			{
				return Controller as IController2;
			}
		}

		public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
		{
			// trigger the controller on what type of print it is.  Could probably do this in the xml navigation, but
			// it would require changes to a lot of xml files.
			if (MyController2 != null && _when != null && _when.Length > 0)
				MyController2.TellWhen(_when);

			// The controller uses the type of print to determine if we even
			// need to display invoicing
			bool show = MyController.ShouldShowForm;
			
			// Some things skip invoicing for whatever reason, so make sure we come back to the moveport
			// if we aren't showing the form
			if (!show)
				HandleAction();

			return (show? ViewChange.Show : ViewChange.Skip);
		}

		public delegate void DatalessEventHandler();
		/// <summary>
		/// Null Instructions, DetailedInstructions or Audio values leave the form's current keys in
		/// place. InvoicePrinted and InvoiceError may arrive on any thread, because their handlers
		/// marshal to the UI thread.
		/// </summary>
		public interface IController
		{
			void EnteringForm();

			string Movie { get; }

			string Instructions { get; }
			string DetailedInstructions { get; }

			event DatalessEventHandler InvoicePrinted;
			event DatalessEventHandler InvoiceError;
			void LeavingForm();

			bool ShouldShowForm { get; }

			string Audio { get; }
		}

		public interface IController2 : IController
		{
			void TellWhen(string when);
		}

		/// <summary>
		/// When raised off the UI thread, this re-invokes itself through the synchronous Invoke and
		/// returns. It only reveals Done and does not leave the form.
		/// </summary>
		private void MyController_InvoicePrinted()
		{	
			if (InvokeRequired)
			{
				DatalessEventHandler handler = new DatalessEventHandler(MyController_InvoicePrinted);
				Invoke(handler, new object[] {});
				return;
			}

			_actionButtonVisible = true;

			ConfigureContainerGuiElements();
		}

		/// <summary>
		/// Runs the same teardown as HandleAction, so a print error ends the form without waiting
		/// for the user.
		/// </summary>
		private void MyController_InvoiceError()
		{	
			if (InvokeRequired)
			{
				DatalessEventHandler handler = new DatalessEventHandler(MyController_InvoiceError);
				Invoke(handler, new object[] {});
				return;
			}

			// no negative paths.
			if (_dismissTimer != null)
			{
				_dismissTimer.Enabled = false;
				_dismissTimer.Dispose();
				_dismissTimer = null;
			}

			Unhook();

			_actionButtonVisible = false;

			ConfigureContainerGuiElements();

			MyController.LeavingForm();
		}

		/// <summary>
		/// Removing a new delegate instance works because delegate equality compares target and
		/// method. Every exit path calls this so the controller stops calling into a form that has
		/// left.
		/// </summary>
		public void Unhook()
		{
			MyController.InvoicePrinted -= new DatalessEventHandler(MyController_InvoicePrinted);
			MyController.InvoiceError -= new DatalessEventHandler(MyController_InvoiceError);
		}

		private string _movieKey;
		/// <summary>
		/// Zero or less means no automatic dismissal.
		/// </summary>
		private int _dismissAfterSeconds = 0;
		/// <summary>
		/// Created in KioskViewActivated and disposed and nulled on every exit, so the null check
		/// there prevents a second timer.
		/// </summary>
		private Timer _dismissTimer = null;
		private string _when = null;
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, so no Invoke is needed; HandleAction
		/// disposes the timer, so it fires once.
		/// </summary>
		private void _dismissTimer_Tick(object sender, EventArgs e)
		{
			HandleAction();
		}
		#region Windows Form Designer

		protected override void Dispose(bool disposing)
		{
			// Clean up any resources being used.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormInvoice));
			this.panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.smallAnimationBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.instructionBox = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.DatabaseKey = "Setup.Panel";
			this.panel.Location = new System.Drawing.Point(0, 81);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(704, 679);
			this.panel.TabIndex = 0;
			// 
			// smallAnimationBox
			// 
			this.smallAnimationBox.DatabaseKey = "Setup.SmallAnimationBox";
			this.smallAnimationBox.Location = new System.Drawing.Point(164, 148);
			this.smallAnimationBox.Name = "smallAnimationBox";
			this.smallAnimationBox.Size = new System.Drawing.Size(386, 278);
			this.smallAnimationBox.TabIndex = 8;
			// 
			// instructionBox
			// 
			this.instructionBox.DatabaseKey = "FormInvoice.DetailedInstructionBox";
			this.instructionBox.ForeColor = System.Drawing.Color.White;
			this.instructionBox.Location = new System.Drawing.Point(37, 522);
			this.instructionBox.Name = "instructionBox";
			this.instructionBox.Size = new System.Drawing.Size(636, 167);
			this.instructionBox.TabIndex = 9;
			this.instructionBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.instructionBox.TextAlignLocked = false;
			this.instructionBox.TextColorKey = "FormInvoice.DetailedInstructions";
			this.instructionBox.TextDatabaseKey = null;
			this.instructionBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
			this.instructionBox.TextMargin = 10;
			this.instructionBox.TextOpacity = 255;
			this.instructionBox.TextTrimming = System.Drawing.StringTrimming.Word;
			this.instructionBox.TextUseParentText = true;
			// 
			// FormInvoice
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.instructionBox);
			this.Controls.Add(this.smallAnimationBox);
			this.Controls.Add(this.panel);
			this.MessageTextKey = "";
			this.Name = "FormInvoice";
			this.ShowInTaskbar = false;
			this.Text = "FormInvoice";
			this.Controls.SetChildIndex(this.panel, 0);
			this.Controls.SetChildIndex(this.smallAnimationBox, 0);
			this.Controls.SetChildIndex(this.instructionBox, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The handlers are subscribed before EnteringForm, so an event raised while EnteringForm
		/// runs still reaches the form.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			// hook up events
			MyController.InvoicePrinted 
				+= new DatalessEventHandler(MyController_InvoicePrinted);
			MyController.InvoiceError
				+= new DatalessEventHandler(MyController_InvoiceError);

			// tell the controller to start.
			MyController.EnteringForm();

			// Values from the controller override the keys taken from the navigation XML.
			string Instructions = MyController.Instructions;
			if (Instructions != null)
			{
				MessageTextKey = Instructions;
			}

			string DetailedInstructions = MyController.DetailedInstructions;
			if (DetailedInstructions != null)
			{
				instructionBox.TextDatabaseKey = DetailedInstructions;
			}

			string Audio = MyController.Audio;
			if (Audio != null)
			{
				AudioKey = Audio;
			}

			// Runs after AudioKey is set so the controller's audio is the one played.
			PlayAudio();

			if (_dismissTimer == null && _dismissAfterSeconds > 0)
			{
				_dismissTimer = new Timer();
				_dismissTimer.Tick += new EventHandler(_dismissTimer_Tick);
				_dismissTimer.Interval = 1000 * _dismissAfterSeconds;
				_dismissTimer.Enabled = true;
			}
		}

		public void KioskViewRemoved()
		{
		}




		/// <summary>
		/// Set true only when the invoice prints and reset on each exit, and each change is
		/// followed by ConfigureContainerGuiElements.
		/// </summary>
		bool _actionButtonVisible = false;
		public bool ActionVisible
		{
			get
			{
				return _actionButtonVisible;
			}
		}

		/// <summary>
		/// Navigation must take over when the user presses this
		/// </summary>
		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		/// <summary>
		/// Navigation must take over when the user presses this
		/// </summary>
		public string ActionTextKey
		{
			get { return "Common.Done"; }
		}

		/// <summary>
		/// Reached by Done, the dismiss timer, or a skipped form. The timer is stopped first so it
		/// cannot tick again, and the handlers are removed before LeavingForm so controller events
		/// raised while leaving don't reach this form.
		/// </summary>
		public override void HandleAction()
		{
			if (_dismissTimer != null)
			{
				_dismissTimer.Enabled = false;
				_dismissTimer.Dispose();
				_dismissTimer = null;
			}

			Unhook();

			_actionButtonVisible = false;

			ConfigureContainerGuiElements();

			MyController.LeavingForm();
		}
	}
}
