/*
 * Runs a kiosk login screen that collects a username and password through an on-screen keyboard
 * and passes them to a controller, which authenticates them. When the form is first activated,
 * InitializeKioskFormView may navigate away at once. KioskViewActivated checks the network, picks
 * text keys by device identifier, fills in the stored username and wires the focus-tracking
 * handlers. The login button (also the form's AcceptButton) calls HandleAction, which maps the
 * controller's result code to an alert dialog or to forward navigation. The fields focusBox and
 * _lastFocussedTextBox record which text box was entered last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
    public class FormFileInputIPRInstructionsXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        
        #region Class Data Members & Props

        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private System.Windows.Forms.TextBox textBoxUsername;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelUsername;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox focusArrow;
        private System.Windows.Forms.TextBox focusBox;
        protected Velneto.PM.Views.Keyboards.KeyboardEmulatorXL _keyboard;
        private DummyController _dummy;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MoreInfo_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton _loginButton;
        /// <summary>
        /// Kept from the constructor so that KioskViewActivated can pass it to the controller's
        /// EnteringForm on every activation.
        /// </summary>
        private ViewSettings mViewSettings;

        /// <summary>
        /// With no controller attached and the base DebugMode set, a DummyController is created on
        /// first use and then reused. Otherwise the attached Controller is cast with "as", which
        /// gives null if it does not implement the interface.
        /// </summary>
        protected FormFileInputIPRInstructions.IController MyController
        {
            get
            {
                if (this.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new DummyController((Navigator)null);
                    }
                    return (object)this._dummy as FormFileInputIPRInstructions.IController;
                }
                return this.Controller as FormFileInputIPRInstructions.IController;
            }
        }
        #endregion 

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="viewSettings"></param>
		public FormFileInputIPRInstructionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            mViewSettings = viewSettings;
            // The designer code sets IsReturnVisible to true and SecureLogging to false on the
            // keyboard, and _keyboard is null before this call, so the two overrides below must
            // come after it.
            InitializeComponent();

            _keyboard.IsReturnVisible = false;
            _keyboard.SecureLogging = true;

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormFileInputIPRInstructionsXL");
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

        /// <summary>
        /// The Tag values "username" and "password" decide which box dataField_Enter treats as
        /// entered. Each SetChildIndex(x, 0) moves that control to the front, so the last call
        /// leaves _keyboard on top of the z-order. AcceptButton routes the Enter key to the login
        /// button's Click handler.
        /// </summary>
        private void InitializeComponent()
		{
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPassword = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.focusArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._keyboard = new Velneto.PM.Views.Keyboards.KeyboardEmulatorXL();
            this.MoreInfo_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._loginButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxUsername.Location = new System.Drawing.Point(762, 289);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(388, 29);
            this.textBoxUsername.TabIndex = 7;
            this.textBoxUsername.Tag = "username";
            this.textBoxUsername.Enter += new System.EventHandler(this.dataField_Enter);
            this.textBoxUsername.Leave += new System.EventHandler(this.dataField_Leave);
            // 
            // labelUsername
            // 
            this.labelUsername.DatabaseKey = null;
            this.labelUsername.Font = new System.Drawing.Font("Arial", 10F);
            this.labelUsername.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OnScreenKeyboardSetup;
            this.labelUsername.ForeColor = System.Drawing.Color.White;
            this.labelUsername.IdentifierForControl = null;
            this.labelUsername.Location = new System.Drawing.Point(762, 259);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(388, 27);
            this.labelUsername.StaticContentControl = true;
            this.labelUsername.TabIndex = 8;
            this.labelUsername.Text = "Username";
            this.labelUsername.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelUsername.TextAlignLocked = false;
            this.labelUsername.TextColorKey = "Form.SmallButtonLabel";
            this.labelUsername.TextDatabaseKey = null;
            this.labelUsername.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OnScreenKeyboardSetup;
            this.labelUsername.TextMargin = 0;
            this.labelUsername.TextOpacity = ((byte)(255));
            this.labelUsername.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelUsername.TextUseParentText = true;
            this.labelUsername.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPassword
            // 
            this.labelPassword.DatabaseKey = null;
            this.labelPassword.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPassword.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OnScreenKeyboardSetup;
            this.labelPassword.ForeColor = System.Drawing.Color.White;
            this.labelPassword.IdentifierForControl = null;
            this.labelPassword.Location = new System.Drawing.Point(762, 407);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(388, 27);
            this.labelPassword.StaticContentControl = true;
            this.labelPassword.TabIndex = 10;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelPassword.TextAlignLocked = false;
            this.labelPassword.TextColorKey = "Form.SmallButtonLabel";
            this.labelPassword.TextDatabaseKey = null;
            this.labelPassword.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OnScreenKeyboardSetup;
            this.labelPassword.TextMargin = 0;
            this.labelPassword.TextOpacity = ((byte)(255));
            this.labelPassword.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPassword.TextUseParentText = true;
            this.labelPassword.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPassword.Location = new System.Drawing.Point(762, 442);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(388, 29);
            this.textBoxPassword.TabIndex = 9;
            this.textBoxPassword.Tag = "password";
            this.textBoxPassword.Enter += new System.EventHandler(this.dataField_Enter);
            this.textBoxPassword.Leave += new System.EventHandler(this.dataField_Leave);
            // 
            // focusArrow
            // 
            this.focusArrow.DatabaseKey = "Common.TabArrowB";
            this.focusArrow.IdentifierForControl = "Common.TabArrowB";
            this.focusArrow.Location = new System.Drawing.Point(733, 285);
            this.focusArrow.Name = "focusArrow";
            this.focusArrow.Size = new System.Drawing.Size(20, 43);
            this.focusArrow.StaticContentControl = false;
            this.focusArrow.TabIndex = 74;
            this.focusArrow.TabStop = false;
            // 
            // _keyboard
            // 
            this._keyboard.BackgroundDatabaseKey = "FormEditAddText.KeyboardBack";
            this._keyboard.IsReturnVisible = true;
            this._keyboard.Location = new System.Drawing.Point(20, 612);
            this._keyboard.Name = "_keyboard";
            this._keyboard.SecureLogging = false;
            this._keyboard.Size = new System.Drawing.Size(1880, 449);
            this._keyboard.TabIndex = 76;
            this._keyboard.TabSpaceOverride = false;
            this._keyboard.TabStop = false;
            // 
            // MoreInfo_Label
            // 
            this.MoreInfo_Label.DatabaseKey = "MoreInfo";
            this.MoreInfo_Label.Font = new System.Drawing.Font("Arial", 10F);
            this.MoreInfo_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OnScreenKeyboardSetup;
            this.MoreInfo_Label.ForeColor = System.Drawing.Color.White;
            this.MoreInfo_Label.IdentifierForControl = null;
            this.MoreInfo_Label.Location = new System.Drawing.Point(205, 117);
            this.MoreInfo_Label.Name = "MoreInfo_Label";
            this.MoreInfo_Label.Size = new System.Drawing.Size(1024, 70);
            this.MoreInfo_Label.StaticContentControl = true;
            this.MoreInfo_Label.TabIndex = 81;
            this.MoreInfo_Label.Text = "label";
            this.MoreInfo_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MoreInfo_Label.TextAlignLocked = false;
            this.MoreInfo_Label.TextColorKey = null;
            this.MoreInfo_Label.TextDatabaseKey = "MoreInfo";
            this.MoreInfo_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OnScreenKeyboardSetup;
            this.MoreInfo_Label.TextMargin = 0;
            this.MoreInfo_Label.TextOpacity = ((byte)(255));
            this.MoreInfo_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreInfo_Label.TextUseParentText = true;
            this.MoreInfo_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _loginButton
            // 
            this._loginButton.DatabaseKey = "EnterButton.Big";
            this._loginButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Number;
            this._loginButton.Hilighted = false;
            this._loginButton.IdentifierForControl = null;
            this._loginButton.Location = new System.Drawing.Point(1680, 648);
            this._loginButton.Name = "_loginButton";
            this._loginButton.SecureLogging = false;
            this._loginButton.Size = new System.Drawing.Size(100, 106);
            this._loginButton.StaticContentControl = true;
            this._loginButton.TabIndex = 82;
            this._loginButton.Text = "_loginButton";
            this._loginButton.TextAlignLocked = false;
            this._loginButton.TextColorKey = null;
            this._loginButton.TextDatabaseKey = null;
            this._loginButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Number;
            this._loginButton.TextMargin = 0;
            this._loginButton.TextOpacity = ((byte)(255));
            this._loginButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._loginButton.TextUseParentText = false;
            this._loginButton.Trimming = System.Drawing.StringTrimming.Word;
            this._loginButton.UseVisualStyleBackColor = true;
            this._loginButton.Click += new System.EventHandler(this._loginButton_Click);
            // 
            // FormFileInputIPRInstructionsXL
            // 
            this.AcceptButton = this._loginButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._keyboard);
            this.Controls.Add(this._loginButton);
            this.Controls.Add(this.MoreInfo_Label);
            this.Controls.Add(this.focusArrow);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelUsername);
            this.Controls.Add(this.textBoxUsername);
            this.MessageTextKey = "FormFileInputIPRInstructions.Message";
            this.Name = "FormFileInputIPRInstructionsXL";
            this.ScreenTitleTextKey = "FormFileInputIPRInstructionsXL.ScreenTitle";
            this.ShowInTaskbar = false;
            this.Text = "FormFileInputIPRInstructionsXL";
            this.Controls.SetChildIndex(this.textBoxUsername, 0);
            this.Controls.SetChildIndex(this.labelUsername, 0);
            this.Controls.SetChildIndex(this.textBoxPassword, 0);
            this.Controls.SetChildIndex(this.labelPassword, 0);
            this.Controls.SetChildIndex(this.focusArrow, 0);
            this.Controls.SetChildIndex(this.MoreInfo_Label, 0);
            this.Controls.SetChildIndex(this._loginButton, 0);
            this.Controls.SetChildIndex(this._keyboard, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// On click of the textbox, selects the textbox and displays a focus arrow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataField_Enter(object sender, EventArgs e)
        {
            focusArrow.Visible = true;

            // Both text boxes share this handler, so the sender decides which box the arrow moves
            // to.
            Control c = (Control)sender;
            // Centres the arrow on the box using integer halves. For the username box: 289 + 29/2
            // - 43/2 = 289 + 14 - 21 = 282. For the password box: 442 + 14 - 21 = 435.
            focusArrow.Top = c.Top + c.Size.Height / 2 - focusArrow.Size.Height / 2;
            // The tag is compared case-insensitively, and any tag other than "username" selects
            // the password box.
            if (c.Tag.ToString().ToLower().Equals("username"))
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

        /// <summary>
        /// Performs the action on lost focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataField_Leave(object sender, EventArgs e)
        {
            // Empty 
        }

        /// <summary>
        /// Set by TextBoxGotFocus and first set to the username box in KioskViewActivated, so it
        /// holds a box before either focus handler runs.
        /// </summary>
        private Control _lastFocussedTextBox;

        /// <summary>
        /// Wired in KioskViewActivated rather than in the designer code, so focus tracking starts
        /// only once the view has been activated.
        /// </summary>
        private void TextBoxLostFocus(object sender, System.EventArgs e)
        {
            if (!(textBoxUsername.Focused) && !(textBoxPassword.Focused))
            {
                // when focus is lost to a non-textbox control such as on
                // screen keyboards, show the caret in the last focussed textbox
                this._lastFocussedTextBox.Focus();
            }
        }

        private void TextBoxGotFocus(object sender, System.EventArgs e)
        {
            // The sender is always one of the two text boxes, because only they have this handler
            // attached.
            this._lastFocussedTextBox = (Control)sender;
        }

        /// <summary>
        /// Runs for both a tap on the button and the Enter key, because the button is the form's
        /// AcceptButton.
        /// </summary>
        private void _loginButton_Click(object sender, EventArgs e)
        {
            HandleAction();
        }
	    #endregion

        #region Correction Displays Management

        /// <summary>
        /// Displays an alert dialog when the login or password are incorrect
        /// </summary>
        /// <param name="err">Key to the error message</param>
        protected void DisplayAlertDlg(string err)
        {
            // The dialog is modal, so the callers clear and refocus the fields only after the user
            // dismisses it. It is disposed right after it closes.
            KioskMessageBoxXL kbox = new KioskMessageBoxXL();
            kbox.TextColor = Color.White;
            kbox.LabelDatabaseKeys = "Common.OK";
            kbox.ButtonDatabaseKeys = "Dialog.Button.OK";
            kbox.MessageDatabaseKey = err;
            kbox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kbox.ShowDialog();
            kbox.Dispose();
            kbox = null;

            return;
        }
        #endregion 

        #region Kiosk View Transition
        /// <summary>
        /// Called by Navigator once on a form activation and not on a form return
        /// </summary>
        /// <returns></returns>
        public override ViewChange InitializeKioskFormView()
        {
            // Return means staying on this form. Initialize runs before any controller flag is
            // read.
            ViewChange err = ViewChange.Return;
            MyController.Initialize();
            // This check comes first, so IsPreviouslyLoggedIn is only consulted when the client
            // sets the account info.
            if (!MyController.ClientSetsAccountInfo)
            {
                err = ViewChange.Navigate;
                MyController.NavigateWebLogin();
            }
            else if (MyController.IsPreviouslyLoggedIn)
            {
                err = ViewChange.Navigate;
                MyController.NavigatePreviouslyLoggedIn();
            }
            // BeforeLoginStart runs only when neither redirect happened, that is, when the login
            // fields will actually be shown.
            if (err == ViewChange.Return)
            {
                MyController.BeforeLoginStart();
            }
            return err;
        }

        /// <summary>
        /// Called when view is activated
        /// </summary>
        public virtual void KioskViewActivated()
        {
            // Called before the network check, so it runs even when the view leaves again at once.
            MyController.EnteringForm(mViewSettings);

            if (!MyController.IsNetworkConnected)
            {
                Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormFileInputIPRInstructionsXL");
                logger.LogErr("KioskViewActivated - network is disconnected.");

                KioskMessageBoxXL kbox = new KioskMessageBoxXL();
                kbox.TextColor = Color.White;
                kbox.LabelDatabaseKeys = "Common.OK";
                kbox.ButtonDatabaseKeys = "Dialog.Button.OK";
                kbox.MessageDatabaseKey = "Network.Disconnected";
                kbox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                kbox.ShowDialog();
                kbox.Dispose();
                kbox = null;

                // After the disconnection alert, the user is sent either to the start or back one
                // screen, depending on the application type.
                if (MyController.IsKpkIprApplication)
                {
                    HandleStartOver();
                }
                else
                {
                    HandlePrevious();
                }

                // Returning here skips the text-key setup and the focus-handler wiring below.
                return;
            }

            // These text keys end with the device identifier, so each device type gets its own
            // audio, message, username label and more-info text. The password label key is the
            // same for every device.
            this.AudioKey = "FormFileInputIPRInstructions.Audio." + this.MyController.CurrentDeviceIdentifier;
            this.MessageTextKey = "FormFileInputIPRInstructions.Message." + this.MyController.CurrentDeviceIdentifier;
            this.labelUsername.TextDatabaseKey = "FormFileInputIPRInstructions.UserNameLabel." + this.MyController.CurrentDeviceIdentifier;
            this.labelPassword.TextDatabaseKey = "Setup.CLO.Password";

            this.MoreInfo_Label.Visible = this.MyController.IsMoreInfoVisible;
            this.MoreInfo_Label.TextDatabaseKey = "FormFileInputIPRInstructions.MoreInfo." + this.MyController.CurrentDeviceIdentifier;

            this.focusBox = this.textBoxUsername;

            // Display the current username.  The password will be an empty box.
            this._lastFocussedTextBox = textBoxUsername;

            // The username is filled in from the controller, and the password is always cleared on
            // entry.
            this.textBoxUsername.Text = this.MyController.CurrentUserName;
            this.textBoxPassword.Text = "";

            this.textBoxUsername.Focus();

            // Added with += on every activation.
            textBoxPassword.Enter += new EventHandler(TextBoxGotFocus);
            textBoxPassword.Leave += new EventHandler(TextBoxLostFocus);
            textBoxUsername.Enter += new EventHandler(TextBoxGotFocus);
            textBoxUsername.Leave += new EventHandler(TextBoxLostFocus);
        }
        #endregion

        #region Action properties
        /// <summary>
        /// Control properties. Controls visibility of the Navigation Action.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the key to the database value for the source graphic.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// Gets the key to the database value for the action text.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                // The action text, like the screen text, varies by device identifier.
                return "FormFileInputIPRInstructions.EnterLabel." + this.MyController.CurrentDeviceIdentifier;
            }
        }
        #endregion

        /// <summary>
        /// Validates the username and password.
        /// If both are valid, Handle Action is fired.
        /// Otherwise, a dialog box is displayed depending on the type of invalid answer
        /// </summary>
        public override void HandleAction()
        {
            // The raw text of both boxes is passed with no trimming. Only KeyGeneratedSuccessfully
            // lets the base class move on. Every failure code shows an alert, clears the password
            // and keeps the user on this form.
            FormFileInputIPRInstructions.HandleActionCode retValue = MyController.HandleAction(textBoxUsername.Text, textBoxPassword.Text);
            switch (retValue)
            {
                // Shows the same message as UserNameMaxTries. The username is selected so that new
                // typing replaces it.
                case FormFileInputIPRInstructions.HandleActionCode.NameAndPasswordInvalid:
                    {
                        DisplayAlertDlg("FormFileInputIPRInstructions.InvalidNameAndOrPassword." + MyController.CurrentDeviceIdentifier);
                        this.textBoxPassword.Text = string.Empty;
                        this.textBoxUsername.Focus();
                        this.textBoxUsername.SelectAll();
                    }
                    return;
                case FormFileInputIPRInstructions.HandleActionCode.AuthenticationError:
                    {
                        DisplayAlertDlg("FormFileInputIPRInstructions.AuthenticationError");
                        this.textBoxPassword.Text = string.Empty;
                        this.textBoxUsername.Focus();
                        this.textBoxUsername.SelectAll();
                    }
                    return;
                // The only case that leaves the form, through the base implementation.
                case FormFileInputIPRInstructions.HandleActionCode.KeyGeneratedSuccessfully:
                    {
                        base.HandleAction();
                    }
                    return;
                // The username is kept and focus goes straight to the password box for a retry.
                case FormFileInputIPRInstructions.HandleActionCode.PasswordInvalid:
                    {
                        DisplayAlertDlg("FormFileInputIPRInstructions.InvalidPassword");
                        this.textBoxPassword.Text = string.Empty;
                        this.textBoxPassword.Focus();
                    }
                    return;
                case FormFileInputIPRInstructions.HandleActionCode.UserNameInvalid:
                    {
                        DisplayAlertDlg("FormFileInputIPRInstructions.InvalidUserName." + MyController.CurrentDeviceIdentifier);
                        this.textBoxPassword.Text = string.Empty;
                        this.textBoxUsername.Focus();
                        this.textBoxUsername.SelectAll();
                    }
                    return;
                // Uses the same dialog key as NameAndPasswordInvalid, so the user cannot tell the
                // two outcomes apart.
                case FormFileInputIPRInstructions.HandleActionCode.UserNameMaxTries:
                    {
                        DisplayAlertDlg("FormFileInputIPRInstructions.InvalidNameAndOrPassword." + MyController.CurrentDeviceIdentifier);
                        this.textBoxPassword.Text = string.Empty;
                        this.textBoxUsername.Focus();
                        this.textBoxUsername.SelectAll();
                    }
                    return;
                // The credentials are left as they were apart from the cleared password, so the
                // user only has to re-enter the password and retry.
                case FormFileInputIPRInstructions.HandleActionCode.ConnectionFailure:
                    {
                        DisplayAlertDlg("FormFileInputIPRInstructions.ConnectionFailed." + MyController.CurrentDeviceIdentifier);
                        this.textBoxPassword.Text = string.Empty;
                        this.textBoxPassword.Focus();
                    }
                    return;
                // Reached for any result code that has no case above, and it stops the login with
                // an exception.
                default:
                    //
                    //  throw an exception, an unknown ???? value was encountered, we should never see this situation
                    //
                    throw new Exception("Unknown HandleActionCode value encountered: " + retValue.ToString());
            }
        }
    }
}
