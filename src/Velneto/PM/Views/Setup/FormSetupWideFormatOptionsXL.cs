/*
 * A kiosk setup screen shows and edits a wide-format print limit through a strongly typed
 * controller. When the view activates, it asks the controller for the current limit and the
 * maximum, fills the text field, and puts the maximum into the label text. The operator can type a
 * value or enter one through a numeric dialog bounded from 1 to the maximum, and only the dialog
 * path marks the controller as changed. On the Save action the text is parsed and checked against
 * 1..maximum. An invalid value shows an error and keeps the screen, while a valid one is stored
 * and saved before the base action advances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupWideFormatOptions.
	/// </summary>
	public class FormSetupWideFormatOptionsXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
		#region Private Variables
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		private TransparentLabel printLimitLabel;
		private TextField printLimitValue;
		private ImageButton popupKeyboardButton;
		/// <summary>
		/// Text key for the label. It comes from the navigator's MaxPrintTextKey attribute and
		/// falls back to a fixed key when that attribute is empty.
		/// </summary>
		private string _maxRangeText;
		#endregion Private Variables

		#region Properties
        /// <summary>
        /// Strongly typed controller for the form
        /// </summary>
        private FormSetupWideFormatOptions.IController MyController
            { get { return Controller as FormSetupWideFormatOptions.IController; } }
        #endregion Properties

        #region Fields
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// One-element argument array reused for text substitution. Slot 0 receives the maximum
        /// limit as text before each GetTextStringSubst call.
        /// </summary>
        private string[] printLimitString = new string[1];
        #endregion Fields

        #region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public FormSetupWideFormatOptionsXL(ViewSettings viewSettings) : base (viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Create our logging utility.
			//
			_logger = new LoggingHelper("FormSetupWideFormatOptionsXL");

			ButtonPlatformVisible = false;
			
			// An empty attribute leaves the MessageTextKey that InitializeComponent assigned in
			// place.
			string messageKey = viewSettings.Navigator.GetAttribute("MessageTextKey","");
			if( messageKey!= "" )
			{
				MessageTextKey = messageKey;
			}

			_maxRangeText = viewSettings.Navigator.GetAttribute("MaxPrintTextKey","");
			// if still needed it's because it wasn't set through SM.
			if( _maxRangeText=="" )
			{
				_maxRangeText = "FormSetupPrintLimit.MaxPrint";
			}
		}
		#endregion Contructors

		#region Utility Functions
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Utility Functions

		#region Implementation
		#region Windows Form Designer generated code
        private void InitializeComponent()
		{
			
			this.printLimitLabel = new TransparentLabel();
			this.printLimitValue = new TextField();
			this.popupKeyboardButton = new ImageButton();
			this.SuspendLayout();
			// 
			// printLimitLabel
			// 
			this.printLimitLabel.DatabaseKey = "";
			this.printLimitLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.printLimitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
			this.printLimitLabel.ForeColor = System.Drawing.Color.White;
			this.printLimitLabel.IdentifierForControl = null;
			this.printLimitLabel.Location = new System.Drawing.Point(44, 129);
			this.printLimitLabel.Name = "printLimitLabel";
			this.printLimitLabel.Size = new System.Drawing.Size(389, 55);
			this.printLimitLabel.StaticContentControl = true;
			this.printLimitLabel.TabIndex = 2;
			this.printLimitLabel.Text = "textlabel";
			this.printLimitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.printLimitLabel.TextAlignLocked = false;
			this.printLimitLabel.TextColorKey = null;
			this.printLimitLabel.TextDatabaseKey = "";
			this.printLimitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
			this.printLimitLabel.TextMargin = 0;
			this.printLimitLabel.TextOpacity = 255;
			this.printLimitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.printLimitLabel.TextUseParentText = true;
			this.printLimitLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// printLimitValue
			// 
			this.printLimitValue.DatabaseKey = "Setup.TextFieldSmallUp";
			this.printLimitValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.printLimitValue.ForeColor = System.Drawing.Color.White;
			this.printLimitValue.Location = new System.Drawing.Point(105, 263);
			this.printLimitValue.Name = "printLimitValue";
			this.printLimitValue.Size = new System.Drawing.Size(103, 40);
			this.printLimitValue.TabIndex = 16;
			this.printLimitValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.printLimitValue.TextAlignLocked = false;
			this.printLimitValue.TextColorKey = null;
			this.printLimitValue.TextDatabaseKey = null;
			this.printLimitValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
			this.printLimitValue.TextMargin = 5;
			this.printLimitValue.TextOpacity = 255;
			this.printLimitValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.printLimitValue.TextUseParentText = true;
			this.printLimitValue.Enter += new System.EventHandler(this.printLimitValue_Enter);
			this.printLimitValue.Leave += new System.EventHandler(this.printLimitValue_Leave);
			// 
			// popupKeyboardButton
			// 
			this.popupKeyboardButton.DatabaseKey = "Keypad.Button";
			this.popupKeyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
			this.popupKeyboardButton.Hilighted = false;
			this.popupKeyboardButton.IdentifierForControl = null;
			this.popupKeyboardButton.Location = new System.Drawing.Point(256, 238);
			this.popupKeyboardButton.Name = "popupKeyboardButton";
			this.popupKeyboardButton.SecureLogging = false;
			this.popupKeyboardButton.Size = new System.Drawing.Size(79, 79);
			this.popupKeyboardButton.StaticContentControl = true;
			this.popupKeyboardButton.TabIndex = 4;
			this.popupKeyboardButton.Text = "popupKeyboard";
			this.popupKeyboardButton.TextAlignLocked = false;
			this.popupKeyboardButton.TextColorKey = null;
			this.popupKeyboardButton.TextDatabaseKey = null;
			this.popupKeyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
			this.popupKeyboardButton.TextMargin = 0;
			this.popupKeyboardButton.TextOpacity = 255;
			this.popupKeyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.popupKeyboardButton.TextUseParentText = false;
			this.popupKeyboardButton.Trimming = System.Drawing.StringTrimming.Word;
			this.popupKeyboardButton.Click += new System.EventHandler(this.popupKeyboardButton_Click);
			// 
			// FormSetupWideFormatOptionsXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.popupKeyboardButton);
			this.Controls.Add(this.printLimitValue);
			this.Controls.Add(this.printLimitLabel);
			this.MessageTextKey = "FormSetupWideFormatOptions.Message";
			this.Name = "FormSetupWideFormatOptionsXL";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupWideFormatOptionsXL";
			this.Controls.SetChildIndex(this.printLimitLabel, 0);
			this.Controls.SetChildIndex(this.printLimitValue, 0);
			this.Controls.SetChildIndex(this.popupKeyboardButton, 0);
			this.ResumeLayout(false);
		}
		#endregion Windows Form Designer generated code
        #endregion Implementation

        #region IKioskViewTransition Members

        /// <summary>
        /// Called when the view becomes active. With no controller, the field and label keep
        /// whatever they last held.
        /// </summary>
        public void KioskViewActivated()
        {
            if (null != MyController)
            {
                // Clear first
                printLimitValue.Text = "0";
                // EnteringForm runs before the limits are read, so the values shown are the ones
                // the controller holds after it.
                MyController.EnteringForm();
                printLimitValue.Text = MyController.getPrintLimit().ToString();
                printLimitString[0] = MyController.getMaxPrintLimit().ToString();
                // For example, with a maximum of 50, slot 0 holds "50" and is substituted into the
                // text found under _maxRangeText.
                printLimitLabel.Text = _mm.GetTextStringSubst(_maxRangeText, printLimitString);
            }
        }

        #endregion IKioskViewTransition Members

        #region IKioskActionSettings Members
        public bool ActionVisible
        {
            get { return true; }
        }
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }
        public string ActionTextKey
        {
            get { return "Navigate.Save"; }
        }
        /// <summary>
        /// With no controller, validation and saving are skipped and the base action runs directly.
        /// </summary>
        public override void HandleAction()
        {
            if (null != MyController)
            {
                int maxLimit = MyController.getMaxPrintLimit();
                if (null == printLimitValue.Text || printLimitValue.Text.ToString().Equals(""))
                {
                    // An empty or null field becomes "0", which then fails the lower bound of 1
                    // below and raises the range error.
                    printLimitValue.Text = "0";
                }
                int printLimit;

                // For example, with a maximum of 20, "25" and "abc" both show the error and return
                // without advancing, while "7" is stored.
                if (!int.TryParse(printLimitValue.Text, out printLimit) || printLimit > maxLimit || printLimit < 1)
                {
                    ErrorRangeDialog();
                    return;
                }
                else
                {
                    // The limit is set before saveAllSettings so that the save includes it.
                    MyController.setPrintLimit(printLimit);
                    MyController.saveAllSettings();
                }
            }
            // Call the base impelmentation to advance to the next view
            base.HandleAction();
        }

        /// <summary>
        /// Launches the dirty prompt if modifications have been made
        /// </summary>
        protected override bool PromptForVerify()
        {
            // Returns the controller's ChangesMade flag, or false without a controller. Only
            // modifyDirtyFlag sets that flag here, and only the keypad dialog calls it.
            if (null != MyController)
            {
                if (MyController.ChangesMade == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
        #endregion IKioskActionSettings Members

        private void popupKeyboardButton_Click(object sender, System.EventArgs e)
        {
            // The dialog is bounded from 1 to the controller's current maximum. On OK its
            // limitNumber replaces the field text and the change is flagged, and on cancel the
            // event is logged; both paths dispose the dialog.
            DialogSetupPrintLimitEnterNumberXL numberInputDialog
                 = new DialogSetupPrintLimitEnterNumberXL((1),
                    MyController.getMaxPrintLimit());
            if (numberInputDialog.ShowDialog() == DialogResult.OK)
            {
                printLimitValue.Text = numberInputDialog.limitNumber.ToString();

                modifyDirtyFlag();
                numberInputDialog.Dispose();
                numberInputDialog = null;
                return;
            }
            numberInputDialog.Dispose();
            numberInputDialog = null;
            _logger.LogInfo("wide format print limit number input canceled by user!");
        }
        /// <summary>
        /// On focus the handler casts sender to TextBox and switches to a dark gray background with
        /// white text. The Leave handler below reverses these colors.
        /// </summary>
        private void printLimitValue_Enter(object sender, System.EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.FromArgb(72, 72, 72);
            ((TextBox)sender).ForeColor = Color.White;
        }

        private void printLimitValue_Leave(object sender, System.EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            ((TextBox)sender).ForeColor = Color.FromArgb(72, 72, 72);
        }

        private void ErrorRangeDialog()
        {
            KioskMessageBoxXL errorMessageBox = new KioskMessageBoxXL();
            errorMessageBox.LabelDatabaseKeys = "Common.OK";
            errorMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            string message = string.Empty;
            // The localized text is formatted with "1" and the current maximum as its two
            // arguments. The formatted text, not a key, is then assigned to MessageDatabaseKey.
            message = string.Format(_mm.GetTextString("FormOmsetupMain.KeepDoneOrdersOutOfRange"),
                "1", MyController.getMaxPrintLimit().ToString());
            errorMessageBox.MessageDatabaseKey = message;
            errorMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            // The dialog is shown modally and is disposed once it closes.
            errorMessageBox.ShowDialog();
            errorMessageBox.Dispose();
            errorMessageBox = null;
        }

        private void modifyDirtyFlag()
        {
            // Without a controller this does nothing.
            if (null != MyController)
            {
                MyController.ChangesMade = true;
            }
        }
    }
}
