using System;
using System.Drawing;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// WPF replacement for FormDialog and FormDialogReceipteError
	/// This form is used for displaying simple messages, like an entitlement error
	/// </summary>
	public class FormDialogReceiptErrorXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		#region Instance Data

		private System.ComponentModel.Container components;
		private LoggingHelper _logger;
		private string mButtonKeys;
		private string mLabelKeys;
		// auto dismiss fields
		private System.Windows.Forms.Timer mAutoDismissTimer;		
		private int mAutoDismissSeconds = 0;
		// help fields
		private LoggingHelper mLog;
		private ViewSettings mViewSettings = null;

		// wpf element host
		private ElementHost WPF_Host;
		protected KioskMessageContainerXL _container;
		private bool setupDone;
		private DummyController _dummy = null;
		private Color mTextColor = Color.Black;
		private int mAutoDismissButtonIndex = -1;

		private ArrayList controlsAdded = new ArrayList();
		// Added defaults
		private bool _hasPrimaryButton = true;

		/// <summary>
		/// Grabs the controller in another more functional format.
		/// </summary>
		private FormDialogReceiptError.IController MyController
		{
			get
			{
				if ((Controller == null) && (DebugMode))
				{
					if (_dummy == null)
						_dummy = new DummyController((Navigator)null);
					return _dummy as FormDialogReceiptError.IController;
				}

				return Controller as FormDialogReceiptError.IController;
			}
		}

		private FormDialogReceiptError.IController2 MyController2
		{
			get
			{
				if ((Controller == null) && (DebugMode))
				{
					if (_dummy == null)
						_dummy = new DummyController((Navigator)null);
					return _dummy as FormDialogReceiptError.IController2;
				}

				return Controller as FormDialogReceiptError.IController2;
			}
		}

		private FormDialogReceiptError.IController3 MyController3
		{
			get
			{
				if ((Controller == null) && (DebugMode))
				{
					if (_dummy == null)
						_dummy = new DummyController((Navigator)null);
					return _dummy as FormDialogReceiptError.IController3;
				}

				return Controller as FormDialogReceiptError.IController3;
			}
		}

		#endregion

		#region Setup and Teardown

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="viewSettings"></param>
		public FormDialogReceiptErrorXL(ViewSettings viewSettings) : base(viewSettings)
		{
			// Required designer variable
			InitializeComponent();

			mLog = new LoggingHelper("FormDialogReceiptError");

			MessageText = "";
			ButtonPlatformVisible = false;

			mViewSettings = viewSettings;

			mButtonKeys = mViewSettings.Navigator.GetAttribute("ButtonDatabaseKeys", "");
			if (mButtonKeys == null || mButtonKeys.Length < 1)
				mButtonKeys = "small yellow";

			mLabelKeys = mViewSettings.Navigator.GetAttribute("LabelDatabaseKeys", "");
			if (mLabelKeys == null || mLabelKeys.Length < 1)
				mLabelKeys = "okay";

			// lookup for the message key
			string messageKey = mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
			if (messageKey != null && messageKey.Length > 0)
				_container.MessageDatabaseKey = messageKey;

			//auto dismiss time
			string secs = mViewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
			if (secs != null && secs.Length > 0)
				mAutoDismissSeconds = int.Parse(secs);

			// auto dismiss button index, which of the buttons do we press when timer expires
			string autoButtonIndex = mViewSettings.Navigator.GetAttribute("AutoDismissButtonIndex", "");
			if (autoButtonIndex != null && autoButtonIndex.Length > 0)
				mAutoDismissButtonIndex = int.Parse(autoButtonIndex);

			string hasPrimary = mViewSettings.Navigator.GetAttribute("HasPrimaryButton", "");
			if (hasPrimary != null && hasPrimary.Length > 0)
				_hasPrimaryButton = hasPrimary.ToLower().Equals("true");
		}

		/// <summary>
		/// Used for good housekeeping
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				DisposeElementHostControls();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Housekeeping method.  Everything associvated with the elementHost should go.
		/// </summary>
		private void DisposeElementHostControls()
		{
			try
			{
				if (WPF_Host != null)
				{
					System.Windows.FrameworkElement wpfControl = WPF_Host.Child as System.Windows.FrameworkElement;

					if (wpfControl != null)
					{
						var handler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), WPF_Host, "childFrameworkElement_SizeChanged");
						wpfControl.SizeChanged -= handler;
					}

					WPF_Host.Child = null;
					WPF_Host.Dispose();
					WPF_Host.Parent = null;
					WPF_Host = null;
				}
				_container = null;
			}
			catch (Exception ex)
			{
				if (_logger == null)
					_logger = new LoggingHelper("FormDialogXL");
				_logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
			}
		}

		/// <summary>
		/// NOTE: The following procedure is required by the Windows Forms Designer
		/// It can be modified using the Windows Forms Designer.  
		/// Do not modify it using the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.WPF_Host = new System.Windows.Forms.Integration.ElementHost();
			this._container = new Velneto.RetailPlatform.Gui.WPF.KioskMessageContainerXL();
			this.SuspendLayout();
			// 
			// WPF_Host
			// 
			this.WPF_Host.BackColor = System.Drawing.SystemColors.Control;
			this.WPF_Host.ForeColor = System.Drawing.SystemColors.ControlLight;
			this.WPF_Host.Location = new System.Drawing.Point(295, 267);
			this.WPF_Host.Name = "WPF_Host";
			this.WPF_Host.Size = new System.Drawing.Size(1330, 452);
			this.WPF_Host.TabIndex = 1;
			this.WPF_Host.Text = "elementHost1";
			this.WPF_Host.Child = this._container;
			// 
			// FormDialogReceiptErrorXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.WPF_Host);
			this.Name = "FormDialogReceiptErrorXL";
			this.ShowInTaskbar = false;
			this.Text = "FormDialogReceiptErrorXL";
			this.Controls.SetChildIndex(this.WPF_Host, 0);
			this.ResumeLayout(false);

		}

		#endregion

		#region Data Setup

		/// <summary>
		/// Sets the message text based on the database key and any arguments
		/// </summary>
		private void SetupMessage()
		{
			string[] args = MyController.GetMessageArgs();

			// Need to do some fine tuning if we don't have any message arguments
			if (args == null || args.Length == 0)
				return;
			else
			{
				string messageKey = mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
				if (messageKey != null && messageKey.Length > 0)
					_container.MessageDatabaseKey = messageKey;

				// passed in arguments override the contents of the message setting set in above (via nav attribute)
				_container.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst(_container.MessageDatabaseKey, args);
			}
		}

		/// <summary>
		/// Loads the touch buttons and any labels.
		/// </summary>
		private void SetupButtonsAndLabels()
		{
			if (mLabelKeys == null || mButtonKeys == null)
				return;

			String[] labelKeys = mLabelKeys.Split(',');
			String[] buttonKeys = mButtonKeys.Split(',');
			Int32 numberOfButtonsInDodns = System.Math.Min(labelKeys.Length, buttonKeys.Length);

			if (numberOfButtonsInDodns == 0)
				return;

			string buttonKeyString = "";
			string labelKeyString = "";

			if (MyController2 == null)
			{
				buttonKeyString = mButtonKeys;
				labelKeyString = mLabelKeys;
			}
			else
			{
				var listVisibleButtons = new List<int>();
				for (int i = 0; i < numberOfButtonsInDodns; ++i)
				{
					if (MyController2.ShouldShowButton(i, labelKeys[i]))
					{
						if (i < buttonKeys.Length) buttonKeyString = buttonKeyString + buttonKeys[i] + ",";
						labelKeyString = labelKeyString + labelKeys[i] + ",";

						listVisibleButtons.Add(i); // this will allow us to tell the container not to display the hidden buttons
					}
				}

				// this variable will allow the container to hide to buttons and if therefore if there are no visible buttons to leave the screen blank
				if (listVisibleButtons.Count < numberOfButtonsInDodns)
					_container.ButtonIndexValues = listVisibleButtons;
			}

			_container.LabelDatabaseKeys = labelKeyString.TrimEnd(',');
			_container.ButtonDatabaseKeys = buttonKeyString.TrimEnd(',');
		}

		/// <summary>
		/// When someone clicks a touch button.
		/// </summary>
		private void ButtonClick()
		{
			//get the index of the button touched
			int buttonIndex = _container.ButtonPressed;

			//find the index of the help button (help button should not provoke the transition to ThinkAndNavigate)
			int helpButtonIndex = -1;
			if (mButtonKeys != null)
			{
				int count = 0;
				foreach (string strButton in mButtonKeys.Split(','))
				{
					if (strButton.Equals("Common.SmallHelp"))
					{
						helpButtonIndex = count;
						break;
					}
					count++;
				}
			}

			if (buttonIndex == helpButtonIndex)
			{
				ShowPopupHelp();
				return;
			}

			StopAutoDismissTimer();
			setupDone = false;
			MyController.ThinkAndNavigate(mViewSettings, buttonIndex);
		}

		/// <summary>
		/// When someone clicks the help button
		/// </summary>
		private void ShowPopupHelp()
		{
			if (MyController3 != null && !string.IsNullOrEmpty(MyController3.HelpTable))
			{
				PopUpHelpXL popUpHelpDlg = new PopUpHelpXL(MyController3.HelpTable, MyController3.HelpCode);
				popUpHelpDlg.ShowDialog(this);
				popUpHelpDlg.Dispose();
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Private method that stops the auto dismiss timer, dereference it.
		/// </summary>
		private void StopAutoDismissTimer()
		{
			if (mAutoDismissTimer != null)
			{
				mAutoDismissTimer.Tick -= AutoDismissTimer_Tick;
				mAutoDismissTimer.Enabled = false;
				mAutoDismissTimer.Dispose();
				mAutoDismissTimer = null;
			}
		}

		/// <summary>
		/// Private method that starts the auto dismiss timer
		/// </summary>
		private void StartAutoDismissTimer()
		{
			if (mAutoDismissSeconds == 0)
				return;

			if (mAutoDismissTimer == null || mAutoDismissTimer.Enabled == false)
			{
				mAutoDismissTimer = new System.Windows.Forms.Timer();
				mAutoDismissTimer.Interval = mAutoDismissSeconds * 1000;
				mAutoDismissTimer.Tick += AutoDismissTimer_Tick;
				mAutoDismissTimer.Enabled = true;
			}
		}

		/// <summary>
		/// When the auto dismiss timer expires, press the configured button.
		/// </summary>
		private void AutoDismissTimer_Tick(object sender, EventArgs e)
		{
			StopAutoDismissTimer();
			setupDone = false;
			MyController.ThinkAndNavigate(mViewSettings, mAutoDismissButtonIndex);
		}

		#endregion

		#region Virtual Methods

		/// <summary>
		/// Overridden method so we can add our keys to the navigator.
		/// </summary>
		/// <returns></returns>
		public override ViewChange InitializeKioskFormView()
		{
			ViewChange retVal = MyController.InitializeKioskFormView();

			if (retVal == ViewChange.NewView)
			{
				MyController.ThinkAndNavigate(mViewSettings, 0);
				return retVal;
			}

			KioskViewActivated();

			return retVal;
		}

		#endregion

		#region IKioskActionSettings

		// We're actually only using this for for logging the button press, so we don't
		// have to do anything here.
		public bool ActionVisible
		{
			get
			{
				return false;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "";
			}
		}

		#endregion

		#region IKioskViewTransition

		/// <summary>
		/// Called when the view is the active view
		/// </summary>
		public void KioskViewActivated()
		{
			if (!setupDone)
			{
				// setup our button and messages from the navigator
				SetupMessage();
				SetupButtonsAndLabels();

				// setup the wpf stuff
				_container.HasPrimaryButton = _hasPrimaryButton;
				_container.Initialize();

				if (_container.Buttons != null)
				{
					foreach (DialogButtonModel button in _container.Buttons)
					{
						button.Command = new RpDelegateCommand(o => ButtonClick(), o => true);
					}
				}
				StartAutoDismissTimer();
			}

			setupDone = true;
		}

		#endregion

		#region Attribute Setters and Getters

		/// <summary>
		/// We don't want another screen on top of this one.
		/// </summary>
		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// We don't want another screen on top of this one.
		/// </summary>
		public override bool StartOverVisible
		{
			get
			{
				return false;
			}
		}

		#endregion


		protected override void LaunchTimeoutDialog()
		{
			mLog.LogInfo("ReceiptErrorController: HandleTimeout called");

			if (!EnablerManager.IsDeviceEnabled("QuestPaymentProc"))
				base.LaunchTimeoutDialog();
		}
	}
}
