/*
 * Lets an operator edit the retailer settings returned by the controller, eleven at a time, in a
 * fixed grid of label and text box pairs. On activation the settings array is fetched and paged,
 * and the first page is shown. Paging, the keyboard button and Save each copy the visible text
 * boxes back into the array's CurrentValue first, so edits survive page changes. Save validates
 * every setting, then writes each one through RetailerSettings and the controller's
 * post-processing. If a changed setting is flagged for cloud update, an external updater runs on a
 * background worker behind a modal wait dialog before the base action continues.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using RetailerSettingsDefinition = Velneto.PM.AppObjects.RetailerSettings.RetailerSettingsDefinition;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RBMSupport;
using System.Collections;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.Setup
{
    public class FormSetupRetailerInfoXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        #region Private data

        /// <summary>
        /// Filled in KioskViewActivated in slot order, so index i here, index i in dataControls and
        /// slot i on the current page all refer to the same field.
        /// </summary>
        private ArrayList labelControls = new ArrayList();
        private ArrayList dataControls = new ArrayList();
        private ImageButton retailerinfoUpButton;
        private ImageButton retailerinfoDownButton;
        private ImageButton keyboardButton;
        /// <summary>
        /// Message database key set by ValidateAllData and shown by PopUpError; null or empty falls
        /// back to the general validation error key.
        /// </summary>
        private string currentError = "";
        private IMediaSupport databaseAccessor = MediaSupport.Instance;
        private ImageBox focusArrow;
        /// <summary>
        /// Used by showKeyboard and DoCloudUpdate to log exceptions that are caught rather than
        /// rethrown.
        /// </summary>
        private LoggingHelper logger = new LoggingHelper("DialogTextEntryBase");
        private TransparentLabel label0;
        private TextBox data0;
        private TransparentLabel label1;
        private TextBox data1;
        private TransparentLabel label2;
        private TextBox data2;
        private TransparentLabel label3;
        private TextBox data3;
        private TransparentLabel label4;
        private TextBox data4;
        private TransparentLabel label5;
        private TextBox data5;
        private TransparentLabel label6;
        private TextBox data6;
        private TransparentLabel label7;
        private TextBox data7;
        private TextBox data10;
        private TransparentLabel label10;
        private TextBox data9;
        private TransparentLabel label9;
        private TextBox data8;
        private TransparentLabel label8;
        /// <summary>
        /// Becomes true when a field's text differs from its value on entry, or when the keyboard
        /// returns a different value. It is reset on activation and read by PromptForVerify.
        /// </summary>
        private bool formUpdated = false;
        // If true, the Cloud update script will be run upon Save Settings.  
        // OFM/OFZ will be untouched.
        private bool _cloudUpdateRequired = false;
        /// <summary>
        /// The braced token is expanded by PathAccessor.Qualify in DoCloudUpdate before the process
        /// starts.
        /// </summary>
        private const string SEARCHSTARTERUPDATE_EXE = @"{diags-exe}\SearchStarterUpdater.exe";
        private const string SEARCHSTARTERUPDATER_ARGS = "-f";
        /// <summary>
        /// Created for each cloud save in HandleAction, then disposed and nulled in
        /// CloudUpdateCompleted.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Shared between HandleAction, which shows it modally, and CloudUpdateCompleted, which
        /// closes it to end that modal wait.
        /// </summary>
        private KioskMessageBoxXL _pleaseWaitDialog;
        /// <summary>
        /// The full settings array. It holds edited values across page changes until saved, and the
        /// setting in slot s of page p is at p * perPage + s.
        /// </summary>
        private RetailerSettingsDefinition[] _retailerSettingsList;
        private System.ComponentModel.Container components;


        /// <summary>
        /// Must not exceed the eleven label and text box pairs, because RefreshCurrentPage indexes
        /// the control lists from 0 to perPage - 1.
        /// </summary>
        private int perPage = 11;
        private int totalNodes;
        private int totalPages;
        /// <summary>
        /// Zero-based page index. RefreshPageNavButtons keeps it in 0..totalPages-1 by disabling
        /// the arrow that would leave that range.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Slot of the focused text box on the current page (0 to 10). The Enter handlers set it,
        /// and the keyboard button and Tab handling read it.
        /// </summary>
        private int focusIndex;
        /// <summary>
        /// Each enterValN holds its text box's text at the moment it gained focus, so the matching
        /// Leave handler can detect an edit.
        /// </summary>
        private string enterVal0;
        private string enterVal1;
        private string enterVal2;
        private string enterVal3;
        private string enterVal4;
        private string enterVal5;
        private string enterVal6;
        private string enterVal7;
        private string enterVal8;
        private string enterVal9;
        private string enterVal10;
        #endregion

        public FormSetupRetailerInfoXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            ButtonPlatformVisible = true;
            // Windows Form Designer code
            this.InitializeComponent();

            // enable the OnKeyUp function to fire before child button handlers
            this.KeyPreview = true;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Handle_KeyUp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Uses an "as" cast, so it is null when the base Controller does not implement this
        /// interface, and every call through it would then throw.
        /// </summary>
        private FormSetupRetailerInfo.IController MyController
        {
            get { return Controller as FormSetupRetailerInfo.IController; }
        }

        //
        // Windows Form Designer code
        //
        private void InitializeComponent()
        {
            this.retailerinfoUpButton = new ImageButton();
            this.retailerinfoDownButton = new ImageButton();
            this.keyboardButton = new ImageButton();
            this.label0 = new TransparentLabel();
            this.data0 = new System.Windows.Forms.TextBox();
            this.label1 = new TransparentLabel();
            this.data1 = new System.Windows.Forms.TextBox();
            this.label2 = new TransparentLabel();
            this.data2 = new System.Windows.Forms.TextBox();
            this.label3 = new TransparentLabel();
            this.data3 = new System.Windows.Forms.TextBox();
            this.label4 = new TransparentLabel();
            this.data4 = new System.Windows.Forms.TextBox();
            this.label5 = new TransparentLabel();
            this.data5 = new System.Windows.Forms.TextBox();
            this.label6 = new TransparentLabel();
            this.data6 = new System.Windows.Forms.TextBox();
            this.label7 = new TransparentLabel();
            this.data7 = new System.Windows.Forms.TextBox();
            this.focusArrow = new ImageBox();
            this.data10 = new System.Windows.Forms.TextBox();
            this.label10 = new TransparentLabel();
            this.data9 = new System.Windows.Forms.TextBox();
            this.label9 = new TransparentLabel();
            this.data8 = new System.Windows.Forms.TextBox();
            this.label8 = new TransparentLabel();
            this.SuspendLayout();
            // 
            // retailerinfoUpButton
            // 
            this.retailerinfoUpButton.DatabaseKey = "Common.SmallArrowUp";
            this.retailerinfoUpButton.Enabled = false;
            this.retailerinfoUpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.retailerinfoUpButton.Hilighted = false;
            this.retailerinfoUpButton.IdentifierForControl = null;
            this.retailerinfoUpButton.Location = new System.Drawing.Point(163, 214);
            this.retailerinfoUpButton.Name = "retailerinfoUpButton";
            this.retailerinfoUpButton.SecureLogging = false;
            this.retailerinfoUpButton.Size = new System.Drawing.Size(75, 43);
            this.retailerinfoUpButton.StaticContentControl = true;
            this.retailerinfoUpButton.TabIndex = 2;
            this.retailerinfoUpButton.TabStop = false;
            this.retailerinfoUpButton.Text = null;
            this.retailerinfoUpButton.TextAlignLocked = false;
            this.retailerinfoUpButton.TextColorKey = null;
            this.retailerinfoUpButton.TextDatabaseKey = null;
            this.retailerinfoUpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.retailerinfoUpButton.TextMargin = 0;
            this.retailerinfoUpButton.TextOpacity = ((byte)(255));
            this.retailerinfoUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.retailerinfoUpButton.TextUseParentText = false;
            this.retailerinfoUpButton.Trimming = System.Drawing.StringTrimming.Word;
            this.retailerinfoUpButton.Visible = false;
            this.retailerinfoUpButton.Click += new System.EventHandler(this.retailerinfoUp_Click);
            // 
            // retailerinfoDownButton
            // 
            this.retailerinfoDownButton.DatabaseKey = "Common.SmallArrowDown";
            this.retailerinfoDownButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.retailerinfoDownButton.Hilighted = false;
            this.retailerinfoDownButton.IdentifierForControl = null;
            this.retailerinfoDownButton.Location = new System.Drawing.Point(163, 821);
            this.retailerinfoDownButton.Name = "retailerinfoDownButton";
            this.retailerinfoDownButton.SecureLogging = false;
            this.retailerinfoDownButton.Size = new System.Drawing.Size(75, 43);
            this.retailerinfoDownButton.StaticContentControl = true;
            this.retailerinfoDownButton.TabIndex = 4;
            this.retailerinfoDownButton.TabStop = false;
            this.retailerinfoDownButton.Text = null;
            this.retailerinfoDownButton.TextAlignLocked = false;
            this.retailerinfoDownButton.TextColorKey = null;
            this.retailerinfoDownButton.TextDatabaseKey = null;
            this.retailerinfoDownButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.retailerinfoDownButton.TextMargin = 0;
            this.retailerinfoDownButton.TextOpacity = ((byte)(255));
            this.retailerinfoDownButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.retailerinfoDownButton.TextUseParentText = false;
            this.retailerinfoDownButton.Trimming = System.Drawing.StringTrimming.Word;
            this.retailerinfoDownButton.Visible = false;
            this.retailerinfoDownButton.Click += new System.EventHandler(this.retailerinfoDown_Click);
            // 
            // keyboardButton
            // 
            this.keyboardButton.DatabaseKey = "TED.Button";
            this.keyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.keyboardButton.Hilighted = false;
            this.keyboardButton.IdentifierForControl = null;
            this.keyboardButton.Location = new System.Drawing.Point(1100, 377);
            this.keyboardButton.Name = "keyboardButton";
            this.keyboardButton.SecureLogging = false;
            this.keyboardButton.Size = new System.Drawing.Size(111, 91);
            this.keyboardButton.StaticContentControl = true;
            this.keyboardButton.TabIndex = 5;
            this.keyboardButton.TabStop = false;
            this.keyboardButton.Text = null;
            this.keyboardButton.TextAlignLocked = false;
            this.keyboardButton.TextColorKey = null;
            this.keyboardButton.TextDatabaseKey = null;
            this.keyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.keyboardButton.TextMargin = 0;
            this.keyboardButton.TextOpacity = ((byte)(255));
            this.keyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.TextUseParentText = false;
            this.keyboardButton.Trimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.Click += new System.EventHandler(this.keyboardButton_Click);
            // 
            // label0
            // 
            this.label0.DatabaseKey = "";
            this.label0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label0.ForeColor = System.Drawing.Color.White;
            this.label0.IdentifierForControl = null;
            this.label0.Location = new System.Drawing.Point(261, 221);
            this.label0.Name = "label0";
            this.label0.Size = new System.Drawing.Size(532, 28);
            this.label0.StaticContentControl = true;
            this.label0.TabIndex = 6;
            this.label0.Text = "label0";
            this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label0.TextAlignLocked = false;
            this.label0.TextColorKey = null;
            this.label0.TextDatabaseKey = "";
            this.label0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label0.TextMargin = 0;
            this.label0.TextOpacity = ((byte)(255));
            this.label0.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label0.TextUseParentText = true;
            this.label0.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data0
            // 
            this.data0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data0.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data0.Location = new System.Drawing.Point(263, 256);
            this.data0.Name = "data0";
            this.data0.Size = new System.Drawing.Size(724, 35);
            this.data0.TabIndex = 7;
            this.data0.TabStop = false;
            this.data0.Text = "data0";
            this.data0.Enter += new System.EventHandler(this.data0_Enter);
            this.data0.Leave += new System.EventHandler(this.data0_Leave);
            // 
            // label1
            // 
            this.label1.DatabaseKey = "";
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.IdentifierForControl = null;
            this.label1.Location = new System.Drawing.Point(261, 297);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(532, 28);
            this.label1.StaticContentControl = true;
            this.label1.TabIndex = 8;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TextAlignLocked = false;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = "";
            this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = ((byte)(255));
            this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data1
            // 
            this.data1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data1.Location = new System.Drawing.Point(263, 332);
            this.data1.Name = "data1";
            this.data1.Size = new System.Drawing.Size(724, 35);
            this.data1.TabIndex = 9;
            this.data1.TabStop = false;
            this.data1.Text = "data1";
            this.data1.Enter += new System.EventHandler(this.data1_Enter);
            this.data1.Leave += new System.EventHandler(this.data1_Leave);
            // 
            // label2
            // 
            this.label2.DatabaseKey = "";
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.IdentifierForControl = null;
            this.label2.Location = new System.Drawing.Point(261, 373);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(532, 28);
            this.label2.StaticContentControl = true;
            this.label2.TabIndex = 10;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.TextAlignLocked = false;
            this.label2.TextColorKey = null;
            this.label2.TextDatabaseKey = "";
            this.label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label2.TextMargin = 0;
            this.label2.TextOpacity = ((byte)(255));
            this.label2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label2.TextUseParentText = true;
            this.label2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data2
            // 
            this.data2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data2.Location = new System.Drawing.Point(263, 408);
            this.data2.Name = "data2";
            this.data2.Size = new System.Drawing.Size(724, 35);
            this.data2.TabIndex = 11;
            this.data2.TabStop = false;
            this.data2.Text = "data2";
            this.data2.Enter += new System.EventHandler(this.data2_Enter);
            this.data2.Leave += new System.EventHandler(this.data2_Leave);
            // 
            // label3
            // 
            this.label3.DatabaseKey = "";
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.IdentifierForControl = null;
            this.label3.Location = new System.Drawing.Point(261, 449);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(532, 28);
            this.label3.StaticContentControl = true;
            this.label3.TabIndex = 12;
            this.label3.Text = "label3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.TextAlignLocked = false;
            this.label3.TextColorKey = null;
            this.label3.TextDatabaseKey = "";
            this.label3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label3.TextMargin = 0;
            this.label3.TextOpacity = ((byte)(255));
            this.label3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label3.TextUseParentText = true;
            this.label3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data3
            // 
            this.data3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data3.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data3.Location = new System.Drawing.Point(263, 484);
            this.data3.Name = "data3";
            this.data3.Size = new System.Drawing.Size(724, 35);
            this.data3.TabIndex = 13;
            this.data3.TabStop = false;
            this.data3.Text = "data3";
            this.data3.Enter += new System.EventHandler(this.data3_Enter);
            this.data3.Leave += new System.EventHandler(this.data3_Leave);
            // 
            // label4
            // 
            this.label4.DatabaseKey = "";
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.IdentifierForControl = null;
            this.label4.Location = new System.Drawing.Point(261, 525);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(259, 28);
            this.label4.StaticContentControl = true;
            this.label4.TabIndex = 14;
            this.label4.Text = "label4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.TextAlignLocked = false;
            this.label4.TextColorKey = null;
            this.label4.TextDatabaseKey = "";
            this.label4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label4.TextMargin = 0;
            this.label4.TextOpacity = ((byte)(255));
            this.label4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label4.TextUseParentText = true;
            this.label4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data4
            // 
            this.data4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data4.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data4.Location = new System.Drawing.Point(263, 560);
            this.data4.Name = "data4";
            this.data4.Size = new System.Drawing.Size(346, 35);
            this.data4.TabIndex = 15;
            this.data4.TabStop = false;
            this.data4.Text = "data4";
            this.data4.Enter += new System.EventHandler(this.data4_Enter);
            this.data4.Leave += new System.EventHandler(this.data4_Leave);
            // 
            // label5
            // 
            this.label5.DatabaseKey = "";
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.IdentifierForControl = null;
            this.label5.Location = new System.Drawing.Point(641, 525);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(261, 28);
            this.label5.StaticContentControl = true;
            this.label5.TabIndex = 16;
            this.label5.Text = "label5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label5.TextAlignLocked = false;
            this.label5.TextColorKey = null;
            this.label5.TextDatabaseKey = "";
            this.label5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label5.TextMargin = 0;
            this.label5.TextOpacity = ((byte)(255));
            this.label5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label5.TextUseParentText = true;
            this.label5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data5
            // 
            this.data5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data5.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data5.Location = new System.Drawing.Point(641, 560);
            this.data5.Name = "data5";
            this.data5.Size = new System.Drawing.Size(346, 35);
            this.data5.TabIndex = 17;
            this.data5.TabStop = false;
            this.data5.Text = "data5";
            this.data5.Enter += new System.EventHandler(this.data5_Enter);
            this.data5.Leave += new System.EventHandler(this.data5_Leave);
            // 
            // label6
            // 
            this.label6.DatabaseKey = "";
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.IdentifierForControl = null;
            this.label6.Location = new System.Drawing.Point(261, 601);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(255, 28);
            this.label6.StaticContentControl = true;
            this.label6.TabIndex = 18;
            this.label6.Text = "label6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.TextAlignLocked = false;
            this.label6.TextColorKey = null;
            this.label6.TextDatabaseKey = "";
            this.label6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label6.TextMargin = 0;
            this.label6.TextOpacity = ((byte)(255));
            this.label6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label6.TextUseParentText = true;
            this.label6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data6
            // 
            this.data6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data6.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data6.Location = new System.Drawing.Point(263, 636);
            this.data6.Name = "data6";
            this.data6.Size = new System.Drawing.Size(346, 35);
            this.data6.TabIndex = 19;
            this.data6.TabStop = false;
            this.data6.Text = "data6";
            this.data6.Enter += new System.EventHandler(this.data6_Enter);
            this.data6.Leave += new System.EventHandler(this.data6_Leave);
            // 
            // label7
            // 
            this.label7.DatabaseKey = "";
            this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.IdentifierForControl = null;
            this.label7.Location = new System.Drawing.Point(641, 601);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(261, 28);
            this.label7.StaticContentControl = true;
            this.label7.TabIndex = 20;
            this.label7.Text = "label7";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.TextAlignLocked = false;
            this.label7.TextColorKey = null;
            this.label7.TextDatabaseKey = "";
            this.label7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label7.TextMargin = 0;
            this.label7.TextOpacity = ((byte)(255));
            this.label7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label7.TextUseParentText = true;
            this.label7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data7
            // 
            this.data7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data7.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data7.Location = new System.Drawing.Point(641, 636);
            this.data7.Name = "data7";
            this.data7.Size = new System.Drawing.Size(346, 35);
            this.data7.TabIndex = 21;
            this.data7.TabStop = false;
            this.data7.Text = "data7";
            this.data7.Enter += new System.EventHandler(this.data7_Enter);
            this.data7.Leave += new System.EventHandler(this.data7_Leave);
            // 
            // focusArrow
            // 
            this.focusArrow.DatabaseKey = "Common.TabArrowB";
            this.focusArrow.IdentifierForControl = "Common.TabArrowB";
            this.focusArrow.Location = new System.Drawing.Point(243, 256);
            this.focusArrow.Name = "focusArrow";
            this.focusArrow.Size = new System.Drawing.Size(20, 43);
            this.focusArrow.StaticContentControl = false;
            this.focusArrow.TabIndex = 0;
            this.focusArrow.TabStop = false;
            // 
            // data10
            // 
            this.data10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data10.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data10.Location = new System.Drawing.Point(263, 788);
            this.data10.Name = "data10";
            this.data10.Size = new System.Drawing.Size(724, 35);
            this.data10.TabIndex = 27;
            this.data10.TabStop = false;
            this.data10.Text = "data10";
            this.data10.Enter += new System.EventHandler(this.data10_Enter);
            this.data10.Leave += new System.EventHandler(this.data10_Leave);
            // 
            // label10
            // 
            this.label10.DatabaseKey = "";
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.IdentifierForControl = null;
            this.label10.Location = new System.Drawing.Point(261, 753);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(532, 28);
            this.label10.StaticContentControl = true;
            this.label10.TabIndex = 26;
            this.label10.Text = "label10";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label10.TextAlignLocked = false;
            this.label10.TextColorKey = null;
            this.label10.TextDatabaseKey = "";
            this.label10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label10.TextMargin = 0;
            this.label10.TextOpacity = ((byte)(255));
            this.label10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label10.TextUseParentText = true;
            this.label10.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data9
            // 
            this.data9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data9.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data9.Location = new System.Drawing.Point(641, 712);
            this.data9.Name = "data9";
            this.data9.Size = new System.Drawing.Size(346, 35);
            this.data9.TabIndex = 25;
            this.data9.TabStop = false;
            this.data9.Text = "data9";
            this.data9.Enter += new System.EventHandler(this.data9_Enter);
            this.data9.Leave += new System.EventHandler(this.data9_Leave);
            // 
            // label9
            // 
            this.label9.DatabaseKey = "";
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.IdentifierForControl = null;
            this.label9.Location = new System.Drawing.Point(641, 677);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(263, 28);
            this.label9.StaticContentControl = true;
            this.label9.TabIndex = 24;
            this.label9.Text = "label9";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label9.TextAlignLocked = false;
            this.label9.TextColorKey = null;
            this.label9.TextDatabaseKey = "";
            this.label9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label9.TextMargin = 0;
            this.label9.TextOpacity = ((byte)(255));
            this.label9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label9.TextUseParentText = true;
            this.label9.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // data8
            // 
            this.data8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.data8.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.data8.Location = new System.Drawing.Point(263, 712);
            this.data8.Name = "data8";
            this.data8.Size = new System.Drawing.Size(346, 35);
            this.data8.TabIndex = 23;
            this.data8.TabStop = false;
            this.data8.Text = "data8";
            this.data8.Enter += new System.EventHandler(this.data8_Enter);
            this.data8.Leave += new System.EventHandler(this.data8_Leave);
            // 
            // label8
            // 
            this.label8.DatabaseKey = "";
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.IdentifierForControl = null;
            this.label8.Location = new System.Drawing.Point(261, 677);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(257, 28);
            this.label8.StaticContentControl = true;
            this.label8.TabIndex = 22;
            this.label8.Text = "label8";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label8.TextAlignLocked = false;
            this.label8.TextColorKey = null;
            this.label8.TextDatabaseKey = "";
            this.label8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HintText;
            this.label8.TextMargin = 0;
            this.label8.TextOpacity = ((byte)(255));
            this.label8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label8.TextUseParentText = true;
            this.label8.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupRetailerInfoXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.data10);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.data9);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.data8);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label0);
            this.Controls.Add(this.data7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.data6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.data5);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.data4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.data3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.data2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.data1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.data0);
            this.Controls.Add(this.keyboardButton);
            this.Controls.Add(this.retailerinfoDownButton);
            this.Controls.Add(this.retailerinfoUpButton);
            this.Controls.Add(this.focusArrow);
            this.MessageTextKey = "FormSetupRetailerInfo.Message";
            this.Name = "FormSetupRetailerInfoXL";
            this.ScreenTitleTextKey = "FormSetupRetailerInfoXL.ScreenTitle";
            this.Text = "FormSetupRetailerInfo";
            this.Controls.SetChildIndex(this.focusArrow, 0);
            this.Controls.SetChildIndex(this.retailerinfoUpButton, 0);
            this.Controls.SetChildIndex(this.retailerinfoDownButton, 0);
            this.Controls.SetChildIndex(this.keyboardButton, 0);
            this.Controls.SetChildIndex(this.data0, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.data1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.data2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.data3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.data4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.data5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.data6, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.data7, 0);
            this.Controls.SetChildIndex(this.label0, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.data8, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.data9, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.data10, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The action button is always shown, using the Done graphic and the Save text key.
        /// Pressing it runs HandleAction.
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

        /// <summary>
        /// Order matters here: collect edits, validate, persist, then either run the cloud updater
        /// or continue with the base action directly.
        /// </summary>
        public override void HandleAction()
        {
            // Must run first, because validation and saving read CurrentValue from the array and
            // would miss edits still sitting in the visible boxes.
            SaveScreenToNodes();
            if (ValidateAllData() == false)
            {
                // On failure nothing is saved and the screen stays open with the user's edits
                // intact.
                PopUpError();
                return;
            }
            // Save all the data
            SaveAllData();

            // Now check for an update-server.
            if (_cloudUpdateRequired == true)
            {
                // The updater runs off the UI thread so the wait dialog can keep painting while
                // the process runs.
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerReportsProgress = false;
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.DoWork +=
                    new DoWorkEventHandler(DoCloudUpdate);
                _backgroundWorker.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(CloudUpdateCompleted);
                _pleaseWaitDialog = new KioskMessageBoxXL();
                _pleaseWaitDialog.MessageDatabaseKey =
                    "FormSetupSaveSettingsToHardDiskButton.SaveProgress";
                _backgroundWorker.RunWorkerAsync();
                // Blocks until CloudUpdateCompleted closes the dialog. In this case the base
                // action is run from that completion handler, not from here.
                _pleaseWaitDialog.ShowDialog();
                // CloudUpdateCompleted normally has already disposed and nulled the dialog, so
                // this only cleans up when it has not.
                if (_pleaseWaitDialog != null)
                {
                    _pleaseWaitDialog.Dispose();
                    _pleaseWaitDialog = null;
                }
            }
            else
            {
                // Cloud/search-store update not required.  Let the action proceed.
                base.HandleAction();
            }
        }


        /// <summary>
        /// Asks for verification only when some field changed since the screen was last activated.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (formUpdated)
                return true;

            return false;
        }

        /// <summary>
        /// The order of the Add calls defines slot indexes. They must match the focusIndex values
        /// set in the Enter handlers and the text box layout.
        /// </summary>
        public void KioskViewActivated()
        {
            // tie the screen variables to the screen controls.
            labelControls.Clear();
            dataControls.Clear();
            labelControls.Add(label0);
            dataControls.Add(data0);
            labelControls.Add(label1);
            dataControls.Add(data1);
            labelControls.Add(label2);
            dataControls.Add(data2);
            labelControls.Add(label3);
            dataControls.Add(data3);
            labelControls.Add(label4);
            dataControls.Add(data4);
            labelControls.Add(label5);
            dataControls.Add(data5);
            labelControls.Add(label6);
            dataControls.Add(data6);
            labelControls.Add(label7);
            dataControls.Add(data7);
            labelControls.Add(label8);
            dataControls.Add(data8);
            labelControls.Add(label9);
            dataControls.Add(data9);
            labelControls.Add(label10);
            dataControls.Add(data10);
            foreach (TextBox t in dataControls)
            {
                // tell the textbox to just use the CurrentFont
                t.Font = MediaSupport.Instance.GetFont(TextType.Categorical_CurrentFont);
            }

            // get list of nodes we are interested in
            _retailerSettingsList = MyController.GetRetailerSettings();

            // calc pages
            totalNodes = _retailerSettingsList.Length;
            // Ceiling division: 23 settings give (22 / 11) + 1 = 3 pages, and 22 give 2. Zero
            // settings still give one empty page, so page 0 always exists.
            totalPages = (totalNodes == 0) ? 1 : ((totalNodes - 1) / perPage) + 1;
            currentPage = 0;
            RefreshCurrentPage();
            ((TextBox)dataControls[0]).Focus();
            focusIndex = 0;
            // The arrows are shown only when there is more than one page; a single page of exactly
            // 11 settings keeps them hidden.
            if (totalNodes > perPage)
            {
                retailerinfoUpButton.Visible = true;
                retailerinfoDownButton.Visible = true;
            }
            else
            {
                retailerinfoUpButton.Visible = false;
                retailerinfoDownButton.Visible = false;
            }
            RefreshPageNavButtons();
            this.Visible = true;
            // Cleared last, because RefreshCurrentPage sets Text directly, which does not fire the
            // Leave handlers that set this flag.
            formUpdated = false;
            _cloudUpdateRequired = false;
        }

        /// <summary>
        /// Saves the visible boxes first, because RefreshCurrentPage overwrites them with the new
        /// page's values.
        /// </summary>
        private void retailerinfoUp_Click(object sender, EventArgs e)
        {
            SaveScreenToNodes();
            currentPage--;
            RefreshCurrentPage();
            RefreshPageNavButtons();
            ((TextBox)dataControls[0]).Focus();
        }

        /// <summary>
        /// Enabled only when a later page exists, so the increment cannot pass the last page.
        /// </summary>
        private void retailerinfoDown_Click(object sender, EventArgs e)
        {
            SaveScreenToNodes();
            currentPage++;
            RefreshCurrentPage();
            RefreshPageNavButtons();
            ((TextBox)dataControls[0]).Focus();
        }

        /// <summary>
        /// Saves the screen first, so the array is current before the focused setting is looked up
        /// and edited.
        /// </summary>
        private void keyboardButton_Click(object sender, EventArgs e)
        {
            SaveScreenToNodes();
            // Maps the focused slot to its setting; for example, page 1 slot 3 gives 1 * 11 + 3 =
            // 14.
            RetailerSettingsDefinition node = _retailerSettingsList[currentPage * perPage + focusIndex];
            string oldValue = ((TextBox)dataControls[focusIndex]).Text;
            // Null only when the keyboard dialog could not be created. A cancelled dialog returns
            // the old text unchanged.
            String newValue = showKeyboard(oldValue, node);
            if (newValue != null)
            {
                ((TextBox)dataControls[focusIndex]).Text = newValue;
            }

            //BZ 13147
            if (newValue != null && !(newValue.Equals(oldValue)))
                formUpdated = true;
        }

        /// <summary>
        /// Each dataN_Enter handler records slot N as focused, moves the arrow beside its box and
        /// stores the entry text. The dataN_Leave handlers pair with them the same way.
        /// </summary>
        private void data0_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 0;
            PositionFocusArrow(data0);
            enterVal0 = data0.Text;
        }

        /// <summary>
        /// Detects only edits typed while the box had focus. Keyboard-button edits are caught in
        /// keyboardButton_Click instead.
        /// </summary>
        private void data0_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal0.Equals(data0.Text))
                formUpdated = true;
        }

        private void data1_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 1;
            PositionFocusArrow(data1);
            enterVal1 = data1.Text;
        }

        private void data1_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal1.Equals(data1.Text))
                formUpdated = true;
        }

        private void data2_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 2;
            PositionFocusArrow(data2);
            enterVal2 = data2.Text;
        }

        private void data2_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal2.Equals(data2.Text))
                formUpdated = true;
        }

        private void data3_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 3;
            PositionFocusArrow(data3);
            enterVal3 = data3.Text;
        }

        private void data3_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal3.Equals(data3.Text))
                formUpdated = true;
        }

        private void data4_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 4;
            PositionFocusArrow(data4);
            enterVal4 = data4.Text;
        }

        private void data4_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal4.Equals(data4.Text))
                formUpdated = true;
        }

        private void data5_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 5;
            PositionFocusArrow(data5);
            enterVal5 = data5.Text;
        }

        private void data5_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal5.Equals(data5.Text))
                formUpdated = true;
        }

        private void data6_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 6;
            PositionFocusArrow(data6);
            enterVal6 = data6.Text;
        }

        private void data6_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal6.Equals(data6.Text))
                formUpdated = true;
        }

        private void data7_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 7;
            PositionFocusArrow(data7);
            enterVal7 = data7.Text;
        }

        private void data7_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal7.Equals(data7.Text))
                formUpdated = true;
        }

        private void data8_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 8;
            PositionFocusArrow(data8);
            enterVal8 = data8.Text;
        }

        private void data8_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal8.Equals(data8.Text))
                formUpdated = true;
        }

        private void data9_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 9;
            PositionFocusArrow(data9);
            enterVal9 = data9.Text;
        }

        private void data9_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal9.Equals(data9.Text))
                formUpdated = true;
        }

        private void data10_Enter(object sender, EventArgs e)
        {
            this.focusIndex = 10;
            PositionFocusArrow(data10);
            enterVal10 = data10.Text;
        }

        private void data10_Leave(object sender, EventArgs e)
        {
            //BZ 13147
            if (!enterVal10.Equals(data10.Text))
                formUpdated = true;
        }

        /// <summary>
        /// Centers the arrow vertically on the box and places it 3 pixels to its left. For data0
        /// with the designer sizes, Top = 256 + 17 - 21 = 252 and Left = 263 - 20 - 3 = 240.
        /// </summary>
        private void PositionFocusArrow(TextBox textbox)
        {
            focusArrow.Top = textbox.Top + (textbox.Height / 2) - (focusArrow.Size.Height / 2);
            focusArrow.Left = textbox.Left - focusArrow.Width - 3;
        }

        private void Handle_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            Keys key = e.KeyCode;
            // Only Tab is handled; all other keys pass through to the focused control.
            if ((key == System.Windows.Forms.Keys.Tab))
            {
                if (!e.Shift)
                {
                    // Forward Tab stops at the last visible box and wraps to slot 0, so hidden
                    // slots on a partial last page are skipped.
                    if ((focusIndex < (dataControls.Count - 1)) && (((TextBox)dataControls[focusIndex + 1]).Visible))
                    {
                        ((TextBox)dataControls[focusIndex + 1]).Focus();
                    }
                    else
                    {
                        ((TextBox)dataControls[(0)]).Focus();
                    }
                }
                else
                {     //shift
                    if (focusIndex > 0)
                    {
                        ((TextBox)dataControls[(focusIndex - 1)]).Focus();
                    }
                    else
                    {
                        // Backward wrap scans down from slot 10 to the last visible box. With 14
                        // settings on page 1, slots 3 to 10 are hidden and i stops at 2. The loop
                        // never goes below 0.
                        int i = dataControls.Count - 1;
                        for (; ((i > 0) && (((TextBox)dataControls[(i)]).Visible == false)); i--) { }
                        ((TextBox)dataControls[(i)]).Focus();
                    }
                }
                // Marks the key as handled so the form's own Tab processing does not move focus
                // again.
                e.Handled = true;
            }
        }

        //
        // Builds the data node and gets all the screen data from the form
        //
        private void SaveScreenToNodes()
        {
            // Only the visible slots are copied, because hidden boxes still hold stale text from
            // an earlier page.
            for (int i = 0; i < HowManyOnThisPage(); i++)
            {
                int index = currentPage * perPage + i;
                RetailerSettingsDefinition node = _retailerSettingsList[index];
                string s = ((TextBox)dataControls[i]).Text;
                // Sets the cloud flag only for a flagged setting whose value actually changed. The
                // flag stays set until the next activation, even if the value is changed back.
                if (node.DoCloudUpdateIfChanged)
                {
                    // Update to the Cloud is required,
                    if (_retailerSettingsList[index].CurrentValue != s)
                        _cloudUpdateRequired = true;
                }
                _retailerSettingsList[index].CurrentValue = s;
                // RetailerSettings.CurrentKeyName is set whenever the entered text differs from
                // the setting's KeyValue.
                if (!node.KeyValue.Equals(s))
                {
                    RetailerSettings.CurrentKeyName = node.KeyName;
                }

            }

            return;
        }


        /// <summary>
        /// When the required-fields check fails on a licensed system, it reports that error without
        /// checking any individual setting.
        /// </summary>
        private bool ValidateAllData()
        {
            bool valid = true;

            // BZ 13355 see if we have filled the required fields
            if ((RetailerSettings.RequiredFieldsFilledIn() == false)
                && (RBMHelper.IsLicensed()))
            {
                currentError = "RBM_DATA_INCONSISTANCY_ALERT";
                return (valid = false);
            }

            // validate each field with what the screen knows about its content.
            for (int i = 0; (i < _retailerSettingsList.Length); i++)
            {
                // After the first failure the remaining settings are skipped, so currentError
                // holds the first failing setting's error key.
                if (valid == true)
                {
                    RetailerSettingsDefinition node = _retailerSettingsList[i];
                    // CurrentKeyName is set to each setting's key before isValid is called for
                    // that setting.
                    RetailerSettings.CurrentKeyName = node.KeyName;
                    if (MyController.isValid(node.CurrentValue, node) == false)
                    {
                        currentError = node.ValidateError;
                        valid = false;
                    }
                }
            }
            return valid;
        }


        /// <summary>
        /// Shows a modal alert with one OK button and the current error key, then disposes it once
        /// the user dismisses it.
        /// </summary>
        private void PopUpError()
        {
            KioskMessageBoxXL dlg = new KioskMessageBoxXL();
            dlg.AllowLabelToExpand = true;
            dlg.TextColor = Color.White;
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.ButtonDatabaseKeys = "Dialog.Button.OK";

            if ((currentError == null) || (currentError.Equals("")))
                currentError = "Validate.GeneralError";
            dlg.MessageDatabaseKey = currentError;

            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.ShowDialog(this);
            dlg.Dispose();
            dlg = null;
        }

        /// <summary>
        /// Writes every setting, changed or not. Each one gets a CurrentKeyName, a Value and a
        /// postProcess call in turn, and finalPostProcess runs once after the loop.
        /// </summary>
        private void SaveAllData()
        {
            for (int i = 0; i < _retailerSettingsList.Length; i++)
            {
                RetailerSettingsDefinition node = _retailerSettingsList[i];
                RetailerSettings.CurrentKeyName = node.KeyName;
                RetailerSettings.Value = node.CurrentValue;
                MyController.postProcess(node.CurrentValue, node);
            }
            MyController.finalPostProcess();
        }

        /// <summary>
        /// Fills slots 0 to pageSize - 1 from the array and hides the rest. Each label is the
        /// setting's text with the required-character text appended for required settings.
        /// </summary>
        private void RefreshCurrentPage()
        {
            int pageSize = HowManyOnThisPage();
            for (int i = 0; i < perPage; i++)
            {
                if (i >= pageSize)
                {
                    ((TextBox)dataControls[i]).Visible = false;
                    ((TransparentLabel)labelControls[i]).Visible = false;
                }
                else
                {
                    int index = currentPage * perPage + i;
                    RetailerSettingsDefinition node = _retailerSettingsList[index];
                    // required field indicator
                    string label = MediaSupport.Instance.GetTextString(node.DatabaseKey);
                    if (node.Required == true)
                        label = label + MediaSupport.Instance.GetTextString("Retailer.RequiredCharacter");
                    ((TransparentLabel)labelControls[i]).Visible = true;
                    ((TransparentLabel)labelControls[i]).TextDatabaseKey = label;
                    ((TextBox)dataControls[i]).Visible = true;
                    ((TextBox)dataControls[i]).Text = node.CurrentValue;
                    ((TextBox)dataControls[i]).MaxLength = node.MaxLength;
                }
            }

        }


        /// <summary>
        /// With a single page both arrows end up disabled, since page 0 is also the last page.
        /// </summary>
        private void RefreshPageNavButtons()
        {
            retailerinfoUpButton.Enabled = true;
            retailerinfoDownButton.Enabled = true;
            if (currentPage == 0)
            {
                retailerinfoUpButton.Enabled = false;
            }
            if (currentPage == (totalPages - 1))
            {
                retailerinfoDownButton.Enabled = false;
            }
        }

        /// <summary>
        /// Only the last page can be partial. With 23 settings it holds 23 % 11 = 1, with 22 the
        /// zero remainder means a full 11, and with 0 settings it holds 0.
        /// </summary>
        private int HowManyOnThisPage()
        {
            int amtOnThisPage = perPage;
            if (currentPage == (totalPages - 1))
            {
                amtOnThisPage = totalNodes % perPage;
                if (amtOnThisPage == 0 && totalNodes != 0)
                {
                    amtOnThisPage = perPage;
                }
            }
            return amtOnThisPage;
        }

        //
        // Shows the keyboard and returns the (possibly changed) value of text
        //
        protected String showKeyboard(String inString, RetailerSettingsDefinition node)
        {
            // Returns null only if the keyboard cannot be created. Otherwise it returns the edited
            // line on OK, or the incoming text on any other result or a dialog exception.
            int maxLength = node.MaxLength;
            bool required = node.Required;
            // call keyboard dialog, allow same kind of editing as get phone number, but send it the incoming
            IKeyboard dlg = null;
            String result = null;
            DialogResult dr;
            try
            {
                dlg = KeyboardFactoryXL.getKeyboardDialog();
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }
            dlg.setTextRequired(required);
            dlg.setNumberOfLines(1);
            dlg.setMaxLineLength(maxLength);
            dlg.setLineText(1, "");// set top line blank
            dlg.setLineText(2, inString);// put incoming text on second line
            dlg.setLineText(3, "");// set third line blank
            dlg.setAudioTag(null);
            //get back the dialog result
            try
            {
                dr = dlg.doTheDialog(this);
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                // An exception from the dialog is treated like Abort, so the original text is
                // returned.
                dr = DialogResult.Abort;
            }
            result = inString;
            if (dr == DialogResult.OK)
            {   // return value on second row
                result = dlg.getLineText(2);
            }

            // BZ 17902
            // If another reference dependent setting, like IdleModeTimeout, gets validated by SetupController, in response to the user clicking the keyboard button on this screen,
            // so as to respect that dependency, then this screen needs to reflect the new value.
            // The only way to make this possible is to go the extra mile and to set the new value in the data node.
            MyController.isValid(result, node);

            return result;
        }

        /// <summary>
        /// Runs on the worker thread. Waiting for the process to exit delays the completion handler
        /// until the updater has finished.
        /// </summary>
        private void DoCloudUpdate(
            Object sender, DoWorkEventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            try
            {
                startInfo.Arguments = SEARCHSTARTERUPDATER_ARGS;
                startInfo.CreateNoWindow = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName =
                    PathAccessor.Qualify(SEARCHSTARTERUPDATE_EXE);

                Process p = new Process();
                p.StartInfo = startInfo;
                logger.LogInfo("Launching process {0} with args {1}.",
                    startInfo.FileName, startInfo.Arguments);
                p.Start();
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                // Launch failures are logged and swallowed, so the completion handler still runs
                // and the save proceeds.
                logger.LogErr(
                    "Exception trying to launch process {0} with args {1}!  Exception: {2}",
                    startInfo.FileName, startInfo.Arguments, ex.ToString());
            }
        }

        /// <summary>
        /// Runs after DoCloudUpdate returns. It releases the worker, closes the wait dialog so
        /// HandleAction's ShowDialog can return, and then runs the base action.
        /// </summary>
        private void CloudUpdateCompleted(Object sender,
                                    RunWorkerCompletedEventArgs e)
        {
            _backgroundWorker.Dispose();
            _backgroundWorker = null;
            if (_pleaseWaitDialog != null)
            {
                _pleaseWaitDialog.Close();
                _pleaseWaitDialog.Dispose();
                _pleaseWaitDialog = null;
            }

            // Cloud/search-store update is done.  So, let the action proceed.
            base.HandleAction();
        }
    }
}
