/*
 * Setup kiosk screen for hub-and-spoke delivery text. The operator picks between a read-only
 * default message and a custom message of up to 140 characters, and toggles a front-end option.
 * All reads and writes go through IController: each activation reloads the controls from it, and
 * radio and toggle clicks hand it pending choices. The Save action pushes the custom text, refuses
 * a blank custom message while custom is selected, and otherwise asks the controller to save.
 * Unsaved-change detection combines the controller's own check with a comparison of the text box
 * against the text last loaded or saved.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.HubAndSpoke;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.HubAndSpoke
{
	/// <summary>
	/// Summary description for FormHubAndSpokeDeliveryOptions.
	/// </summary>
	public class FormHubAndSpokeDeliveryOptions : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
		#region IController interface
        /// <summary>
        /// Contract the form calls into: the Get methods supply values when the view is activated,
        /// the Set methods receive the operator's choices, and SaveData commits them.
        /// </summary>
        public interface IController
		{
            // General Options            
            bool GetTextSelection();
            string GetCustomText();
            void SetCustomText(string textToSave);
            bool GetFrontEndEnabled();
            void SetTextSelection(bool selection);
            void SaveData();
            bool CheckForChanges();
            string showKeyboard(string inString);
            void SetFrontEndStatus(bool status);            
        }

		/// <summary>
		/// Null when the attached Controller does not implement IController, so every call made
		/// through it would then throw.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}
		#endregion        
        #region Class members

        private BorderPanel panelMain;
		private ArrayList labelControls = new ArrayList();
		private ArrayList dataControls = new ArrayList();
        private bool formUpdated; // Have I updated the value for this view'
        private Velneto.RetailPlatform.Media.IMediaSupport databaseAccessor = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private Label label2;
        private BorderPanel borderPanel1;
        private TransparentLabel label1;
        private TransparentLabel label0;
        private ImageButton keyboardButton;
        private TextBox customText;
        private TransparentLabel enableHubPrintingLabel;
        private ImageToggleButton enableFrontEndButton;
        private ImageToggleButton enableCustomTextButton;
        private ImageToggleButton enableDefaultTextButton;
        private TextBox defaultText;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Baseline for detecting edits to customText: it is loaded from the controller on
        /// activation and updated on Save, so CheckChanges reports unsaved text whenever the box
        /// differs from it.
        /// </summary>
        private string unsavedText = "";

        #endregion Class members	
		#region Constructor, Disposers

        public FormHubAndSpokeDeliveryOptions(ViewSettings viewSettings)
			: base(viewSettings)
		{
            ButtonPlatformVisible = true;
              
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{               
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Constructor, Disposers

		#region Overridden class methods

        public override void HandleAction()
        {
            // The custom text goes to the controller before the blank check, so it is passed on
            // even when the save is then refused.
            MyController.SetCustomText(customText.Text);            
            unsavedText = customText.Text;
            // Whitespace-only text counts as blank. With custom text selected, the warning is
            // shown and the return skips both SaveData and the base action.
            if (unsavedText.Trim() == "" && enableCustomTextButton.Checked)
            {
                CustomTextDialogWarning();
                return;
            }                
           // The radio and front-end choices reach the stored settings only here, through the
           // controller.
           MyController.SaveData();
           base.HandleAction();
           
        }                   
        #endregion Overridden class methods		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.label0 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.keyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.customText = new System.Windows.Forms.TextBox();
            this.enableHubPrintingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableFrontEndButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableCustomTextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableDefaultTextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.defaultText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Setup.Panel";
            this.panelMain.Location = new System.Drawing.Point(-317, 92);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1026, 676);
            this.panelMain.TabIndex = 3;
            this.panelMain.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-140, 872);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "label2";
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.Panel";
            this.borderPanel1.Location = new System.Drawing.Point(-317, 80);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(1026, 676);
            this.borderPanel1.TabIndex = 3;
            this.borderPanel1.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.DatabaseKey = "Setup.HubAndSpoke.Delivery.CustomTitle";
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.label1.ForeColor = System.Drawing.Color.Transparent;
            this.label1.IdentifierForControl = null;
            this.label1.Location = new System.Drawing.Point(135, 382);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(335, 27);
            this.label1.StaticContentControl = true;
            this.label1.TabIndex = 19;
            this.label1.Text = "Setup.HubStoreID";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TextAlignLocked = false;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = "Setup.HubAndSpoke.Delivery.CustomTitle";
            this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = 255;
            this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // label0
            // 
            this.label0.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label0.DatabaseKey = "Setup.HubAndSpoke.DeliveryDefaultTitle";
            this.label0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.label0.ForeColor = System.Drawing.Color.Transparent;
            this.label0.IdentifierForControl = null;
            this.label0.Location = new System.Drawing.Point(135, 222);
            this.label0.Name = "label0";
            this.label0.Size = new System.Drawing.Size(335, 27);
            this.label0.StaticContentControl = true;
            this.label0.TabIndex = 21;
            this.label0.Text = "Setup.HubRetailerID";
            this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label0.TextAlignLocked = false;
            this.label0.TextColorKey = null;
            this.label0.TextDatabaseKey = "Setup.HubAndSpoke.DeliveryDefaultTitle";
            this.label0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.label0.TextMargin = 0;
            this.label0.TextOpacity = 255;
            this.label0.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label0.TextUseParentText = true;
            this.label0.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // keyboardButton
            // 
            this.keyboardButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.keyboardButton.DatabaseKey = "TED.Button";
            this.keyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.keyboardButton.Hilighted = false;
            this.keyboardButton.IdentifierForControl = null;
            this.keyboardButton.Location = new System.Drawing.Point(553, 415);
            this.keyboardButton.Name = "keyboardButton";
            this.keyboardButton.SecureLogging = false;
            this.keyboardButton.Size = new System.Drawing.Size(78, 78);
            this.keyboardButton.StaticContentControl = true;
            this.keyboardButton.TabIndex = 18;
            this.keyboardButton.TabStop = false;
            this.keyboardButton.Text = null;
            this.keyboardButton.TextAlignLocked = false;
            this.keyboardButton.TextColorKey = null;
            this.keyboardButton.TextDatabaseKey = null;
            this.keyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.keyboardButton.TextMargin = 0;
            this.keyboardButton.TextOpacity = 255;
            this.keyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.TextUseParentText = false;
            this.keyboardButton.Trimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.UseVisualStyleBackColor = false;
            this.keyboardButton.Click += new System.EventHandler(this.keyboardButton_Click);
            // 
            // customText
            // 
            this.customText.AcceptsReturn = true;
            this.customText.BackColor = System.Drawing.SystemColors.Window;
            this.customText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customText.Location = new System.Drawing.Point(130, 433);
            this.customText.MaxLength = 140;
            this.customText.Multiline = true;
            this.customText.Name = "customText";
            this.customText.Size = new System.Drawing.Size(406, 90);
            this.customText.TabIndex = 17;
            this.customText.TabStop = false;
            this.customText.Text = "data1";
            // 
            // enableHubPrintingLabel
            // 
            this.enableHubPrintingLabel.DatabaseKey = "Setup.HubAndSpoke.DeliveryEnableFrontEndWarning";
            this.enableHubPrintingLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableHubPrintingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.enableHubPrintingLabel.ForeColor = System.Drawing.Color.White;
            this.enableHubPrintingLabel.IdentifierForControl = null;
            this.enableHubPrintingLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.enableHubPrintingLabel.Location = new System.Drawing.Point(126, 129);
            this.enableHubPrintingLabel.Name = "enableHubPrintingLabel";
            this.enableHubPrintingLabel.Size = new System.Drawing.Size(524, 63);
            this.enableHubPrintingLabel.StaticContentControl = true;
            this.enableHubPrintingLabel.TabIndex = 22;
            this.enableHubPrintingLabel.Text = "Setup.EnableHubPrinting";
            this.enableHubPrintingLabel.TextAlignLocked = false;
            this.enableHubPrintingLabel.TextColorKey = null;
            this.enableHubPrintingLabel.TextDatabaseKey = "Setup.HubAndSpoke.DeliveryEnableFrontEndWarning";
            this.enableHubPrintingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.enableHubPrintingLabel.TextMargin = 0;
            this.enableHubPrintingLabel.TextOpacity = 255;
            this.enableHubPrintingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableHubPrintingLabel.TextUseParentText = true;
            this.enableHubPrintingLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableFrontEndButton
            // 
            this.enableFrontEndButton.Checked = false;
            this.enableFrontEndButton.DatabaseKey = "Common.CheckBoxSmall";
            this.enableFrontEndButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.enableFrontEndButton.Hilighted = false;
            this.enableFrontEndButton.IdentifierForControl = null;
            this.enableFrontEndButton.Location = new System.Drawing.Point(27, 105);
            this.enableFrontEndButton.Name = "enableFrontEndButton";
            this.enableFrontEndButton.SecureLogging = false;
            this.enableFrontEndButton.Size = new System.Drawing.Size(68, 68);
            this.enableFrontEndButton.StaticContentControl = true;
            this.enableFrontEndButton.TabIndex = 23;
            this.enableFrontEndButton.Text = "enableHubPrintingButton";
            this.enableFrontEndButton.TextAlignLocked = false;
            this.enableFrontEndButton.TextColorKey = null;
            this.enableFrontEndButton.TextDatabaseKey = null;
            this.enableFrontEndButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Setup;
            this.enableFrontEndButton.TextMargin = 0;
            this.enableFrontEndButton.TextOpacity = 255;
            this.enableFrontEndButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableFrontEndButton.TextUseParentText = false;
            this.enableFrontEndButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enableFrontEndButton.Click += new System.EventHandler(this.enableFrontEndButton_Click);
            // 
            // enableCustomTextButton
            // 
            this.enableCustomTextButton.Checked = false;
            this.enableCustomTextButton.DatabaseKey = "Common.Radio";
            this.enableCustomTextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.enableCustomTextButton.Hilighted = false;
            this.enableCustomTextButton.IdentifierForControl = null;
            this.enableCustomTextButton.Location = new System.Drawing.Point(53, 365);
            this.enableCustomTextButton.Name = "enableCustomTextButton";
            this.enableCustomTextButton.SecureLogging = false;
            this.enableCustomTextButton.Size = new System.Drawing.Size(62, 62);
            this.enableCustomTextButton.StaticContentControl = true;
            this.enableCustomTextButton.TabIndex = 58;
            this.enableCustomTextButton.Text = "toggleBatchEnlargementPM";
            this.enableCustomTextButton.TextAlignLocked = false;
            this.enableCustomTextButton.TextColorKey = null;
            this.enableCustomTextButton.TextDatabaseKey = null;
            this.enableCustomTextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.enableCustomTextButton.TextMargin = 0;
            this.enableCustomTextButton.TextOpacity = 255;
            this.enableCustomTextButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableCustomTextButton.TextUseParentText = false;
            this.enableCustomTextButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enableCustomTextButton.Click += new System.EventHandler(this.enableCustomTextButton_Click);
            // 
            // enableDefaultTextButton
            // 
            this.enableDefaultTextButton.Checked = false;
            this.enableDefaultTextButton.DatabaseKey = "Common.Radio";
            this.enableDefaultTextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.enableDefaultTextButton.Hilighted = false;
            this.enableDefaultTextButton.IdentifierForControl = null;
            this.enableDefaultTextButton.Location = new System.Drawing.Point(53, 205);
            this.enableDefaultTextButton.Name = "enableDefaultTextButton";
            this.enableDefaultTextButton.SecureLogging = false;
            this.enableDefaultTextButton.Size = new System.Drawing.Size(62, 62);
            this.enableDefaultTextButton.StaticContentControl = true;
            this.enableDefaultTextButton.TabIndex = 56;
            this.enableDefaultTextButton.Text = "toggleBatchEnlargementLab";
            this.enableDefaultTextButton.TextAlignLocked = false;
            this.enableDefaultTextButton.TextColorKey = null;
            this.enableDefaultTextButton.TextDatabaseKey = null;
            this.enableDefaultTextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.enableDefaultTextButton.TextMargin = 0;
            this.enableDefaultTextButton.TextOpacity = 255;
            this.enableDefaultTextButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableDefaultTextButton.TextUseParentText = false;
            this.enableDefaultTextButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enableDefaultTextButton.Click += new System.EventHandler(this.enableDefaultTextButton_Click);
            // 
            // defaultText
            // 
            this.defaultText.AcceptsReturn = true;
            this.defaultText.BackColor = System.Drawing.SystemColors.Window;
            this.defaultText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultText.Location = new System.Drawing.Point(130, 265);
            this.defaultText.MaxLength = 140;
            this.defaultText.Multiline = true;
            this.defaultText.Name = "defaultText";
            this.defaultText.ReadOnly = true;
            this.defaultText.Size = new System.Drawing.Size(406, 90);
            this.defaultText.TabIndex = 60;
            this.defaultText.Text = "data1";
            // 
            // FormHubAndSpokeDeliveryOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.defaultText);
            this.Controls.Add(this.enableCustomTextButton);
            this.Controls.Add(this.enableDefaultTextButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label0);
            this.Controls.Add(this.keyboardButton);
            this.Controls.Add(this.customText);
            this.Controls.Add(this.enableHubPrintingLabel);
            this.Controls.Add(this.enableFrontEndButton);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.label2);
            this.MessageTextKey = "Setup.HubAndSpoke.DeliveryTitle";
            this.Name = "FormHubAndSpokeDeliveryOptions";
            this.Text = "FormSetupHubAndSpoke";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.enableFrontEndButton, 0);
            this.Controls.SetChildIndex(this.enableHubPrintingLabel, 0);
            this.Controls.SetChildIndex(this.customText, 0);
            this.Controls.SetChildIndex(this.keyboardButton, 0);
            this.Controls.SetChildIndex(this.label0, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.enableDefaultTextButton, 0);
            this.Controls.SetChildIndex(this.enableCustomTextButton, 0);
            this.Controls.SetChildIndex(this.defaultText, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion Windows Form Designer generated code

		#region Public properties
        /// <summary>
        /// The action button is always shown, using the Done graphic and the Save text key.
        /// </summary>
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
		#endregion Public properties
		#region Protected and Private methods

        private bool CheckChanges()
        {
            // Either source of change is enough: the controller's pending flags differ from the
            // stored settings, or the text box differs from unsavedText, for example after typing
            // or a keyboard edit.
            if (MyController.CheckForChanges() || unsavedText != customText.Text)
                return true;
            else
                return false;
 
        }

        /// <summary>
        /// Reports whether unsaved changes exist and clears formUpdated, so a raised flag triggers
        /// only one prompt.
        /// </summary>
        protected override bool PromptForVerify()
        { 
            if (formUpdated || CheckChanges())
            {
                formUpdated = false;
                return true;
            }
            else
                return false;
        }
  
        /// <summary>
        /// Mirrors the stored selection onto the radio pair, keeping exactly one of the two
        /// checked; true means custom text.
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
		#endregion Privates
		#region IKioskViewTransition Members

        public void KioskViewActivated()
		{
			// The lists are rebuilt on each activation, so repeated activations do not add
			// duplicate entries.
			labelControls.Clear();
			dataControls.Clear();
            dataControls.Add(enableCustomTextButton);
            dataControls.Add(enableDefaultTextButton);
            dataControls.Add(enableFrontEndButton);
            dataControls.Add(customText);
            
            SetTextSelection();            
            // The default message is display-only text from the media text table, and this form
            // never saves it.
            defaultText.Text = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.DeliveryDefault");                                    
            enableFrontEndButton.Checked = MyController.GetFrontEndEnabled();
            // Setting unsavedText and the box from the same value means CheckChanges starts with
            // no text difference.
            unsavedText = MyController.GetCustomText();
            customText.Text = unsavedText;            
            this.Visible = true;    // This is needed since we're not using derived classes of stuff.
        }
		#endregion IKioskViewTransition Members
        
#region new HUB methods       
        private void keyboardButton_Click(object sender, EventArgs e)
        {
            // The controller returns the original text when the keyboard is cancelled or fails
            // during the dialog, and null if the keyboard could not be created.
            customText.Text = MyController.showKeyboard(customText.Text);
        }

        private void enableDefaultTextButton_Click(object sender, EventArgs e)
        {
            // Only records the pending choice; the stored setting is not touched until SaveData.
            MyController.SetTextSelection(false);
            enableDefaultTextButton.Checked = true;
            enableCustomTextButton.Checked = false;
        }

        private void enableCustomTextButton_Click(object sender, EventArgs e)
        {
            // Same as the default-text handler, with the selection reversed.
            MyController.SetTextSelection(true);
            enableCustomTextButton.Checked = true;
            enableDefaultTextButton.Checked = false;
        }

        private void enableFrontEndButton_Click(object sender, EventArgs e)
        {
            // Forwards whatever Checked holds when the click event runs; the stored setting
            // changes only on save.
            MyController.SetFrontEndStatus(enableFrontEndButton.Checked);            
        }

        private void CustomTextDialogWarning()
        {
            KioskMessageBox dialog = new KioskMessageBox();
            dialog.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.Delivery.CustomTextWarning");
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";

            // Modal: it blocks until the single OK button is pressed, and then the dialog is
            // disposed.
            dialog.ShowDialog();
            dialog.Dispose();
            dialog = null;            
            return;
        }


#endregion
    }
}
