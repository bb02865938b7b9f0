/*
 * A kiosk admin form where the operator turns hard-disk import and export on or off and picks, for
 * each, a local or a network path. KioskViewActivated loads every value from the IController, then
 * clears the change flag and disables Save. Each click, text edit or folder pick writes straight
 * through to the controller, calls SettingChanged, and where needed SetButtonStates recomputes
 * which controls are enabled. On save, any network path in use is checked through the controller's
 * audit status, and SaveBtnClicked runs only when no check fails; otherwise a message box shows
 * the matching text key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.DPS.Admin;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
    /// <summary>
    /// This class represents the concrete UI portion of the hard disk import/export setup form
    /// </summary>
    public class FormSetupHardDisk : FormSetupBase, IKioskViewTransition
    {
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton enableHDImportCheckBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblImportLocalPath;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblHDDStorageEnable;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton enableHDExportCheckBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnableExport;
        private ImageButton btnFileExportBrowse;
        private BorderPanel exportBorderPanel;
        private TransparentLabel lblExportNetworkPathTitle;
        private ImageToggleButton btnExportLocal;
        private ImageToggleButton btnExportNetwork;
        private TransparentLabel lblExportLocalRadio;
        private TransparentLabel lblExportNetworkRadio;
        private TransparentLabel lblOutput;
        private TextBox exportNetworkTextBox;
        private TransparentLabel lblExportLocalPath;
        private BorderPanel exportNetworkBorderPanel;
        private BorderPanel borderPanel2;
        private ImageToggleButton btnImportLocal;
        private TransparentLabel lblEnableImportLocalRadio;
        private ImageToggleButton btnImportNetwork;
        private TransparentLabel lblEnableImportNetworkRadio;
        private TransparentLabel lblImportNetworkPath;
        private TextBox importNetworkTextBox;
        private BorderPanel importNetworkBorderPanel;
        private ImageButton btnFileImportBrowse;
        private BorderPanel borderPanel4;

        private TransparentLabel lblExportLocalPathTitle;
        private BorderPanel borderPanel5;
        private TransparentLabel transparentLabel1;
        private TransparentLabel transparentLabel2;
        /// <summary>
        /// Set by SettingChanged and cleared only in KioskViewActivated; btnSave_Click reads it to
        /// decide between saving and simply leaving.
        /// </summary>
        private bool m_haveChanges;

        // We need to use this typed version of Controller in this class.
        private IController MyController { get { return Controller as IController; } }

        /// <summary>
        /// The designer constructor for the hard disk setup form
        /// </summary>
        /// <param name="viewSettings">holds the view settings</param>
        public FormSetupHardDisk(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            // AutoSize must be off or the text box keeps its font-derived height; each box is then
            // inset 2 pixels on every side of its border panel, so a 330x29 panel gives a 326x25
            // text box.
            exportNetworkTextBox.AutoSize = false;
            importNetworkTextBox.AutoSize = false;
            exportNetworkTextBox.Size = new Size(exportNetworkBorderPanel.Size.Width - 4, exportNetworkBorderPanel.Size.Height - 4);
            importNetworkTextBox.Size = new Size(importNetworkBorderPanel.Size.Width - 4, importNetworkBorderPanel.Size.Height - 4);
            // Replaces the designer font on both network path boxes with the media library's
            // Numeric font.
            Font font = MediaSupport.Instance.GetFontForCategory(TextCategory.Numeric);
            exportNetworkTextBox.Font = font;
            importNetworkTextBox.Font = font;

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupHardDisk");
        }

        /// <summary>
        /// method to clean up
        /// </summary>
        /// <param name="disposing">indicates whether the clean up should be done or not</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.enableHDImportCheckBox = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblImportLocalPath = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblHDDStorageEnable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableHDExportCheckBox = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblEnableExport = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFileExportBrowse = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.exportBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lblExportNetworkPathTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnExportLocal = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnExportNetwork = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblExportLocalRadio = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblExportNetworkRadio = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblOutput = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.exportNetworkTextBox = new System.Windows.Forms.TextBox();
            this.lblExportLocalPath = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.exportNetworkBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.btnImportLocal = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblEnableImportLocalRadio = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnImportNetwork = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblEnableImportNetworkRadio = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblImportNetworkPath = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.importNetworkTextBox = new System.Windows.Forms.TextBox();
            this.importNetworkBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.btnFileImportBrowse = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.borderPanel4 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lblExportLocalPathTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel5 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormSystemConfig.lblHDDStorage";
            this.lblTitle.TextDatabaseKey = "FormSystemConfig.lblHDDStorage";
            // 
            // enableHDImportCheckBox
            // 
            this.enableHDImportCheckBox.Checked = false;
            this.enableHDImportCheckBox.DatabaseKey = "CommonForm.Checkbox";
            this.enableHDImportCheckBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.enableHDImportCheckBox.Hilighted = false;
            this.enableHDImportCheckBox.IdentifierForControl = null;
            this.enableHDImportCheckBox.Location = new System.Drawing.Point(40, 104);
            this.enableHDImportCheckBox.Name = "enableHDImportCheckBox";
            this.enableHDImportCheckBox.Size = new System.Drawing.Size(50, 50);
            this.enableHDImportCheckBox.StaticContentControl = true;
            this.enableHDImportCheckBox.TabIndex = 192;
            this.enableHDImportCheckBox.Text = null;
            this.enableHDImportCheckBox.TextAlignLocked = false;
            this.enableHDImportCheckBox.TextColorKey = null;
            this.enableHDImportCheckBox.TextDatabaseKey = null;
            this.enableHDImportCheckBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.enableHDImportCheckBox.TextMargin = 0;
            this.enableHDImportCheckBox.TextOpacity = ((byte)(255));
            this.enableHDImportCheckBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableHDImportCheckBox.TextUseParentText = false;
            this.enableHDImportCheckBox.Trimming = System.Drawing.StringTrimming.Word;
            this.enableHDImportCheckBox.Click += new System.EventHandler(this.btnEnableHDD_Click);
            // 
            // lblImportLocalPath
            // 
            this.lblImportLocalPath.DatabaseKey = null;
            this.lblImportLocalPath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportLocalPath.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Numeric;
            this.lblImportLocalPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblImportLocalPath.IdentifierForControl = null;
            this.lblImportLocalPath.Location = new System.Drawing.Point(154, 235);
            this.lblImportLocalPath.Name = "lblImportLocalPath";
            this.lblImportLocalPath.Size = new System.Drawing.Size(322, 25);
            this.lblImportLocalPath.StaticContentControl = true;
            this.lblImportLocalPath.TabIndex = 194;
            this.lblImportLocalPath.Text = "{file-import-local-path}";
            this.lblImportLocalPath.TextAlignLocked = true;
            this.lblImportLocalPath.TextColorKey = null;
            this.lblImportLocalPath.TextDatabaseKey = null;
            this.lblImportLocalPath.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Numeric;
            this.lblImportLocalPath.TextMargin = 0;
            this.lblImportLocalPath.TextOpacity = ((byte)(255));
            this.lblImportLocalPath.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblImportLocalPath.TextUseParentText = true;
            this.lblImportLocalPath.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblHDDStorageEnable
            // 
            this.lblHDDStorageEnable.DatabaseKey = "FormSystemConfig.EnableHDInput";
            this.lblHDDStorageEnable.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHDDStorageEnable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblHDDStorageEnable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblHDDStorageEnable.IdentifierForControl = null;
            this.lblHDDStorageEnable.Location = new System.Drawing.Point(100, 105);
            this.lblHDDStorageEnable.Name = "lblHDDStorageEnable";
            this.lblHDDStorageEnable.Size = new System.Drawing.Size(500, 48);
            this.lblHDDStorageEnable.StaticContentControl = true;
            this.lblHDDStorageEnable.TabIndex = 193;
            this.lblHDDStorageEnable.Text = "HDDStorageEnableLbl";
            this.lblHDDStorageEnable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHDDStorageEnable.TextAlignLocked = true;
            this.lblHDDStorageEnable.TextColorKey = null;
            this.lblHDDStorageEnable.TextDatabaseKey = "FormSystemConfig.EnableHDInput";
            this.lblHDDStorageEnable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblHDDStorageEnable.TextMargin = 0;
            this.lblHDDStorageEnable.TextOpacity = ((byte)(255));
            this.lblHDDStorageEnable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblHDDStorageEnable.TextUseParentText = true;
            this.lblHDDStorageEnable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableHDExportCheckBox
            // 
            this.enableHDExportCheckBox.Checked = false;
            this.enableHDExportCheckBox.DatabaseKey = "CommonForm.Checkbox";
            this.enableHDExportCheckBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.enableHDExportCheckBox.Hilighted = false;
            this.enableHDExportCheckBox.IdentifierForControl = null;
            this.enableHDExportCheckBox.Location = new System.Drawing.Point(40, 442);
            this.enableHDExportCheckBox.Name = "enableHDExportCheckBox";
            this.enableHDExportCheckBox.Size = new System.Drawing.Size(50, 50);
            this.enableHDExportCheckBox.StaticContentControl = true;
            this.enableHDExportCheckBox.TabIndex = 196;
            this.enableHDExportCheckBox.Text = null;
            this.enableHDExportCheckBox.TextAlignLocked = false;
            this.enableHDExportCheckBox.TextColorKey = null;
            this.enableHDExportCheckBox.TextDatabaseKey = null;
            this.enableHDExportCheckBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.enableHDExportCheckBox.TextMargin = 0;
            this.enableHDExportCheckBox.TextOpacity = ((byte)(255));
            this.enableHDExportCheckBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableHDExportCheckBox.TextUseParentText = false;
            this.enableHDExportCheckBox.Trimming = System.Drawing.StringTrimming.Word;
            this.enableHDExportCheckBox.Click += new System.EventHandler(this.enableHDExportCheckBox_Click);
            // 
            // lblEnableExport
            // 
            this.lblEnableExport.DatabaseKey = "FormSystemConfig.EnableHDExport";
            this.lblEnableExport.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnableExport.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblEnableExport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEnableExport.IdentifierForControl = null;
            this.lblEnableExport.Location = new System.Drawing.Point(100, 443);
            this.lblEnableExport.Name = "lblEnableExport";
            this.lblEnableExport.Size = new System.Drawing.Size(500, 48);
            this.lblEnableExport.StaticContentControl = true;
            this.lblEnableExport.TabIndex = 197;
            this.lblEnableExport.Text = "HDDStorageEnableLbl";
            this.lblEnableExport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableExport.TextAlignLocked = true;
            this.lblEnableExport.TextColorKey = null;
            this.lblEnableExport.TextDatabaseKey = "FormSystemConfig.EnableHDExport";
            this.lblEnableExport.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblEnableExport.TextMargin = 0;
            this.lblEnableExport.TextOpacity = ((byte)(255));
            this.lblEnableExport.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableExport.TextUseParentText = true;
            this.lblEnableExport.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFileExportBrowse
            // 
            this.btnFileExportBrowse.DatabaseKey = "FormEnterOrder.btnInput";
            this.btnFileExportBrowse.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItems;
            this.btnFileExportBrowse.Hilighted = false;
            this.btnFileExportBrowse.IdentifierForControl = null;
            this.btnFileExportBrowse.Location = new System.Drawing.Point(490, 674);
            this.btnFileExportBrowse.Name = "btnFileExportBrowse";
            this.btnFileExportBrowse.Size = new System.Drawing.Size(121, 48);
            this.btnFileExportBrowse.StaticContentControl = true;
            this.btnFileExportBrowse.TabIndex = 199;
            this.btnFileExportBrowse.Text = "imageButton1";
            this.btnFileExportBrowse.TextAlignLocked = false;
            this.btnFileExportBrowse.TextColorKey = null;
            this.btnFileExportBrowse.TextDatabaseKey = "FormSetupHardDisk.Browse";
            this.btnFileExportBrowse.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItems;
            this.btnFileExportBrowse.TextMargin = 0;
            this.btnFileExportBrowse.TextOpacity = ((byte)(255));
            this.btnFileExportBrowse.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFileExportBrowse.TextUseParentText = false;
            this.btnFileExportBrowse.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFileExportBrowse.UseVisualStyleBackColor = true;
            this.btnFileExportBrowse.Click += new System.EventHandler(this.btnFileExportPath_Click);
            // 
            // exportBorderPanel
            // 
            this.exportBorderPanel.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.exportBorderPanel.Location = new System.Drawing.Point(25, 429);
            this.exportBorderPanel.Name = "exportBorderPanel";
            this.exportBorderPanel.Size = new System.Drawing.Size(600, 300);
            this.exportBorderPanel.TabIndex = 200;
            // 
            // lblExportNetworkPathTitle
            // 
            this.lblExportNetworkPathTitle.DatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.lblExportNetworkPathTitle.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportNetworkPathTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportNetworkPathTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExportNetworkPathTitle.IdentifierForControl = null;
            this.lblExportNetworkPathTitle.Location = new System.Drawing.Point(153, 656);
            this.lblExportNetworkPathTitle.Name = "lblExportNetworkPathTitle";
            this.lblExportNetworkPathTitle.Size = new System.Drawing.Size(323, 24);
            this.lblExportNetworkPathTitle.StaticContentControl = true;
            this.lblExportNetworkPathTitle.TabIndex = 201;
            this.lblExportNetworkPathTitle.Text = "HDDStorageEnableLbl";
            this.lblExportNetworkPathTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblExportNetworkPathTitle.TextAlignLocked = false;
            this.lblExportNetworkPathTitle.TextColorKey = null;
            this.lblExportNetworkPathTitle.TextDatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.lblExportNetworkPathTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportNetworkPathTitle.TextMargin = 0;
            this.lblExportNetworkPathTitle.TextOpacity = ((byte)(255));
            this.lblExportNetworkPathTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExportNetworkPathTitle.TextUseParentText = true;
            this.lblExportNetworkPathTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnExportLocal
            // 
            this.btnExportLocal.Checked = false;
            this.btnExportLocal.DatabaseKey = "CommonForm.radioButton";
            this.btnExportLocal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnExportLocal.Hilighted = false;
            this.btnExportLocal.IdentifierForControl = null;
            this.btnExportLocal.Location = new System.Drawing.Point(97, 503);
            this.btnExportLocal.Name = "btnExportLocal";
            this.btnExportLocal.Size = new System.Drawing.Size(48, 48);
            this.btnExportLocal.StaticContentControl = true;
            this.btnExportLocal.TabIndex = 202;
            this.btnExportLocal.Text = null;
            this.btnExportLocal.TextAlignLocked = false;
            this.btnExportLocal.TextColorKey = null;
            this.btnExportLocal.TextDatabaseKey = null;
            this.btnExportLocal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnExportLocal.TextMargin = 0;
            this.btnExportLocal.TextOpacity = ((byte)(255));
            this.btnExportLocal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnExportLocal.TextUseParentText = false;
            this.btnExportLocal.Trimming = System.Drawing.StringTrimming.Word;
            this.btnExportLocal.Click += new System.EventHandler(this.btnExportLocal_Click);
            // 
            // btnExportNetwork
            // 
            this.btnExportNetwork.Checked = false;
            this.btnExportNetwork.DatabaseKey = "CommonForm.radioButton";
            this.btnExportNetwork.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnExportNetwork.Hilighted = false;
            this.btnExportNetwork.IdentifierForControl = null;
            this.btnExportNetwork.Location = new System.Drawing.Point(97, 616);
            this.btnExportNetwork.Name = "btnExportNetwork";
            this.btnExportNetwork.Size = new System.Drawing.Size(48, 48);
            this.btnExportNetwork.StaticContentControl = true;
            this.btnExportNetwork.TabIndex = 203;
            this.btnExportNetwork.Text = null;
            this.btnExportNetwork.TextAlignLocked = false;
            this.btnExportNetwork.TextColorKey = null;
            this.btnExportNetwork.TextDatabaseKey = null;
            this.btnExportNetwork.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnExportNetwork.TextMargin = 0;
            this.btnExportNetwork.TextOpacity = ((byte)(255));
            this.btnExportNetwork.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnExportNetwork.TextUseParentText = false;
            this.btnExportNetwork.Trimming = System.Drawing.StringTrimming.Word;
            this.btnExportNetwork.Click += new System.EventHandler(this.btnExportNetwork_Click);
            // 
            // lblExportLocalRadio
            // 
            this.lblExportLocalRadio.DatabaseKey = "FormSetupHardDisk.ExportIsLocal";
            this.lblExportLocalRadio.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportLocalRadio.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportLocalRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExportLocalRadio.IdentifierForControl = null;
            this.lblExportLocalRadio.Location = new System.Drawing.Point(153, 503);
            this.lblExportLocalRadio.Name = "lblExportLocalRadio";
            this.lblExportLocalRadio.Size = new System.Drawing.Size(450, 48);
            this.lblExportLocalRadio.StaticContentControl = true;
            this.lblExportLocalRadio.TabIndex = 204;
            this.lblExportLocalRadio.Text = "HDDStorageEnableLbl";
            this.lblExportLocalRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExportLocalRadio.TextAlignLocked = true;
            this.lblExportLocalRadio.TextColorKey = null;
            this.lblExportLocalRadio.TextDatabaseKey = "FormSetupHardDisk.ExportIsLocal";
            this.lblExportLocalRadio.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportLocalRadio.TextMargin = 0;
            this.lblExportLocalRadio.TextOpacity = ((byte)(255));
            this.lblExportLocalRadio.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExportLocalRadio.TextUseParentText = true;
            this.lblExportLocalRadio.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblExportNetworkRadio
            // 
            this.lblExportNetworkRadio.DatabaseKey = "FormSetupHardDisk.ExportIsNetwork";
            this.lblExportNetworkRadio.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportNetworkRadio.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportNetworkRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExportNetworkRadio.IdentifierForControl = null;
            this.lblExportNetworkRadio.Location = new System.Drawing.Point(153, 616);
            this.lblExportNetworkRadio.Name = "lblExportNetworkRadio";
            this.lblExportNetworkRadio.Size = new System.Drawing.Size(450, 48);
            this.lblExportNetworkRadio.StaticContentControl = true;
            this.lblExportNetworkRadio.TabIndex = 205;
            this.lblExportNetworkRadio.Text = "HDDStorageEnableLbl";
            this.lblExportNetworkRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExportNetworkRadio.TextAlignLocked = true;
            this.lblExportNetworkRadio.TextColorKey = null;
            this.lblExportNetworkRadio.TextDatabaseKey = "FormSetupHardDisk.ExportIsNetwork";
            this.lblExportNetworkRadio.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportNetworkRadio.TextMargin = 0;
            this.lblExportNetworkRadio.TextOpacity = ((byte)(255));
            this.lblExportNetworkRadio.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExportNetworkRadio.TextUseParentText = true;
            this.lblExportNetworkRadio.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblOutput
            // 
            this.lblOutput.DatabaseKey = "FormSystemConfig.ExportGroupTitle";
            this.lblOutput.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutput.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BarText;
            this.lblOutput.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblOutput.IdentifierForControl = null;
            this.lblOutput.Location = new System.Drawing.Point(25, 401);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(600, 24);
            this.lblOutput.StaticContentControl = true;
            this.lblOutput.TabIndex = 206;
            this.lblOutput.Text = "HDDStorageEnableLbl";
            this.lblOutput.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblOutput.TextAlignLocked = false;
            this.lblOutput.TextColorKey = null;
            this.lblOutput.TextDatabaseKey = "FormSystemConfig.ExportGroupTitle";
            this.lblOutput.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BarText;
            this.lblOutput.TextMargin = 0;
            this.lblOutput.TextOpacity = ((byte)(255));
            this.lblOutput.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOutput.TextUseParentText = true;
            this.lblOutput.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // exportNetworkTextBox
            // 
            this.exportNetworkTextBox.BackColor = System.Drawing.Color.Black;
            this.exportNetworkTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.exportNetworkTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportNetworkTextBox.ForeColor = System.Drawing.Color.White;
            this.exportNetworkTextBox.Location = new System.Drawing.Point(150, 685);
            this.exportNetworkTextBox.Name = "exportNetworkTextBox";
            this.exportNetworkTextBox.Size = new System.Drawing.Size(326, 19);
            this.exportNetworkTextBox.TabIndex = 207;
            this.exportNetworkTextBox.WordWrap = false;
            this.exportNetworkTextBox.TextChanged += new System.EventHandler(this.fileExportPathTextBox_TextChanged);
            // 
            // lblExportLocalPath
            // 
            this.lblExportLocalPath.DatabaseKey = "";
            this.lblExportLocalPath.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportLocalPath.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Numeric;
            this.lblExportLocalPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExportLocalPath.IdentifierForControl = null;
            this.lblExportLocalPath.Location = new System.Drawing.Point(154, 573);
            this.lblExportLocalPath.Name = "lblExportLocalPath";
            this.lblExportLocalPath.Size = new System.Drawing.Size(322, 25);
            this.lblExportLocalPath.StaticContentControl = true;
            this.lblExportLocalPath.TabIndex = 208;
            this.lblExportLocalPath.Text = "{file-export-local-path}";
            this.lblExportLocalPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExportLocalPath.TextAlignLocked = true;
            this.lblExportLocalPath.TextColorKey = null;
            this.lblExportLocalPath.TextDatabaseKey = "";
            this.lblExportLocalPath.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Numeric;
            this.lblExportLocalPath.TextMargin = 0;
            this.lblExportLocalPath.TextOpacity = ((byte)(255));
            this.lblExportLocalPath.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExportLocalPath.TextUseParentText = true;
            this.lblExportLocalPath.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // exportNetworkBorderPanel
            // 
            this.exportNetworkBorderPanel.DatabaseKey = "CommonAdminForm.LanguageField";
            this.exportNetworkBorderPanel.Location = new System.Drawing.Point(148, 683);
            this.exportNetworkBorderPanel.Name = "exportNetworkBorderPanel";
            this.exportNetworkBorderPanel.Size = new System.Drawing.Size(330, 29);
            this.exportNetworkBorderPanel.TabIndex = 209;
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.borderPanel2.Location = new System.Drawing.Point(25, 91);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(600, 300);
            this.borderPanel2.TabIndex = 210;
            // 
            // btnImportLocal
            // 
            this.btnImportLocal.Checked = false;
            this.btnImportLocal.DatabaseKey = "CommonForm.radioButton";
            this.btnImportLocal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnImportLocal.Hilighted = false;
            this.btnImportLocal.IdentifierForControl = null;
            this.btnImportLocal.Location = new System.Drawing.Point(97, 165);
            this.btnImportLocal.Name = "btnImportLocal";
            this.btnImportLocal.Size = new System.Drawing.Size(48, 48);
            this.btnImportLocal.StaticContentControl = true;
            this.btnImportLocal.TabIndex = 211;
            this.btnImportLocal.Text = null;
            this.btnImportLocal.TextAlignLocked = false;
            this.btnImportLocal.TextColorKey = null;
            this.btnImportLocal.TextDatabaseKey = null;
            this.btnImportLocal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnImportLocal.TextMargin = 0;
            this.btnImportLocal.TextOpacity = ((byte)(255));
            this.btnImportLocal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnImportLocal.TextUseParentText = false;
            this.btnImportLocal.Trimming = System.Drawing.StringTrimming.Word;
            this.btnImportLocal.Click += new System.EventHandler(this.btnImportLocal_Click);
            // 
            // lblEnableImportLocalRadio
            // 
            this.lblEnableImportLocalRadio.DatabaseKey = "FormSetupHardDisk.ImportIsLocal";
            this.lblEnableImportLocalRadio.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnableImportLocalRadio.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblEnableImportLocalRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEnableImportLocalRadio.IdentifierForControl = null;
            this.lblEnableImportLocalRadio.Location = new System.Drawing.Point(153, 165);
            this.lblEnableImportLocalRadio.Name = "lblEnableImportLocalRadio";
            this.lblEnableImportLocalRadio.Size = new System.Drawing.Size(450, 48);
            this.lblEnableImportLocalRadio.StaticContentControl = true;
            this.lblEnableImportLocalRadio.TabIndex = 212;
            this.lblEnableImportLocalRadio.Text = "HDDStorageEnableLbl";
            this.lblEnableImportLocalRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableImportLocalRadio.TextAlignLocked = true;
            this.lblEnableImportLocalRadio.TextColorKey = null;
            this.lblEnableImportLocalRadio.TextDatabaseKey = "FormSetupHardDisk.ImportIsLocal";
            this.lblEnableImportLocalRadio.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblEnableImportLocalRadio.TextMargin = 0;
            this.lblEnableImportLocalRadio.TextOpacity = ((byte)(255));
            this.lblEnableImportLocalRadio.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableImportLocalRadio.TextUseParentText = true;
            this.lblEnableImportLocalRadio.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnImportNetwork
            // 
            this.btnImportNetwork.Checked = false;
            this.btnImportNetwork.DatabaseKey = "CommonForm.radioButton";
            this.btnImportNetwork.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnImportNetwork.Hilighted = false;
            this.btnImportNetwork.IdentifierForControl = null;
            this.btnImportNetwork.Location = new System.Drawing.Point(97, 278);
            this.btnImportNetwork.Name = "btnImportNetwork";
            this.btnImportNetwork.Size = new System.Drawing.Size(48, 48);
            this.btnImportNetwork.StaticContentControl = true;
            this.btnImportNetwork.TabIndex = 213;
            this.btnImportNetwork.Text = null;
            this.btnImportNetwork.TextAlignLocked = false;
            this.btnImportNetwork.TextColorKey = null;
            this.btnImportNetwork.TextDatabaseKey = null;
            this.btnImportNetwork.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnImportNetwork.TextMargin = 0;
            this.btnImportNetwork.TextOpacity = ((byte)(255));
            this.btnImportNetwork.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnImportNetwork.TextUseParentText = false;
            this.btnImportNetwork.Trimming = System.Drawing.StringTrimming.Word;
            this.btnImportNetwork.Click += new System.EventHandler(this.btnImportNetwork_Click);
            // 
            // lblEnableImportNetworkRadio
            // 
            this.lblEnableImportNetworkRadio.DatabaseKey = "FormSetupHardDisk.ExportIsNetwork";
            this.lblEnableImportNetworkRadio.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnableImportNetworkRadio.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblEnableImportNetworkRadio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEnableImportNetworkRadio.IdentifierForControl = null;
            this.lblEnableImportNetworkRadio.Location = new System.Drawing.Point(153, 278);
            this.lblEnableImportNetworkRadio.Name = "lblEnableImportNetworkRadio";
            this.lblEnableImportNetworkRadio.Size = new System.Drawing.Size(450, 48);
            this.lblEnableImportNetworkRadio.StaticContentControl = true;
            this.lblEnableImportNetworkRadio.TabIndex = 214;
            this.lblEnableImportNetworkRadio.Text = "HDDStorageEnableLbl";
            this.lblEnableImportNetworkRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnableImportNetworkRadio.TextAlignLocked = true;
            this.lblEnableImportNetworkRadio.TextColorKey = null;
            this.lblEnableImportNetworkRadio.TextDatabaseKey = "FormSetupHardDisk.ExportIsNetwork";
            this.lblEnableImportNetworkRadio.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblEnableImportNetworkRadio.TextMargin = 0;
            this.lblEnableImportNetworkRadio.TextOpacity = ((byte)(255));
            this.lblEnableImportNetworkRadio.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnableImportNetworkRadio.TextUseParentText = true;
            this.lblEnableImportNetworkRadio.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblImportNetworkPath
            // 
            this.lblImportNetworkPath.DatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.lblImportNetworkPath.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportNetworkPath.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblImportNetworkPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblImportNetworkPath.IdentifierForControl = null;
            this.lblImportNetworkPath.Location = new System.Drawing.Point(153, 318);
            this.lblImportNetworkPath.Name = "lblImportNetworkPath";
            this.lblImportNetworkPath.Size = new System.Drawing.Size(323, 24);
            this.lblImportNetworkPath.StaticContentControl = true;
            this.lblImportNetworkPath.TabIndex = 215;
            this.lblImportNetworkPath.Text = "HDDStorageEnableLbl";
            this.lblImportNetworkPath.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblImportNetworkPath.TextAlignLocked = false;
            this.lblImportNetworkPath.TextColorKey = null;
            this.lblImportNetworkPath.TextDatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.lblImportNetworkPath.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblImportNetworkPath.TextMargin = 0;
            this.lblImportNetworkPath.TextOpacity = ((byte)(255));
            this.lblImportNetworkPath.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblImportNetworkPath.TextUseParentText = true;
            this.lblImportNetworkPath.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // importNetworkTextBox
            // 
            this.importNetworkTextBox.BackColor = System.Drawing.Color.Black;
            this.importNetworkTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.importNetworkTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importNetworkTextBox.ForeColor = System.Drawing.Color.White;
            this.importNetworkTextBox.Location = new System.Drawing.Point(150, 347);
            this.importNetworkTextBox.Name = "importNetworkTextBox";
            this.importNetworkTextBox.Size = new System.Drawing.Size(326, 19);
            this.importNetworkTextBox.TabIndex = 216;
            this.importNetworkTextBox.WordWrap = false;
            this.importNetworkTextBox.TextChanged += new System.EventHandler(this.importNetworkTextBox_TextChanged);
            // 
            // importNetworkBorderPanel
            // 
            this.importNetworkBorderPanel.DatabaseKey = "CommonAdminForm.LanguageField";
            this.importNetworkBorderPanel.Location = new System.Drawing.Point(148, 345);
            this.importNetworkBorderPanel.Name = "importNetworkBorderPanel";
            this.importNetworkBorderPanel.Size = new System.Drawing.Size(330, 29);
            this.importNetworkBorderPanel.TabIndex = 217;
            // 
            // btnFileImportBrowse
            // 
            this.btnFileImportBrowse.DatabaseKey = "FormEnterOrder.btnInput";
            this.btnFileImportBrowse.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItems;
            this.btnFileImportBrowse.Hilighted = false;
            this.btnFileImportBrowse.IdentifierForControl = null;
            this.btnFileImportBrowse.Location = new System.Drawing.Point(490, 336);
            this.btnFileImportBrowse.Name = "btnFileImportBrowse";
            this.btnFileImportBrowse.Size = new System.Drawing.Size(121, 48);
            this.btnFileImportBrowse.StaticContentControl = true;
            this.btnFileImportBrowse.TabIndex = 218;
            this.btnFileImportBrowse.Text = "imageButton1";
            this.btnFileImportBrowse.TextAlignLocked = false;
            this.btnFileImportBrowse.TextColorKey = null;
            this.btnFileImportBrowse.TextDatabaseKey = "FormSetupHardDisk.Browse";
            this.btnFileImportBrowse.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListItems;
            this.btnFileImportBrowse.TextMargin = 0;
            this.btnFileImportBrowse.TextOpacity = ((byte)(255));
            this.btnFileImportBrowse.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFileImportBrowse.TextUseParentText = false;
            this.btnFileImportBrowse.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFileImportBrowse.UseVisualStyleBackColor = true;
            this.btnFileImportBrowse.Click += new System.EventHandler(this.btnFileImportBrowse_Click);
            // 
            // borderPanel4
            // 
            this.borderPanel4.DatabaseKey = "CommonAdminForm.LanguageField";
            this.borderPanel4.Location = new System.Drawing.Point(148, 571);
            this.borderPanel4.Name = "borderPanel4";
            this.borderPanel4.Size = new System.Drawing.Size(330, 29);
            this.borderPanel4.TabIndex = 219;
            // 
            // lblExportLocalPathTitle
            // 
            this.lblExportLocalPathTitle.DatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.lblExportLocalPathTitle.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportLocalPathTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportLocalPathTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExportLocalPathTitle.IdentifierForControl = null;
            this.lblExportLocalPathTitle.Location = new System.Drawing.Point(153, 544);
            this.lblExportLocalPathTitle.Name = "lblExportLocalPathTitle";
            this.lblExportLocalPathTitle.Size = new System.Drawing.Size(323, 24);
            this.lblExportLocalPathTitle.StaticContentControl = true;
            this.lblExportLocalPathTitle.TabIndex = 220;
            this.lblExportLocalPathTitle.Text = "HDDStorageEnableLbl";
            this.lblExportLocalPathTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblExportLocalPathTitle.TextAlignLocked = true;
            this.lblExportLocalPathTitle.TextColorKey = null;
            this.lblExportLocalPathTitle.TextDatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.lblExportLocalPathTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.lblExportLocalPathTitle.TextMargin = 0;
            this.lblExportLocalPathTitle.TextOpacity = ((byte)(255));
            this.lblExportLocalPathTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExportLocalPathTitle.TextUseParentText = true;
            this.lblExportLocalPathTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel5
            // 
            this.borderPanel5.DatabaseKey = "CommonAdminForm.LanguageField";
            this.borderPanel5.Location = new System.Drawing.Point(148, 233);
            this.borderPanel5.Name = "borderPanel5";
            this.borderPanel5.Size = new System.Drawing.Size(330, 29);
            this.borderPanel5.TabIndex = 221;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(153, 206);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(323, 24);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 222;
            this.transparentLabel1.Text = "HDDStorageEnableLbl";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormSetupHardDisk.ExportNetworkPath";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupInst;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "FormSystemConfig.ImportGroupTitle";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BarText;
            this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(25, 63);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(600, 24);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 223;
            this.transparentLabel2.Text = "HDDStorageEnableLbl";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormSystemConfig.ImportGroupTitle";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BarText;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupHardDisk
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.lblImportLocalPath);
            this.Controls.Add(this.borderPanel5);
            this.Controls.Add(this.lblImportNetworkPath);
            this.Controls.Add(this.lblExportLocalPathTitle);
            this.Controls.Add(this.lblExportNetworkPathTitle);
            this.Controls.Add(this.lblExportLocalPath);
            this.Controls.Add(this.borderPanel4);
            this.Controls.Add(this.btnFileImportBrowse);
            this.Controls.Add(this.importNetworkTextBox);
            this.Controls.Add(this.importNetworkBorderPanel);
            this.Controls.Add(this.lblEnableImportNetworkRadio);
            this.Controls.Add(this.btnImportNetwork);
            this.Controls.Add(this.lblEnableImportLocalRadio);
            this.Controls.Add(this.btnImportLocal);
            this.Controls.Add(this.lblHDDStorageEnable);
            this.Controls.Add(this.enableHDImportCheckBox);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this.exportNetworkTextBox);
            this.Controls.Add(this.exportNetworkBorderPanel);
            this.Controls.Add(this.btnFileExportBrowse);
            this.Controls.Add(this.enableHDExportCheckBox);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.lblExportNetworkRadio);
            this.Controls.Add(this.lblExportLocalRadio);
            this.Controls.Add(this.btnExportNetwork);
            this.Controls.Add(this.btnExportLocal);
            this.Controls.Add(this.lblEnableExport);
            this.Controls.Add(this.exportBorderPanel);
            this.Name = "FormSetupHardDisk";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.exportBorderPanel, 0);
            this.Controls.SetChildIndex(this.lblEnableExport, 0);
            this.Controls.SetChildIndex(this.btnExportLocal, 0);
            this.Controls.SetChildIndex(this.btnExportNetwork, 0);
            this.Controls.SetChildIndex(this.lblExportLocalRadio, 0);
            this.Controls.SetChildIndex(this.lblExportNetworkRadio, 0);
            this.Controls.SetChildIndex(this.lblOutput, 0);
            this.Controls.SetChildIndex(this.enableHDExportCheckBox, 0);
            this.Controls.SetChildIndex(this.btnFileExportBrowse, 0);
            this.Controls.SetChildIndex(this.exportNetworkBorderPanel, 0);
            this.Controls.SetChildIndex(this.exportNetworkTextBox, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.enableHDImportCheckBox, 0);
            this.Controls.SetChildIndex(this.lblHDDStorageEnable, 0);
            this.Controls.SetChildIndex(this.btnImportLocal, 0);
            this.Controls.SetChildIndex(this.lblEnableImportLocalRadio, 0);
            this.Controls.SetChildIndex(this.btnImportNetwork, 0);
            this.Controls.SetChildIndex(this.lblEnableImportNetworkRadio, 0);
            this.Controls.SetChildIndex(this.importNetworkBorderPanel, 0);
            this.Controls.SetChildIndex(this.importNetworkTextBox, 0);
            this.Controls.SetChildIndex(this.btnFileImportBrowse, 0);
            this.Controls.SetChildIndex(this.borderPanel4, 0);
            this.Controls.SetChildIndex(this.lblExportLocalPath, 0);
            this.Controls.SetChildIndex(this.lblExportNetworkPathTitle, 0);
            this.Controls.SetChildIndex(this.lblExportLocalPathTitle, 0);
            this.Controls.SetChildIndex(this.lblImportNetworkPath, 0);
            this.Controls.SetChildIndex(this.borderPanel5, 0);
            this.Controls.SetChildIndex(this.lblImportLocalPath, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IKioskViewTransition Members
        /// <summary>
        /// Refreshes every control from the controller each time the view is shown, so values left
        /// from an earlier visit are overwritten.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            enableHDImportCheckBox.Checked = MyController.FileImportEnabled;

            lblImportLocalPath.Text = MyController.GetHDDLocation();

            // Assigning Text raises TextChanged, which calls SettingChanged and writes the same
            // value back to the controller; the flag reset further down undoes that side effect.
            importNetworkTextBox.Text = MyController.FileImportNetworkPath;
            btnImportNetwork.Checked = MyController.UseFileImportNetworkPath;
            // The local radio is always the inverse of the network radio, so exactly one of the
            // pair is checked.
            btnImportLocal.Checked = !btnImportNetwork.Checked;

            exportNetworkTextBox.Text = MyController.FileExportNetworkPath;
            lblExportLocalPath.Text = MyController.FileExportLocalPath;

            enableHDExportCheckBox.Checked = MyController.FileExportEnabled;
            btnExportNetwork.Checked = MyController.UseFileExportNetworkPath;
            btnExportLocal.Checked = !btnExportNetwork.Checked;

            // Must come after all the assignments above, because the TextChanged handlers they
            // trigger would otherwise leave the form marked as changed and Save enabled.
            m_haveChanges = false;
            btnSave.Enabled = false;
            // Run last so enabled states match the check boxes and radios just loaded.
            SetButtonStates();
        }
        #endregion

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // With nothing changed, Save behaves exactly like Cancel and skips path validation.
            if (!m_haveChanges)
            {
                // If we don't have changes just go back to admin
                MyController.CancelBtnClicked();
                return;
            }

            #region Check for validity of network export and import paths

            // Each check runs only while errorMessage is still null, so import is audited first
            // and only the first failure is reported; an import failure hides any export failure.
            string errorMessage = null;
            if (MyController.FileImportEnabled && MyController.UseFileImportNetworkPath && errorMessage == null)
            {
                // Status is only audited when the feature is enabled and set to use the network
                // path; a local-path setup is never checked here.
                PathAuditResult pathState = MyController.FileImportNetworkPathStatus;

                if (pathState != PathAuditResult.Success)
                {
                    // Fallback key for any non-success status the switch below does not name, so
                    // NotWriteable on import ends up as ImportNetworkPathInvalid.
                    errorMessage = "FormSetupHardDisk.ImportNetworkPathInvalid";
                    switch (pathState)
                    {
                        case PathAuditResult.PathMissing: errorMessage = "FormSetupHardDisk.ImportNetworkPathMissing"; break;
                        case PathAuditResult.DoesNotExist: errorMessage = "FormSetupHardDisk.ImportNetworkPathDoesNotExist"; break;
                        case PathAuditResult.NotFullyQualified: errorMessage = "FormSetupHardDisk.ImportNetworkPathNotFullyQualified"; break;
                    }
                }
            }

            if (MyController.FileExportEnabled && MyController.UseFileExportNetworkPath && errorMessage == null)
            {
                PathAuditResult pathState = MyController.FileExportNetworkPathStatus;

                if (pathState != PathAuditResult.Success)
                {
                    // Same fallback as for import, but export also maps NotWriteable to its own
                    // key.
                    errorMessage = "FormSetupHardDisk.ExportNetworkPathInvalid";
                    switch (pathState)
                    {
                        case PathAuditResult.PathMissing: errorMessage = "FormSetupHardDisk.ExportNetworkPathMissing"; break;
                        case PathAuditResult.DoesNotExist: errorMessage = "FormSetupHardDisk.ExportNetworkPathDoesNotExist"; break;
                        case PathAuditResult.NotFullyQualified: errorMessage = "FormSetupHardDisk.ExportNetworkPathNotFullyQualified"; break;
                        case PathAuditResult.NotWriteable: errorMessage = "FormSetupHardDisk.ExportNetworkPathCouldNotCreateFile"; break;
                    }
                }
            }

            if (errorMessage != null)
            {
                KioskMessageBox kmb = new KioskMessageBox();
                kmb.LabelDatabaseKeys = "Common.OK";
                kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
                kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";
                kmb.MessageDatabaseKey = errorMessage;
                kmb.ShowDialog();
                // Returns without saving, leaving the form open so the operator can correct the
                // path.
                return;
            }

            #endregion

            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        /// <summary> Marks the settings as changed and enables the save button
        /// </summary>
        private void SettingChanged()
        {
            // Called by every handler that alters a value, so any edit, even one that restores the
            // original, enables Save.
            btnSave.Enabled = true;
            m_haveChanges = true;
        }

        private void btnEnableHDD_Click(object sender, EventArgs e)
        {
            SettingChanged();
            // SetButtonStates reads the check box itself rather than the controller, so it can run
            // before the controller is updated on the next line.
            SetButtonStates();
            MyController.FileImportEnabled = enableHDImportCheckBox.Checked;
        }

        private void enableHDExportCheckBox_Click(object sender, EventArgs e)
        {
            SettingChanged();
            bool export = enableHDExportCheckBox.Checked;
            MyController.FileExportEnabled = export;
            SetButtonStates();
        }

        private void fileExportPathTextBox_TextChanged(object sender, EventArgs e)
        {
            SettingChanged();
            // Fires on every keystroke and on programmatic changes, so the controller sees partial
            // paths; validity is judged only when Save is pressed.
            MyController.FileExportNetworkPath = exportNetworkTextBox.Text;
        }

        /// <summary>
        /// Starts from everything disabled and enables per section, so one pass gives the right
        /// state for any mix. Example: export on with network chosen enables both export radios,
        /// the export text box and its Browse button, while the export local path stays greyed.
        /// </summary>
        private void SetButtonStates()
        {
            btnExportLocal.Enabled = false;
            btnImportLocal.Enabled = false;
            btnExportNetwork.Enabled = false;
            btnImportNetwork.Enabled = false;
            exportNetworkTextBox.Enabled = false;
            importNetworkTextBox.Enabled = false;
            // The local path labels stay Enabled; their greyed look comes from TextColorKey
            // instead.
            lblExportLocalPath.Enabled = true;
            lblImportLocalPath.Enabled = true;
            btnFileExportBrowse.Enabled = false;
            btnFileImportBrowse.Enabled = false;

            lblExportLocalPath.TextColorKey = "Text.disabled";
            lblImportLocalPath.TextColorKey = "Text.disabled";

            // When a section's check box is off, its radios, text box and Browse button all stay
            // disabled whatever option was chosen.
            if (enableHDExportCheckBox.Checked)
            {
                btnExportLocal.Enabled = true;
                btnExportNetwork.Enabled = true;
                if (btnExportLocal.Checked)
                {
                    lblExportLocalPath.TextColorKey = "TextInput.Forecolor";
                }
                else
                {
                    exportNetworkTextBox.Enabled = true;
                    btnFileExportBrowse.Enabled = true;
                }
            }

            if (enableHDImportCheckBox.Checked)
            {
                btnImportLocal.Enabled = true;
                btnImportNetwork.Enabled = true;
                if (btnImportLocal.Checked)
                {
                    lblImportLocalPath.TextColorKey = "TextInput.Forecolor";
                }
                else
                {
                    importNetworkTextBox.Enabled = true;
                    btnFileImportBrowse.Enabled = true;
                }
            }
        }

        private void btnFileExportPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = MediaSupport.Instance.GetTextString("FormSetupHardDisk.FileExportBrowseDialogPrompt");

            // Roots the dialog at the shell Network folder rather than the desktop.
            SetRootFolder(fbd, CsIdl.Network);

            // initialize folder browser to MyController's current value
            fbd.SelectedPath = MyController.FileExportNetworkPath;
            fbd.ShowNewFolderButton = true;

            DialogResult md = fbd.ShowDialog();
            // Cancelling the dialog leaves both the text box and the controller untouched.
            if (md != DialogResult.OK)
            {
                return;
            }

            SettingChanged();

            // Writing the text box raises TextChanged, which is what stores the chosen folder in
            // the controller.
            exportNetworkTextBox.Text = fbd.SelectedPath;
        }

        /// <summary>
        /// Shell special folder. The folder "displayName" for each constant is
        /// the name used for that folder in its native shell's UI.
        /// <para>
        /// Applications should not raise just because a particular folder is missing. 
        /// All folders are not present on all versions of Windows or in all configurations.
        /// </para>
        /// </summary>
        [Flags]
        private enum CsIdl : int
        {
            Network = 0x12,
        }
        /// <summary>
        /// Writes FolderBrowserDialog's private rootFolder field by reflection, bypassing the
        /// public RootFolder property, so a CsIdl value is stored as an Environment.SpecialFolder
        /// without going through that property.
        /// </summary>
        private static void SetRootFolder(FolderBrowserDialog fbd, CsIdl csidl)
        {
            // Reflection setup
            Type type = fbd.GetType();
            System.Reflection.FieldInfo fi = type.GetField("rootFolder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            fi.SetValue(fbd, (Environment.SpecialFolder)csidl);
        }

        private void btnExportLocal_Click(object sender, EventArgs e)
        {
            ExportOptionChanged(false);
        }

        private void btnExportNetwork_Click(object sender, EventArgs e)
        {
            ExportOptionChanged(true);
        }

        /// <summary>
        /// Sets both radios explicitly so the pair acts as mutually exclusive, then updates the
        /// controller before SetButtonStates re-enables the matching path controls.
        /// </summary>
        private void ExportOptionChanged(bool network)
        {
            SettingChanged();
            btnExportLocal.Checked = !network;
            btnExportNetwork.Checked = network;
            MyController.UseFileExportNetworkPath = network;
            SetButtonStates();
        }

        private void btnImportLocal_Click(object sender, EventArgs e)
        {
            ImportOptionChanged(false);
        }

        private void btnImportNetwork_Click(object sender, EventArgs e)
        {
            ImportOptionChanged(true);
        }

        private void btnFileImportBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = MediaSupport.Instance.GetTextString("FormSetupHardDisk.FileImportBrowseDialogPrompt");

            SetRootFolder(fbd, CsIdl.Network);

            // initialize folder browser to MyController's current value
            fbd.SelectedPath = MyController.FileImportNetworkPath;
            fbd.ShowNewFolderButton = true;

            DialogResult md = fbd.ShowDialog();
            if (md != DialogResult.OK)
            {
                return;
            }

            SettingChanged();

            // As with export, the TextChanged handler this triggers pushes the path into the
            // controller.
            importNetworkTextBox.Text = fbd.SelectedPath;
        }

        private void importNetworkTextBox_TextChanged(object sender, EventArgs e)
        {
            SettingChanged();
            MyController.FileImportNetworkPath = importNetworkTextBox.Text;
        }
        
        /// <summary>
        /// Import counterpart of ExportOptionChanged: keeps the radio pair exclusive, records the
        /// choice in the controller and refreshes enabled states.
        /// </summary>
        private void ImportOptionChanged(bool network)
        {
            SettingChanged();

            btnImportLocal.Checked = !network;
            btnImportNetwork.Checked = network;
            MyController.UseFileImportNetworkPath = network;

            SetButtonStates();
        }

        #region IController

        /// <summary>
        /// MVC Controller for this form.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called once at the start of KioskViewActivated, before any property below is read.
            /// </summary>
            void EnteringForm();
            ViewChange ShouldShowForm();
            void SaveBtnClicked();
            void CancelBtnClicked();

            bool FileImportEnabled { get; set; }
            /// <summary>
            /// Supplies the text of the import local path label; the form never writes it.
            /// </summary>
            string GetHDDLocation();

            bool FileExportEnabled { get; set; }
            bool UseFileExportNetworkPath { get; set; }
            string FileExportNetworkPath { get; set; }
            /// <summary>
            /// Read-only to the form; it is only displayed and never edited here.
            /// </summary>
            string FileExportLocalPath { get; }
            /// <summary>
            /// Read by btnSave_Click after the path has been pushed through FileExportNetworkPath,
            /// and reported only when export is enabled and set to network.
            /// </summary>
            PathAuditResult FileExportNetworkPathStatus { get; }

            bool UseFileImportNetworkPath { get; set; }
            string FileImportNetworkPath { get; set; }
            PathAuditResult FileImportNetworkPathStatus { get; }
        }

        /// <summary>
        /// Success is the first member and so the default value; btnSave_Click treats every other
        /// value as a failure.
        /// </summary>
        public enum PathAuditResult
        {
            Success,
            NotFullyQualified, // (we need \\machine\folder\ not \folder)
            DoesNotExist,      // (target machine or computer does not exist)
            NotWriteable,
            PathMissing,
        }

        #endregion
    }
}
