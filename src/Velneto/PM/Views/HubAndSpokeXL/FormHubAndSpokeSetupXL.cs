/*
 * A kiosk setup screen where an operator enters a hub retailer ID and a hub store ID, checks them
 * against the hub, and turns hub printing for this store on or off. KioskViewActivated loads the
 * values from the controller and records the loaded IDs as a baseline in orig_retailerId and
 * orig_storeId. The check button (buttonOK_Click) asks the controller to fetch hub info, and on
 * "SUCCESS" moves that baseline to the entered IDs and shows the hub store data. HandleAction
 * refuses to save until the entered IDs match the baseline and the hub info label is not empty. It
 * then saves through the controller and may change the spoke status and reboot. The keyboard
 * buttons edit the two ID fields, and PromptForVerify and HandlePrevious compare the screen values
 * with the controller's values to catch unsaved changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.HubAndSpoke;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.HubAndSpokeXL
{
	/// <summary>
	/// Setup screen for the hub and spoke printing configuration
	/// </summary>
	public class FormHubAndSpokeSetupXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton keyboardButton1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton keyboardButton2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel label0;
		private System.Windows.Forms.TextBox hubRetailerID;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel label1;
		private System.Windows.Forms.TextBox hubStoreID;
		/// <summary>
		/// When true, PromptForVerify reports a change even if CheckForChanges finds none;
		/// PromptForVerify sets it back to false whenever it returns true.
		/// </summary>
		private bool formUpdated=false;
		/// <summary>
		/// Baseline hub IDs, taken at activation or after a hub check that returns SUCCESS;
		/// HandleAction blocks saving while either text box differs from them.
		/// </summary>
		private string orig_retailerId;
		private string orig_storeId;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel enableHubPrintingLabelBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel localStoreInfoLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel hubStoreInfoLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DoneLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonOK;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel3;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
		private System.ComponentModel.Container components;
        /// <summary>
        /// Filled again on each activation, with label0/hubRetailerID and label1/hubStoreID at
        /// matching indexes in the two lists.
        /// </summary>
        private ArrayList labelControls = new ArrayList();
        private ArrayList dataControls = new ArrayList();

        /// <summary>
        /// Looks up text strings by key for the message boxes on this screen.
        /// </summary>
        private IMediaSupport databaseAccessor = MediaSupport.Instance;
        private string enterVal0 = "";
        private string enterVal1 = "";

        #region Constructor
        /// <summary>
		/// FormHubAndSpokeSetup Constructor
		/// </summary>
		/// <param name="viewSettings"></param>
		public FormHubAndSpokeSetupXL(ViewSettings viewSettings) : base(viewSettings)
		{
			this.ButtonPlatformVisible = true;
			// This call is required by the Win Form Designer.
			InitializeComponent();
		}

		#region IDisposable Implementation

		///<summary>
		///Clean up any resources being used.
		///</summary>
		///<param name="disposing">True if the Finalize method has not been called yet</param> 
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

		#endregion IDisposable Implementation

		#endregion Constructor

		#region Controller
		/// <summary>
		/// The controller that acts as the Presentation Provider
		/// </summary>
		private FormHubAndSpokeSetup.IController MyController
		{
			// Every method here calls through this property, so the assigned Controller must
			// implement FormHubAndSpokeSetup.IController, or the cast yields null.
			get {	return Controller as FormHubAndSpokeSetup.IController; }
		}
		#endregion

		#region HandleAction
		/// <summary>
		/// Saves view data and calls the next state
		/// </summary>
		public override void HandleAction()
		{
			// If the hub ID fields are different check for validation; Instead if the hubStoreInfo is empty validation is also required even though retailer/store ID may be the same as local.
			if (this.AnyLocalRetailerOrStoreIDChanges() || this.hubStoreInfoLabel.Text.Trim().Equals(""))
			{
				// Validate your hub configuration before saving.
				KioskMessageBoxXL scd = new KioskMessageBoxXL();
				// The alert closes itself after 30 seconds by pressing button 0; the method then
				// returns without saving anything, so the form stays open.
				scd.MessageDatabaseKey = "Setup.HubAndSpoke.HubValidateRequired";
				scd.BackgroundDatabaseKey = "Dialog.Background.Alert";
				scd.ButtonDatabaseKeys = "Dialog.Button.OK";
				scd.LabelDatabaseKeys = "Common.OK";
				scd.AutoDismissSeconds = 30;
				scd.AutoDismissButtonIndex = 0;
				scd.ShowDialog();
				scd.Dispose();
				scd = null;
				return;
			}

			//We also need to reboot the system if the spoke state changes For Any Lab Reserved Device
			if(this.enableHubPrintingLabelBtn.Checked != MyController.GetSpokeState())
			{
				// When printing is being turned on but the controller reports an incomplete local
				// address, the IDs are saved and the missing fields are listed. The action then
				// finishes without calling ChangeSpokeStatus, so the stored spoke state stays off.
				// On this path base.HandleAction runs before CleanupForm.
				if(this.enableHubPrintingLabelBtn.Checked && !MyController.IsAddressComplete())
				{
					MyController.SaveHUBStoreData(this.hubRetailerID.Text, this.hubStoreID.Text);
					LocalStoreInfoDialog();
					base.HandleAction();
					MyController.CleanupForm();
					return;
				}

				// The spoke status is written only when the toggle differs from the stored state.
				MyController.ChangeSpokeStatus(this.enableHubPrintingLabelBtn.Checked);
				// A reboot happens only when enabling and the "AnyLab" device is not enabled.
				// Reboot always returns true, so the box is shown and then the reboot starts.
				// Turning printing off never reboots here.
				if(this.enableHubPrintingLabelBtn.Checked == true && !(Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("AnyLab")))
					if (this.Reboot("FormManifestAlert.RebootRequired"))
					{	
						SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
					}
			}

			// Reached on every path that passes validation, whether or not the spoke state
			// changed.
			MyController.SaveHUBStoreData(this.hubRetailerID.Text, this.hubStoreID.Text);
			MyController.CleanupForm();
			base.HandleAction();
		}

		#endregion HandleAction

		#region PromptForVerify
		/// <summary>
		/// Checks to see whether or not on-screen data has been changed and asks the user if
		/// they wish to save or ignore the change.
		/// </summary>
		/// <returns></returns>
		private bool CheckForChanges ()
		{	
			// Compares against the controller's stored values, not the orig_* baseline, so IDs
			// that were checked but not yet saved still count as a change.
			if (this.enableHubPrintingLabelBtn.Checked != MyController.GetSpokeState() || 
				this.hubRetailerID.Text != MyController.GetHUBRetailerID() ||
				this.hubStoreID.Text != MyController.GetHUBStoreID() ||
				MyController.CheckHUBAddressChange()) 
				return true;
			
			return false;
		}

		/// <summary>
		/// Compares against the baseline that buttonOK_Click moves on success. Example: load "R1"
		/// and type "R2"; this returns true until a check of "R2" succeeds, and false after it.
		/// </summary>
		private bool AnyLocalRetailerOrStoreIDChanges()
		{	
			if (this.hubRetailerID.Text != orig_retailerId || 
				this.hubStoreID.Text != orig_storeId)  
				return true;

			return false;
		}

		/// <summary>
		/// override the routine call to check for any data change and ask the user what to do
		/// </summary>
		/// <returns></returns>
		protected override bool PromptForVerify()
		{
			// Returning true makes the base class ask the user about unsaved data; the flag is
			// cleared so it only forces one prompt.
			if (formUpdated || CheckForChanges()) 
			{
				formUpdated = false;
				return true;
			}
			
			return false;
		}

		#endregion PromptForVerify

		#region InitializeComponent

		/// <summary>
		/// Each SetChildIndex(x, 0) call at the end puts x in front of everything set before it.
		/// hubStoreInfoLabel, set last, ends up frontmost. borderPanel1 is set before the store
		/// info labels, so it sits behind them as a backdrop. The text boxes start as
		/// "data0"/"data1" and the info labels as " " until KioskViewActivated fills them.
		/// </summary>
		private void InitializeComponent()
		{
			this.keyboardButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.label0 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.hubRetailerID = new System.Windows.Forms.TextBox();
			this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.hubStoreID = new System.Windows.Forms.TextBox();
			this.keyboardButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.enableHubPrintingLabelBtn = new ImageButtonWithLabel();
			this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.localStoreInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.hubStoreInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.DoneLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.borderPanel3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.SuspendLayout();
			// 
			// keyboardButton2
			// 
			this.keyboardButton2.DatabaseKey = "TED.Button";
			this.keyboardButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLSectionButton;
			this.keyboardButton2.Hilighted = false;
			this.keyboardButton2.IdentifierForControl = null;
			this.keyboardButton2.Location = new System.Drawing.Point(969, 460);
			this.keyboardButton2.Name = "keyboardButton2";
			this.keyboardButton2.SecureLogging = false;
			this.keyboardButton2.Size = new System.Drawing.Size(111, 91);
			this.keyboardButton2.StaticContentControl = true;
			this.keyboardButton2.TabIndex = 5;
			this.keyboardButton2.TabStop = false;
			this.keyboardButton2.Text = null;
			this.keyboardButton2.TextAlignLocked = false;
			this.keyboardButton2.TextColorKey = null;
			this.keyboardButton2.TextDatabaseKey = null;
			this.keyboardButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLSectionButton;
			this.keyboardButton2.TextMargin = 0;
			this.keyboardButton2.TextOpacity = 255;
			this.keyboardButton2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton2.TextUseParentText = false;
			this.keyboardButton2.Trimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton2.Click += new System.EventHandler(this.keyboardButton2_Click);
			// 
			// label0
			// 
			this.label0.DatabaseKey = "Setup.HubAndSpoke.HubRetailerID";
			this.label0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.label0.ForeColor = System.Drawing.Color.White;
			this.label0.IdentifierForControl = null;
			this.label0.Location = new System.Drawing.Point(217,332);
			this.label0.Name = "label0";
			this.label0.Size = new System.Drawing.Size(532,28);
			this.label0.StaticContentControl = true;
			this.label0.TabIndex = 6;
			this.label0.Text = "label0";
			this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label0.TextAlignLocked = false;
			this.label0.TextColorKey = null;
			this.label0.TextDatabaseKey = "Setup.HubAndSpoke.HubRetailerID";
			this.label0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.label0.TextMargin = 0;
			this.label0.TextOpacity = 255;
			this.label0.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label0.TextUseParentText = true;
			this.label0.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// hubRetailerID
			// 
			this.hubRetailerID.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.hubRetailerID.Location = new System.Drawing.Point(219, 380);
			this.hubRetailerID.Name = "hubRetailerID";
			this.hubRetailerID.Size = new System.Drawing.Size(724,35);
			this.hubRetailerID.TabIndex = 7;
			this.hubRetailerID.TabStop = false;
			this.hubRetailerID.Text = "data0";
			// 
			// label1
			// 
			this.label1.DatabaseKey = "Setup.HubAndSpoke.HubStoreID";
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.IdentifierForControl = null;
			this.label1.Location = new System.Drawing.Point(217,430);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(532,28);
			this.label1.StaticContentControl = true;
			this.label1.TabIndex = 8;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.TextAlignLocked = false;
			this.label1.TextColorKey = null;
			this.label1.TextDatabaseKey = "Setup.HubAndSpoke.HubStoreID";
			this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.label1.TextMargin = 0;
			this.label1.TextOpacity = 255;
			this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label1.TextUseParentText = true;
			this.label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// hubStoreID
			// 
			this.hubStoreID.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.hubStoreID.Location = new System.Drawing.Point(219,474);
			this.hubStoreID.Name = "hubStoreID";
			this.hubStoreID.Size = new System.Drawing.Size(724,35);
			this.hubStoreID.TabIndex = 9;
			this.hubStoreID.TabStop = false;
			this.hubStoreID.Text = "data1";
			// 
			// keyboardButton1
			// 
			this.keyboardButton1.DatabaseKey = "TED.Button";
			this.keyboardButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLSectionButton;
			this.keyboardButton1.Hilighted = false;
			this.keyboardButton1.IdentifierForControl = null;
			this.keyboardButton1.Location = new System.Drawing.Point (969, 345);
			this.keyboardButton1.Name = "keyboardButton1";
			this.keyboardButton1.SecureLogging = false;
			this.keyboardButton1.Size = new System.Drawing.Size(111, 91);
			this.keyboardButton1.StaticContentControl = true;
			this.keyboardButton1.TabIndex = 10;
			this.keyboardButton1.TabStop = false;
			this.keyboardButton1.Text = null;
			this.keyboardButton1.TextAlignLocked = false;
			this.keyboardButton1.TextColorKey = null;
			this.keyboardButton1.TextDatabaseKey = null;
			this.keyboardButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLSectionButton;
			this.keyboardButton1.TextMargin = 0;
			this.keyboardButton1.TextOpacity = 255;
			this.keyboardButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton1.TextUseParentText = false;
			this.keyboardButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton1.Click += new System.EventHandler(this.keyboardButton1_Click);
			// 
			// enableHubPrintingLabelBtn
			// 
			this.enableHubPrintingLabelBtn.ButtonClickTogglesHighlight = true;
			this.enableHubPrintingLabelBtn.ButtonSize = new System.Drawing.Size(61,61);
			this.enableHubPrintingLabelBtn.Checked = false;
			this.enableHubPrintingLabelBtn.DatabaseKey = "Common.CheckBox";
			this.enableHubPrintingLabelBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.enableHubPrintingLabelBtn.Hilighted = false;
			this.enableHubPrintingLabelBtn.IdentifierForControl = null;
			this.enableHubPrintingLabelBtn.Location = new System.Drawing.Point(192,191);
			this.enableHubPrintingLabelBtn.Name = "enableHubPrintingLabelBtn";
			this.enableHubPrintingLabelBtn.SecureLogging = false;
			this.enableHubPrintingLabelBtn.Size = new System.Drawing.Size(578,65);
			this.enableHubPrintingLabelBtn.StaticContentControl = true;
			this.enableHubPrintingLabelBtn.TabIndex = 86;
			this.enableHubPrintingLabelBtn.Text = "setting1TogBtn";
			this.enableHubPrintingLabelBtn.TextAlignLocked = false;
			this.enableHubPrintingLabelBtn.TextColorKey = null;
			this.enableHubPrintingLabelBtn.TextDatabaseKey = "Setup.HubAndSpoke.EnableHubPrinting";
			this.enableHubPrintingLabelBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.enableHubPrintingLabelBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.enableHubPrintingLabelBtn.TextMargin = 6;
			this.enableHubPrintingLabelBtn.TextOpacity = 255;
			this.enableHubPrintingLabelBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enableHubPrintingLabelBtn.TextUseParentText = false;
			this.enableHubPrintingLabelBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.enableHubPrintingLabelBtn.UseVisualStyleBackColor = true;
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.DatabaseKey = "Setup.HubAndSpoke.LocalStoreInfo";
			this.transparentLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.transparentLabel1.ForeColor = System.Drawing.Color.White;
			this.transparentLabel1.IdentifierForControl = null;
			this.transparentLabel1.Location = new System.Drawing.Point(781,633);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new System.Drawing.Size(487,28);
			this.transparentLabel1.StaticContentControl = true;
			this.transparentLabel1.TabIndex = 87;
			this.transparentLabel1.Text = "transparentLabel1";
			this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel1.TextAlignLocked = false;
			this.transparentLabel1.TextColorKey = null;
			this.transparentLabel1.TextDatabaseKey = "Setup.HubAndSpoke.LocalStoreInfo";
			this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.transparentLabel1.TextMargin = 0;
			this.transparentLabel1.TextOpacity = 255;
			this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel1.TextUseParentText = true;
			this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabel2
			// 
			this.transparentLabel2.DatabaseKey = "Setup.HubAndSpoke.HubStoreInfo";
			this.transparentLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.transparentLabel2.ForeColor = System.Drawing.Color.White;
			this.transparentLabel2.IdentifierForControl = null;
			this.transparentLabel2.Location = new System.Drawing.Point(217,633);
			this.transparentLabel2.Name = "transparentLabel2";
			this.transparentLabel2.Size = new System.Drawing.Size(532,28);
			this.transparentLabel2.StaticContentControl = true;
			this.transparentLabel2.TabIndex = 88;
			this.transparentLabel2.Text = "transparentLabel2";
			this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.transparentLabel2.TextAlignLocked = false;
			this.transparentLabel2.TextColorKey = null;
			this.transparentLabel2.TextDatabaseKey = "Setup.HubAndSpoke.HubStoreInfo";
			this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.transparentLabel2.TextMargin = 0;
			this.transparentLabel2.TextOpacity = 255;
			this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel2.TextUseParentText = true;
			this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// localStoreInfoLabel
			// 
			this.localStoreInfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.localStoreInfoLabel.DatabaseKey = "";
			this.localStoreInfoLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.localStoreInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.localStoreInfoLabel.ForeColor = System.Drawing.Color.White;
			this.localStoreInfoLabel.IdentifierForControl = null;
			this.localStoreInfoLabel.Location = new System.Drawing.Point(781,685);
			this.localStoreInfoLabel.Name = "localStoreInfoLabel";
			this.localStoreInfoLabel.Size = new System.Drawing.Size(487,289);
			this.localStoreInfoLabel.StaticContentControl = true;
			this.localStoreInfoLabel.TabIndex = 89;
			this.localStoreInfoLabel.Text = " ";
			this.localStoreInfoLabel.TextAlignLocked = false;
			this.localStoreInfoLabel.TextColorKey = null;
			this.localStoreInfoLabel.TextDatabaseKey = "";
			this.localStoreInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.localStoreInfoLabel.TextMargin = 0;
			this.localStoreInfoLabel.TextOpacity = 255;
			this.localStoreInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.localStoreInfoLabel.TextUseParentText = true;
			this.localStoreInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// hubStoreInfoLabel
			// 
			this.hubStoreInfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.hubStoreInfoLabel.DatabaseKey = "";
			this.hubStoreInfoLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.hubStoreInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.hubStoreInfoLabel.ForeColor = System.Drawing.Color.White;
			this.hubStoreInfoLabel.IdentifierForControl = null;
			this.hubStoreInfoLabel.Location = new System.Drawing.Point(217,685);
			this.hubStoreInfoLabel.Name = "hubStoreInfoLabel";
			this.hubStoreInfoLabel.Size = new System.Drawing.Size(487,289);
			this.hubStoreInfoLabel.StaticContentControl = true;
			this.hubStoreInfoLabel.TabIndex = 90;
			this.hubStoreInfoLabel.Text = " ";
			this.hubStoreInfoLabel.TextAlignLocked = false;
			this.hubStoreInfoLabel.TextColorKey = null;
			this.hubStoreInfoLabel.TextDatabaseKey = "";
			this.hubStoreInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLMessage;
			this.hubStoreInfoLabel.TextMargin = 0;
			this.hubStoreInfoLabel.TextOpacity = 255;
			this.hubStoreInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.hubStoreInfoLabel.TextUseParentText = true;
			this.hubStoreInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// DoneLabel
			// 
			this.DoneLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;			
			this.DoneLabel.DatabaseKey = "Setup.HubAndSpoke.HubValidate";
			this.DoneLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.DoneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLAlertDialogMessage;
			this.DoneLabel.ForeColor = System.Drawing.Color.Black;
			this.DoneLabel.IdentifierForControl = null;
			this.DoneLabel.Location = new System.Drawing.Point(1141,473);
			this.DoneLabel.Name = "DoneLabel";
			this.DoneLabel.Size = new System.Drawing.Size(139,43);
			this.DoneLabel.StaticContentControl = true;
			this.DoneLabel.TabIndex = 92;
			this.DoneLabel.Text = "label";
			this.DoneLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;			
			this.DoneLabel.TextAlignLocked = false;
			this.DoneLabel.TextColorKey = null;
			this.DoneLabel.TextDatabaseKey = "Setup.HubAndSpoke.HubValidate";
			this.DoneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLAlertDialogMessage;
			this.DoneLabel.TextMargin = 0;
			this.DoneLabel.TextOpacity = 255;
			this.DoneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.DoneLabel.TextUseParentText = true;
			this.DoneLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonOK
			// 
			this.buttonOK.DatabaseKey = "FormRemoteManagementSetup.BtnVerifyLocationIcon";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLSectionButton;
			this.buttonOK.Hilighted = false;
			this.buttonOK.IdentifierForControl = null;
			this.buttonOK.Location = new System.Drawing.Point(1172,390);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.SecureLogging = false;
			this.buttonOK.Size = new System.Drawing.Size(77,77);
			this.buttonOK.StaticContentControl = true;
			this.buttonOK.TabIndex = 91;
			this.buttonOK.Text = "buttonOK";
			this.buttonOK.TextAlignLocked = false;
			this.buttonOK.TextColorKey = null;
			this.buttonOK.TextDatabaseKey = null;
			this.buttonOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskFontXLSectionButton;
			this.buttonOK.TextMargin = 0;
			this.buttonOK.TextOpacity = 255;
			this.buttonOK.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonOK.TextUseParentText = false;
			this.buttonOK.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// borderPanel3
			// 
			this.borderPanel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.borderPanel3.DatabaseKey = "Setup.Panel";
			this.borderPanel3.Location = new System.Drawing.Point(192,305);
			this.borderPanel3.Name = "borderPanel3";
			this.borderPanel3.Size = new System.Drawing.Size(1097,268);
			this.borderPanel3.TabIndex = 95;
			// 
			// borderPanel1
			// 
			this.borderPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.borderPanel1.DatabaseKey = "Setup.Panel";
			this.borderPanel1.Location = new System.Drawing.Point(192,618);
			this.borderPanel1.Name = "borderPanel1";
			this.borderPanel1.Size = new System.Drawing.Size(1097,374);
			this.borderPanel1.TabIndex = 96;
			// 
			// FormHubAndSpokeSetupXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.hubStoreInfoLabel);
			this.Controls.Add(this.localStoreInfoLabel);
			this.Controls.Add(this.transparentLabel2);
			this.Controls.Add(this.transparentLabel1);
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.DoneLabel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.keyboardButton1);
			this.Controls.Add(this.label0);
			this.Controls.Add(this.hubStoreID);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.hubRetailerID);
			this.Controls.Add(this.keyboardButton2);
			this.Controls.Add(this.borderPanel3);
			this.Controls.Add(this.enableHubPrintingLabelBtn);
			this.MessageTextKey = "Setup.HubAndSpoke.HubSetup";
			this.Name = "FormHubAndSpokeSetupXL";
			this.ScreenTitleTextKey = "Setup.HubAndSpoke.HubSetup";
			this.Text = "FormHubAndSpokeSetupXL";
			this.Controls.SetChildIndex(this.enableHubPrintingLabelBtn, 0);
			this.Controls.SetChildIndex(this.borderPanel3, 0);
			this.Controls.SetChildIndex(this.keyboardButton2, 0);
			this.Controls.SetChildIndex(this.hubRetailerID, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.hubStoreID, 0);
			this.Controls.SetChildIndex(this.label0, 0);
			this.Controls.SetChildIndex(this.keyboardButton1, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.DoneLabel, 0);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.Controls.SetChildIndex(this.transparentLabel1, 0);
			this.Controls.SetChildIndex(this.transparentLabel2, 0);
			this.Controls.SetChildIndex(this.localStoreInfoLabel, 0);
			this.Controls.SetChildIndex(this.hubStoreInfoLabel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region IKioskActionSettings Members
		/// <summary>
		/// Whether or not the back button should be displayed
		/// </summary>
		public bool ActionVisible { get { return true; } }
		/// <summary>
		/// The graphic for the Next or Back button.
		/// </summary>
		public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
		/// <summary>
		/// The text for the Next or Back button.
		/// </summary>
		public string ActionTextKey { get { return "Navigate.Save"; } }
		#endregion

		#region IKioskViewTransition
		/// <summary>
		/// Called when the view is made the current one then put any preprocessing here
		/// </summary>
		public void KioskViewActivated()
		{
            // The lists are cleared first, so repeated activations do not add the same controls
            // twice.
            labelControls.Clear();
            dataControls.Clear();
            labelControls.Add((object)this.label0);
            dataControls.Add((object)this.hubRetailerID);
            labelControls.Add((object)this.label1);
            dataControls.Add((object)this.hubStoreID);

            // The chained assignment sets the text box and the baseline from one controller read,
            // so a freshly shown form passes AnyLocalRetailerOrStoreIDChanges.
            hubRetailerID.Text = orig_retailerId = MyController.GetHUBRetailerID();      
			hubStoreID.Text = orig_storeId = MyController.GetHUBStoreID();  
			hubStoreInfoLabel.Text = MyController.LoadAddress();
			enableHubPrintingLabelBtn.Checked = MyController.GetSpokeState();
			localStoreInfoLabel.Text = MyController.SetLocalStoreInfoText();
			this.Visible = true;
		}
		#endregion

		#region HandlePrevious
		/// <summary>
		/// Called with the back key is pressed
		/// </summary>
		public override void HandlePrevious()
		{
			// Make sure the user wants to abandon any data changes.
			if (!VerifyPrevious())
			{
				// VerifyPrevious will prompt them if necessary and return false if they say NO.
				return;
			}
			// Cleanup runs only after the user agrees to leave. Going back is passed to the
			// controller only if it implements IKioskPreviousHandler; otherwise nothing further
			// happens.
			MyController.CleanupForm();
			IKioskPreviousHandler previousHandler = Controller as IKioskPreviousHandler;
			if (previousHandler != null)
				previousHandler.HandlePrevious();
		}

		#endregion HandlePrevious

		#region ShowKeyboard
		/// <summary>
		/// ShowKeyboard
		/// </summary>
		/// <param name="inString"></param>
		/// <returns></returns>
		public string ShowKeyboard(string inString)
		{
			// Returns null if no keyboard can be created; the click handlers assign that result
			// straight to the text box.
			IKeyboard keyboard = null;
			string outString = null;
			try
			{
				keyboard = KeyboardFactoryXL.getKeyboardDialog();
			}
			catch (Exception)
			{
				return null;
			}
			
			keyboard.setTextRequired(true);             // No text is not allowed
			keyboard.setNumberOfLines(1);               // Single line edit
			keyboard.setMaxLineLength(150);				// Maximum number of characters

			keyboard.setLineText(1, "");				// Actually, not used for single line edit	
			keyboard.setLineText(2, inString);  		// Put in the default value;
			keyboard.setLineText(3, "");				// Actually, not used for single line edit
			keyboard.setAudioTag(null);    	            // Tell the audio manager this is a custom keyboard

			DialogResult result;
			try
			{
				result = keyboard.doTheDialog(this);
			}
			catch (Exception)
			{
				// An exception during the dialog is treated as Abort, so the caller keeps its
				// original text.
				result = DialogResult.Abort;
			}

			// Any result other than OK returns the input unchanged. For example, cancelling while
			// editing "R1" yields "R1".
			outString = inString;
			if (result == DialogResult.OK)
			{
				outString = keyboard.getLineText(2);
			}

			return outString;
		}

		#endregion ShowKeyboard

		#region keyboardButton_click

		/// <summary>
		/// Editing an ID only changes the text box, so the ID must be checked again before Save
		/// will pass.
		/// </summary>
		private void keyboardButton1_Click(object sender, System.EventArgs e)
		{
			hubRetailerID.Text = ShowKeyboard(hubRetailerID.Text.ToString());
		}

		private void keyboardButton2_Click(object sender, System.EventArgs e)
		{
			hubStoreID.Text = ShowKeyboard(hubStoreID.Text.ToString());
		}
		#endregion keyboardButton_click
		
		#region Reboot
		/// <summary>
		/// Reboot Message Box Helper
		/// </summary>
		/// <returns></returns>
		private bool  Reboot(string tag)
		{
			// The result of the dialog is ignored and the method always returns true, so the
			// caller goes on to reboot once the box closes.
			string message = "";

			KioskMessageBoxXL  scd = new KioskMessageBoxXL();
			scd.TextColor = Color.White;
			scd.BackgroundDatabaseKey = "Dialog.Background.Alert";
			scd.ButtonDatabaseKeys = "Dialog.Button.OK";
			scd.LabelDatabaseKeys = "Common.OK";
			scd.AutoDismissSeconds = 30;
			scd.MessageDatabaseKey = databaseAccessor.GetTextString(tag) + message;
			scd.ShowDialog();
			return true;
		}
		#endregion Reboot

		#region LocalStoreInfoDialog

		/// <summary>
		/// Shows Local Store Info if it is missing any paramter
		/// </summary>
		private void LocalStoreInfoDialog()
		{
			// Enter your hub store information.
			KioskMessageBoxXL scd = new KioskMessageBoxXL();
			// The message is the audit text, a blank line, and then the controller's list of
			// incomplete address fields; it closes itself after 60 seconds.
			scd.MessageDatabaseKey = databaseAccessor.GetTextString("Setup.HubAndSpoke.LocalStoreAudit") + "\n\n" + MyController.CreateIncompleteAddressDialog();
			scd.BackgroundDatabaseKey = "Dialog.Background.Alert";
			scd.ButtonDatabaseKeys = "Dialog.Button.OK";
			scd.LabelDatabaseKeys = "Common.OK";
			scd.AutoDismissSeconds = 60;
			scd.AutoDismissButtonIndex = 0;
			scd.ShowDialog();
			scd.Dispose();
			scd = null;
			return;
		}

		#endregion

		#region buttonOK_Click
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Update forces the wait dialog to paint before FetchHubInfoSuccess blocks the UI
			// thread.
			PleaseWaitDialogXL dialog = new PleaseWaitDialogXL();
			dialog.SetLabelText("Dialog.PleaseWait");
			dialog.SetLabelFontCategory(TextCategory.KioskFontXLDialogMessage);
			dialog.Visible = true;
			dialog.Update();
			string check_hub_status = "";
			check_hub_status = MyController.FetchHubInfoSuccess(hubRetailerID.Text,hubStoreID.Text);

			// Only the exact string "SUCCESS" counts as success. Any other return value is used at
			// 761 as a text key for the error message.
			if (check_hub_status == "SUCCESS")
			{
				// Moving the baseline here lets HandleAction accept these IDs even though they are
				// not saved yet.
				orig_retailerId = hubRetailerID.Text;
				orig_storeId = hubStoreID.Text;

				dialog.Dispose();
				dialog = null;
				KioskMessageBoxXL scd = new KioskMessageBoxXL();
				scd.MessageDatabaseKey = databaseAccessor.GetTextString("Setup.HubAndSpoke.ValidatedHubInfo") + MyController.GetHubStoreData(hubRetailerID.Text);
				// Filling the label also satisfies the non-empty hub info check in HandleAction.
				hubStoreInfoLabel.Text = MyController.GetHubStoreData(hubRetailerID.Text);
				scd.BackgroundDatabaseKey = "Dialog.Background.Alert";
				scd.ButtonDatabaseKeys = "Dialog.Button.OK";
				scd.LabelDatabaseKeys = "Common.OK";
				scd.AutoDismissSeconds = 60;
				scd.AutoDismissButtonIndex = 0;
				scd.ShowDialog();
				scd.Dispose();
				scd = null;		
				return;
			}
			
	
			// On failure the baseline and the hub info label stay as they were, so Save remains
			// blocked if the IDs were changed. This box has no auto-dismiss.
			dialog.Dispose();
			dialog = null;

			KioskMessageBoxXL sdm = new KioskMessageBoxXL();
			sdm.MessageDatabaseKey = databaseAccessor.GetTextString(check_hub_status);
			sdm.BackgroundDatabaseKey = "Dialog.Background.Alert";
			sdm.ButtonDatabaseKeys = "Dialog.Button.OK";
			sdm.LabelDatabaseKeys = "Common.OK";
			sdm.ShowDialog();
			sdm.Dispose();
			sdm = null;		
			return;
		}
		#endregion buttonOK_Click
	}
}
