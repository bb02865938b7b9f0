/*
 * Kiosk setup screen for editing a setup password and a print password, each with an enable
 * toggle, plus four print-scope checkboxes that apply only while the print password is enabled. On
 * activation it loads defaults, then the controller's values, and greys out each password box, its
 * keyboard button and, for print, the scope checkboxes when that password is disabled. Keyboard
 * dialogs and toggle clicks change the controls and set formUpdated, which PromptForVerify
 * reports. When the Save action runs, HandleAction copies every control value into the controller,
 * asks it to save, then defers to the base form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
	public class FormSetupPasswordsXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL,
										IKioskActionSettings,
										Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition,
										Velneto.RetailPlatform.Gui.WinForm.ICoordinateLocalizer
	{
		private TransparentLabel currentSetupPasswordLabel;
		private TransparentLabel currentPrintPasswordLabel;
		private ImageButton keyboardButton;
		private ImageButton keyboardButton2;
		private TextBox currentSetupPassword;
		private TextBox currentPrintPassword;
		private BorderPanel borderPanel1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The four print-scope checkboxes below are enabled and disabled together by the
		/// print-password toggle, and their click handlers re-check the clicked box when every
		/// counted box would otherwise be unchecked.
		/// </summary>
		private ImageButtonWithLabel enableSetupPasswordBtnLabel;
		private ImageButtonWithLabel enablePrintPasswordBtnLabel;
		private ImageButtonWithLabel printKioskBtnLabel;
		private ImageButtonWithLabel printLabBtnLabel;
		private ImageButtonWithLabel printQueueMgrBtnLabel;
		private ImageButtonWithLabel printThresholdBySLBtnLabel;

		/// <summary>
		/// Cleared in KioskViewActivated and set by every keyboard and toggle click handler, so it
		/// records whether the user touched the screen since it was last shown.
		/// </summary>
		private bool formUpdated;

		public FormSetupPasswordsXL( ViewSettings viewSettings )
			: base( viewSettings )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The 'as' cast yields null when Controller does not implement this interface, which is
		/// why HandleAction and KioskViewActivated test for null before using it.
		/// </summary>
		private FormSetupPasswords.IController MyController
		{
			get
			{
				return Controller as FormSetupPasswords.IController;
			}
		}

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

		/// <summary>
		/// With no controller nothing is saved and only the base action runs.
		/// </summary>
		public override void HandleAction()
		{
			// Need to save all those values to MyController
			if ( MyController != null )
			{
				MyController.setPrintPassword ( currentPrintPassword.Text );
				MyController.setPrintPasswordEnabled ( enablePrintPasswordBtnLabel.Checked );
				MyController.setPrintKioskPasswordEnabled ( printKioskBtnLabel.Checked );
				MyController.setPrintLabPasswordEnabled ( printLabBtnLabel.Checked );
				MyController.setPrintQueueMgrPasswordEnabled ( printQueueMgrBtnLabel.Checked );
				MyController.setPrintThresholdBySLPasswordEnabled ( printThresholdBySLBtnLabel.Checked );
				MyController.setSetupPassword ( currentSetupPassword.Text );
				MyController.setSetupPasswordEnabled ( enableSetupPasswordBtnLabel.Checked );
				// Runs after all eight setters so the save sees the values just copied from the
				// controls.
				MyController.saveAllSettings();
			}
			base.HandleAction();
		}

		/// <summary>
		/// Returns formUpdated unchanged: true after any user interaction since activation, false
		/// otherwise.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if (formUpdated)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.currentSetupPasswordLabel = new TransparentLabel();
			this.currentPrintPasswordLabel = new TransparentLabel();
			this.keyboardButton = new ImageButton();
			this.keyboardButton2 = new ImageButton();
			this.currentSetupPassword = new TextBox();
			this.currentPrintPassword = new TextBox();
			this.borderPanel1 = new BorderPanel();
			this.enableSetupPasswordBtnLabel = new ImageButtonWithLabel();
			this.enablePrintPasswordBtnLabel = new ImageButtonWithLabel();
			this.printKioskBtnLabel = new ImageButtonWithLabel();
			this.printLabBtnLabel = new ImageButtonWithLabel();
			this.printQueueMgrBtnLabel = new ImageButtonWithLabel();
			this.printThresholdBySLBtnLabel = new ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// currentSetupPasswordLabel
			// 
			this.currentSetupPasswordLabel.DatabaseKey = "Setup.CurrentPassword";
			this.currentSetupPasswordLabel.Font = new Font("Arial", 13F, FontStyle.Bold);
			this.currentSetupPasswordLabel.FontCategory = TextCategory.Kiosk_UI;
			this.currentSetupPasswordLabel.ForeColor = Color.White;
			this.currentSetupPasswordLabel.IdentifierForControl = null;
			this.currentSetupPasswordLabel.Location = new Point(86, 226);
			this.currentSetupPasswordLabel.Name = "currentSetupPasswordLabel";
			this.currentSetupPasswordLabel.Size = new Size(374, 28);
			this.currentSetupPasswordLabel.StaticContentControl = true;
			this.currentSetupPasswordLabel.TabIndex = 3;
			this.currentSetupPasswordLabel.Text = "Current Password";
			this.currentSetupPasswordLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.currentSetupPasswordLabel.TextAlignLocked = false;
			this.currentSetupPasswordLabel.TextColorKey = null;
			this.currentSetupPasswordLabel.TextDatabaseKey = "Setup.CurrentPassword";
			this.currentSetupPasswordLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.currentSetupPasswordLabel.TextMargin = 0;
			this.currentSetupPasswordLabel.TextOpacity = 255;
			this.currentSetupPasswordLabel.TextTrimming = StringTrimming.Word;
			this.currentSetupPasswordLabel.TextUseParentText = true;
			this.currentSetupPasswordLabel.Trimming = StringTrimming.Word;
			// 
			// currentPrintPasswordLabel
			// 
			this.currentPrintPasswordLabel.DatabaseKey = "Setup.CurrentPassword";
			this.currentPrintPasswordLabel.Font = new Font("Arial", 13F, FontStyle.Bold);
			this.currentPrintPasswordLabel.FontCategory = TextCategory.Kiosk_UI;
			this.currentPrintPasswordLabel.ForeColor = Color.White;
			this.currentPrintPasswordLabel.IdentifierForControl = null;
			this.currentPrintPasswordLabel.Location = new Point(86, 503);
			this.currentPrintPasswordLabel.Name = "currentPrintPasswordLabel";
			this.currentPrintPasswordLabel.Size = new Size(374, 28);
			this.currentPrintPasswordLabel.StaticContentControl = true;
			this.currentPrintPasswordLabel.TabIndex = 3;
			this.currentPrintPasswordLabel.Text = "Current Password";
			this.currentPrintPasswordLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.currentPrintPasswordLabel.TextAlignLocked = false;
			this.currentPrintPasswordLabel.TextColorKey = null;
			this.currentPrintPasswordLabel.TextDatabaseKey = "Setup.CurrentPassword";
			this.currentPrintPasswordLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.currentPrintPasswordLabel.TextMargin = 0;
			this.currentPrintPasswordLabel.TextOpacity = 255;
			this.currentPrintPasswordLabel.TextTrimming = StringTrimming.Word;
			this.currentPrintPasswordLabel.TextUseParentText = true;
			this.currentPrintPasswordLabel.Trimming = StringTrimming.Word;
			// 
			// keyboardButton
			// 
			this.keyboardButton.DatabaseKey = "Keypad.Button";
			this.keyboardButton.FontCategory = TextCategory.Device_Button;
			this.keyboardButton.Hilighted = false;
			this.keyboardButton.IdentifierForControl = null;
			this.keyboardButton.Location = new Point(344, 260);
			this.keyboardButton.Name = "keyboardButton";
			this.keyboardButton.SecureLogging = false;
			this.keyboardButton.Size = new Size(79, 79);
			this.keyboardButton.StaticContentControl = true;
			this.keyboardButton.TabIndex = 5;
			this.keyboardButton.TabStop = false;
			this.keyboardButton.Text = null;
			this.keyboardButton.TextAlignLocked = false;
			this.keyboardButton.TextColorKey = null;
			this.keyboardButton.TextDatabaseKey = null;
			this.keyboardButton.TextFontCategory = TextCategory.Device_Button;
			this.keyboardButton.TextMargin = 0;
			this.keyboardButton.TextOpacity = 255;
			this.keyboardButton.TextTrimming = StringTrimming.Word;
			this.keyboardButton.TextUseParentText = false;
			this.keyboardButton.Trimming = StringTrimming.Word;
			this.keyboardButton.Click += new EventHandler(this.keyboardButton_Click);
			// 
			// keyboardButton2
			// 
			this.keyboardButton2.DatabaseKey = "Keypad.Button";
			this.keyboardButton2.FontCategory = TextCategory.Device_Button;
			this.keyboardButton2.Hilighted = false;
			this.keyboardButton2.IdentifierForControl = null;
			this.keyboardButton2.Location = new Point(344, 538);
			this.keyboardButton2.Name = "keyboardButton2";
			this.keyboardButton2.SecureLogging = false;
			this.keyboardButton2.Size = new Size(79, 79);
			this.keyboardButton2.StaticContentControl = true;
			this.keyboardButton2.TabIndex = 5;
			this.keyboardButton2.TabStop = false;
			this.keyboardButton2.Text = null;
			this.keyboardButton2.TextAlignLocked = false;
			this.keyboardButton2.TextColorKey = null;
			this.keyboardButton2.TextDatabaseKey = null;
			this.keyboardButton2.TextFontCategory = TextCategory.Device_Button;
			this.keyboardButton2.TextMargin = 0;
			this.keyboardButton2.TextOpacity = 255;
			this.keyboardButton2.TextTrimming = StringTrimming.Word;
			this.keyboardButton2.TextUseParentText = false;
			this.keyboardButton2.Trimming = StringTrimming.Word;
			this.keyboardButton2.Click += new EventHandler(this.keyboardButton2_Click);
			// 
			// currentSetupPassword
			// 
			this.currentSetupPassword.Font = new Font("Arial Unicode MS", 18F, FontStyle.Bold);
			this.currentSetupPassword.Location = new Point(90, 275);
			this.currentSetupPassword.Name = "currentSetupPassword";
			this.currentSetupPassword.Size = new Size(138, 40);
			this.currentSetupPassword.TabIndex = 7;
			this.currentSetupPassword.Text = "XXXX";
			this.currentSetupPassword.TextChanged += new EventHandler(this.currentSetupPassword_TextChanged);
			// 
			// currentPrintPassword
			// 
			this.currentPrintPassword.Font = new Font("Arial Unicode MS", 18F, FontStyle.Bold);
			this.currentPrintPassword.Location = new Point(90, 553);
			this.currentPrintPassword.Name = "currentPrintPassword";
			this.currentPrintPassword.Size = new Size(138, 40);
			this.currentPrintPassword.TabIndex = 7;
			this.currentPrintPassword.Text = "XXXX";
			// 
			// borderPanel1
			// 
			this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
			this.borderPanel1.Location = new Point(20, 371);
			this.borderPanel1.Name = "borderPanel1";
			this.borderPanel1.Size = new Size(440, 3);
			this.borderPanel1.TabIndex = 9;
			// 
			// enableSetupPasswordBtnLabel
			// 
			this.enableSetupPasswordBtnLabel.ButtonClickTogglesHighlight = true;
			this.enableSetupPasswordBtnLabel.ButtonSize = new Size(61, 61);
			this.enableSetupPasswordBtnLabel.Checked = false;
			this.enableSetupPasswordBtnLabel.DatabaseKey = "Common.CheckBox";
			this.enableSetupPasswordBtnLabel.FontCategory = TextCategory.Kiosk_UI;
			this.enableSetupPasswordBtnLabel.Hilighted = false;
			this.enableSetupPasswordBtnLabel.IdentifierForControl = null;
			this.enableSetupPasswordBtnLabel.Location = new Point(20, 145);
			this.enableSetupPasswordBtnLabel.Name = "enableSetupPasswordBtnLabel";
			this.enableSetupPasswordBtnLabel.SecureLogging = false;
			this.enableSetupPasswordBtnLabel.Size = new Size(440, 65);
			this.enableSetupPasswordBtnLabel.StaticContentControl = true;
			this.enableSetupPasswordBtnLabel.TabIndex = 85;
			this.enableSetupPasswordBtnLabel.Text = "setting1TogBtn";
			this.enableSetupPasswordBtnLabel.TextAlignLocked = false;
			this.enableSetupPasswordBtnLabel.TextColorKey = null;
			this.enableSetupPasswordBtnLabel.TextDatabaseKey = "Setup.EnableSetupPassword";
			this.enableSetupPasswordBtnLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.enableSetupPasswordBtnLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.enableSetupPasswordBtnLabel.TextMargin = 6;
			this.enableSetupPasswordBtnLabel.TextOpacity = 255;
			this.enableSetupPasswordBtnLabel.TextTrimming = StringTrimming.Word;
			this.enableSetupPasswordBtnLabel.TextUseParentText = false;
			this.enableSetupPasswordBtnLabel.Trimming = StringTrimming.Word;
			this.enableSetupPasswordBtnLabel.UseVisualStyleBackColor = true;
			this.enableSetupPasswordBtnLabel.Click += new System.EventHandler(this.enableSetupPasswordBtn_Click);
			// 
			// enablePrintPasswordBtnLabel
			// 
			this.enablePrintPasswordBtnLabel.ButtonClickTogglesHighlight = true;
			this.enablePrintPasswordBtnLabel.ButtonSize = new Size(61, 61);
			this.enablePrintPasswordBtnLabel.Checked = false;
			this.enablePrintPasswordBtnLabel.DatabaseKey = "Common.CheckBox";
			this.enablePrintPasswordBtnLabel.FontCategory = TextCategory.Kiosk_UI;
			this.enablePrintPasswordBtnLabel.Hilighted = false;
			this.enablePrintPasswordBtnLabel.IdentifierForControl = null;
			this.enablePrintPasswordBtnLabel.Location = new Point(20, 412);
			this.enablePrintPasswordBtnLabel.Name = "enablePrintPasswordBtnLabel";
			this.enablePrintPasswordBtnLabel.SecureLogging = false;
			this.enablePrintPasswordBtnLabel.Size = new Size(440, 65);
			this.enablePrintPasswordBtnLabel.StaticContentControl = true;
			this.enablePrintPasswordBtnLabel.TabIndex = 86;
			this.enablePrintPasswordBtnLabel.Text = "setting1TogBtn";
			this.enablePrintPasswordBtnLabel.TextAlignLocked = false;
			this.enablePrintPasswordBtnLabel.TextColorKey = null;
			this.enablePrintPasswordBtnLabel.TextDatabaseKey = "Setup.EnablePrintPassword";
			this.enablePrintPasswordBtnLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.enablePrintPasswordBtnLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.enablePrintPasswordBtnLabel.TextMargin = 6;
			this.enablePrintPasswordBtnLabel.TextOpacity = 255;
			this.enablePrintPasswordBtnLabel.TextTrimming = StringTrimming.Word;
			this.enablePrintPasswordBtnLabel.TextUseParentText = false;
			this.enablePrintPasswordBtnLabel.Trimming = StringTrimming.Word;
			this.enablePrintPasswordBtnLabel.UseVisualStyleBackColor = true;
			this.enablePrintPasswordBtnLabel.Click += new System.EventHandler(this.enablePrintPasswordBtn_Click);
			// 
			// printKioskBtnLabel
			// 
			this.printKioskBtnLabel.ButtonClickTogglesHighlight = true;
			this.printKioskBtnLabel.ButtonSize = new Size(68, 68);
			this.printKioskBtnLabel.Checked = false;
			this.printKioskBtnLabel.DatabaseKey = "Common.CheckBoxSmall";
			this.printKioskBtnLabel.FontCategory = TextCategory.Kiosk_UI;
			this.printKioskBtnLabel.Hilighted = false;
			this.printKioskBtnLabel.IdentifierForControl = null;
			this.printKioskBtnLabel.Location = new Point(480, 400);
			this.printKioskBtnLabel.Name = "printKioskBtnLabel";
			this.printKioskBtnLabel.SecureLogging = false;
			this.printKioskBtnLabel.Size = new Size(530, 65);
			this.printKioskBtnLabel.StaticContentControl = true;
			this.printKioskBtnLabel.TabIndex = 87;
			this.printKioskBtnLabel.Text = "setting1TogBtn";
			this.printKioskBtnLabel.TextAlignLocked = false;
			this.printKioskBtnLabel.TextColorKey = null;
			this.printKioskBtnLabel.TextDatabaseKey = "Setup.ApplyKioskOrderPassword";
			this.printKioskBtnLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.printKioskBtnLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.printKioskBtnLabel.TextMargin = 6;
			this.printKioskBtnLabel.TextOpacity = 255;
			this.printKioskBtnLabel.TextTrimming = StringTrimming.Word;
			this.printKioskBtnLabel.TextUseParentText = false;
			this.printKioskBtnLabel.Trimming = StringTrimming.Word;
			this.printKioskBtnLabel.UseVisualStyleBackColor = true;
			this.printKioskBtnLabel.Click += new System.EventHandler(this.checkBoxKioskBtn_Click);
			// 
			// printLabBtnLabel
			// 
			this.printLabBtnLabel.ButtonClickTogglesHighlight = true;
			this.printLabBtnLabel.ButtonSize = new Size(68, 68);
			this.printLabBtnLabel.Checked = false;
			this.printLabBtnLabel.DatabaseKey = "Common.CheckBoxSmall";
			this.printLabBtnLabel.FontCategory = TextCategory.Kiosk_UI;
			this.printLabBtnLabel.Hilighted = false;
			this.printLabBtnLabel.IdentifierForControl = null;
			this.printLabBtnLabel.Location = new Point(480, 480);
			this.printLabBtnLabel.Name = "printLabBtnLabel";
			this.printLabBtnLabel.SecureLogging = false;
			this.printLabBtnLabel.Size = new Size(530, 65);
			this.printLabBtnLabel.StaticContentControl = true;
			this.printLabBtnLabel.TabIndex = 88;
			this.printLabBtnLabel.Text = "setting1TogBtn";
			this.printLabBtnLabel.TextAlignLocked = false;
			this.printLabBtnLabel.TextColorKey = null;
			this.printLabBtnLabel.TextDatabaseKey = "Setup.ApplyLabOrderPassword";
			this.printLabBtnLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.printLabBtnLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.printLabBtnLabel.TextMargin = 6;
			this.printLabBtnLabel.TextOpacity = 255;
			this.printLabBtnLabel.TextTrimming = StringTrimming.Word;
			this.printLabBtnLabel.TextUseParentText = false;
			this.printLabBtnLabel.Trimming = StringTrimming.Word;
			this.printLabBtnLabel.UseVisualStyleBackColor = true;
			this.printLabBtnLabel.Click += new System.EventHandler(this.checkBoxLabBtn_Click);
			// 
			// printQueueMgrBtnLabel
			// 
			this.printQueueMgrBtnLabel.ButtonClickTogglesHighlight = true;
			this.printQueueMgrBtnLabel.ButtonSize = new Size(68, 68);
			this.printQueueMgrBtnLabel.Checked = false;
			this.printQueueMgrBtnLabel.DatabaseKey = "Common.CheckBoxSmall";
			this.printQueueMgrBtnLabel.FontCategory = TextCategory.Kiosk_UI;
			this.printQueueMgrBtnLabel.Hilighted = false;
			this.printQueueMgrBtnLabel.IdentifierForControl = null;
			this.printQueueMgrBtnLabel.Location = new Point(480, 560);
			this.printQueueMgrBtnLabel.Name = "printQueueMgrBtnLabel";
			this.printQueueMgrBtnLabel.SecureLogging = false;
			this.printQueueMgrBtnLabel.Size = new Size(530, 65);
			this.printQueueMgrBtnLabel.StaticContentControl = true;
			this.printQueueMgrBtnLabel.TabIndex = 89;
			this.printQueueMgrBtnLabel.Text = "setting1TogBtn";
			this.printQueueMgrBtnLabel.TextAlignLocked = false;
			this.printQueueMgrBtnLabel.TextColorKey = null;
			this.printQueueMgrBtnLabel.TextDatabaseKey = "Setup.ApplyOrderManagementPassword";
			this.printQueueMgrBtnLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.printQueueMgrBtnLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.printQueueMgrBtnLabel.TextMargin = 6;
			this.printQueueMgrBtnLabel.TextOpacity = 255;
			this.printQueueMgrBtnLabel.TextTrimming = StringTrimming.Word;
			this.printQueueMgrBtnLabel.TextUseParentText = false;
			this.printQueueMgrBtnLabel.Trimming = StringTrimming.Word;
			this.printQueueMgrBtnLabel.UseVisualStyleBackColor = true;
			this.printQueueMgrBtnLabel.Click += new System.EventHandler(this.checkBoxQueueBtn_Click);
			// 
			// printThresholdBySLBtnLabel
			// 
			this.printThresholdBySLBtnLabel.ButtonClickTogglesHighlight = true;
			this.printThresholdBySLBtnLabel.ButtonSize = new Size(68, 68);
			this.printThresholdBySLBtnLabel.Checked = false;
			this.printThresholdBySLBtnLabel.DatabaseKey = "Common.CheckBoxSmall";
			this.printThresholdBySLBtnLabel.FontCategory = TextCategory.Kiosk_UI;
			this.printThresholdBySLBtnLabel.Hilighted = false;
			this.printThresholdBySLBtnLabel.IdentifierForControl = null;
			this.printThresholdBySLBtnLabel.Location = new Point(480, 640);
			this.printThresholdBySLBtnLabel.Name = "printThresholdBySLBtnLabel";
			this.printThresholdBySLBtnLabel.SecureLogging = false;
			this.printThresholdBySLBtnLabel.Size = new Size(530, 65);
			this.printThresholdBySLBtnLabel.StaticContentControl = true;
			this.printThresholdBySLBtnLabel.TabIndex = 90;
			this.printThresholdBySLBtnLabel.Text = "setting1TogBtn";
			this.printThresholdBySLBtnLabel.TextAlignLocked = false;
			this.printThresholdBySLBtnLabel.TextColorKey = null;
			this.printThresholdBySLBtnLabel.TextDatabaseKey = "Setup.ApplyThresholdBySLPassword";
			this.printThresholdBySLBtnLabel.TextFontCategory = TextCategory.Kiosk_UI;
			this.printThresholdBySLBtnLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.printThresholdBySLBtnLabel.TextMargin = 6;
			this.printThresholdBySLBtnLabel.TextOpacity = 255;
			this.printThresholdBySLBtnLabel.TextTrimming = StringTrimming.Word;
			this.printThresholdBySLBtnLabel.TextUseParentText = false;
			this.printThresholdBySLBtnLabel.Trimming = StringTrimming.Word;
			this.printThresholdBySLBtnLabel.UseVisualStyleBackColor = true;
			this.printThresholdBySLBtnLabel.Click += new System.EventHandler(this.checkBoxThresholdBySLBtn_Click);
			// 
			// FormSetupPasswordsXL
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(1920, 1080);
			this.Controls.Add(this.printThresholdBySLBtnLabel);
			this.Controls.Add(this.printQueueMgrBtnLabel);
			this.Controls.Add(this.printLabBtnLabel);
			this.Controls.Add(this.printKioskBtnLabel);
			this.Controls.Add(this.enablePrintPasswordBtnLabel);
			this.Controls.Add(this.enableSetupPasswordBtnLabel);
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.currentSetupPasswordLabel);
			this.Controls.Add(this.currentPrintPasswordLabel);
			this.Controls.Add(this.currentSetupPassword);
			this.Controls.Add(this.currentPrintPassword);
			this.Controls.Add(this.keyboardButton2);
			this.Controls.Add(this.keyboardButton);
			this.Name = "FormSetupPasswordsXL";
			this.Text = "FormSetupPasswords";
			this.Controls.SetChildIndex(this.keyboardButton, 0);
			this.Controls.SetChildIndex(this.keyboardButton2, 0);
			this.Controls.SetChildIndex(this.currentPrintPassword, 0);
			this.Controls.SetChildIndex(this.currentSetupPassword, 0);
			this.Controls.SetChildIndex(this.currentPrintPasswordLabel, 0);
			this.Controls.SetChildIndex(this.currentSetupPasswordLabel, 0);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.Controls.SetChildIndex(this.enableSetupPasswordBtnLabel, 0);
			this.Controls.SetChildIndex(this.enablePrintPasswordBtnLabel, 0);
			this.Controls.SetChildIndex(this.printKioskBtnLabel, 0);
			this.Controls.SetChildIndex(this.printLabBtnLabel, 0);
			this.Controls.SetChildIndex(this.printQueueMgrBtnLabel, 0);
			this.Controls.SetChildIndex(this.printThresholdBySLBtnLabel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region IKioskActionSettings	Members

		/// <summary>
		/// Fixed values for the screen's action button: always shown, with the Done graphic and the
		/// Save caption keys.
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
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}

		#endregion

		#region IKioskViewTransitionImplementation
		/// <summary>
		/// Controls are first reset to placeholder text and all-checked so that, without a
		/// controller, the screen still shows a consistent state; the controller's values then
		/// overwrite them.
		/// </summary>
		public void KioskViewActivated()
		{
			formUpdated = false;
			currentSetupPassword.Text = "XXXX";
			currentPrintPassword.Text = "XXXX";

			enableSetupPasswordBtnLabel.Checked = true;
			enablePrintPasswordBtnLabel.Checked = true;
			printLabBtnLabel.Checked = true;
			printKioskBtnLabel.Checked = true;
			printQueueMgrBtnLabel.Checked = true;
			printThresholdBySLBtnLabel.Checked = true;

			// Only shown if the UserModel is enabled
			PrintThresholdByServiceLevel st = new PrintThresholdByServiceLevel();
			// The threshold checkbox's visibility is set before the controller values load, and
			// the checkbox click handlers read that visibility.
			if ( st.UMIsEnabledAndVisible() )
			{
				DisplayPrintThresholdLimitInfo( true );
			}
			else
			{
				DisplayPrintThresholdLimitInfo( false );				
			}
				if ( MyController != null )
			{
				currentSetupPassword.Text = MyController.getSetupPassword().ToString();
				currentPrintPassword.Text = MyController.getPrintPassword().ToString();

				enableSetupPasswordBtnLabel.Checked = MyController.getSetupPasswordEnabled();
				enablePrintPasswordBtnLabel.Checked = MyController.getPrintPasswordEnabled();
				printLabBtnLabel.Checked = MyController.getPrintLabPasswordEnabled();
				printKioskBtnLabel.Checked = MyController.getPrintKioskPasswordEnabled();
				printQueueMgrBtnLabel.Checked = MyController.getPrintQueueMgrPasswordEnabled();
				printThresholdBySLBtnLabel.Checked = MyController.getPrintThresholdBySLPasswordEnabled();

				// Enabled states are recomputed here because setting Checked in code is not shown
				// to raise the Click handlers that otherwise keep them in step.
				if (MyController.getSetupPasswordEnabled())
				{
					enableSetupPasswordBtnLabel.Checked = true;
					currentSetupPassword.Enabled = true;
					keyboardButton.Enabled = true;
				}
				else
				{
					enableSetupPasswordBtnLabel.Checked = false;
					currentSetupPassword.Enabled = false;
					keyboardButton.Enabled = false;
				}

				if (MyController.getPrintPasswordEnabled())
				{
					enablePrintPasswordBtnLabel.Checked = true;
					currentPrintPassword.Enabled = true;
					keyboardButton2.Enabled = true;
					printLabBtnLabel.Enabled = true;
					printKioskBtnLabel.Enabled = true;
					printQueueMgrBtnLabel.Enabled = true;
					printThresholdBySLBtnLabel.Enabled = true;
				}
				else
				{
					enablePrintPasswordBtnLabel.Checked = false;
					currentPrintPassword.Enabled = false;
					keyboardButton2.Enabled = false;
					printLabBtnLabel.Enabled = false;
					printKioskBtnLabel.Enabled = false;
					printQueueMgrBtnLabel.Enabled = false;
					printThresholdBySLBtnLabel.Enabled = false;
				}
			}
		}
		/// <summary>
		/// Only toggles visibility; a hidden threshold box is left out of the all-unchecked test in
		/// the kiosk, queue and lab handlers.
		/// </summary>
		private void DisplayPrintThresholdLimitInfo( bool display ) 
		{
			printThresholdBySLBtnLabel.Visible = display;
		}
		#endregion

		/// <summary>
		/// The setup password box changes only when the dialog returns OK, but formUpdated is set
		/// even after a cancel.
		/// </summary>
		private void keyboardButton_Click(object sender, System.EventArgs e)
		{
			PasswordKeyboardXL kb = new PasswordKeyboardXL();
			kb.setTitle("Keyboard.SetupPasswordPrompt");
			if (DialogResult.OK == kb.ShowDialog())
			{
				string txt = kb.GetPlainText();
				this.currentSetupPassword.Text = txt;
			}
			formUpdated = true;
		}

		/// <summary>
		/// Same flow as keyboardButton_Click, for the print password and its own prompt title.
		/// </summary>
		private void keyboardButton2_Click(object sender, System.EventArgs e)
		{
			PasswordKeyboardXL kb = new PasswordKeyboardXL();
			kb.setTitle("Keyboard.PrintPasswordPrompt");
			if (DialogResult.OK == kb.ShowDialog())
			{
				string txt = kb.GetPlainText();
				this.currentPrintPassword.Text = txt;
			}
			formUpdated = true;
		}

		/// <summary>
		/// The password box and its keyboard button follow the toggle's Checked state as read
		/// inside this handler.
		/// </summary>
		private void enableSetupPasswordBtn_Click(object sender, System.EventArgs e)
		{
			if (enableSetupPasswordBtnLabel.Checked)
			{
				this.currentSetupPassword.Enabled = true;
				this.keyboardButton.Enabled = true;
			}
			else
			{
				this.currentSetupPassword.Enabled = false;
				this.keyboardButton.Enabled = false;
			}
			formUpdated = true;
		}

		/// <summary>
		/// Disabling the print password also disables all four scope checkboxes, leaving their
		/// Checked values as they are.
		/// </summary>
		private void enablePrintPasswordBtn_Click(object sender, System.EventArgs e)
		{
			if (enablePrintPasswordBtnLabel.Checked)
			{
				this.currentPrintPassword.Enabled = true;
				this.keyboardButton2.Enabled = true;
				printLabBtnLabel.Enabled = true;
				printKioskBtnLabel.Enabled = true;
				printQueueMgrBtnLabel.Enabled = true;
				printThresholdBySLBtnLabel.Enabled = true;
			}
			else
			{
				this.currentPrintPassword.Enabled = false;
				this.keyboardButton2.Enabled = false;
				printLabBtnLabel.Enabled = false;
				printKioskBtnLabel.Enabled = false;
				printQueueMgrBtnLabel.Enabled = false;
				printThresholdBySLBtnLabel.Enabled = false;
			}
			formUpdated = true;
		}

		/// <summary>
		/// The &amp; and | here do not short-circuit, and &amp; binds tighter than |, so the last
		/// group reads (!threshold &amp; visible) | !visible. Example: lab, kiosk and queue
		/// unchecked and the threshold box hidden makes the whole test true, so kiosk is checked
		/// again.
		/// </summary>
		private void checkBoxKioskBtn_Click(object sender, System.EventArgs e)
		{
			if (!(printLabBtnLabel.Checked) 
				& !(printKioskBtnLabel.Checked) 
				& !(printQueueMgrBtnLabel.Checked)
				&
				(
				  !(printThresholdBySLBtnLabel.Checked)
				  &
				   printThresholdBySLBtnLabel.Visible

				  |
				  !printThresholdBySLBtnLabel.Visible
				)
				)
			{
				printKioskBtnLabel.Checked = true;
			}
			formUpdated = true;
		}

		/// <summary>
		/// Same rule as checkBoxKioskBtn_Click, restoring the queue manager checkbox.
		/// </summary>
		private void checkBoxQueueBtn_Click(object sender, System.EventArgs e)
		{
			if (!(printLabBtnLabel.Checked) 
				& !(printKioskBtnLabel.Checked) 
				& !(printQueueMgrBtnLabel.Checked)
				&
				(
				  !(printThresholdBySLBtnLabel.Checked)
				  &
				   printThresholdBySLBtnLabel.Visible

				  |
				  !printThresholdBySLBtnLabel.Visible
				)
				)
			{
				printQueueMgrBtnLabel.Checked = true;
			}
			formUpdated = true;
		}

        /// <summary>
        /// Unlike the other three handlers, this test ignores visibility and counts the threshold
        /// box's Checked state directly.
        /// </summary>
        private void checkBoxThresholdBySLBtn_Click(object sender, System.EventArgs e)
		{
			if (!(printLabBtnLabel.Checked) 
				& !(printKioskBtnLabel.Checked) 
				& !(printQueueMgrBtnLabel.Checked)
				& !(printThresholdBySLBtnLabel.Checked)
				)
			{
				printThresholdBySLBtnLabel.Checked = true;
			}
			formUpdated = true;
		}

		/// <summary>
		/// Same rule as checkBoxKioskBtn_Click, restoring the lab checkbox.
		/// </summary>
		private void checkBoxLabBtn_Click(object sender, System.EventArgs e)
		{
			if (!(printLabBtnLabel.Checked) 
				& !(printKioskBtnLabel.Checked) 
				& !(printQueueMgrBtnLabel.Checked)
				&
				(
				 !(printThresholdBySLBtnLabel.Checked)
				 &
				 printThresholdBySLBtnLabel.Visible

				 |
				  !printThresholdBySLBtnLabel.Visible
				 )
				) 
			{
				printLabBtnLabel.Checked = true;
			}
			formUpdated = true;
		}

		private void currentSetupPassword_TextChanged(object sender, EventArgs e)
		{
		
		}

	}
}
