/*
 * A kiosk login form that takes a username and password from an on-screen keyboard and hands them
 * to a controller for authentication. The controller, reached through MyController, decides when
 * the form loads whether it is shown at all. When the view activates, the controller also supplies
 * device-specific text and audio keys. On each login, the controller returns a HandleActionCode,
 * and HandleAction turns it into an alert dialog with a focus reset or, on success, into the base
 * class's normal action. Focus handling keeps an arrow image beside the active text box and pulls
 * focus back to the last text box entered when neither box holds it. The expected order of calls
 * is InitializeKioskFormView, then KioskViewActivated, then HandleAction for each login attempt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Summary description for FormFileInputIPRInstructions.
	/// </summary>
	public class FormFileInputIPRInstructions : KioskFormBase , IKioskViewTransition, IKioskActionSettings
	{
		// Contains methods that are custom to the application
		public interface IController
		{
			/// <summary>
			/// Read by InitializeKioskFormView only after ClientSetsAccountInfo is true; when true,
			/// this form is skipped through NavigatePreviouslyLoggedIn.
			/// </summary>
			bool IsPreviouslyLoggedIn{get;}
			void EnteringForm(ViewSettings vs);

			string ActionButtonKey{get;}
			string ActionLabelKey{get;}
			bool IsNetworkConnected		{get;}
			string CurrentDeviceIdentifier { get; }
			void PreAuthentication();
			void PostAuthentication();
			bool ClientSetsAccountInfo{get;}
			string CurrentUserName{get;}
			void Initialize();
			void BeforeLoginStart();
			/// <summary>
			/// Receives the raw text box contents; the returned code picks the dialog and the focus
			/// reset in this form's HandleAction.
			/// </summary>
			HandleActionCode HandleAction (string username, string password);

			void NavigateWebLogin();
			void NavigatePreviouslyLoggedIn();
			bool IsMoreInfoVisible{get;}
			bool IsKpkIprApplication { get; }
			
		}
		/// <summary>
		/// The later names are aliases holding the same underlying value as an earlier member, so
		/// for example AuthenticationError equals LoginFailed and lands in the same switch case in
		/// HandleAction.
		/// </summary>
		public enum HandleActionCode {BlankPasswordOrUserName, LoginFailed, LoginSucceeded, InvalidUserName, InvalidPassword, InvalidUserNameOrPassword, ConnectionFailed,
			UserNameMaxTries, NameAndPasswordInvalid = InvalidUserNameOrPassword, AuthenticationError = LoginFailed, KeyGeneratedSuccessfully = LoginSucceeded,
			PasswordInvalid = InvalidPassword, UserNameInvalid = InvalidUserName, ConnectionFailure = ConnectionFailed};
		/// <summary>
		/// Casts the base Controller to IController. When no controller is set and DebugMode is on,
		/// one DummyController is created on first use and reused after that. Otherwise, a
		/// Controller that does not implement IController gives null through the as cast.
		/// </summary>
		protected IController MyController
		{
			get
			{
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null) _dummy = new DummyController(null);
                    return _dummy as IController;
                }
				return Controller as IController;
			}
		}

		// System control variables
		private System.ComponentModel.Container components;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		private System.Windows.Forms.TextBox textBoxUsername;
		private TransparentLabel labelUsername;
		private TransparentLabel labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		/// <summary>
		/// Set by TextBoxGotFocus; TextBoxLostFocus sends focus back here when neither text box is
		/// focused.
		/// </summary>
		private System.Windows.Forms.Control _lastFocussedTextBox;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox focusArrow;
		/// <summary>
		/// Records which text box the arrow sits beside; set in dataField_Enter and reset to the
		/// username box on activation.
		/// </summary>
		private System.Windows.Forms.TextBox focusBox;
		protected Velneto.PM.Views.Keyboards.KeyboardEmulator _keyboard;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton _loginButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _loginButtonLabel;
        private DummyController _dummy;
		private TransparentLabel MoreInfo_Label;

        private ViewSettings mViewSettings;

		public FormFileInputIPRInstructions(ViewSettings viewSettings) : base (viewSettings)
		{
            mViewSettings = viewSettings;
			InitializeComponent();
			// These two settings must follow InitializeComponent, which creates _keyboard and sets
			// IsReturnVisible to true and SecureLogging to false; set any earlier, they would fail
			// or be overwritten.
			_keyboard.IsReturnVisible = false;
			_keyboard.SecureLogging = true;
			_logger = new LoggingHelper("FormFileInputIPRInstructions");
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPassword = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.focusArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._keyboard = new Velneto.PM.Views.Keyboards.KeyboardEmulator();
            this._loginButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._loginButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MoreInfo_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxUsername.Location = new System.Drawing.Point(213, 198);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(282, 29);
            this.textBoxUsername.TabIndex = 7;
            this.textBoxUsername.Tag = "username";
            this.textBoxUsername.Enter += new System.EventHandler(this.dataField_Enter);
            this.textBoxUsername.Leave += new System.EventHandler(this.dataField_Leave);
            // 
            // labelUsername
            // 
            this.labelUsername.DatabaseKey = null;
            this.labelUsername.Font = new System.Drawing.Font("Arial", 10F);
            this.labelUsername.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.labelUsername.ForeColor = System.Drawing.Color.White;
            this.labelUsername.IdentifierForControl = null;
            this.labelUsername.Location = new System.Drawing.Point(220, 171);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(279, 27);
            this.labelUsername.StaticContentControl = true;
            this.labelUsername.TabIndex = 8;
            this.labelUsername.Text = "Username";
            this.labelUsername.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelUsername.TextAlignLocked = false;
            this.labelUsername.TextColorKey = null;
            this.labelUsername.TextDatabaseKey = null;
            this.labelUsername.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.labelUsername.TextMargin = 0;
            this.labelUsername.TextOpacity = 255;
            this.labelUsername.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelUsername.TextUseParentText = true;
            this.labelUsername.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPassword
            // 
            this.labelPassword.DatabaseKey = null;
            this.labelPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPassword.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.labelPassword.ForeColor = System.Drawing.Color.White;
            this.labelPassword.IdentifierForControl = null;
            this.labelPassword.Location = new System.Drawing.Point(220, 255);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(276, 27);
            this.labelPassword.StaticContentControl = true;
            this.labelPassword.TabIndex = 10;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelPassword.TextAlignLocked = false;
            this.labelPassword.TextColorKey = null;
            this.labelPassword.TextDatabaseKey = null;
            this.labelPassword.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.labelPassword.TextMargin = 0;
            this.labelPassword.TextOpacity = 255;
            this.labelPassword.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPassword.TextUseParentText = true;
            this.labelPassword.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPassword.Location = new System.Drawing.Point(213, 282);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(282, 29);
            this.textBoxPassword.TabIndex = 9;
            this.textBoxPassword.Tag = "password";
            this.textBoxPassword.Enter += new System.EventHandler(this.dataField_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.dataField_Leave);
            // 
            // focusArrow
            // 
            this.focusArrow.DatabaseKey = "Common.TabArrowB";
            this.focusArrow.Location = new System.Drawing.Point(191, 193);
            this.focusArrow.Name = "focusArrow";
            this.focusArrow.Size = new System.Drawing.Size(20, 43);
            this.focusArrow.TabIndex = 74;
            this.focusArrow.TabStop = false;
            // 
            // _keyboard
            // 
            this._keyboard.BackgroundDatabaseKey = "FormEditAddText.KeyboardBack";
            this._keyboard.IsReturnVisible = true;
            this._keyboard.Location = new System.Drawing.Point(0, 399);
            this._keyboard.Name = "_keyboard";
            this._keyboard.SecureLogging = false;
            this._keyboard.Size = new System.Drawing.Size(1024, 355);
            this._keyboard.TabIndex = 76;
            this._keyboard.TabStop = false;
            // 
            // _loginButton
            // 
            this._loginButton.DatabaseKey = "EnterButton.Big";
            this._loginButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Filler;
            this._loginButton.Hilighted = false;
            this._loginButton.IdentifierForControl = null;
            this._loginButton.Location = new System.Drawing.Point(533, 174);
            this._loginButton.Name = "_loginButton";
            this._loginButton.SecureLogging = false;
            this._loginButton.Size = new System.Drawing.Size(104, 104);
            this._loginButton.StaticContentControl = true;
            this._loginButton.TabIndex = 79;
            this._loginButton.TabStop = false;
            this._loginButton.Text = null;
            this._loginButton.TextAlignLocked = false;
            this._loginButton.TextColorKey = null;
            this._loginButton.TextDatabaseKey = null;
            this._loginButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Filler;
            this._loginButton.TextMargin = 0;
            this._loginButton.TextOpacity = 255;
            this._loginButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._loginButton.TextUseParentText = false;
            this._loginButton.Trimming = System.Drawing.StringTrimming.Word;
            this._loginButton.Click += new System.EventHandler(this._loginButton_Click);
            // 
            // _loginButtonLabel
            // 
            this._loginButtonLabel.DatabaseKey = "EnterButton.Label";
            this._loginButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._loginButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._loginButtonLabel.ForeColor = System.Drawing.Color.White;
            this._loginButtonLabel.IdentifierForControl = null;
            this._loginButtonLabel.Location = new System.Drawing.Point(514, 279);
            this._loginButtonLabel.Name = "_loginButtonLabel";
            this._loginButtonLabel.Size = new System.Drawing.Size(142, 55);
            this._loginButtonLabel.StaticContentControl = true;
            this._loginButtonLabel.TabIndex = 80;
            this._loginButtonLabel.Text = "label";
            this._loginButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._loginButtonLabel.TextAlignLocked = false;
            this._loginButtonLabel.TextColorKey = null;
            this._loginButtonLabel.TextDatabaseKey = "EnterButton.Label";
            this._loginButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
            this._loginButtonLabel.TextMargin = 0;
            this._loginButtonLabel.TextOpacity = 255;
            this._loginButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._loginButtonLabel.TextUseParentText = true;
            this._loginButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // MoreInfo_Label
            // 
            this.MoreInfo_Label.DatabaseKey = "MoreInfo";
            this.MoreInfo_Label.Font = new System.Drawing.Font("Arial", 10F);
            this.MoreInfo_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.MoreInfo_Label.ForeColor = System.Drawing.Color.White;
            this.MoreInfo_Label.IdentifierForControl = null;
            this.MoreInfo_Label.Location = new System.Drawing.Point(18, 94);
            this.MoreInfo_Label.Name = "MoreInfo_Label";
            this.MoreInfo_Label.Size = new System.Drawing.Size(777, 70);
            this.MoreInfo_Label.StaticContentControl = true;
            this.MoreInfo_Label.TabIndex = 81;
            this.MoreInfo_Label.Text = "label";
            this.MoreInfo_Label.TextAlignLocked = false;
            this.MoreInfo_Label.TextColorKey = null;
            this.MoreInfo_Label.TextDatabaseKey = "MoreInfo";
            this.MoreInfo_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.MoreInfo_Label.TextMargin = 0;
            this.MoreInfo_Label.TextOpacity = 255;
            this.MoreInfo_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreInfo_Label.TextUseParentText = true;
            this.MoreInfo_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormFileInputIPRInstructions
            // 
            this.AcceptButton = this._loginButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.MoreInfo_Label);
            this.Controls.Add(this._keyboard);
            this.Controls.Add(this.focusArrow);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.textBoxUsername);
            this.Controls.Add(this._loginButtonLabel);
            this.Controls.Add(this._loginButton);
            this.MessageTextKey = "FormFileInputIPRInstructions.Message";
            this.Name = "FormFileInputIPRInstructions";
            this.ShowInTaskbar = false;
            this.Text = "FormFileInputIPRInstructions";
            this.Controls.SetChildIndex(this._loginButton, 0);
            this.Controls.SetChildIndex(this._loginButtonLabel, 0);
            this.Controls.SetChildIndex(this.textBoxUsername, 0);
            this.Controls.SetChildIndex(this.labelUsername, 0);
            this.Controls.SetChildIndex(this.textBoxPassword, 0);
            this.Controls.SetChildIndex(this.labelPassword, 0);
            this.Controls.SetChildIndex(this.focusArrow, 0);
            this.Controls.SetChildIndex(this._keyboard, 0);
            this.Controls.SetChildIndex(this.MoreInfo_Label, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        //the 'tag' parameter in those boxes is there so we know which one to put the arrow image in front of
        private void dataField_Enter(object sender, EventArgs e)
        {
            focusArrow.Visible = true;
            Control box = (Control)sender;
            // Centres the arrow vertically on the box with integer division: for the username box
            // at Top 198 and height 29 and an arrow 43 high, Top becomes 198 + 14 - 21 = 191.
            focusArrow.Top = box.Top + (box.Size.Height / 2) - (focusArrow.Size.Height / 2);
            // The designer sets Tag to "username" or "password"; any tag other than username,
            // compared case-insensitively, is treated as the password box.
            if (box.Tag.ToString().ToLower().Equals("username"))
            {
                focusBox = textBoxUsername;
                textBoxUsername.Focus();
            }
            else
            {
                focusBox = textBoxPassword;
                textBoxPassword.Focus();
            }
        }
        private void dataField_Leave(object sender, EventArgs e)
        {
        }

        private void TextBoxLostFocus(object sender, EventArgs e)
        {
            // Runs on Leave of either box once KioskViewActivated has attached it; if focus went
            // to neither box, it returns to the last box entered.
            if( textBoxUsername.Focused == false && textBoxPassword.Focused == false)
            {
                _lastFocussedTextBox.Focus();
                return;
            }
        }

        private void TextBoxGotFocus(object sender, EventArgs e)
        {
            _lastFocussedTextBox = (Control)sender;
        }
		private void _loginButton_Click(object sender, EventArgs e)
		{
			// _loginButton is also the form's AcceptButton, so pressing Enter takes this same
			// path.
			HandleAction();
		}

        /// <summary>
        /// This private method uses the KioskMessageBox to display the messages/alerts in a standard format.
        /// </summary>
        /// <param name="err">message to be displayed on the dialog box</param>
        protected void DisplayAlertDlg(string err)
        {	
            // err is a text database key, not display text. ShowDialog is modal, so the caller's
            // focus changes run only after the user dismisses the alert.
            KioskMessageBox alert = new KioskMessageBox();
            alert.TextColor = Color.White;
            alert.LabelDatabaseKeys = "Common.OK";
            alert.ButtonDatabaseKeys = "Dialog.Button.OK";
            alert.MessageDatabaseKey = err;
            alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
            alert.ShowDialog();
            alert.Dispose();
            alert = null;
        }

        public override ViewChange InitializeKioskFormView()
        {
            // Both early exits return AbortPageLoad and skip BeforeLoginStart.
            // IsPreviouslyLoggedIn is only consulted when the client does set account info.
            ViewChange returnVal = ViewChange.NormalProcessing;
           
            MyController.Initialize();
            if(MyController.ClientSetsAccountInfo == false)
            {
                returnVal = ViewChange.AbortPageLoad;
                MyController.NavigateWebLogin();
            }
            else if (MyController.IsPreviouslyLoggedIn)
            {
                returnVal = ViewChange.AbortPageLoad;
                MyController.NavigatePreviouslyLoggedIn();
            }
            if (returnVal == ViewChange.NormalProcessing)
            {
                MyController.BeforeLoginStart();
            }
            return returnVal;
        }
        public virtual void KioskViewActivated()
        {
            // EnteringForm runs before the network check, so it is called even when the form then
            // leaves straight away.
            MyController.EnteringForm(mViewSettings);
			if (MyController.IsNetworkConnected == false)
			{
				string methodName = "KioskViewActivated";
				LoggingHelper logger = new LoggingHelper("FormFileInputIPRInstructions");
				logger.LogErr(methodName + " - network is disconnected.");

				KioskMessageBox alert = new KioskMessageBox();
				alert.TextColor = Color.White;
				alert.LabelDatabaseKeys = "Common.OK";
				alert.ButtonDatabaseKeys = "Dialog.Button.OK";
				alert.MessageDatabaseKey = "Network.Disconnected";
				alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
				alert.ShowDialog();
				alert.Dispose();
				alert = null;
			    // For the KPK workflow the network error comes first, since no authentication has taken place.
			    if (MyController.IsKpkIprApplication)
			    {
			        HandleStartOver();
			    }
			    else
			    {
			        HandlePrevious();
			    }
			    // Returns before any text keys, field values or focus handlers are set up.
			    return;
			}

            // Audio, message, button and username label keys are suffixed with the controller's
            // device identifier so each device looks up its own strings; the password label key is
            // shared across devices.
            AudioKey = "FormFileInputIPRInstructions.Audio." + MyController.CurrentDeviceIdentifier;
            MessageTextKey = "FormFileInputIPRInstructions.Message." + MyController.CurrentDeviceIdentifier;
            _loginButtonLabel.TextDatabaseKey = "FormFileInputIPRInstructions.EnterLabel." + MyController.CurrentDeviceIdentifier;
            labelUsername.TextDatabaseKey = "FormFileInputIPRInstructions.UserNameLabel." + MyController.CurrentDeviceIdentifier;            
            labelPassword.TextDatabaseKey = "Setup.CLO.Password";
            
            MoreInfo_Label.Visible = MyController.IsMoreInfoVisible; 
            MoreInfo_Label.TextDatabaseKey = "FormFileInputIPRInstructions.MoreInfo." + MyController.CurrentDeviceIdentifier;
            
            PlayAudio();
            ButtonPlatformVisible = false;
            // Each activation clears the password, refills the username from the controller and
            // resets the focus tracking to the username box.
            focusBox = textBoxUsername;
            _lastFocussedTextBox = textBoxUsername;
            textBoxUsername.Text = MyController.CurrentUserName;
            textBoxPassword.Text = "";
            textBoxUsername.Focus();
            // These handlers are added on every activation, alongside the dataField_Enter and
            // dataField_Leave handlers wired by the designer.
            textBoxPassword.Enter += new EventHandler(TextBoxGotFocus);
            textBoxPassword.Leave += new EventHandler(TextBoxLostFocus);
            textBoxUsername.Enter += new EventHandler(TextBoxGotFocus);
            textBoxUsername.Leave += new EventHandler(TextBoxLostFocus);

        }

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            // Always false; the graphic and text keys are still passed through from the
            // controller.
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return MyController.ActionButtonKey; }
        }

        public string ActionTextKey
        {
            get { return MyController.ActionLabelKey; }
        }
        #endregion


        public override void HandleAction()
        {
            // The text is passed untrimmed; deciding whether a field is blank is left to the
            // controller.
            HandleActionCode code = MyController.HandleAction(textBoxUsername.Text, textBoxPassword.Text);

            // map error codes to dialogs for display
            switch(code)
            {
                // Most failures clear the password and select the whole username so it can be
                // retyped at once; InvalidPassword and ConnectionFailed instead focus the password
                // box and keep the username.
                case HandleActionCode.BlankPasswordOrUserName:
                    DisplayAlertDlg("FormFileInputIPRInstructions.InvalidNameAndOrPassword." + MyController.CurrentDeviceIdentifier);
                    textBoxPassword.Text = string.Empty;
                    textBoxUsername.Focus();
                    textBoxUsername.SelectAll();
                    break;

                case HandleActionCode.LoginFailed:
                    // Unlike the blank, invalid-name and connection messages, this key has no
                    // device suffix, so every device shares it.
                    DisplayAlertDlg("FormFileInputIPRInstructions.AuthenticationError");
                    textBoxPassword.Text = string.Empty;
                    textBoxUsername.Focus();
                    textBoxUsername.SelectAll();
                    break;
                case HandleActionCode.LoginSucceeded:
                    // Only a successful login reaches the base class's action handling; every
                    // other case keeps the user on this form.
                    base.HandleAction();
                	break;
                case HandleActionCode.InvalidPassword:
                    DisplayAlertDlg("FormFileInputIPRInstructions.InvalidPassword");
                    textBoxPassword.Text = string.Empty;
                    textBoxPassword.Focus();
                	break;

				case HandleActionCode.InvalidUserName:
					DisplayAlertDlg("FormFileInputIPRInstructions.InvalidUserName."+MyController.CurrentDeviceIdentifier);
					textBoxPassword.Text = string.Empty;
					textBoxUsername.Focus();
					textBoxUsername.SelectAll();
					break;

				case HandleActionCode.InvalidUserNameOrPassword:
					DisplayAlertDlg("FormFileInputIPRInstructions.InvalidNameAndOrPassword."+MyController.CurrentDeviceIdentifier);
					textBoxPassword.Text = string.Empty;
					textBoxUsername.Focus();
					textBoxUsername.SelectAll();
                	break;

				case HandleActionCode.ConnectionFailed:
					DisplayAlertDlg("FormFileInputIPRInstructions.ConnectionFailed."+MyController.CurrentDeviceIdentifier);
					textBoxPassword.Text = string.Empty;
					textBoxPassword.Focus();
                	break;

				case HandleActionCode.UserNameMaxTries:
					// Reuses the generic authentication-error message rather than a distinct
					// max-tries key.
					DisplayAlertDlg("FormFileInputIPRInstructions.AuthenticationError");
					textBoxPassword.Text = string.Empty;
					textBoxUsername.Focus();
					textBoxUsername.SelectAll();
					break;
                // Aliases never reach here because they equal named cases; only a value outside
                // the declared members, such as an integer cast to the enum, throws.
                default:
                	throw new Exception("Unknown HandleActionCode value encountered: " + code.ToString());
            }
        }
    }
}
