/*
 * Setup screen where the hub-and-spoke delivery options are edited: a front-end enable toggle, a
 * radio pair choosing default or custom delivery text, and the custom text itself.
 * KioskViewActivated loads every value from the controller into the controls. Toggle and radio
 * clicks pass their new state to the controller at once. Custom text stays in the text box, is
 * edited through an on-screen keyboard, and reaches the controller only on Save. HandleAction
 * refuses to save a blank custom text while custom is selected. PromptForVerify combines the
 * controller's own change check with a comparison of the text box against unsavedText.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.HubAndSpoke;

namespace Velneto.PM.Views.HubAndSpokeXL
{
	/// <summary>
	/// Setup screen for the hub and spoke delivery options.
	/// </summary>
	public class FormHubAndSpokeDeliveryOptionsXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		private ArrayList labelControls = new ArrayList();
		private ArrayList dataControls = new ArrayList();
		private IMediaSupport	databaseAccessor = MediaSupport.Instance;
		private ImageButton keyboardButton;
		private TransparentLabel label1;
		private TextBox customText;
		/// <summary>
		/// Custom text as last loaded or handed to the controller; CheckChanges compares it with
		/// the text box to spot edits the controller has not yet received.
		/// </summary>
		private string unsavedText = "";
		private bool formUpdated = false;
        private ImageButtonWithLabel enableFrontEndButton;
        private ImageToggleButton enableDefaultTextButton;
        private ImageToggleButton enableCustomTextButton;
        private TransparentLabel transparentLabel1;
        private TextBox defaultText;
		
		private System.ComponentModel.Container components = null;

		public FormHubAndSpokeDeliveryOptionsXL(ViewSettings viewSettings) : base(viewSettings)
		{
			ButtonPlatformVisible = true;
			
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
	
		/// <summary>
		/// The as cast yields null when Controller does not implement this interface, and every
		/// call made through this property would then throw.
		/// </summary>
		private HubAndSpoke.FormHubAndSpokeDeliveryOptions.IController MyController
		{
			get
			{
				return Controller as HubAndSpoke.FormHubAndSpokeDeliveryOptions.IController;
			}
		}

        /// <summary>
        /// The user has pressed the "Save" button, indicating that any changes should be saved.
        /// Tell the Controller to save the data in the form.
        /// </summary>
        public override void HandleAction()
        {
            // The text is handed over and unsavedText updated before the blank check, so after a
            // refused save the controller already holds the text and CheckChanges no longer counts
            // it as a pending edit.
            MyController.SetCustomText(customText.Text);
            unsavedText = customText.Text;
            // Trim makes whitespace-only text count as empty: with "   " and custom selected, the
            // warning shows and neither SaveData nor the base action runs.
            if (unsavedText.Trim() == "" && enableCustomTextButton.Checked)
            {
                CustomTextDialogWarning();
                return;
            }
            MyController.SaveData();
            base.HandleAction();
        }

        private bool CheckChanges()
        {
            // Clicks report to the controller immediately, so the controller sees those changes;
            // typed text is caught only by the second comparison.
            if (MyController.CheckForChanges() == true 
                || unsavedText != customText.Text)
            {
                return true;
            }
            return false;
        }

        protected override bool PromptForVerify()
        {
            if (formUpdated || CheckChanges())
            {
                // The flag is cleared once it has caused a prompt, so it triggers at most one
                // verify.
                formUpdated = false;
                return true;
            }
            return false;
        }

        private void InitializeComponent()
        {
            this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customText = new System.Windows.Forms.TextBox();
            this.keyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.enableFrontEndButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.enableDefaultTextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableCustomTextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.defaultText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.DatabaseKey = "Setup.HubAndSpoke.Delivery.CustomTitle";
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.IdentifierForControl = null;
            this.label1.Location = new System.Drawing.Point(281, 495);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(532, 28);
            this.label1.StaticContentControl = true;
            this.label1.TabIndex = 8;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TextAlignLocked = false;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = "Setup.HubAndSpoke.Delivery.CustomTitle";
            this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = 255;
            this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customText
            // 
            this.customText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.customText.Location = new System.Drawing.Point(283, 543);
            this.customText.MaxLength = 140;
            this.customText.Multiline = true;
            this.customText.Name = "customText";
            this.customText.Size = new System.Drawing.Size(724, 115);
            this.customText.TabIndex = 9;
            this.customText.TabStop = false;
            this.customText.Text = "data1";
            // 
            // keyboardButton
            // 
            this.keyboardButton.DatabaseKey = "TED.Button";
            this.keyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
            this.keyboardButton.Hilighted = false;
            this.keyboardButton.IdentifierForControl = null;
            this.keyboardButton.Location = new System.Drawing.Point(1034, 567);
            this.keyboardButton.Name = "keyboardButton";
            this.keyboardButton.SecureLogging = false;
            this.keyboardButton.Size = new System.Drawing.Size(111, 91);
            this.keyboardButton.StaticContentControl = true;
            this.keyboardButton.TabIndex = 10;
            this.keyboardButton.TabStop = false;
            this.keyboardButton.Text = null;
            this.keyboardButton.TextAlignLocked = false;
            this.keyboardButton.TextColorKey = null;
            this.keyboardButton.TextDatabaseKey = null;
            this.keyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
            this.keyboardButton.TextMargin = 0;
            this.keyboardButton.TextOpacity = 255;
            this.keyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.TextUseParentText = false;
            this.keyboardButton.Trimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.Click += new System.EventHandler(this.keyboardButton_Click);
            // 
            // enableFrontEndButton
            // 
            this.enableFrontEndButton.ButtonClickTogglesHighlight = true;
            this.enableFrontEndButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.enableFrontEndButton.Checked = false;
            this.enableFrontEndButton.DatabaseKey = "Common.CheckBox";
            this.enableFrontEndButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.enableFrontEndButton.Hilighted = false;
            this.enableFrontEndButton.IdentifierForControl = null;
            this.enableFrontEndButton.Location = new System.Drawing.Point(192, 148);
            this.enableFrontEndButton.Name = "enableFrontEndButton";
            this.enableFrontEndButton.SecureLogging = false;
            this.enableFrontEndButton.Size = new System.Drawing.Size(578, 65);
            this.enableFrontEndButton.StaticContentControl = true;
            this.enableFrontEndButton.TabIndex = 86;
            this.enableFrontEndButton.Text = "setting1TogBtn";
            this.enableFrontEndButton.TextAlignLocked = false;
            this.enableFrontEndButton.TextColorKey = null;
            this.enableFrontEndButton.TextDatabaseKey = "Setup.HubAndSpoke.DeliveryEnableFrontEndWarning";
            this.enableFrontEndButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.enableFrontEndButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.enableFrontEndButton.TextMargin = 6;
            this.enableFrontEndButton.TextOpacity = 255;
            this.enableFrontEndButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableFrontEndButton.TextUseParentText = false;
            this.enableFrontEndButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enableFrontEndButton.UseVisualStyleBackColor = true;
            this.enableFrontEndButton.Click += new System.EventHandler(this.enableFrontEndButton_Click);
            // 
            // enableDefaultTextButton
            // 
            this.enableDefaultTextButton.Checked = false;
            this.enableDefaultTextButton.DatabaseKey = "Common.Radio";
            this.enableDefaultTextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
            this.enableDefaultTextButton.Hilighted = false;
            this.enableDefaultTextButton.IdentifierForControl = null;
            this.enableDefaultTextButton.Location = new System.Drawing.Point(192, 262);
            this.enableDefaultTextButton.Name = "enableDefaultTextButton";
            this.enableDefaultTextButton.SecureLogging = false;
            this.enableDefaultTextButton.Size = new System.Drawing.Size(62, 62);
            this.enableDefaultTextButton.StaticContentControl = true;
            this.enableDefaultTextButton.TabIndex = 87;
            this.enableDefaultTextButton.Text = "toggleBatchEnlargementLab";
            this.enableDefaultTextButton.TextAlignLocked = false;
            this.enableDefaultTextButton.TextColorKey = null;
            this.enableDefaultTextButton.TextDatabaseKey = null;
            this.enableDefaultTextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
            this.enableDefaultTextButton.TextMargin = 0;
            this.enableDefaultTextButton.TextOpacity = 255;
            this.enableDefaultTextButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableDefaultTextButton.TextUseParentText = false;
            this.enableDefaultTextButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enableDefaultTextButton.Click += new System.EventHandler(this.enableDefaultTextButton_Click);
            // 
            // enableCustomTextButton
            // 
            this.enableCustomTextButton.Checked = false;
            this.enableCustomTextButton.DatabaseKey = "Common.Radio";
            this.enableCustomTextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
            this.enableCustomTextButton.Hilighted = false;
            this.enableCustomTextButton.IdentifierForControl = null;
            this.enableCustomTextButton.Location = new System.Drawing.Point(192, 479);
            this.enableCustomTextButton.Name = "enableCustomTextButton";
            this.enableCustomTextButton.SecureLogging = false;
            this.enableCustomTextButton.Size = new System.Drawing.Size(62, 62);
            this.enableCustomTextButton.StaticContentControl = true;
            this.enableCustomTextButton.TabIndex = 89;
            this.enableCustomTextButton.Text = "toggleBatchEnlargementPM";
            this.enableCustomTextButton.TextAlignLocked = false;
            this.enableCustomTextButton.TextColorKey = null;
            this.enableCustomTextButton.TextDatabaseKey = null;
            this.enableCustomTextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
            this.enableCustomTextButton.TextMargin = 0;
            this.enableCustomTextButton.TextOpacity = 255;
            this.enableCustomTextButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableCustomTextButton.TextUseParentText = false;
            this.enableCustomTextButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enableCustomTextButton.Click += new System.EventHandler(this.enableCustomTextButton_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Setup.HubAndSpoke.DeliveryDefaultTitle";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(281, 278);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(532, 28);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 90;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "Setup.HubAndSpoke.DeliveryDefaultTitle";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // defaultText
            // 
            this.defaultText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.defaultText.Location = new System.Drawing.Point(285, 323);
            this.defaultText.MaxLength = 140;
            this.defaultText.Multiline = true;
            this.defaultText.Name = "defaultText";
            this.defaultText.ReadOnly = true;
            this.defaultText.Size = new System.Drawing.Size(724, 115);
            this.defaultText.TabIndex = 91;
            this.defaultText.TabStop = false;
            // 
            // FormHubAndSpokeDeliveryOptionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.defaultText);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.enableCustomTextButton);
            this.Controls.Add(this.enableDefaultTextButton);
            this.Controls.Add(this.keyboardButton);
            this.Controls.Add(this.customText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.enableFrontEndButton);
            this.MessageTextKey = "Setup.HubAndSpoke.DeliveryTitle";
            this.Name = "FormHubAndSpokeDeliveryOptionsXL";
            this.ScreenTitleTextKey = "Setup.HubAndSpoke.DeliveryTitle";
            this.Text = "FormHubAndSpokeSetupXL";
            this.Controls.SetChildIndex(this.enableFrontEndButton, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.customText, 0);
            this.Controls.SetChildIndex(this.keyboardButton, 0);
            this.Controls.SetChildIndex(this.enableDefaultTextButton, 0);
            this.Controls.SetChildIndex(this.enableCustomTextButton, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.defaultText, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		
		#region IKioskActionSettings Members
		/// <summary>
		/// This may be hidden by the QuestionAreaID.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		///<summary>
		///	Get the ID of the image you want to use for the action image and text
		/// For existing callers (not anticipating image use from database) default should be:
		///"Navigate.Action.Save"
		///<returns>string image id</returns>
		///</summary>
		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		///<summary>
		///	Get the ID of the text you want to see in the action area
		/// For existing callers (not anticipating database call) default should be:
		///"Navigate.Save"
		///<returns>string text id</returns>
		///</summary>
		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}

		#endregion

        /// <summary>
        /// A true result from the controller means custom text is selected; both radios are always
        /// set so exactly one is checked.
        /// </summary>
        private void SetTextSelection()
        {
            if (MyController.GetTextSelection())
            {
                enableDefaultTextButton.Checked = false;
                enableCustomTextButton.Checked = true;
            }
            else
            {
                enableDefaultTextButton.Checked = true;
                enableCustomTextButton.Checked = false;
            }
        }
		#region IKioskViewTransition Members
		/// <summary>
		/// This should setup your form settings (i.e. Values initialized).
		/// </summary>
		public void KioskViewActivated()
		{
			// this will clear all the lists before adding items to not display up
			// the list. Because this is a singleton in the kiosk, you need to clear
			// upon opening.  

			labelControls.Clear();
			// Cleared on every activation so repeated openings of the same form do not add
			// duplicate entries.
			dataControls.Clear();

			// this is specific to each app
			dataControls.Add(enableCustomTextButton);
			dataControls.Add(enableDefaultTextButton);
			dataControls.Add(enableFrontEndButton);
			dataControls.Add(customText);

            // The default text comes from the media text store and is shown in a read-only box, so
            // it is never saved from here.
            defaultText.Text = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.DeliveryDefault");

            SetTextSelection();
			enableFrontEndButton.Checked = MyController.GetFrontEndEnabled();
			// unsavedText and the text box are seeded with the same value, so the text adds no
			// change until the user edits it.
			unsavedText = MyController.GetCustomText();
			customText.Text = unsavedText;

			Visible = true;
        }
		#endregion

		#region Event Handlers
        private void enableDefaultTextButton_Click(object sender, EventArgs e)
        {
            // Both radios are set explicitly rather than toggled, so clicking the already selected
            // one leaves it selected.
            MyController.SetTextSelection(false);
            enableDefaultTextButton.Checked = true;
            enableCustomTextButton.Checked = false;
        }

        private void enableCustomTextButton_Click(object sender, EventArgs e)
        {
            MyController.SetTextSelection(true);
            enableCustomTextButton.Checked = true;
            enableDefaultTextButton.Checked = false;
        }

        private void enableFrontEndButton_Click(object sender, EventArgs e)
        {
            // Passes the button's Checked state as it stands when this handler runs.
            MyController.SetFrontEndStatus(enableFrontEndButton.Checked);
        }
		#endregion

        /// <summary>
        /// Returns null if the keyboard dialog cannot be created; otherwise returns the edited text
        /// only when the dialog ends with OK, and the input unchanged in every other case.
        /// </summary>
        public string ShowKeyboard(string inString)
        {
            IKeyboard keyboard = null;

            string returnString = null;

            try
            {
                keyboard = KeyboardFactoryXL.getKeyboardDialog();

            }
            catch (Exception)
            {
                return null;
            }

            keyboard.setTextRequired(true);
            keyboard.setNumberOfLines(1);
            keyboard.setMaxLineLength(140);
            keyboard.setLineText(1, "");
            keyboard.setLineText(2, inString);
            keyboard.setLineText(3, "");


            // Set the audio tag to use the default			
            keyboard.setAudioTag(null);

            DialogResult result;
            try
            {
                // An exception from the dialog is treated as Abort, so the original text is
                // returned.
                result = keyboard.doTheDialog(this);
            }
            catch (Exception)
            {
                // user has aborted the Active X control,
                // Return default values
                result = DialogResult.Abort;
            }


            returnString = inString;
            if (result == DialogResult.OK)
                returnString = keyboard.getLineText(2);

            return returnString;
        

        }

        private void keyboardButton_Click(object sender, EventArgs e)
        {
            // The result is assigned straight back; a null from a failed keyboard creation leaves
            // the text box empty, since TextBox treats null as an empty string.
            customText.Text = ShowKeyboard(customText.Text) ;
        }

        private void CustomTextDialogWarning()
        {
            KioskMessageBoxXL kioskMessageBoxForm = new KioskMessageBoxXL();
            kioskMessageBoxForm.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.Delivery.CustomTextWarning");
            kioskMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
            kioskMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK";
            kioskMessageBoxForm.LabelDatabaseKeys = "Common.OK";
            // ShowDialog blocks until the alert is dismissed, and the form is disposed right
            // after.
            kioskMessageBoxForm.ShowDialog();
            kioskMessageBoxForm.Dispose();
            kioskMessageBoxForm = null;
        }
    }
}
