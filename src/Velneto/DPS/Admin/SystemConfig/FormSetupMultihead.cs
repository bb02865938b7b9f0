/*
 * A kiosk setup form that edits the machine's network settings (DHCP or a fixed address with
 * gateway, mask and DNS values, plus system name and workgroup) and a multihead group code, and
 * lets the user step through a list of commands and run them. Every value is read from and written
 * to an IController taken from the base form's Controller. The form itself keeps only the loaded
 * group code and system name, a dirty flag, the command list and the position in that list.
 * KioskViewActivated fills the fields and clears the dirty flag, and each later edit goes through
 * one shared handler into SettingChanged and RefreshView. btnSave_Click validates the fields,
 * checks the group code and whether a restart is needed, copies values to the controller with
 * SetSavedValues, and then calls SaveBtnClicked.
 */
using System;
using System.Net;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.Admin;

using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.Views.Setup;
using Velneto.PM.Views;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;


namespace Velneto.DPS.Admin.SystemConfig
{
	/// <summary>
	/// Dialog for configuring the network and multihead group settings.
	/// </summary>
	public class FormSetupMultihead : FormSetupBase, IKioskViewTransition
	{
		#region Declarations
        
        /// <summary>
        /// The form changes no settings directly; it reads, writes and triggers everything through
        /// this contract. CommandList entries may contain a {0} placeholder, which btnExecute_Click
        /// fills from the parameter box before passing the text to Execute.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void SaveBtnClicked(bool multihead, bool reboot);
            void CancelBtnClicked();
            string GroupCode { get;set;}
            bool GroupCodeAllowed(string groupcode);
            bool UseDHCP {get;set;}
            string IPAddress {get;set;}
            string Gateway {get;set;}
            string SystemName {get;set;}
            string Workgroup { get; set; }
            string[] CommandList {get;}
            string Execute(string cmd);
            string SubnetMask { get; set; }
            string DNSServer { get; set; }
            string DNSDomain { get; set; }
            string DNSHostname { get; set; }
            bool RebootNeededSystemNameChange { get; }
            bool RebootNeededGroupCodeChange { get; }
                   
        }
        // http://support.microsoft.com/?kbid=172218 : alpha numeric plus ., is allowable
        private const String validChars = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz1234567890.,";
        private const String validNums = "1234567890.,";
		// Required designer variable.
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Group code entry, limited to three characters by its MaxLength. On save its text is
        /// compared with _originalgroupcode.
        /// </summary>
        private System.Windows.Forms.TextBox editGroupName;

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgDfltAreaCodeField;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editOrderNumber;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox4;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox5;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel5;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox6;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel6;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox7;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel7;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox8;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel8;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox9;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel9;
        private System.Windows.Forms.ListBox LogFilelistBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox10;
        /// <summary>
        /// btnFixedIP and btnDHCP act as a radio pair. editGroupName_TextChanged checks the clicked
        /// button and clears the other one, telling them apart by Tag ("FIP" or "DHCP").
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnFixedIP;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnDHCP;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtIPAddress;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtDNSHost;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtGateway;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtSubnetMask;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtSystemName;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtWorkgroup;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtDNSServer;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtDNSDomain;
        private Velneto.DPS.AppObjects.ColorfulTextInput txtOperationParameter;
        private ImageButton btnOperationDWN;
        private ImageButton btnOperationUP;
        private TransparentLabel lblOperation;
        private ImageButton btnExecute;
        private TransparentLabel lblFixedIP;
        private TransparentLabel lblUseDHCP;
        private TransparentLabel transparentLabel3;
        private TransparentLabel lblExecute;
        /// <summary>
        /// Set by SettingChanged on any edit and cleared at the end of KioskViewActivated. While it
        /// is false, Save only leaves the form and writes nothing.
        /// </summary>
        bool m_haveChanges = false;
        /// <summary>
        /// Group code as loaded on activation; if it differs at save time, the code counts as
        /// changed for the multihead flag and the restart check.
        /// </summary>
        string _originalgroupcode;
        /// <summary>
        /// System name as loaded on activation, compared on save to decide whether a restart
        /// question is needed.
        /// </summary>
        string _originalSystemName;
        /// <summary>
        /// Commands read from the controller once per activation. A null list disables browsing and
        /// Execute in RefreshView.
        /// </summary>
        string [] _commandlist;
        /// <summary>
        /// Reset to 0 on activation; the up and down handlers keep it between 0 and Length-1.
        /// </summary>
        int  _displayedcommand; // in the range of _commandlist.Length-1
        private ImageBox imageBox1;
        private ImageBox imageBox3;
        private ImageBox imageBox11;
        private TransparentLabel transparentLabel10;
        private TransparentLabel transparentLabel11;
        private ImageBox imageBox12;
        private TransparentLabel transparentLabel12;
        private LoggingHelper _logger;

        /// <summary>
        /// Casts the base form's Controller with 'as', so this yields null when that controller
        /// does not implement IController.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

		#endregion

		#region Constructor
		/// <summary> 
		/// Initializes a new instance of the FormSetupMultihead class.
		/// </summary>
		public FormSetupMultihead( ViewSettings viewSettings ) : base( viewSettings )
		{

			// Required for Windows Form Designer support
			InitializeComponent();
            // Used only by btnExecute_Click, to record exceptions with their stack trace.
            _logger = new LoggingHelper("FormSetupMultihead");
		}
		#endregion

		#region Destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// This method initializes the state of this form and all of the controls that are
		/// on it.
		/// </summary>
		private void InitializeComponent() {
            this.editGroupName = new System.Windows.Forms.TextBox();
            this.imgDfltAreaCodeField = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblFixedIP = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFixedIP = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblUseDHCP = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnDHCP = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.txtIPAddress = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.editOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtDNSHost = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtGateway = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtSubnetMask = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtSystemName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox6 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtWorkgroup = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox7 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtDNSServer = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox8 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtDNSDomain = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox9 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel9 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.LogFilelistBox = new System.Windows.Forms.ListBox();
            this.txtOperationParameter = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imageBox10 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnOperationDWN = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOperationUP = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblOperation = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblExecute = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnExecute = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox11 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel10 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel11 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox12 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel12 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            //
            this.lblTitle.DatabaseKey = "Setup.Multihead.lblTitle";
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.Multihead.lblTitle";
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            // 
            // lblSave
            // 
            this.lblSave.Name = "lblSave";
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            // 
            // lblCancel
            // 
            this.lblCancel.Name = "lblCancel";
            // 
            // rule
            // 
            this.rule.Name = "rule";
            //
            // editGroupName
            //
            this.editGroupName.BackColor = System.Drawing.Color.Black;
            this.editGroupName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editGroupName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editGroupName.ForeColor = System.Drawing.Color.White;
            this.editGroupName.Location = new System.Drawing.Point(69, 537);
            this.editGroupName.Name = "editGroupName";
            this.editGroupName.MaxLength = 3;
            this.editGroupName.Size = new System.Drawing.Size(59, 22);
            this.editGroupName.TabIndex = 196;
            this.editGroupName.Text = "";
            this.editGroupName.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);
            // 
            // imgDfltAreaCodeField
            // 
            this.imgDfltAreaCodeField.DatabaseKey = "FormOrderSetup.AreaCodeField";
            this.imgDfltAreaCodeField.Location = new System.Drawing.Point(62, 534);
            this.imgDfltAreaCodeField.Name = "imgDfltAreaCodeField";
            this.imgDfltAreaCodeField.Size = new System.Drawing.Size(72, 29);
            this.imgDfltAreaCodeField.TabIndex = 197;
            this.imgDfltAreaCodeField.TabStop = false;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormSystemConfig.lblGroupName";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel1.Location = new System.Drawing.Point(62, 513);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel1.TabIndex = 195;
            this.transparentLabel1.Text = "HDDStorageHeadingLbl";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormSystemConfig.lblGroupName";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel1.TextMargin = 3;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFixedIP
            // 
            this.lblFixedIP.DatabaseKey = "FormNetworkSetup.UseFixedIP";
            this.lblFixedIP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFixedIP.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblFixedIP.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFixedIP.Location = new System.Drawing.Point(120, 160);
            this.lblFixedIP.Name = "lblFixedIP";
            this.lblFixedIP.Size = new System.Drawing.Size(300, 48);
            this.lblFixedIP.TabIndex = 274;
            this.lblFixedIP.Text = "label";
            this.lblFixedIP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFixedIP.TextAlignLocked = false;
            this.lblFixedIP.TextColorKey = null;
            this.lblFixedIP.TextDatabaseKey = "FormNetworkSetup.UseFixedIP";
            this.lblFixedIP.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblFixedIP.TextMargin = 0;
            this.lblFixedIP.TextOpacity = ((byte)(255));
            this.lblFixedIP.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFixedIP.TextUseParentText = true;
            this.lblFixedIP.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFixedIP
            // 
            this.btnFixedIP.Checked = false;
            this.btnFixedIP.DatabaseKey = "CommonForm.radioButton";
            this.btnFixedIP.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnFixedIP.Hilighted = false;
            this.btnFixedIP.IdentifierForControl = null;
            this.btnFixedIP.Location = new System.Drawing.Point(61, 160);
            this.btnFixedIP.Name = "btnFixedIP";
            this.btnFixedIP.Size = new System.Drawing.Size(50, 50);
            this.btnFixedIP.StaticContentControl = true;
            this.btnFixedIP.TabIndex = 273;
            this.btnFixedIP.Tag = "FIP";
            this.btnFixedIP.Text = null;
            this.btnFixedIP.TextAlignLocked = false;
            this.btnFixedIP.TextColorKey = null;
            this.btnFixedIP.TextDatabaseKey = null;
            this.btnFixedIP.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnFixedIP.TextMargin = 0;
            this.btnFixedIP.TextOpacity = ((byte)(255));
            this.btnFixedIP.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFixedIP.TextUseParentText = false;
            this.btnFixedIP.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFixedIP.Click += new System.EventHandler(this.editGroupName_TextChanged);
            // 
            // lblUseDHCP
            // 
            this.lblUseDHCP.DatabaseKey = "FormNetworkSetup.UseDHCP";
            this.lblUseDHCP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUseDHCP.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblUseDHCP.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblUseDHCP.Location = new System.Drawing.Point(120, 100);
            this.lblUseDHCP.Name = "lblUseDHCP";
            this.lblUseDHCP.Size = new System.Drawing.Size(300, 48);
            this.lblUseDHCP.TabIndex = 272;
            this.lblUseDHCP.Text = "label";
            this.lblUseDHCP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUseDHCP.TextAlignLocked = false;
            this.lblUseDHCP.TextColorKey = null;
            this.lblUseDHCP.TextDatabaseKey = "FormNetworkSetup.UseDHCP";
            this.lblUseDHCP.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblUseDHCP.TextMargin = 0;
            this.lblUseDHCP.TextOpacity = ((byte)(255));
            this.lblUseDHCP.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblUseDHCP.TextUseParentText = true;
            this.lblUseDHCP.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnDHCP
            // 
            this.btnDHCP.Checked = false;
            this.btnDHCP.DatabaseKey = "CommonForm.radioButton";
            this.btnDHCP.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnDHCP.Hilighted = false;
            this.btnDHCP.IdentifierForControl = null;
            this.btnDHCP.Location = new System.Drawing.Point(61, 100);
            this.btnDHCP.Name = "btnDHCP";
            this.btnDHCP.Size = new System.Drawing.Size(50, 50);
            this.btnDHCP.StaticContentControl = true;
            this.btnDHCP.TabIndex = 271;
            this.btnDHCP.Tag = "DHCP";
            this.btnDHCP.Text = null;
            this.btnDHCP.TextAlignLocked = false;
            this.btnDHCP.TextColorKey = null;
            this.btnDHCP.TextDatabaseKey = null;
            this.btnDHCP.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnDHCP.TextMargin = 0;
            this.btnDHCP.TextOpacity = ((byte)(255));
            this.btnDHCP.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDHCP.TextUseParentText = false;
            this.btnDHCP.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDHCP.Click += new System.EventHandler(this.editGroupName_TextChanged);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.BackColor = System.Drawing.Color.Black;
            this.txtIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIPAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIPAddress.ForeColor = System.Drawing.Color.White;
            this.txtIPAddress.Location = new System.Drawing.Point(67, 243);
            this.txtIPAddress.MaxLength = 100;
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(190, 18);
            this.txtIPAddress.TabIndex = 276;
            this.txtIPAddress.Text = "";
            this.txtIPAddress.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);
            // 
            // editOrderNumber
            // 
            this.editOrderNumber.DatabaseKey = "Form.DataEntry200x24";
            this.editOrderNumber.Location = new System.Drawing.Point(62, 238);
            this.editOrderNumber.Name = "editOrderNumber";
            this.editOrderNumber.Size = new System.Drawing.Size(200, 24);
            this.editOrderNumber.TabIndex = 277;

            this.transparentLabel3.DatabaseKey = "FormNetworkSetup.Address";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel3.Location = new System.Drawing.Point(62, 217);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel3.TabIndex = 275;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormNetworkSetup.Address";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = ((byte)(255));
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtDNSHost
            // 
            this.txtDNSHost.BackColor = System.Drawing.Color.Black;
            this.txtDNSHost.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDNSHost.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDNSHost.ForeColor = System.Drawing.Color.White;
            this.txtDNSHost.Location = new System.Drawing.Point(291, 411);
            this.txtDNSHost.MaxLength = 100;
            this.txtDNSHost.Name = "txtDNSHost";
            this.txtDNSHost.Size = new System.Drawing.Size(190, 18);
            this.txtDNSHost.TabIndex = 279;
            this.txtDNSHost.Text = "";
            this.txtDNSHost.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox2.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox2.Location = new System.Drawing.Point(286, 406);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(200, 24);
            this.imageBox2.TabIndex = 280;

            this.transparentLabel2.DatabaseKey = "FormNetworkSetup.DNSHost";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel2.Location = new System.Drawing.Point(286, 385);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel2.TabIndex = 278;
            this.transparentLabel2.Text = "label";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormNetworkSetup.DNSHost";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtGateway
            // 
            this.txtGateway.BackColor = System.Drawing.Color.Black;
            this.txtGateway.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtGateway.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGateway.ForeColor = System.Drawing.Color.White;
            this.txtGateway.Location = new System.Drawing.Point(67, 299);
            this.txtGateway.MaxLength = 100;
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(190, 18);
            this.txtGateway.TabIndex = 282;
            this.txtGateway.Text = "";
            this.txtGateway.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox4.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox4.Location = new System.Drawing.Point(62, 294);
            this.imageBox4.Name = "imageBox4";
            this.imageBox4.Size = new System.Drawing.Size(200, 24);
            this.imageBox4.TabIndex = 283;

            this.transparentLabel4.DatabaseKey = "FormNetworkSetup.Gateway";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel4.Location = new System.Drawing.Point(62, 273);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel4.TabIndex = 281;
            this.transparentLabel4.Text = "label";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "FormNetworkSetup.Gateway";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = ((byte)(255));
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtSubnetMask
            // 
            this.txtSubnetMask.BackColor = System.Drawing.Color.Black;
            this.txtSubnetMask.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSubnetMask.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSubnetMask.ForeColor = System.Drawing.Color.White;
            this.txtSubnetMask.Location = new System.Drawing.Point(67, 355);
            this.txtSubnetMask.MaxLength = 100;
            this.txtSubnetMask.Name = "txtSubnetMask";
            this.txtSubnetMask.Size = new System.Drawing.Size(190, 18);
            this.txtSubnetMask.TabIndex = 285;
            this.txtSubnetMask.Text = "";
            this.txtSubnetMask.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox5.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox5.Location = new System.Drawing.Point(62, 350);
            this.imageBox5.Name = "imageBox5";
            this.imageBox5.Size = new System.Drawing.Size(200, 24);
            this.imageBox5.TabIndex = 286;

            this.transparentLabel5.DatabaseKey = "FormNetworkSetup.SubnetMask";
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel5.Location = new System.Drawing.Point(62, 329);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel5.TabIndex = 284;
            this.transparentLabel5.Text = "label";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "FormNetworkSetup.SubnetMask";
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = ((byte)(255));
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtSystemName
            // 
            this.txtSystemName.BackColor = System.Drawing.Color.Black;
            this.txtSystemName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSystemName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSystemName.ForeColor = System.Drawing.Color.White;
            this.txtSystemName.Location = new System.Drawing.Point(291, 243);
            this.txtSystemName.MaxLength = 100;
            this.txtSystemName.Name = "txtSystemName";
            this.txtSystemName.Size = new System.Drawing.Size(190, 18);
            this.txtSystemName.TabIndex = 288;
            this.txtSystemName.Text = "";
            this.txtSystemName.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox6.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox6.Location = new System.Drawing.Point(286, 238);
            this.imageBox6.Name = "imageBox6";
            this.imageBox6.Size = new System.Drawing.Size(200, 24);
            this.imageBox6.TabIndex = 289;

            this.transparentLabel6.DatabaseKey = "FormNetworkSetup.SystemName";
            this.transparentLabel6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel6.Location = new System.Drawing.Point(286, 217);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel6.TabIndex = 287;
            this.transparentLabel6.Text = "label";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel6.TextAlignLocked = false;
            this.transparentLabel6.TextColorKey = null;
            this.transparentLabel6.TextDatabaseKey = "FormNetworkSetup.SystemName";
            this.transparentLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel6.TextMargin = 0;
            this.transparentLabel6.TextOpacity = ((byte)(255));
            this.transparentLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel6.TextUseParentText = true;
            this.transparentLabel6.Trimming = System.Drawing.StringTrimming.Word;
            //
            // txtWorkgroup
            //
            this.txtWorkgroup.BackColor = System.Drawing.Color.Black;
            this.txtWorkgroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtWorkgroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWorkgroup.ForeColor = System.Drawing.Color.White;
            this.txtWorkgroup.Location = new System.Drawing.Point(291, 299);
            this.txtWorkgroup.MaxLength = 100;
            this.txtWorkgroup.Name = "txtWorkgroup";
            this.txtWorkgroup.Size = new System.Drawing.Size(190, 18);
            this.txtWorkgroup.TabIndex = 291;
            this.txtWorkgroup.Text = "";
            this.txtWorkgroup.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox7.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox7.Location = new System.Drawing.Point(286, 294);
            this.imageBox7.Name = "imageBox7";
            this.imageBox7.Size = new System.Drawing.Size(200, 24);
            this.imageBox7.TabIndex = 292;

            this.transparentLabel7.DatabaseKey = "FormNetworkSetup.Workgroup";
            this.transparentLabel7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel7.Location = new System.Drawing.Point(286, 273);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel7.TabIndex = 290;
            this.transparentLabel7.Text = "label";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel7.TextAlignLocked = false;
            this.transparentLabel7.TextColorKey = null;
            this.transparentLabel7.TextDatabaseKey = "FormNetworkSetup.Workgroup";
            this.transparentLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel7.TextMargin = 0;
            this.transparentLabel7.TextOpacity = ((byte)(255));
            this.transparentLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel7.TextUseParentText = true;
            this.transparentLabel7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtDNSServer
            // 
            this.txtDNSServer.BackColor = System.Drawing.Color.Black;
            this.txtDNSServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDNSServer.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDNSServer.ForeColor = System.Drawing.Color.White;
            this.txtDNSServer.Location = new System.Drawing.Point(291, 355);
            this.txtDNSServer.MaxLength = 100;
            this.txtDNSServer.Name = "txtDNSServer";
            this.txtDNSServer.Size = new System.Drawing.Size(190, 18);
            this.txtDNSServer.TabIndex = 294;
            this.txtDNSServer.Text = "";
            this.txtDNSServer.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox8.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox8.Location = new System.Drawing.Point(286, 350);
            this.imageBox8.Name = "imageBox8";
            this.imageBox8.Size = new System.Drawing.Size(200, 24);
            this.imageBox8.TabIndex = 295;

            this.transparentLabel8.DatabaseKey = "FormNetworkSetup.DNSServer";
            this.transparentLabel8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel8.Location = new System.Drawing.Point(286, 329);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel8.TabIndex = 293;
            this.transparentLabel8.Text = "label";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel8.TextAlignLocked = false;
            this.transparentLabel8.TextColorKey = null;
            this.transparentLabel8.TextDatabaseKey = "FormNetworkSetup.DNSServer";
            this.transparentLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel8.TextMargin = 0;
            this.transparentLabel8.TextOpacity = ((byte)(255));
            this.transparentLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel8.TextUseParentText = true;
            this.transparentLabel8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtDNSDomain
            // 
            this.txtDNSDomain.BackColor = System.Drawing.Color.Black;
            this.txtDNSDomain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDNSDomain.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDNSDomain.ForeColor = System.Drawing.Color.White;
            this.txtDNSDomain.Location = new System.Drawing.Point(67, 411);
            this.txtDNSDomain.MaxLength = 100;
            this.txtDNSDomain.Name = "txtDNSDomain";
            this.txtDNSDomain.Size = new System.Drawing.Size(190, 18);
            this.txtDNSDomain.TabIndex = 297;
            this.txtDNSDomain.Text = "";
            this.txtDNSDomain.TextChanged += new System.EventHandler(this.editGroupName_TextChanged);

            this.imageBox9.DatabaseKey = "Form.DataEntry200x24";
            this.imageBox9.Location = new System.Drawing.Point(62, 406);
            this.imageBox9.Name = "imageBox9";
            this.imageBox9.Size = new System.Drawing.Size(200, 24);
            this.imageBox9.TabIndex = 298;

            this.transparentLabel9.DatabaseKey = "FormNetworkSetup.DNSDomain";
            this.transparentLabel9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel9.Location = new System.Drawing.Point(62, 385);
            this.transparentLabel9.Name = "transparentLabel9";
            this.transparentLabel9.Size = new System.Drawing.Size(200, 20);
            this.transparentLabel9.TabIndex = 296;
            this.transparentLabel9.Text = "label";
            this.transparentLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel9.TextAlignLocked = false;
            this.transparentLabel9.TextColorKey = null;
            this.transparentLabel9.TextDatabaseKey = "FormNetworkSetup.DNSDomain";
            this.transparentLabel9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel9.TextMargin = 0;
            this.transparentLabel9.TextOpacity = ((byte)(255));
            this.transparentLabel9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel9.TextUseParentText = true;
            this.transparentLabel9.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // LogFilelistBox
            // 
            this.LogFilelistBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LogFilelistBox.HorizontalScrollbar = true;
            this.LogFilelistBox.ItemHeight = 14;
            this.LogFilelistBox.Location = new System.Drawing.Point(537, 212);
            this.LogFilelistBox.Name = "LogFilelistBox";
            this.LogFilelistBox.ScrollAlwaysVisible = true;
            this.LogFilelistBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.LogFilelistBox.Size = new System.Drawing.Size(435, 368);
            this.LogFilelistBox.TabIndex = 299;
            this.LogFilelistBox.TabStop = false;

            //
            // txtOperationParameter
            //
            this.txtOperationParameter.BackColor = System.Drawing.Color.Black;
            this.txtOperationParameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtOperationParameter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOperationParameter.ForeColor = System.Drawing.Color.White;
            this.txtOperationParameter.Location = new System.Drawing.Point(751, 125);
            this.txtOperationParameter.MaxLength = 100;
            this.txtOperationParameter.Name = "txtOperationParameter";
            this.txtOperationParameter.Size = new System.Drawing.Size(135, 18);
            this.txtOperationParameter.TabIndex = 300;
            this.txtOperationParameter.Text = "";

            this.imageBox10.DatabaseKey = "Form.DataEntry145x24";
            this.imageBox10.Location = new System.Drawing.Point(746, 120);
            this.imageBox10.Name = "imageBox10";
            this.imageBox10.Size = new System.Drawing.Size(145, 24);
            this.imageBox10.TabIndex = 301;
            // 
            // btnOperationDWN
            // 
            this.btnOperationDWN.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnOperationDWN.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnOperationDWN.Hilighted = false;
            this.btnOperationDWN.IdentifierForControl = null;
            this.btnOperationDWN.Location = new System.Drawing.Point(544, 129);
            this.btnOperationDWN.Name = "btnOperationDWN";
            this.btnOperationDWN.Size = new System.Drawing.Size(51, 37);
            this.btnOperationDWN.StaticContentControl = true;
            this.btnOperationDWN.TabIndex = 386;
            this.btnOperationDWN.Tag = "-1";
            this.btnOperationDWN.Text = null;
            this.btnOperationDWN.TextAlignLocked = false;
            this.btnOperationDWN.TextColorKey = null;
            this.btnOperationDWN.TextDatabaseKey = null;
            this.btnOperationDWN.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnOperationDWN.TextMargin = 0;
            this.btnOperationDWN.TextOpacity = ((byte)(255));
            this.btnOperationDWN.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOperationDWN.TextUseParentText = false;
            this.btnOperationDWN.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOperationDWN.Click += new System.EventHandler(this.btnOperationDWN_Click);
            // 
            // btnOperationUP
            // 
            this.btnOperationUP.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnOperationUP.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnOperationUP.Hilighted = false;
            this.btnOperationUP.IdentifierForControl = null;
            this.btnOperationUP.Location = new System.Drawing.Point(544, 97);
            this.btnOperationUP.Name = "btnOperationUP";
            this.btnOperationUP.Size = new System.Drawing.Size(51, 37);
            this.btnOperationUP.StaticContentControl = true;
            this.btnOperationUP.TabIndex = 387;
            this.btnOperationUP.Tag = "1";
            this.btnOperationUP.Text = null;
            this.btnOperationUP.TextAlignLocked = false;
            this.btnOperationUP.TextColorKey = null;
            this.btnOperationUP.TextDatabaseKey = null;
            this.btnOperationUP.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnOperationUP.TextMargin = 0;
            this.btnOperationUP.TextOpacity = ((byte)(255));
            this.btnOperationUP.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOperationUP.TextUseParentText = false;
            this.btnOperationUP.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOperationUP.Click += new System.EventHandler(this.btnOperationUP_Click);
            // 
            // lblOperation
            // 
            this.lblOperation.DatabaseKey = null;
            this.lblOperation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperation.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Help;
            this.lblOperation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblOperation.Location = new System.Drawing.Point(606, 120);
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Size = new System.Drawing.Size(132, 24);
            this.lblOperation.TabIndex = 385;
            this.lblOperation.Text = "label";
            this.lblOperation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOperation.TextAlignLocked = false;
            this.lblOperation.TextColorKey = null;
            this.lblOperation.TextDatabaseKey = null;
            this.lblOperation.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Help;
            this.lblOperation.TextMargin = 0;
            this.lblOperation.TextOpacity = ((byte)(255));
            this.lblOperation.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOperation.TextUseParentText = true;
            this.lblOperation.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblExecute
            // 
            this.lblExecute.DatabaseKey = "FormNetworkSetup.Execute";
            this.lblExecute.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExecute.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblExecute.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExecute.Location = new System.Drawing.Point(899, 162);
            this.lblExecute.Name = "lblExecute";
            this.lblExecute.Size = new System.Drawing.Size(70, 48);
            this.lblExecute.TabIndex = 389;
            this.lblExecute.Text = "label";
            this.lblExecute.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblExecute.TextAlignLocked = false;
            this.lblExecute.TextColorKey = "";
            this.lblExecute.TextDatabaseKey = "FormNetworkSetup.Execute";
            this.lblExecute.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblExecute.TextMargin = 0;
            this.lblExecute.TextOpacity = ((byte)(255));
            this.lblExecute.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExecute.TextUseParentText = true;
            this.lblExecute.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnExecute
            // 
            this.btnExecute.DatabaseKey = "FormPreviewOrder.btnAccept";
            this.btnExecute.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnExecute.Hilighted = false;
            this.btnExecute.IdentifierForControl = null;
            this.btnExecute.Location = new System.Drawing.Point(906, 103);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(56, 56);
            this.btnExecute.StaticContentControl = true;
            this.btnExecute.TabIndex = 388;
            this.btnExecute.Text = null;
            this.btnExecute.TextAlignLocked = false;
            this.btnExecute.TextColorKey = null;
            this.btnExecute.TextDatabaseKey = null;
            this.btnExecute.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnExecute.TextMargin = 0;
            this.btnExecute.TextOpacity = ((byte)(255));
            this.btnExecute.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnExecute.TextUseParentText = false;
            this.btnExecute.Trimming = System.Drawing.StringTrimming.Word;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Setup.ConfigNetwork.StatusBox";
            this.imageBox1.Location = new System.Drawing.Point(526, 88);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(458, 500);
            this.imageBox1.TabIndex = 390;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "CommonAdminForm.SetupPlatform10";
            this.imageBox3.Location = new System.Drawing.Point(41, 88);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(458, 367);
            this.imageBox3.TabIndex = 391;
            // 
            // imageBox11
            // 
            this.imageBox11.DatabaseKey = "CommonAdminForm.SetupPlatform9";
            this.imageBox11.Location = new System.Drawing.Point(41, 488);
            this.imageBox11.Name = "imageBox11";
            this.imageBox11.Size = new System.Drawing.Size(458, 100);
            this.imageBox11.TabIndex = 392;
            // 
            // transparentLabel10
            // 
            this.transparentLabel10.DatabaseKey = "FormNetworkSetup.NetworkSetup";
            this.transparentLabel10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel10.Location = new System.Drawing.Point(40, 62);
            this.transparentLabel10.Name = "transparentLabel10";
            this.transparentLabel10.Size = new System.Drawing.Size(458, 22);
            this.transparentLabel10.TabIndex = 393;
            this.transparentLabel10.Text = "label";
            this.transparentLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel10.TextAlignLocked = false;
            this.transparentLabel10.TextColorKey = null;
            this.transparentLabel10.TextDatabaseKey = "FormNetworkSetup.NetworkSetup";
            this.transparentLabel10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel10.TextMargin = 0;
            this.transparentLabel10.TextOpacity = ((byte)(255));
            this.transparentLabel10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel10.TextUseParentText = true;
            this.transparentLabel10.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel11
            // 
            this.transparentLabel11.DatabaseKey = "FormNetworkSetup.MultiheadSetup";
            this.transparentLabel11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel11.Location = new System.Drawing.Point(40, 462);
            this.transparentLabel11.Name = "transparentLabel11";
            this.transparentLabel11.Size = new System.Drawing.Size(458, 22);
            this.transparentLabel11.TabIndex = 394;
            this.transparentLabel11.Text = "label";
            this.transparentLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel11.TextAlignLocked = false;
            this.transparentLabel11.TextColorKey = null;
            this.transparentLabel11.TextDatabaseKey = "FormNetworkSetup.MultiheadSetup";
            this.transparentLabel11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel11.TextMargin = 0;
            this.transparentLabel11.TextOpacity = ((byte)(255));
            this.transparentLabel11.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel11.TextUseParentText = true;
            this.transparentLabel11.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox12
            // 
            this.imageBox12.DatabaseKey = "FormMakeover.detailfield1";
            this.imageBox12.Location = new System.Drawing.Point(606, 120);
            this.imageBox12.Name = "imageBox12";
            this.imageBox12.Size = new System.Drawing.Size(132, 24);
            this.imageBox12.TabIndex = 395;
            // 
            // transparentLabel12
            // 
            this.transparentLabel12.DatabaseKey = "FormNetworkSetup.NetworkUtilities";
            this.transparentLabel12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel12.Location = new System.Drawing.Point(526, 62);
            this.transparentLabel12.Name = "transparentLabel12";
            this.transparentLabel12.Size = new System.Drawing.Size(458, 22);
            this.transparentLabel12.TabIndex = 396;
            this.transparentLabel12.Text = "label";
            this.transparentLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel12.TextAlignLocked = false;
            this.transparentLabel12.TextColorKey = null;
            this.transparentLabel12.TextDatabaseKey = "FormNetworkSetup.NetworkUtilities";
            this.transparentLabel12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel12.TextMargin = 0;
            this.transparentLabel12.TextOpacity = ((byte)(255));
            this.transparentLabel12.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel12.TextUseParentText = true;
            this.transparentLabel12.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupMultihead
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel12);
            this.Controls.Add(this.lblOperation);
            this.Controls.Add(this.imageBox12);
            this.Controls.Add(this.transparentLabel11);
            this.Controls.Add(this.transparentLabel10);
            this.Controls.Add(this.editGroupName);
            this.Controls.Add(this.imgDfltAreaCodeField);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.imageBox11);
            this.Controls.Add(this.txtDNSDomain);
            this.Controls.Add(this.imageBox9);
            this.Controls.Add(this.transparentLabel9);
            this.Controls.Add(this.txtDNSServer);
            this.Controls.Add(this.imageBox8);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.txtWorkgroup);
            this.Controls.Add(this.imageBox7);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.txtSystemName);
            this.Controls.Add(this.imageBox6);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.txtSubnetMask);
            this.Controls.Add(this.imageBox5);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.txtGateway);
            this.Controls.Add(this.imageBox4);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.txtDNSHost);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.editOrderNumber);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.lblFixedIP);
            this.Controls.Add(this.btnFixedIP);
            this.Controls.Add(this.lblUseDHCP);
            this.Controls.Add(this.btnDHCP);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.lblExecute);
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.btnOperationDWN);
            this.Controls.Add(this.btnOperationUP);
            this.Controls.Add(this.txtOperationParameter);
            this.Controls.Add(this.imageBox10);
            this.Controls.Add(this.LogFilelistBox);
            this.Controls.Add(this.imageBox1);
            this.Name = "FormSetupMultihead";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.LogFilelistBox, 0);
            this.Controls.SetChildIndex(this.imageBox10, 0);
            this.Controls.SetChildIndex(this.txtOperationParameter, 0);
            this.Controls.SetChildIndex(this.btnOperationUP, 0);
            this.Controls.SetChildIndex(this.btnOperationDWN, 0);
            this.Controls.SetChildIndex(this.btnExecute, 0);
            this.Controls.SetChildIndex(this.lblExecute, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.btnDHCP, 0);
            this.Controls.SetChildIndex(this.lblUseDHCP, 0);
            this.Controls.SetChildIndex(this.btnFixedIP, 0);
            this.Controls.SetChildIndex(this.lblFixedIP, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.editOrderNumber, 0);
            this.Controls.SetChildIndex(this.txtIPAddress, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.txtDNSHost, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.imageBox4, 0);
            this.Controls.SetChildIndex(this.txtGateway, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.imageBox5, 0);
            this.Controls.SetChildIndex(this.txtSubnetMask, 0);
            this.Controls.SetChildIndex(this.transparentLabel6, 0);
            this.Controls.SetChildIndex(this.imageBox6, 0);
            this.Controls.SetChildIndex(this.txtSystemName, 0);
            this.Controls.SetChildIndex(this.transparentLabel7, 0);
            this.Controls.SetChildIndex(this.imageBox7, 0);
            this.Controls.SetChildIndex(this.txtWorkgroup, 0);
            this.Controls.SetChildIndex(this.transparentLabel8, 0);
            this.Controls.SetChildIndex(this.imageBox8, 0);
            this.Controls.SetChildIndex(this.txtDNSServer, 0);
            this.Controls.SetChildIndex(this.transparentLabel9, 0);
            this.Controls.SetChildIndex(this.imageBox9, 0);
            this.Controls.SetChildIndex(this.txtDNSDomain, 0);
            this.Controls.SetChildIndex(this.imageBox11, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.imgDfltAreaCodeField, 0);
            this.Controls.SetChildIndex(this.editGroupName, 0);
            this.Controls.SetChildIndex(this.transparentLabel10, 0);
            this.Controls.SetChildIndex(this.transparentLabel11, 0);
            this.Controls.SetChildIndex(this.imageBox12, 0);
            this.Controls.SetChildIndex(this.lblOperation, 0);
            this.Controls.SetChildIndex(this.transparentLabel12, 0);

            this.ResumeLayout(false);
        }
        #endregion
        #region IKioskViewTransition implementation
		

        /// <summary>
        /// Runs each time the view is shown. EnteringForm is called before any controller property
        /// is read, and then the toggle buttons, command list and text fields are loaded from the
        /// controller.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            btnDHCP.Checked = MyController.UseDHCP;
            btnFixedIP.Checked = !MyController.UseDHCP;
            _commandlist = MyController.CommandList;
            _displayedcommand = 0;

            editGroupName.Text = MyController.GroupCode;
            _originalgroupcode = editGroupName.Text;

            txtDNSDomain.Text = MyController.DNSDomain;
            txtDNSHost.Text = MyController.DNSHostname;
            txtDNSServer.Text = MyController.DNSServer;
            txtGateway.Text = MyController.Gateway;
            txtIPAddress.Text = MyController.IPAddress;
            txtSubnetMask.Text = MyController.SubnetMask;
            // The loaded system name is stored at the same time it is displayed, so btnSave_Click
            // can detect a rename.
            txtSystemName.Text = _originalSystemName = MyController.SystemName;
            txtWorkgroup.Text = MyController.Workgroup;

            // Assigning the Text properties above raises TextChanged, which runs SettingChanged
            // and marks the form dirty. That is why the flag and the Save button are reset only
            // after every field is filled.
            m_haveChanges = false;
            btnSave.Enabled = false;

            RefreshView();
	    }

        #endregion

        /// <summary>
        /// Each failed check returns early; the audits and HandleError have already shown the
        /// message and moved focus. Only when every check passes are values copied and
        /// SaveBtnClicked called.
        /// </summary>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            if (!m_haveChanges)
            {
                HandlePrevious();
                return;
            }
            if  (!AuditAlphaNumericName(editGroupName)) return;
            // The address fields are validated only for a fixed IP. With DHCP they are disabled
            // and SetSavedValues does not copy them. The system name is also audited only in this
            // branch.
            if (btnFixedIP.Checked)
            {
                 if (!AuditNumericName(txtIPAddress)) return;
                 if (!AuditNumericName(txtGateway)) return;
                 if (!AuditNumericName(txtSubnetMask)) return;
                 if (!AuditAlphaNumericName(txtDNSDomain)) return;
                 if (!AuditAlphaNumericName(txtSystemName)) return;
                 if (!AuditNumericName(txtDNSServer)) return;
                 if (!AuditAlphaNumericName(txtDNSHost)) return;
            }

            bool multihead = false;
            if (_originalgroupcode != editGroupName.Text)
            {
                // The controller decides whether the new code is acceptable. If it is not, a
                // duplicate-name error is shown and nothing is saved.
                if (MyController.GroupCodeAllowed(editGroupName.Text))
                {
                    MyController.GroupCode = editGroupName.Text;
                    multihead = true;
                }
                else
                {
                    HandleError("FormSystemConfig.DuplicateGroupName");
                    editGroupName.Focus();
                    return;
                }
            }

            bool restart = false;
            // A restart is requested only when a value actually changed and the controller reports
            // that this kind of change needs a reboot. For example, a renamed system with
            // RebootNeededSystemNameChange false asks no question.
            if ((_originalSystemName != (txtSystemName).Text && MyController.RebootNeededSystemNameChange)
                || (_originalgroupcode != editGroupName.Text && MyController.RebootNeededGroupCodeChange))
            {
                // The question lists its buttons as No, then Yes, and only a result of 1 leads to
                // a restart.
                if ( HandleQuestion("FormSystemConfig.RestartNeeded") == 1 )
                {
                    restart = true;
                }
                else
                {
                    // Declining skips SetSavedValues and SaveBtnClicked. The controller's
                    // GroupCode may already have been assigned above by this point.
                    HandlePrevious();
                    return;
                }
            }

            SetSavedValues();
            MyController.SaveBtnClicked(multihead, restart);
        }

        /// <summary>
        /// The address and DNS values are pushed only for a fixed IP. UseDHCP, SystemName and
        /// Workgroup are always written.
        /// </summary>
        private void SetSavedValues()
        {
            if (btnFixedIP.Checked)
            {
                MyController.DNSDomain = txtDNSDomain.Text;
                MyController.DNSHostname = txtDNSHost.Text;
                MyController.DNSServer = txtDNSServer.Text;
                MyController.Gateway = txtGateway.Text;
                MyController.IPAddress = txtIPAddress.Text;
                MyController.SubnetMask = txtSubnetMask.Text;
            }
            MyController.UseDHCP = btnDHCP.Checked;
            MyController.SystemName = txtSystemName.Text;
            MyController.Workgroup = txtWorkgroup.Text;
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }


        /// <summary>
        /// Every edit and every toggle click ends here. It updates which controls are enabled and
        /// makes Save available.
        /// </summary>
        private void SettingChanged()
        {
            RefreshView();
            btnSave.Enabled = true;
            m_haveChanges = true;
        }

        /// <summary>
        /// Enables the static-address fields only when DHCP is not checked, then syncs the command
        /// browser to _displayedcommand.
        /// </summary>
        private void RefreshView()
        {
            if (btnDHCP.Checked)
            {
                txtSubnetMask.Enabled = false;
                txtIPAddress.Enabled = false;
                txtGateway.Enabled = false;
                txtDNSServer.Enabled = false;
                txtDNSHost.Enabled = false;
                txtDNSDomain.Enabled = false;
            }
            else
            {
                txtSubnetMask.Enabled = true;
                txtIPAddress.Enabled = true;
                txtGateway.Enabled = true;
                txtDNSServer.Enabled = true;
                txtDNSHost.Enabled = true;
                txtDNSDomain.Enabled = true;
            }

            if (_commandlist != null)
            {
                // With three commands, index 0 disables down and index 2 disables up. A single
                // command disables both buttons.
                btnOperationDWN.Enabled = (_displayedcommand == 0) ? false : true;
                btnOperationUP.Enabled = (_displayedcommand >= _commandlist.Length-1) ? false : true;
                
                if (_commandlist[_displayedcommand] != null)
                {
                    // The parameter box is usable only when the command has a {0} slot for
                    // String.Format to fill.
                    if (_commandlist[_displayedcommand].IndexOf("{0}") >= 0)
                    {
                        txtOperationParameter.Enabled = true;
                    }
                    else
                    {
                        txtOperationParameter.Enabled = false;
                    }
                    lblOperation.Text = _commandlist[_displayedcommand];
                }
            }
            else
            {
                // btnExecute is disabled only here; no branch of RefreshView enables it.
                btnExecute.Enabled = false;

                btnOperationDWN.Enabled = false;
                btnOperationUP.Enabled = false;
            }
        }

        /// <summary>
        /// Checks each character as a one-character substring against validChars. Empty text
        /// passes. "AB1" passes, while "A-1" fails at '-', shows BadGroupName and focuses the box.
        /// </summary>
        private bool AuditAlphaNumericName(System.Windows.Forms.TextBox groupname)
        {
            for (int i = 0; i < groupname.Text.Length; ++i)
            {
                String tempC;

                tempC = groupname.Text.Substring(i, 1);
                if (validChars.IndexOf(tempC) < 0) 
                {
                    groupname.Focus();
                    HandleError("FormSystemConfig.BadGroupName");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same loop as AuditAlphaNumericName, but against validNums and with the BadNumericName
        /// message.
        /// </summary>
        private bool AuditNumericName(System.Windows.Forms.TextBox groupname)
        {
            for (int i = 0; i < groupname.Text.Length; ++i)
            {
                String tempC;

                tempC = groupname.Text.Substring(i, 1);
                if (validNums.IndexOf(tempC) < 0)
                {
                    groupname.Focus();
                    HandleError("FormSystemConfig.BadNumericName");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shows a modal alert with a single OK button. The argument is used as the message
        /// database key.
        /// </summary>
        private void HandleError(string strMsgKey)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = Color.Black;
            messageBox.LabelDatabaseKeys = "Dialog.Button.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.MessageDatabaseKey = strMsgKey;
            messageBox.ShowDialog();
        }

        /// <summary>
        /// Modal Yes/No prompt that returns the pressed button's ButtonPressed value to the caller.
        /// </summary>
        private int HandleQuestion(string strMsgKey)
        {
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = Color.Black;
            messageBox.LabelDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBox.MessageDatabaseKey = strMsgKey;
            messageBox.ShowDialog();
            return messageBox.ButtonPressed;
        }

        /// <summary>
        /// Shared by the TextChanged event of every network and group field and by the Click event
        /// of both toggle buttons. Only the toggle buttons pass the 'as' cast, so only they change
        /// the radio state.
        /// </summary>
        private void editGroupName_TextChanged(object sender, System.EventArgs e)
        {
            ImageToggleButton indicator = sender as ImageToggleButton;
            if (indicator != null)
            {
                indicator.Checked = true;
                // The clicked button stays checked and the other is cleared, so exactly one of
                // DHCP and fixed IP is on after a click.
                if (indicator.Tag.ToString() == "DHCP")
                {
                    btnFixedIP.Checked = false;
                }
                else
                {
                    btnDHCP.Checked = false;
                }
            }
            SettingChanged();
        }

        /// <summary>
        /// Moves one command forward, stopping at the last index.
        /// </summary>
        private void btnOperationUP_Click(object sender, System.EventArgs e)
        {
            if (_displayedcommand < _commandlist.Length - 1)
            {
                _displayedcommand += 1;
            }
            RefreshView();
        }

        /// <summary>
        /// Moves one command back, stopping at 0.
        /// </summary>
        private void btnOperationDWN_Click(object sender, System.EventArgs e)
        {
            if (_displayedcommand > 0)
            {
                _displayedcommand -= 1;
            }
            RefreshView();
        }

        /// <summary>
        /// Echoes the command into the list box, runs it through the controller, and appends each
        /// non-empty output line. Any exception is shown and logged instead of propagating.
        /// </summary>
        private void btnExecute_Click(object sender, System.EventArgs e)
        {
            try
            {
                int lineIndex;
                // Keep shell control characters out of the command line.
                string parameter = System.Text.RegularExpressions.Regex.Replace(txtOperationParameter.Text ?? "", "[&|<>^\"%;`\r\n]", "");
                // The filtered parameter replaces {0} in the selected command. Commands without a
                // placeholder are used unchanged.
                string cmdtext = System.String.Format(_commandlist[_displayedcommand],parameter);
                LogFilelistBox.Items.Add(cmdtext);

                string cmdoutput = MyController.Execute(cmdtext);

                // The count is taken after the command echo has been added. For example, four
                // existing items become five, so TopIndex becomes 4 and scrolls the echo to the
                // top.
                lineIndex = LogFilelistBox.Items.Count;
                using (StringReader stdoutStream = new StringReader(cmdoutput))
                {
                    string line;
                    while ((line = stdoutStream.ReadLine()) != null)
                    {
                        int indexEOL = line.IndexOfAny("\n\r".ToCharArray());
                        if (indexEOL < 0) indexEOL = line.Length;
                        // Lines of zero length give indexEOL 0 and are not added.
                        if (indexEOL > 0) LogFilelistBox.Items.Add(line.Substring(0,indexEOL));
                    }
                }
                LogFilelistBox.TopIndex = lineIndex - 1;
            }
            catch (Exception ex)
            {
                // The exception message is passed to HandleError as its message key and is also
                // logged with the stack trace.
                HandleError(ex.Message);
                _logger.LogErr(ex.Message + ex.StackTrace);
            }
        }
    }
}
