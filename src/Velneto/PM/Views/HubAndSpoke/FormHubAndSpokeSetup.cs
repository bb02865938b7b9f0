/*
 * A kiosk setup screen where the operator enters a hub retailer ID and hub store ID, checks them
 * against the hub, and turns hub printing on or off. Every read and write goes through the nested
 * IController, which is the base Controller cast to that interface. KioskViewActivated loads the
 * stored values and records them as the original IDs. The OK button validates the typed IDs, and
 * on success they become the new originals. HandleAction will not save while the text boxes differ
 * from those originals; otherwise it applies the printing toggle and saves the IDs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.HubCatalogManagement;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.HubAndSpoke
{
	public class FormHubAndSpokeSetup : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private BorderPanel panelMain;
		/// <summary>
		/// backing store for property of the same name
		/// </summary>
		private bool formUpdated = false;
		private Label label2;
		private BorderPanel borderPanel1;
		private TransparentLabel validateLabel;
		private TransparentLabel label1;
		private TransparentLabel label0;
		private ImageButton keyboardButton2;
		private ImageButton keyboardButton;
		private TextBox hubStoreID;
		private TextBox hubRetailerID;
		private TransparentLabel enableHubPrintingLabel;
		private ImageToggleButton enableHubPrintingButton;
		private ImageButton buttonOK;
		private System.ComponentModel.Container components = null;
		private TransparentLabel localStoreInfoTitleLabel;
		private TransparentLabel localStoreInfoLabel;
		private TransparentLabel hubStoreInfoTitleLabel;
		private TransparentLabel hubStoreInfoLabel;
		private BorderPanel borderPanel3;
		private BorderPanel borderPanel2;
		/// <summary>
		/// Filled in KioskViewActivated so that the label at each index matches the data box at the
		/// same index in dataControls.
		/// </summary>
		private ArrayList labelControls = new ArrayList();
		private ArrayList dataControls = new ArrayList();
		/// <summary>
		/// These hold the IDs as last loaded or last validated successfully, and
		/// AnyLocalRetailerOrStoreIDChanges compares the text boxes against them.
		/// </summary>
		private string orig_retailerId;
		private string orig_storeId;

		IMediaSupport databaseAccessor = MediaSupport.Instance;

		public FormHubAndSpokeSetup(ViewSettings viewSettings) : base(viewSettings)
		{
			ButtonPlatformVisible= true;
			InitializeComponent();
		}

		/// <summary>
		/// Saves the settings. Any edited ID that has not been validated stops the save. A changed
		/// toggle is applied, unless printing is being enabled while the controller reports an
		/// incomplete address. In that case the IDs are saved, the address dialog is shown, and the
		/// spoke status is left as it was.
		/// </summary>
		public override void HandleAction()
		{
			// if the IDs have changed, we can't continue without an OK click to see their validity.
			if (AnyLocalRetailerOrStoreIDChanges())
			{
				// The dialog closes itself after 30 seconds by choosing button 0, and the return
				// skips every save below.
				KioskMessageBox verify = new KioskMessageBox();
				verify.MessageDatabaseKey = "Setup.HubAndSpoke.HubValidateRequired";
				verify.BackgroundDatabaseKey = "Dialog.Background.Alert";
				verify.ButtonDatabaseKeys = "Dialog.Button.OK";
				verify.LabelDatabaseKeys = "Common.OK";
				verify.AutoDismissSeconds = 30;
				verify.AutoDismissButtonIndex = 0;
				verify.ShowDialog();
				verify.Dispose();
				verify = null;
				return;
			}

			if (enableHubPrintingButton.Checked != MyController.GetSpokeState())
			{
				// Turning printing on with an incomplete address finishes the action here. Note
				// that base.HandleAction runs before CleanupForm on this path, the reverse of the
				// order at the end of the method.
				if (enableHubPrintingButton.Checked && !MyController.IsAddressComplete())
				{
					MyController.SaveHUBStoreData(hubRetailerID.Text, hubStoreID.Text);
					LocalStoreInfoDialog();
					base.HandleAction();
					MyController.CleanupForm();
					return;
				}
				MyController.ChangeSpokeStatus(enableHubPrintingButton.Checked);
				// Reboot always returns true, so once printing is enabled without the "AnyLab"
				// device, the kiosk is stopped after the alert is dismissed.
				if((enableHubPrintingButton.Checked == true) && (EnablerManager.IsDeviceEnabled("AnyLab") == false))
				{
					// Reboot required
					if(Reboot("FormManifestAlert.RebootRequired"))
					{
						SystemManagementUtils.ShutDown(ShutDownOption.Kiosk_Stop);
					}

				}
			}

			MyController.SaveHUBStoreData(hubRetailerID.Text, hubStoreID.Text);
			MyController.CleanupForm();
			base.HandleAction();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This is null when Controller does not implement IController, and every MyController call
		/// would then throw.
		/// </summary>
		private IController MyController
		{
			get { return Controller as IController; }
		}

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
			this.validateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.label0 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.keyboardButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.keyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.hubStoreID = new System.Windows.Forms.TextBox();
			this.hubRetailerID = new System.Windows.Forms.TextBox();
			this.enableHubPrintingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.enableHubPrintingButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.buttonOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.localStoreInfoTitleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.localStoreInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.hubStoreInfoTitleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.hubStoreInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.borderPanel3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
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
			// validateLabel
			// 
			this.validateLabel.BackColor = System.Drawing.Color.Transparent;
			this.validateLabel.DatabaseKey = "Setup.HubAndSpoke.HubValidate";
			this.validateLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.validateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.validateLabel.ForeColor = System.Drawing.Color.White;
			this.validateLabel.IdentifierForControl = null;
			this.validateLabel.Location = new System.Drawing.Point(546, 324);
			this.validateLabel.Name = "validateLabel";
			this.validateLabel.Size = new System.Drawing.Size(123, 55);
			this.validateLabel.StaticContentControl = true;
			this.validateLabel.TabIndex = 25;
			this.validateLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.validateLabel.TextAlignLocked = false;
			this.validateLabel.TextColorKey = null;
			this.validateLabel.TextDatabaseKey = "Setup.HubAndSpoke.HubValidate";
			this.validateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.validateLabel.TextMargin = 0;
			this.validateLabel.TextOpacity = 255;
			this.validateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.validateLabel.TextUseParentText = true;
			this.validateLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label1.DatabaseKey = "Setup.HubAndSpoke.HubStoreID";
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.IdentifierForControl = null;
			this.label1.Location = new System.Drawing.Point(52, 304);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(335, 27);
			this.label1.StaticContentControl = true;
			this.label1.TabIndex = 19;
			this.label1.Text = "Setup.HubStoreID";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.TextAlignLocked = false;
			this.label1.TextColorKey = null;
			this.label1.TextDatabaseKey = "Setup.HubAndSpoke.HubStoreID";
			this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.label1.TextMargin = 0;
			this.label1.TextOpacity = 255;
			this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label1.TextUseParentText = true;
			this.label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// label0
			// 
			this.label0.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label0.DatabaseKey = "Setup.HubAndSpoke.HubRetailerID";
			this.label0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.label0.ForeColor = System.Drawing.Color.White;
			this.label0.IdentifierForControl = null;
			this.label0.Location = new System.Drawing.Point(52, 200);
			this.label0.Name = "label0";
			this.label0.Size = new System.Drawing.Size(335, 27);
			this.label0.StaticContentControl = true;
			this.label0.TabIndex = 21;
			this.label0.Text = "Setup.HubRetailerID";
			this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label0.TextAlignLocked = false;
			this.label0.TextColorKey = null;
			this.label0.TextDatabaseKey = "Setup.HubAndSpoke.HubRetailerID";
			this.label0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.label0.TextMargin = 0;
			this.label0.TextOpacity = 255;
			this.label0.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label0.TextUseParentText = true;
			this.label0.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// keyboardButton2
			// 
			this.keyboardButton2.DatabaseKey = "TED.Button";
			this.keyboardButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPrimaryText;
			this.keyboardButton2.Hilighted = false;
			this.keyboardButton2.IdentifierForControl = null;
			this.keyboardButton2.Location = new System.Drawing.Point(418, 304);
			this.keyboardButton2.Name = "keyboardButton2";
			this.keyboardButton2.SecureLogging = false;
			this.keyboardButton2.Size = new System.Drawing.Size(78, 78);
			this.keyboardButton2.StaticContentControl = true;
			this.keyboardButton2.TabIndex = 20;
			this.keyboardButton2.TabStop = false;
			this.keyboardButton2.Text = null;
			this.keyboardButton2.TextAlignLocked = false;
			this.keyboardButton2.TextColorKey = null;
			this.keyboardButton2.TextDatabaseKey = null;
			this.keyboardButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPrimaryText;
			this.keyboardButton2.TextMargin = 0;
			this.keyboardButton2.TextOpacity = 255;
			this.keyboardButton2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton2.TextUseParentText = false;
			this.keyboardButton2.Trimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton2.Click += new System.EventHandler(this.keyboardButton2_Click);
			// 
			// keyboardButton
			// 
			this.keyboardButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.keyboardButton.DatabaseKey = "TED.Button";
			this.keyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPrimaryText;
			this.keyboardButton.Hilighted = false;
			this.keyboardButton.IdentifierForControl = null;
			this.keyboardButton.Location = new System.Drawing.Point(418, 209);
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
			this.keyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPrimaryText;
			this.keyboardButton.TextMargin = 0;
			this.keyboardButton.TextOpacity = 255;
			this.keyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton.TextUseParentText = false;
			this.keyboardButton.Trimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton.UseVisualStyleBackColor = false;
			this.keyboardButton.Click += new System.EventHandler(this.keyboardButton_Click);
			// 
			// hubStoreID
			// 
			this.hubStoreID.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hubStoreID.Location = new System.Drawing.Point(51, 344);
			this.hubStoreID.Name = "hubStoreID";
			this.hubStoreID.Size = new System.Drawing.Size(336, 35);
			this.hubStoreID.TabIndex = 17;
			this.hubStoreID.TabStop = false;
			this.hubStoreID.Text = "data1";
			// 
			// hubRetailerID
			// 
			this.hubRetailerID.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hubRetailerID.Location = new System.Drawing.Point(51, 243);
			this.hubRetailerID.Name = "hubRetailerID";
			this.hubRetailerID.Size = new System.Drawing.Size(336, 35);
			this.hubRetailerID.TabIndex = 16;
			this.hubRetailerID.TabStop = false;
			this.hubRetailerID.Text = "data0";
			// 
			// enableHubPrintingLabel
			// 
			this.enableHubPrintingLabel.DatabaseKey = "Setup.HubAndSpoke.EnableHubPrinting";
			this.enableHubPrintingLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.enableHubPrintingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.enableHubPrintingLabel.ForeColor = System.Drawing.Color.White;
			this.enableHubPrintingLabel.IdentifierForControl = null;
			this.enableHubPrintingLabel.Location = new System.Drawing.Point(126, 114);
			this.enableHubPrintingLabel.Name = "enableHubPrintingLabel";
			this.enableHubPrintingLabel.Size = new System.Drawing.Size(410, 48);
			this.enableHubPrintingLabel.StaticContentControl = true;
			this.enableHubPrintingLabel.TabIndex = 22;
			this.enableHubPrintingLabel.Text = "Setup.EnableHubPrinting";
			this.enableHubPrintingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enableHubPrintingLabel.TextAlignLocked = false;
			this.enableHubPrintingLabel.TextColorKey = null;
			this.enableHubPrintingLabel.TextDatabaseKey = "Setup.HubAndSpoke.EnableHubPrinting";
			this.enableHubPrintingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.enableHubPrintingLabel.TextMargin = 0;
			this.enableHubPrintingLabel.TextOpacity = 255;
			this.enableHubPrintingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enableHubPrintingLabel.TextUseParentText = true;
			this.enableHubPrintingLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// enableHubPrintingButton
			// 
			this.enableHubPrintingButton.Checked = false;
			this.enableHubPrintingButton.DatabaseKey = "Common.CheckBoxSmall";
			this.enableHubPrintingButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InactiveSmall;
			this.enableHubPrintingButton.Hilighted = false;
			this.enableHubPrintingButton.IdentifierForControl = null;
			this.enableHubPrintingButton.Location = new System.Drawing.Point(27, 105);
			this.enableHubPrintingButton.Name = "enableHubPrintingButton";
			this.enableHubPrintingButton.SecureLogging = false;
			this.enableHubPrintingButton.Size = new System.Drawing.Size(68, 68);
			this.enableHubPrintingButton.StaticContentControl = true;
			this.enableHubPrintingButton.TabIndex = 23;
			this.enableHubPrintingButton.Text = "enableHubPrintingButton";
			this.enableHubPrintingButton.TextAlignLocked = false;
			this.enableHubPrintingButton.TextColorKey = null;
			this.enableHubPrintingButton.TextDatabaseKey = null;
			this.enableHubPrintingButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InactiveSmall;
			this.enableHubPrintingButton.TextMargin = 0;
			this.enableHubPrintingButton.TextOpacity = 255;
			this.enableHubPrintingButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enableHubPrintingButton.TextUseParentText = false;
			this.enableHubPrintingButton.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonOK
			// 
			this.buttonOK.DatabaseKey = "FormRemoteManagementSetup.BtnVerifyLocationIcon";
			this.buttonOK.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLightLight;
			this.buttonOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPrimaryText;
			this.buttonOK.Hilighted = false;
			this.buttonOK.IdentifierForControl = null;
			this.buttonOK.Location = new System.Drawing.Point(567, 244);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.SecureLogging = false;
			this.buttonOK.Size = new System.Drawing.Size(77, 77);
			this.buttonOK.StaticContentControl = true;
			this.buttonOK.TabIndex = 24;
			this.buttonOK.Text = "buttonOK";
			this.buttonOK.TextAlignLocked = false;
			this.buttonOK.TextColorKey = null;
			this.buttonOK.TextDatabaseKey = null;
			this.buttonOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonPrimaryText;
			this.buttonOK.TextMargin = 0;
			this.buttonOK.TextOpacity = 255;
			this.buttonOK.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonOK.TextUseParentText = false;
			this.buttonOK.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// localStoreInfoTitleLabel
			// 
			this.localStoreInfoTitleLabel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.localStoreInfoTitleLabel.DatabaseKey = "Setup.HubAndSpoke.LocalStoreInfo";
			this.localStoreInfoTitleLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.localStoreInfoTitleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.localStoreInfoTitleLabel.ForeColor = System.Drawing.Color.White;
			this.localStoreInfoTitleLabel.IdentifierForControl = null;
			this.localStoreInfoTitleLabel.Location = new System.Drawing.Point(376, 413);
			this.localStoreInfoTitleLabel.Name = "localStoreInfoTitleLabel";
			this.localStoreInfoTitleLabel.Size = new System.Drawing.Size(293, 44);
			this.localStoreInfoTitleLabel.StaticContentControl = true;
			this.localStoreInfoTitleLabel.TabIndex = 26;
			this.localStoreInfoTitleLabel.Text = "Setup.HubLocalStoreInfo";
			this.localStoreInfoTitleLabel.TextAlignLocked = false;
			this.localStoreInfoTitleLabel.TextColorKey = null;
			this.localStoreInfoTitleLabel.TextDatabaseKey = "Setup.HubAndSpoke.LocalStoreInfo";
			this.localStoreInfoTitleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.localStoreInfoTitleLabel.TextMargin = 0;
			this.localStoreInfoTitleLabel.TextOpacity = 255;
			this.localStoreInfoTitleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.localStoreInfoTitleLabel.TextUseParentText = true;
			this.localStoreInfoTitleLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// localStoreInfoLabel
			// 
			this.localStoreInfoLabel.BackColor = System.Drawing.Color.Transparent;
			this.localStoreInfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.localStoreInfoLabel.DatabaseKey = "";
			this.localStoreInfoLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.localStoreInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageTextReversed;
			this.localStoreInfoLabel.ForeColor = System.Drawing.Color.White;
			this.localStoreInfoLabel.IdentifierForControl = null;
			this.localStoreInfoLabel.Location = new System.Drawing.Point(378, 457);
			this.localStoreInfoLabel.Name = "localStoreInfoLabel";
			this.localStoreInfoLabel.Size = new System.Drawing.Size(291, 135);
			this.localStoreInfoLabel.StaticContentControl = true;
			this.localStoreInfoLabel.TabIndex = 28;
			this.localStoreInfoLabel.Text = "label";
			this.localStoreInfoLabel.TextAlignLocked = false;
			this.localStoreInfoLabel.TextColorKey = null;
			this.localStoreInfoLabel.TextDatabaseKey = "";
			this.localStoreInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageTextReversed;
			this.localStoreInfoLabel.TextMargin = 0;
			this.localStoreInfoLabel.TextOpacity = 255;
			this.localStoreInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.localStoreInfoLabel.TextUseParentText = true;
			this.localStoreInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// hubStoreInfoTitleLabel
			// 
			this.hubStoreInfoTitleLabel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.hubStoreInfoTitleLabel.DatabaseKey = "Setup.HubAndSpoke.HubStoreInfo";
			this.hubStoreInfoTitleLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hubStoreInfoTitleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.hubStoreInfoTitleLabel.ForeColor = System.Drawing.Color.White;
			this.hubStoreInfoTitleLabel.IdentifierForControl = null;
			this.hubStoreInfoTitleLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.hubStoreInfoTitleLabel.Location = new System.Drawing.Point(52, 413);
			this.hubStoreInfoTitleLabel.Name = "hubStoreInfoTitleLabel";
			this.hubStoreInfoTitleLabel.Size = new System.Drawing.Size(320, 44);
			this.hubStoreInfoTitleLabel.StaticContentControl = true;
			this.hubStoreInfoTitleLabel.TabIndex = 27;
			this.hubStoreInfoTitleLabel.Text = "Setup.HubStoreInfo";
			this.hubStoreInfoTitleLabel.TextAlignLocked = false;
			this.hubStoreInfoTitleLabel.TextColorKey = null;
			this.hubStoreInfoTitleLabel.TextDatabaseKey = "Setup.HubAndSpoke.HubStoreInfo";
			this.hubStoreInfoTitleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageText;
			this.hubStoreInfoTitleLabel.TextMargin = 0;
			this.hubStoreInfoTitleLabel.TextOpacity = 255;
			this.hubStoreInfoTitleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.hubStoreInfoTitleLabel.TextUseParentText = true;
			this.hubStoreInfoTitleLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// hubStoreInfoLabel
			// 
			this.hubStoreInfoLabel.BackColor = System.Drawing.SystemColors.ControlLight;
			this.hubStoreInfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.hubStoreInfoLabel.DatabaseKey = "";
			this.hubStoreInfoLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hubStoreInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageTextReversed;
			this.hubStoreInfoLabel.ForeColor = System.Drawing.Color.White;
			this.hubStoreInfoLabel.IdentifierForControl = null;
			this.hubStoreInfoLabel.Location = new System.Drawing.Point(51, 457);
			this.hubStoreInfoLabel.Name = "hubStoreInfoLabel";
			this.hubStoreInfoLabel.Size = new System.Drawing.Size(291, 135);
			this.hubStoreInfoLabel.StaticContentControl = true;
			this.hubStoreInfoLabel.TabIndex = 29;
			this.hubStoreInfoLabel.Text = " label";
			this.hubStoreInfoLabel.TextAlignLocked = false;
			this.hubStoreInfoLabel.TextColorKey = null;
			this.hubStoreInfoLabel.TextDatabaseKey = "";
			this.hubStoreInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ParentMessageTextReversed;
			this.hubStoreInfoLabel.TextMargin = 0;
			this.hubStoreInfoLabel.TextOpacity = 255;
			this.hubStoreInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.hubStoreInfoLabel.TextUseParentText = true;
			this.hubStoreInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// borderPanel3
			// 
			this.borderPanel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.borderPanel3.DatabaseKey = "Setup.Panel";
			this.borderPanel3.Location = new System.Drawing.Point(29, 192);
			this.borderPanel3.Name = "borderPanel3";
			this.borderPanel3.Size = new System.Drawing.Size(653, 197);
			this.borderPanel3.TabIndex = 61;
			// 
			// borderPanel2
			// 
			this.borderPanel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.borderPanel2.DatabaseKey = "Setup.Panel";
			this.borderPanel2.Location = new System.Drawing.Point(29, 404);
			this.borderPanel2.Name = "borderPanel2";
			this.borderPanel2.Size = new System.Drawing.Size(653, 214);
			this.borderPanel2.TabIndex = 62;
			// 
			// FormHubAndSpokeSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.localStoreInfoTitleLabel);
			this.Controls.Add(this.localStoreInfoLabel);
			this.Controls.Add(this.hubStoreInfoTitleLabel);
			this.Controls.Add(this.hubStoreInfoLabel);
			this.Controls.Add(this.borderPanel2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.validateLabel);
			this.Controls.Add(this.label0);
			this.Controls.Add(this.keyboardButton2);
			this.Controls.Add(this.keyboardButton);
			this.Controls.Add(this.hubStoreID);
			this.Controls.Add(this.hubRetailerID);
			this.Controls.Add(this.enableHubPrintingLabel);
			this.Controls.Add(this.enableHubPrintingButton);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.borderPanel3);
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.label2);
			this.MessageTextKey = "Setup.HubAndSpoke.HubSetup";
			this.Name = "FormHubAndSpokeSetup";
			this.Text = "FormSetupHubAndSpoke";
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.panelMain, 0);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.Controls.SetChildIndex(this.borderPanel3, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.enableHubPrintingButton, 0);
			this.Controls.SetChildIndex(this.enableHubPrintingLabel, 0);
			this.Controls.SetChildIndex(this.hubRetailerID, 0);
			this.Controls.SetChildIndex(this.hubStoreID, 0);
			this.Controls.SetChildIndex(this.keyboardButton, 0);
			this.Controls.SetChildIndex(this.keyboardButton2, 0);
			this.Controls.SetChildIndex(this.label0, 0);
			this.Controls.SetChildIndex(this.validateLabel, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.borderPanel2, 0);
			this.Controls.SetChildIndex(this.hubStoreInfoLabel, 0);
			this.Controls.SetChildIndex(this.hubStoreInfoTitleLabel, 0);
			this.Controls.SetChildIndex(this.localStoreInfoLabel, 0);
			this.Controls.SetChildIndex(this.localStoreInfoTitleLabel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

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

		#endregion

		/// <summary>
		/// Returns true if the toggle or either ID differs from the controller's stored values, or
		/// if the controller reports an address change.
		/// </summary>
		private bool CheckForChanges()
		{
			if (enableHubPrintingButton.Checked != MyController.GetSpokeState()
				|| hubRetailerID.Text != MyController.GetHUBRetailerID()
				|| hubStoreID.Text != MyController.GetHUBStoreID()
				|| MyController.CheckHUBAddressChange())
			{
				return true;
			}
			return false;
		}

		private bool AnyLocalRetailerOrStoreIDChanges()
		{
			return (hubRetailerID.Text != orig_retailerId) || (hubStoreID.Text != orig_storeId);
		}

		/// <summary>
		/// Whenever it returns true, it also resets formUpdated to false.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if (formUpdated || CheckForChanges())
			{
				formUpdated = false;
				return true;
			}
			return false;
		}


		/// <summary>
		/// Returns without doing anything if VerifyPrevious returns false. Otherwise it cleans up
		/// and then hands navigation to the controller, but only if the controller implements
		/// IKioskPreviousHandler.
		/// </summary>
		public override void HandlePrevious()
		{
			if (!VerifyPrevious())
				return;
			MyController.CleanupForm();
			IKioskPreviousHandler previousHandler = Controller as IKioskPreviousHandler;
			if (previousHandler != null)
			{
				previousHandler.HandlePrevious();
			}
		}

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			// The lists are cleared before they are refilled, so activating the view repeatedly
			// does not pile up duplicate entries.
			labelControls.Clear();
			dataControls.Clear();

			labelControls.Add(label0);
			dataControls.Add(hubRetailerID);
			labelControls.Add(label1);
			dataControls.Add(hubStoreID);

			// set initial values
			hubRetailerID.Text = orig_retailerId = MyController.GetHUBRetailerID();
			// Each chained assignment fills a text box and its original at once. As a result,
			// AnyLocalRetailerOrStoreIDChanges returns false until the operator edits an ID.
			hubStoreID.Text = orig_storeId = MyController.GetHUBStoreID();
			hubStoreInfoLabel.Text = MyController.LoadAddress();
			enableHubPrintingButton.Checked = MyController.GetSpokeState();

			localStoreInfoLabel.Text = MyController.SetLocalStoreInfoText();

			Visible = true;//show TransperantLabels in child as well
		}

		#endregion

		private void keyboardButton2_Click(object sender, EventArgs e)
		{
			// The field is replaced by whatever string the controller's keyboard returns.
			hubStoreID.Text = MyController.ShowKeyboard(hubStoreID.Text.ToString());
		}

		private void keyboardButton_Click(object sender, EventArgs e)
		{
			hubRetailerID.Text = MyController.ShowKeyboard(hubRetailerID.Text.ToString());
		}

		/// <summary>
		/// The tag is looked up as a text string and used as the message key. The method returns
		/// true in every case.
		/// </summary>
		private bool Reboot(string tag)
		{
			string additional_status = "";

			// Reboot required
			KioskMessageBox verify = new KioskMessageBox();
			verify.TextColor = Color.White;
			verify.LabelDatabaseKeys = "Common.OK";
			verify.ButtonDatabaseKeys = "Dialog.Button.OK";
			verify.MessageDatabaseKey = (MediaSupport.Instance.GetTextString(tag) + additional_status);
			verify.BackgroundDatabaseKey = "Dialog.Background.Alert";
			verify.ShowDialog();
			return true;
		}

		/// <summary>
		/// Shows the looked-up audit text, then a blank line, then the controller's description of
		/// the incomplete address. The dialog closes itself after 60 seconds.
		/// </summary>
		private void LocalStoreInfoDialog()
		{
			KioskMessageBox verify = new KioskMessageBox();
			verify.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.LocalStoreAudit") +
										"\n\n" +
										MyController.CreateIncompleteAddressDialog();
			verify.BackgroundDatabaseKey = "Dialog.Background.Alert";
			verify.ButtonDatabaseKeys = "Dialog.Button.OK";
			verify.LabelDatabaseKeys = "Common.OK";
			verify.AutoDismissSeconds = 60;
			verify.AutoDismissButtonIndex = 0;
			verify.ShowDialog();
			verify.Dispose();
			verify = null;
		}

		/// <summary>
		/// Validates the typed IDs through the controller, which returns "SUCCESS" or a text key
		/// that is used for the failure message. For example, suppose the originals are "R1"/"S1"
		/// and the operator types "R2". If validation succeeds, "R2" becomes the original and
		/// saving is allowed. If it fails, the originals stay "R1"/"S1", so HandleAction keeps
		/// showing HubValidateRequired until the ID is changed back or validates.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// bug 15181: clear out the local data if we're re-validating
			hubStoreInfoLabel.Text = "";

			// Update paints the wait dialog before the hub lookup, which blocks this thread.
			PleaseWaitDialog waiter = new PleaseWaitDialog();
			waiter.SetLabelText("Dialog.PleaseWait");
			waiter.SetLabelFontCategory(TextCategory.HubPleaseWaitScreen);
			waiter.Visible = true;
			waiter.Update();
			string success = "";
			success = MyController.FetchHubInfoSuccess(hubRetailerID.Text, hubStoreID.Text);
			if (success == "SUCCESS")
			{
				// The IDs are marked as validated before any dialog appears.
				orig_retailerId = hubRetailerID.Text;
				orig_storeId = hubStoreID.Text;
				waiter.Dispose();
				waiter = null;

				KioskMessageBox verify = new KioskMessageBox();
				verify.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.ValidatedHubInfo")
					+ MyController.GetHubStoreData(hubRetailerID.Text);
				hubStoreInfoLabel.Text = MyController.GetHubStoreData(hubRetailerID.Text);
				verify.BackgroundDatabaseKey = "Dialog.Background.Alert";
				verify.ButtonDatabaseKeys = "Dialog.Button.OK";
				verify.LabelDatabaseKeys = "Common.OK";
				verify.AutoDismissSeconds =60;
				verify.AutoDismissButtonIndex = 0;
				verify.ShowDialog();
				verify.Dispose();
				verify = null;
			}
			else
			{
				// After a failed validation, the hub info label goes back to the controller's
				// stored address.
				hubStoreInfoLabel.Text = MyController.LoadAddress();
				waiter.Dispose();
				KioskMessageBox verify = new KioskMessageBox();
				verify.MessageDatabaseKey = MediaSupport.Instance.GetTextString(success);
				verify.BackgroundDatabaseKey = "Dialog.Background.Alert";
				verify.ButtonDatabaseKeys = "Dialog.Button.OK";
				verify.LabelDatabaseKeys = "Common.OK";
				verify.ShowDialog();
				verify.Dispose();
				verify = null;
			}
		}
		/// <summary>
		/// Controller interface methods
		/// </summary>
		public interface IController
		{
			bool GetSpokeState();
			void ChangeSpokeStatus(bool status);
			string SetLocalStoreInfoText();
			string ShowKeyboard(string inString);
			/// <summary>
			/// The result is either "SUCCESS" or a text key describing the failure.
			/// </summary>
			string FetchHubInfoSuccess(string retailerID, string storeID);
			string GetHubStoreData(string hubRetailerID);
			void SaveHUBStoreData(string hubRetailerID, string hubStoreID);
			void CleanupForm();
			string GetHUBStoreID();
			string GetHUBRetailerID();
			string LoadAddress();
			bool CheckHUBAddressChange();
			/// <summary>
			/// HandleAction calls this before it turns hub printing on.
			/// </summary>
			bool IsAddressComplete();
			string CreateIncompleteAddressDialog();
		}
	}
}
