/*
 * A kiosk setup screen where an operator enters a kiosk ID and password, runs an
 * auto-configuration or a connection test through the controller, and saves the result. When the
 * view is activated, it loads the current values from the controller into the two text boxes and
 * the read-only labels. It then clears the change flag, so Save starts disabled. Any edit to
 * either text box marks the screen dirty and enables Save. Auto-config, test connection and saving
 * each push the on-screen ID and password into the controller first, so the controller works on
 * what the operator typed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using ViewCisDeviceSetup = Velneto.PM.Views.CISDeviceSetup.FormCisDeviceSetup;

namespace Velneto.DPS.Admin.CISDeviceSetup
{
	/// <summary>
	/// Summary description for FormCisDeviceSetup.
	/// </summary>
	public class FormCisDeviceSetup : Velneto.DPS.Admin.FormSetupBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;


        #region LOCALIZED FORM

        // list of labels
        System.Collections.ArrayList labelControls = new System.Collections.ArrayList();

		#endregion

		#region CONTROLS

		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelKioskID;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel2;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel3;
		private System.Windows.Forms.TextBox textBoxKioskID;
		private System.Windows.Forms.TextBox textBoxKioskIDPwd;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelKioskIDPwd;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonAutoConfig;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelCisNo;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelRetailerData;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelVandorID;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelFullfillmentSvr;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelCisNoText;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelVandorIDText;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelCountyCodeText;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelRetailerDataText;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelFullfillmentSvrData;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonTestConnection;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelCountryCode;

        /// <summary>
        /// Media-support singleton instance, taken once when the form is created.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport databaseAccessor =
            Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel_instructionstxt;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel_instructions;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel txtBoxImage_Instructions;

		#endregion

		#region Constructor/Finalize

		/// <summary>
		/// The view settings go to the base form; all child controls exist before the logger is
		/// created.
		/// </summary>
		public FormCisDeviceSetup(ViewSettings viewSettings) : base(viewSettings)
		{	
			InitializeComponent();
            _logger = new LoggingHelper("FormCisDeviceSetup");
        }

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

		#endregion

		#region Designer generated code


		private void InitializeComponent()
		{
            this.labelKioskID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textBoxKioskID = new System.Windows.Forms.TextBox();
            this.textBoxKioskIDPwd = new System.Windows.Forms.TextBox();
            this.labelKioskIDPwd = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonAutoConfig = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelCisNo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelRetailerData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.labelVandorID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelCountryCode = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelFullfillmentSvr = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelCisNoText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelVandorIDText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelCountyCodeText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.buttonTestConnection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelRetailerDataText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelFullfillmentSvrData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel_instructionstxt = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel_instructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtBoxImage_Instructions = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.CISConnection.lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.CISConnection.lblTitle";
            // 
            // btnSave
            // 
            this.btnSave.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.TabStop = false;
            // 
            // labelKioskID
            // 
            this.labelKioskID.DatabaseKey = "Setup.CIS.KioskId";
            this.labelKioskID.Font = new System.Drawing.Font("Arial", 10F);
            this.labelKioskID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelKioskID.ForeColor = System.Drawing.Color.Black;
            this.labelKioskID.IdentifierForControl = null;
            this.labelKioskID.Location = new System.Drawing.Point(37, 93);
            this.labelKioskID.Name = "labelKioskID";
            this.labelKioskID.Size = new System.Drawing.Size(331, 24);
            this.labelKioskID.StaticContentControl = true;
            this.labelKioskID.TabIndex = 7;
            this.labelKioskID.Text = "kiosk id";
            this.labelKioskID.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelKioskID.TextAlignLocked = false;
            this.labelKioskID.TextColorKey = null;
            this.labelKioskID.TextDatabaseKey = "Setup.CIS.KioskId";
            this.labelKioskID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelKioskID.TextMargin = 0;
            this.labelKioskID.TextOpacity = ((byte)(255));
            this.labelKioskID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelKioskID.TextUseParentText = true;
            this.labelKioskID.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // textBoxKioskID
            // 
            this.textBoxKioskID.BackColor = System.Drawing.Color.Black;
            this.textBoxKioskID.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.textBoxKioskID.ForeColor = System.Drawing.Color.White;
            this.textBoxKioskID.Location = new System.Drawing.Point(37, 120);
            this.textBoxKioskID.MaxLength = 20;
            this.textBoxKioskID.Name = "textBoxKioskID";
            this.textBoxKioskID.Size = new System.Drawing.Size(331, 40);
            this.textBoxKioskID.TabIndex = 1;
            this.textBoxKioskID.TextChanged += new System.EventHandler(this.textBoxKioskID_TextChanged);
            // 
            // textBoxKioskIDPwd
            // 
            this.textBoxKioskIDPwd.BackColor = System.Drawing.Color.Black;
            this.textBoxKioskIDPwd.Font = new System.Drawing.Font("Arial Unicode MS", 18F, System.Drawing.FontStyle.Bold);
            this.textBoxKioskIDPwd.ForeColor = System.Drawing.Color.White;
            this.textBoxKioskIDPwd.Location = new System.Drawing.Point(37, 230);
            this.textBoxKioskIDPwd.MaxLength = 20;
            this.textBoxKioskIDPwd.Name = "textBoxKioskIDPwd";
            this.textBoxKioskIDPwd.Size = new System.Drawing.Size(331, 40);
            this.textBoxKioskIDPwd.TabIndex = 2;
            this.textBoxKioskIDPwd.TextChanged += new System.EventHandler(this.textBoxKioskIDPwd_TextChanged);
            // 
            // labelKioskIDPwd
            // 
            this.labelKioskIDPwd.DatabaseKey = "Setup.CIS.KiosIdPwd";
            this.labelKioskIDPwd.Font = new System.Drawing.Font("Arial", 10F);
            this.labelKioskIDPwd.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelKioskIDPwd.ForeColor = System.Drawing.Color.Black;
            this.labelKioskIDPwd.IdentifierForControl = null;
            this.labelKioskIDPwd.Location = new System.Drawing.Point(37, 203);
            this.labelKioskIDPwd.Name = "labelKioskIDPwd";
            this.labelKioskIDPwd.Size = new System.Drawing.Size(331, 24);
            this.labelKioskIDPwd.StaticContentControl = true;
            this.labelKioskIDPwd.TabIndex = 9;
            this.labelKioskIDPwd.Text = "kiosk id password";
            this.labelKioskIDPwd.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelKioskIDPwd.TextAlignLocked = false;
            this.labelKioskIDPwd.TextColorKey = null;
            this.labelKioskIDPwd.TextDatabaseKey = "Setup.CIS.KiosIdPwd";
            this.labelKioskIDPwd.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelKioskIDPwd.TextMargin = 0;
            this.labelKioskIDPwd.TextOpacity = ((byte)(255));
            this.labelKioskIDPwd.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelKioskIDPwd.TextUseParentText = true;
            this.labelKioskIDPwd.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonAutoConfig
            // 
            this.buttonAutoConfig.DatabaseKey = "Setup.Common.btnButton";
            this.buttonAutoConfig.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.buttonAutoConfig.Hilighted = false;
            this.buttonAutoConfig.IdentifierForControl = null;
            this.buttonAutoConfig.Location = new System.Drawing.Point(492, 131);
            this.buttonAutoConfig.Name = "buttonAutoConfig";
            this.buttonAutoConfig.Size = new System.Drawing.Size(139, 56);
            this.buttonAutoConfig.StaticContentControl = true;
            this.buttonAutoConfig.TabIndex = 14;
            this.buttonAutoConfig.TabStop = false;
            this.buttonAutoConfig.Text = "imageButton3";
            this.buttonAutoConfig.TextAlignLocked = false;
            this.buttonAutoConfig.TextColorKey = null;
            this.buttonAutoConfig.TextDatabaseKey = "Setup.CIS.AutoCfg";
            this.buttonAutoConfig.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.buttonAutoConfig.TextMargin = 0;
            this.buttonAutoConfig.TextOpacity = ((byte)(255));
            this.buttonAutoConfig.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonAutoConfig.TextUseParentText = false;
            this.buttonAutoConfig.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonAutoConfig.Click += new System.EventHandler(this.buttonAutoConfig_Click);
            // 
            // labelCisNo
            // 
            this.labelCisNo.DatabaseKey = "Setup.CIS.CisNo";
            this.labelCisNo.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCisNo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelCisNo.ForeColor = System.Drawing.Color.Black;
            this.labelCisNo.IdentifierForControl = null;
            this.labelCisNo.Location = new System.Drawing.Point(37, 348);
            this.labelCisNo.Name = "labelCisNo";
            this.labelCisNo.Size = new System.Drawing.Size(312, 20);
            this.labelCisNo.StaticContentControl = true;
            this.labelCisNo.TabIndex = 15;
            this.labelCisNo.Text = "cisNo";
            this.labelCisNo.TextAlignLocked = false;
            this.labelCisNo.TextColorKey = "";
            this.labelCisNo.TextDatabaseKey = "Setup.CIS.CisNo";
            this.labelCisNo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelCisNo.TextMargin = 0;
            this.labelCisNo.TextOpacity = ((byte)(255));
            this.labelCisNo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelCisNo.TextUseParentText = true;
            this.labelCisNo.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelRetailerData
            // 
            this.labelRetailerData.DatabaseKey = "Setup.CIS.RetailerInfo";
            this.labelRetailerData.Font = new System.Drawing.Font("Arial", 10F);
            this.labelRetailerData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelRetailerData.ForeColor = System.Drawing.Color.Black;
            this.labelRetailerData.IdentifierForControl = null;
            this.labelRetailerData.Location = new System.Drawing.Point(394, 348);
            this.labelRetailerData.Name = "labelRetailerData";
            this.labelRetailerData.Size = new System.Drawing.Size(284, 20);
            this.labelRetailerData.StaticContentControl = true;
            this.labelRetailerData.TabIndex = 16;
            this.labelRetailerData.Text = "retailerData";
            this.labelRetailerData.TextAlignLocked = false;
            this.labelRetailerData.TextColorKey = null;
            this.labelRetailerData.TextDatabaseKey = "Setup.CIS.RetailerInfo";
            this.labelRetailerData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelRetailerData.TextMargin = 0;
            this.labelRetailerData.TextOpacity = ((byte)(255));
            this.labelRetailerData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelRetailerData.TextUseParentText = true;
            this.labelRetailerData.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "FormRBMSetup.txtBox_LicenseStatus";
            this.borderPanel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.borderPanel2.Location = new System.Drawing.Point(31, 341);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(653, 378);
            this.borderPanel2.TabIndex = 17;
            this.borderPanel2.TabStop = false;
            // 
            // labelVandorID
            // 
            this.labelVandorID.DatabaseKey = "Setup.CIS.VendorId";
            this.labelVandorID.Font = new System.Drawing.Font("Arial", 10F);
            this.labelVandorID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelVandorID.ForeColor = System.Drawing.Color.Black;
            this.labelVandorID.IdentifierForControl = null;
            this.labelVandorID.Location = new System.Drawing.Point(37, 410);
            this.labelVandorID.Name = "labelVandorID";
            this.labelVandorID.Size = new System.Drawing.Size(312, 20);
            this.labelVandorID.StaticContentControl = true;
            this.labelVandorID.TabIndex = 18;
            this.labelVandorID.Text = "vendorID";
            this.labelVandorID.TextAlignLocked = false;
            this.labelVandorID.TextColorKey = null;
            this.labelVandorID.TextDatabaseKey = "Setup.CIS.VendorId";
            this.labelVandorID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelVandorID.TextMargin = 0;
            this.labelVandorID.TextOpacity = ((byte)(255));
            this.labelVandorID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelVandorID.TextUseParentText = true;
            this.labelVandorID.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelCountryCode
            // 
            this.labelCountryCode.DatabaseKey = "Setup.CIS.CountryCode";
            this.labelCountryCode.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCountryCode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelCountryCode.ForeColor = System.Drawing.Color.Black;
            this.labelCountryCode.IdentifierForControl = null;
            this.labelCountryCode.Location = new System.Drawing.Point(37, 469);
            this.labelCountryCode.Name = "labelCountryCode";
            this.labelCountryCode.Size = new System.Drawing.Size(312, 20);
            this.labelCountryCode.StaticContentControl = true;
            this.labelCountryCode.TabIndex = 19;
            this.labelCountryCode.Text = "countrycode";
            this.labelCountryCode.TextAlignLocked = false;
            this.labelCountryCode.TextColorKey = null;
            this.labelCountryCode.TextDatabaseKey = "Setup.CIS.CountryCode";
            this.labelCountryCode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelCountryCode.TextMargin = 0;
            this.labelCountryCode.TextOpacity = ((byte)(255));
            this.labelCountryCode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelCountryCode.TextUseParentText = true;
            this.labelCountryCode.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelFullfillmentSvr
            // 
            this.labelFullfillmentSvr.DatabaseKey = "Setup.CIS.FulfillSvrDat";
            this.labelFullfillmentSvr.Font = new System.Drawing.Font("Arial", 10F);
            this.labelFullfillmentSvr.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelFullfillmentSvr.ForeColor = System.Drawing.Color.Black;
            this.labelFullfillmentSvr.IdentifierForControl = null;
            this.labelFullfillmentSvr.Location = new System.Drawing.Point(37, 528);
            this.labelFullfillmentSvr.Name = "labelFullfillmentSvr";
            this.labelFullfillmentSvr.Size = new System.Drawing.Size(312, 20);
            this.labelFullfillmentSvr.StaticContentControl = true;
            this.labelFullfillmentSvr.TabIndex = 20;
            this.labelFullfillmentSvr.Text = "fullfillmentServerData";
            this.labelFullfillmentSvr.TextAlignLocked = false;
            this.labelFullfillmentSvr.TextColorKey = null;
            this.labelFullfillmentSvr.TextDatabaseKey = "Setup.CIS.FulfillSvrDat";
            this.labelFullfillmentSvr.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.labelFullfillmentSvr.TextMargin = 0;
            this.labelFullfillmentSvr.TextOpacity = ((byte)(255));
            this.labelFullfillmentSvr.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFullfillmentSvr.TextUseParentText = true;
            this.labelFullfillmentSvr.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelCisNoText
            // 
            this.labelCisNoText.DatabaseKey = null;
            this.labelCisNoText.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCisNoText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelCisNoText.ForeColor = System.Drawing.Color.White;
            this.labelCisNoText.IdentifierForControl = null;
            this.labelCisNoText.Location = new System.Drawing.Point(48, 372);
            this.labelCisNoText.Name = "labelCisNoText";
            this.labelCisNoText.Size = new System.Drawing.Size(289, 16);
            this.labelCisNoText.StaticContentControl = true;
            this.labelCisNoText.TabIndex = 21;
            this.labelCisNoText.Text = "label";
            this.labelCisNoText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCisNoText.TextAlignLocked = false;
            this.labelCisNoText.TextColorKey = "Text.White";
            this.labelCisNoText.TextDatabaseKey = null;
            this.labelCisNoText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelCisNoText.TextMargin = 0;
            this.labelCisNoText.TextOpacity = ((byte)(255));
            this.labelCisNoText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelCisNoText.TextUseParentText = true;
            this.labelCisNoText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelVandorIDText
            // 
            this.labelVandorIDText.DatabaseKey = null;
            this.labelVandorIDText.Font = new System.Drawing.Font("Arial", 10F);
            this.labelVandorIDText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelVandorIDText.ForeColor = System.Drawing.Color.White;
            this.labelVandorIDText.IdentifierForControl = null;
            this.labelVandorIDText.Location = new System.Drawing.Point(48, 431);
            this.labelVandorIDText.Name = "labelVandorIDText";
            this.labelVandorIDText.Size = new System.Drawing.Size(289, 16);
            this.labelVandorIDText.StaticContentControl = true;
            this.labelVandorIDText.TabIndex = 22;
            this.labelVandorIDText.Text = "label";
            this.labelVandorIDText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelVandorIDText.TextAlignLocked = false;
            this.labelVandorIDText.TextColorKey = "Text.White";
            this.labelVandorIDText.TextDatabaseKey = null;
            this.labelVandorIDText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelVandorIDText.TextMargin = 0;
            this.labelVandorIDText.TextOpacity = ((byte)(255));
            this.labelVandorIDText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelVandorIDText.TextUseParentText = true;
            this.labelVandorIDText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelCountyCodeText
            // 
            this.labelCountyCodeText.DatabaseKey = null;
            this.labelCountyCodeText.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCountyCodeText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelCountyCodeText.ForeColor = System.Drawing.Color.White;
            this.labelCountyCodeText.IdentifierForControl = null;
            this.labelCountyCodeText.Location = new System.Drawing.Point(48, 490);
            this.labelCountyCodeText.Name = "labelCountyCodeText";
            this.labelCountyCodeText.Size = new System.Drawing.Size(289, 16);
            this.labelCountyCodeText.StaticContentControl = true;
            this.labelCountyCodeText.TabIndex = 23;
            this.labelCountyCodeText.Text = "label";
            this.labelCountyCodeText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCountyCodeText.TextAlignLocked = false;
            this.labelCountyCodeText.TextColorKey = "Text.White";
            this.labelCountyCodeText.TextDatabaseKey = null;
            this.labelCountyCodeText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelCountyCodeText.TextMargin = 0;
            this.labelCountyCodeText.TextOpacity = ((byte)(255));
            this.labelCountyCodeText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelCountyCodeText.TextUseParentText = true;
            this.labelCountyCodeText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel3
            // 
            this.borderPanel3.DatabaseKey = "FormRBMSetup.txtBox_LicenseStatus";
            this.borderPanel3.Location = new System.Drawing.Point(9, 63);
            this.borderPanel3.Name = "borderPanel3";
            this.borderPanel3.Size = new System.Drawing.Size(684, 673);
            this.borderPanel3.TabIndex = 25;
            this.borderPanel3.TabStop = false;
            // 
            // buttonTestConnection
            // 
            this.buttonTestConnection.DatabaseKey = "Setup.Common.btnButton";
            this.buttonTestConnection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.buttonTestConnection.Hilighted = false;
            this.buttonTestConnection.IdentifierForControl = null;
            this.buttonTestConnection.Location = new System.Drawing.Point(492, 201);
            this.buttonTestConnection.Name = "buttonTestConnection";
            this.buttonTestConnection.Size = new System.Drawing.Size(139, 56);
            this.buttonTestConnection.StaticContentControl = true;
            this.buttonTestConnection.TabIndex = 29;
            this.buttonTestConnection.TabStop = false;
            this.buttonTestConnection.Text = "imageButton4";
            this.buttonTestConnection.TextAlignLocked = false;
            this.buttonTestConnection.TextColorKey = null;
            this.buttonTestConnection.TextDatabaseKey = "Setup.PATS.TestConnection";
            this.buttonTestConnection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small3;
            this.buttonTestConnection.TextMargin = 0;
            this.buttonTestConnection.TextOpacity = ((byte)(255));
            this.buttonTestConnection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonTestConnection.TextUseParentText = false;
            this.buttonTestConnection.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonTestConnection.Click += new System.EventHandler(this.buttonTestConnection_Click);
            // 
            // labelRetailerDataText
            // 
            this.labelRetailerDataText.DatabaseKey = null;
            this.labelRetailerDataText.Font = new System.Drawing.Font("Arial", 10F);
            this.labelRetailerDataText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelRetailerDataText.ForeColor = System.Drawing.Color.White;
            this.labelRetailerDataText.IdentifierForControl = null;
            this.labelRetailerDataText.Location = new System.Drawing.Point(405, 373);
            this.labelRetailerDataText.Name = "labelRetailerDataText";
            this.labelRetailerDataText.Size = new System.Drawing.Size(264, 321);
            this.labelRetailerDataText.StaticContentControl = true;
            this.labelRetailerDataText.TabIndex = 30;
            this.labelRetailerDataText.Text = "label";
            this.labelRetailerDataText.TextAlignLocked = false;
            this.labelRetailerDataText.TextColorKey = "Text.White";
            this.labelRetailerDataText.TextDatabaseKey = null;
            this.labelRetailerDataText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelRetailerDataText.TextMargin = 0;
            this.labelRetailerDataText.TextOpacity = ((byte)(255));
            this.labelRetailerDataText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelRetailerDataText.TextUseParentText = true;
            this.labelRetailerDataText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelFullfillmentSvrData
            // 
            this.labelFullfillmentSvrData.DatabaseKey = null;
            this.labelFullfillmentSvrData.Font = new System.Drawing.Font("Arial", 10F);
            this.labelFullfillmentSvrData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelFullfillmentSvrData.ForeColor = System.Drawing.Color.White;
            this.labelFullfillmentSvrData.IdentifierForControl = null;
            this.labelFullfillmentSvrData.Location = new System.Drawing.Point(48, 550);
            this.labelFullfillmentSvrData.Name = "labelFullfillmentSvrData";
            this.labelFullfillmentSvrData.Size = new System.Drawing.Size(329, 156);
            this.labelFullfillmentSvrData.StaticContentControl = true;
            this.labelFullfillmentSvrData.TabIndex = 31;
            this.labelFullfillmentSvrData.Text = "label";
            this.labelFullfillmentSvrData.TextAlignLocked = false;
            this.labelFullfillmentSvrData.TextColorKey = "Text.White";
            this.labelFullfillmentSvrData.TextDatabaseKey = null;
            this.labelFullfillmentSvrData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.labelFullfillmentSvrData.TextMargin = 0;
            this.labelFullfillmentSvrData.TextOpacity = ((byte)(255));
            this.labelFullfillmentSvrData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFullfillmentSvrData.TextUseParentText = true;
            this.labelFullfillmentSvrData.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel_instructionstxt
            // 
            this.transparentLabel_instructionstxt.DatabaseKey = "Setup.CIS.Message";
            this.transparentLabel_instructionstxt.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel_instructionstxt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small2;
            this.transparentLabel_instructionstxt.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel_instructionstxt.IdentifierForControl = null;
            this.transparentLabel_instructionstxt.Location = new System.Drawing.Point(720, 109);
            this.transparentLabel_instructionstxt.Name = "transparentLabel_instructionstxt";
            this.transparentLabel_instructionstxt.Size = new System.Drawing.Size(275, 207);
            this.transparentLabel_instructionstxt.StaticContentControl = true;
            this.transparentLabel_instructionstxt.TabIndex = 228;
            this.transparentLabel_instructionstxt.Text = "-";
            this.transparentLabel_instructionstxt.TextAlignLocked = false;
            this.transparentLabel_instructionstxt.TextColorKey = null;
            this.transparentLabel_instructionstxt.TextDatabaseKey = "Setup.CIS.Message";
            this.transparentLabel_instructionstxt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small2;
            this.transparentLabel_instructionstxt.TextMargin = 0;
            this.transparentLabel_instructionstxt.TextOpacity = ((byte)(255));
            this.transparentLabel_instructionstxt.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel_instructionstxt.TextUseParentText = true;
            this.transparentLabel_instructionstxt.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel_instructions
            // 
            this.transparentLabel_instructions.DatabaseKey = "Common.Instructions";
            this.transparentLabel_instructions.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel_instructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel_instructions.ForeColor = System.Drawing.Color.White;
            this.transparentLabel_instructions.IdentifierForControl = null;
            this.transparentLabel_instructions.Location = new System.Drawing.Point(715, 75);
            this.transparentLabel_instructions.Name = "transparentLabel_instructions";
            this.transparentLabel_instructions.Size = new System.Drawing.Size(280, 24);
            this.transparentLabel_instructions.StaticContentControl = true;
            this.transparentLabel_instructions.TabIndex = 227;
            this.transparentLabel_instructions.Text = "transparentLabel1";
            this.transparentLabel_instructions.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel_instructions.TextAlignLocked = false;
            this.transparentLabel_instructions.TextColorKey = null;
            this.transparentLabel_instructions.TextDatabaseKey = "Common.Instructions";
            this.transparentLabel_instructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel_instructions.TextMargin = 0;
            this.transparentLabel_instructions.TextOpacity = ((byte)(255));
            this.transparentLabel_instructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel_instructions.TextUseParentText = true;
            this.transparentLabel_instructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormRBMAutoLicense.sidePanelBase";
            this.imageBox1.Location = new System.Drawing.Point(699, 63);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(317, 673);
            this.imageBox1.TabIndex = 226;
            this.imageBox1.TabStop = false;
            // 
            // txtBoxImage_Instructions
            // 
            this.txtBoxImage_Instructions.DatabaseKey = "FormRBMAutoLicense.txtInstructionBox";
            this.txtBoxImage_Instructions.Location = new System.Drawing.Point(710, 102);
            this.txtBoxImage_Instructions.Name = "txtBoxImage_Instructions";
            this.txtBoxImage_Instructions.Size = new System.Drawing.Size(301, 225);
            this.txtBoxImage_Instructions.TabIndex = 229;
            this.txtBoxImage_Instructions.TabStop = false;
            // 
            // FormCisDeviceSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.buttonTestConnection);
            this.Controls.Add(this.transparentLabel_instructionstxt);
            this.Controls.Add(this.txtBoxImage_Instructions);
            this.Controls.Add(this.transparentLabel_instructions);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.labelFullfillmentSvrData);
            this.Controls.Add(this.labelRetailerDataText);
            this.Controls.Add(this.labelCountyCodeText);
            this.Controls.Add(this.labelVandorIDText);
            this.Controls.Add(this.labelCisNoText);
            this.Controls.Add(this.labelFullfillmentSvr);
            this.Controls.Add(this.labelCountryCode);
            this.Controls.Add(this.labelVandorID);
            this.Controls.Add(this.labelRetailerData);
            this.Controls.Add(this.labelCisNo);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this.buttonAutoConfig);
            this.Controls.Add(this.textBoxKioskIDPwd);
            this.Controls.Add(this.labelKioskIDPwd);
            this.Controls.Add(this.textBoxKioskID);
            this.Controls.Add(this.labelKioskID);
            this.Controls.Add(this.borderPanel3);
            this.MessageTextKey = "FormCisDeviceSetup.Message";
            this.Name = "FormCisDeviceSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormCisDeviceSetup";
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.borderPanel3, 0);
            this.Controls.SetChildIndex(this.labelKioskID, 0);
            this.Controls.SetChildIndex(this.textBoxKioskID, 0);
            this.Controls.SetChildIndex(this.labelKioskIDPwd, 0);
            this.Controls.SetChildIndex(this.textBoxKioskIDPwd, 0);
            this.Controls.SetChildIndex(this.buttonAutoConfig, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.labelCisNo, 0);
            this.Controls.SetChildIndex(this.labelRetailerData, 0);
            this.Controls.SetChildIndex(this.labelVandorID, 0);
            this.Controls.SetChildIndex(this.labelCountryCode, 0);
            this.Controls.SetChildIndex(this.labelFullfillmentSvr, 0);
            this.Controls.SetChildIndex(this.labelCisNoText, 0);
            this.Controls.SetChildIndex(this.labelVandorIDText, 0);
            this.Controls.SetChildIndex(this.labelCountyCodeText, 0);
            this.Controls.SetChildIndex(this.labelRetailerDataText, 0);
            this.Controls.SetChildIndex(this.labelFullfillmentSvrData, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.transparentLabel_instructions, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.txtBoxImage_Instructions, 0);
            this.Controls.SetChildIndex(this.transparentLabel_instructionstxt, 0);
            this.Controls.SetChildIndex(this.buttonTestConnection, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region Public methods

		/// <summary>
		/// Fills the screen from the controller each time the view becomes active, then returns the
		/// form to an unchanged state.
		/// </summary>
		public void KioskViewActivated()
		{
            try
            {
                MyController.EnteringForm();

                labelRetailerDataText.Text = MyController.GetRetailerInfo();

                // ALL LABELS LIST
                labelControls.Add(labelKioskID);
                labelControls.Add(labelKioskIDPwd);
                labelControls.Add(labelCisNo);
                labelControls.Add(labelVandorID);
                labelControls.Add(labelCountryCode);
                labelControls.Add(labelFullfillmentSvr);
                labelControls.Add(labelRetailerData);

                // Output cis values
                labelCisNoText.Text = MyController.GetCisNo();
                labelCountyCodeText.Text = MyController.GetCountryCode();
                labelRetailerDataText.Text = MyController.GetRetailerInfo();
                labelFullfillmentSvrData.Text = MyController.GetFulfillmentServerData();
                labelVandorIDText.Text = MyController.GetVandorID();

                // updateing the text box of the kiosk id and the kiosk id password using the configuration file
                textBoxKioskID.Text = MyController.GetKioskID();
                // Assigning these texts raises TextChanged, which marks the screen dirty and
                // enables Save; the reset just below undoes that, so the reset must stay after
                // these assignments.
                textBoxKioskIDPwd.Text = MyController.GetKioskIDPwd();

                // Start edit at the kiosk id
                textBoxKioskID.Focus();

                // No changes have been made yet
                m_haveChanges = false;
                btnSave.Enabled = false;
            }
            catch (Exception secpEx)
            {
                // Only the message is logged; the form stays open showing whatever values were
                // filled in before the failure.
                _logger.LogErr("KioskViewActivated: " + secpEx.Message);
            }
		}

		#endregion

		#region Listener

		/// <summary>
		/// Sends the typed credentials to the controller and runs auto-configuration. Only when the
		/// controller reports success does it copy all resulting values back onto the screen.
		/// </summary>
		private void buttonAutoConfig_Click(object sender, System.EventArgs e)
		{
            MyController.SetKioskID(textBoxKioskID.Text);
            MyController.SetKioskIDPwd(textBoxKioskIDPwd.Text);

            MyController.AutoConfig();

            // Update config file
            if (MyController.GetAutoConfigStatus() == true)
            {
                UpdateConfig();
            }

		}

		/// <summary>
		/// Sends the typed credentials and runs the connection test. Nothing is saved here, and the
		/// change flag is left as it was.
		/// </summary>
		private void buttonTestConnection_Click(object sender, System.EventArgs e)
		{
            MyController.SetKioskID(textBoxKioskID.Text);
            MyController.SetKioskIDPwd(textBoxKioskIDPwd.Text);

            MyController.TestConnection();
		}

		/// <summary>
		/// Writes the typed ID and password into the controller, then has it persist everything it
		/// holds. That includes any values set earlier by auto-configuration.
		/// </summary>
		private void SaveScreenToEpxConfig()
		{
			// commit current values to epxconfig.xml
			MyController.SetKioskID(textBoxKioskID.Text);
			MyController.SetKioskIDPwd(textBoxKioskIDPwd.Text);

			// NOTE: the auto configure button is the only thing
			//    that will set the imported values.

			MyController.SaveAllData();
		}

        /// <summary>
        /// Saves the screen without checking the change flag, unlike the Save button, and then lets
        /// the base form continue its action.
        /// </summary>
        public override void HandleAction()
        {
            SaveScreenToEpxConfig();

            base.HandleAction();
        }

        /// <summary>
        /// Copies the controller's current values onto every field. If the returned ID or password
        /// text differs from what is shown, TextChanged marks the screen dirty.
        /// </summary>
        private void UpdateConfig()
        {
            // Update with values previous generated from AUTO Config
            textBoxKioskID.Text = MyController.GetKioskID();
            textBoxKioskIDPwd.Text = MyController.GetKioskIDPwd();
            labelCisNoText.Text = MyController.GetCisNo();
            labelCountyCodeText.Text = MyController.GetCountryCode();
            labelVandorIDText.Text = MyController.GetVandorID();
            labelFullfillmentSvrData.Text = MyController.GetFulfillmentServerData();
            labelRetailerDataText.Text = MyController.GetRetailerInfo();

        }

        /// <summary>
        /// Single place that marks the screen as edited; both text-box handlers route here.
        /// </summary>
        private void SettingChanged()
		{

			btnSave.Enabled = true;
			m_haveChanges = true;
		}

		/// <summary>
		/// Leaves the screen without calling SaveAllData; values already pushed into the controller
		/// by auto-config or test are not undone here.
		/// </summary>
		protected override void btnCancel_Click(object sender, System.EventArgs e)
		{
            // This call the HandlePrevious from base class
            base.HandlePrevious();    
		}

		/// <summary>
		/// Persists only when a text box was edited since activation; either way it navigates back
		/// through the base form.
		/// </summary>
		protected override void btnSave_Click(object sender, System.EventArgs e)
		{
			if (m_haveChanges)
			{
				SaveScreenToEpxConfig();
			}
            // This call the HandlePrevious from base class
            base.HandlePrevious();
		}

        private void textBoxKioskID_TextChanged(object sender, System.EventArgs e)
        {
            SettingChanged();
        }

        private void textBoxKioskIDPwd_TextChanged(object sender, System.EventArgs e)
        {
            SettingChanged();
        }

		#endregion

		#region Properties

		/// <summary>
		/// Casts the base form's Controller with 'as', so it yields null when that controller does
		/// not implement this interface.
		/// </summary>
		private ViewCisDeviceSetup.IController MyController
		{
			get
			{
                return this.Controller as ViewCisDeviceSetup.IController;
			}
		}

		/// <summary>
		/// Dirty flag: set by text-box edits, cleared at the end of activation, and read by the
		/// Save button.
		/// </summary>
		bool m_haveChanges = false;

		#endregion

	}
}
