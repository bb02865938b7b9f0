/*
 * Kiosk setup screen for hub-and-spoke catalog settings: two toggles (hub products enabled, hub
 * prices included), a load button, an export button and the last load and export dates. All reads,
 * writes and catalog work go through the nested IController, reached by casting the base class's
 * Controller. KioskViewActivated fills the screen from the controller and shows the export
 * controls only when the "Satellite" device is enabled. HandleAction writes both toggles back, and
 * PromptForVerify compares them with the stored values. Import and export each ask through a
 * KioskMessageBox and act only when its first button is pressed.
 */
namespace Velneto.PM.Views.HubAndSpoke
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.CommonForms;
    using Velneto.PM.EnablerManagement;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.HubCatalogManagement;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// Implements IKioskActionSettings through ActionVisible, ActionGraphicKey and ActionTextKey,
    /// and IKioskViewTransition through KioskViewActivated.
    /// </summary>
    public class FormHubAndSpokeCatalogConfiguration : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
    {
        public FormHubAndSpokeCatalogConfiguration(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // this sets the standard graphics that the Back and Done buttons will use
            ButtonPlatformVisible = true;

            InitializeComponent();
        }

        public override void HandleAction()
        {
            // Both toggles are written unconditionally, even if unchanged, and before
            // base.HandleAction runs, so the stored values are current by the time the base
            // continues.
            MyController.ChangeProductEnablerStatus(enableHubProducts.Checked);
            MyController.ChangeIncludeStatus(includeHubPrices.Checked);
            base.HandleAction();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The as-cast yields null when Controller does not implement IController, so every member
        /// that dereferences this requires a controller of that type.
        /// </summary>
        private FormHubAndSpokeCatalogConfiguration.IController MyController
        {
            get
            {
                return Controller as FormHubAndSpokeCatalogConfiguration.IController;
            }
        }
        /// <summary>
        /// Each SetChildIndex(x, 0) moves x to the front, so after the sequence exportHelperText is
        /// frontmost and the large border panels set early sit behind the later controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new BorderPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lastLoadDate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.HorizLine = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lastExportDate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.loadButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.exportButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.includeHubPrices = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.includeHubPricesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableHubProductsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableHubProducts = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.exportHelperText = new System.Windows.Forms.TextBox();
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
            // borderPanel2
            // 
            this.borderPanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.borderPanel2.Cursor = System.Windows.Forms.Cursors.Default;
            this.borderPanel2.DatabaseKey = "Setup.Panel";
            this.borderPanel2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.borderPanel2.Location = new System.Drawing.Point(-317, 90);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(1026, 676);
            this.borderPanel2.TabIndex = 3;
            this.borderPanel2.TabStop = false;
            // 
            // lastLoadDate
            // 
            this.lastLoadDate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lastLoadDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lastLoadDate.DatabaseKey = "";
            this.lastLoadDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lastLoadDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogLabel;
            this.lastLoadDate.ForeColor = System.Drawing.Color.White;
            this.lastLoadDate.IdentifierForControl = null;
            this.lastLoadDate.Location = new System.Drawing.Point(331, 155);
            this.lastLoadDate.Name = "lastLoadDate";
            this.lastLoadDate.Size = new System.Drawing.Size(360, 36);
            this.lastLoadDate.StaticContentControl = true;
            this.lastLoadDate.TabIndex = 16;
            this.lastLoadDate.Text = "label";
            this.lastLoadDate.TextAlignLocked = false;
            this.lastLoadDate.TextColorKey = null;
            this.lastLoadDate.TextDatabaseKey = "";
            this.lastLoadDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogLabel;
            this.lastLoadDate.TextMargin = 0;
            this.lastLoadDate.TextOpacity = ((byte)(255));
            this.lastLoadDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lastLoadDate.TextUseParentText = true;
            this.lastLoadDate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // HorizLine
            // 
            this.HorizLine.DatabaseKey = "Setup.HorizontalLine";
            this.HorizLine.Location = new System.Drawing.Point(27, 478);
            this.HorizLine.Name = "HorizLine";
            this.HorizLine.Size = new System.Drawing.Size(649, 3);
            this.HorizLine.TabIndex = 24;
            this.HorizLine.TabStop = false;
            // 
            // lastExportDate
            // 
            this.lastExportDate.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lastExportDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lastExportDate.DatabaseKey = "";
            this.lastExportDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lastExportDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogLabel;
            this.lastExportDate.ForeColor = System.Drawing.Color.White;
            this.lastExportDate.IdentifierForControl = null;
            this.lastExportDate.Location = new System.Drawing.Point(331, 540);
            this.lastExportDate.Name = "lastExportDate";
            this.lastExportDate.Size = new System.Drawing.Size(360, 36);
            this.lastExportDate.StaticContentControl = true;
            this.lastExportDate.TabIndex = 25;
            this.lastExportDate.Text = "label";
            this.lastExportDate.TextAlignLocked = false;
            this.lastExportDate.TextColorKey = null;
            this.lastExportDate.TextDatabaseKey = "";
            this.lastExportDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogLabel;
            this.lastExportDate.TextMargin = 0;
            this.lastExportDate.TextOpacity = ((byte)(255));
            this.lastExportDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lastExportDate.TextUseParentText = true;
            this.lastExportDate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // loadButton
            // 
            this.loadButton.DatabaseKey = "Setup.HardDriveLocation";
            this.loadButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallYellowButtonLabel;
            this.loadButton.Hilighted = false;
            this.loadButton.IdentifierForControl = null;
            this.loadButton.Location = new System.Drawing.Point(27, 127);
            this.loadButton.Name = "loadButton";
            this.loadButton.SecureLogging = false;
            this.loadButton.Size = new System.Drawing.Size(76, 79);
            this.loadButton.StaticContentControl = true;
            this.loadButton.TabIndex = 26;
            this.loadButton.Text = null;
            this.loadButton.TextAlignLocked = false;
            this.loadButton.TextColorKey = null;
            this.loadButton.TextDatabaseKey = "";
            this.loadButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallYellowButtonLabel;
            this.loadButton.TextMargin = 0;
            this.loadButton.TextOpacity = ((byte)(255));
            this.loadButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.loadButton.TextUseParentText = false;
            this.loadButton.Trimming = System.Drawing.StringTrimming.Word;
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.exportButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EnableButton;
            this.exportButton.Hilighted = false;
            this.exportButton.IdentifierForControl = null;
            this.exportButton.Location = new System.Drawing.Point(36, 512);
            this.exportButton.Name = "exportButton";
            this.exportButton.SecureLogging = false;
            this.exportButton.Size = new System.Drawing.Size(76, 79);
            this.exportButton.StaticContentControl = true;
            this.exportButton.TabIndex = 86;
            this.exportButton.Text = "imageButton1";
            this.exportButton.TextAlignLocked = false;
            this.exportButton.TextColorKey = null;
            this.exportButton.TextDatabaseKey = null;
            this.exportButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EnableButton;
            this.exportButton.TextMargin = 0;
            this.exportButton.TextOpacity = ((byte)(255));
            this.exportButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.exportButton.TextUseParentText = false;
            this.exportButton.Trimming = System.Drawing.StringTrimming.Word;
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // includeHubPrices
            // 
            this.includeHubPrices.Checked = false;
            this.includeHubPrices.DatabaseKey = "Setup.CheckboxSmall";
            this.includeHubPrices.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EnableButton;
            this.includeHubPrices.Hilighted = false;
            this.includeHubPrices.IdentifierForControl = null;
            this.includeHubPrices.Location = new System.Drawing.Point(36, 283);
            this.includeHubPrices.Name = "includeHubPrices";
            this.includeHubPrices.SecureLogging = false;
            this.includeHubPrices.Size = new System.Drawing.Size(52, 55);
            this.includeHubPrices.StaticContentControl = true;
            this.includeHubPrices.TabIndex = 88;
            this.includeHubPrices.Text = "imageToggleButton2";
            this.includeHubPrices.TextAlignLocked = false;
            this.includeHubPrices.TextColorKey = null;
            this.includeHubPrices.TextDatabaseKey = null;
            this.includeHubPrices.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EnableButton;
            this.includeHubPrices.TextMargin = 0;
            this.includeHubPrices.TextOpacity = ((byte)(255));
            this.includeHubPrices.TextTrimming = System.Drawing.StringTrimming.Word;
            this.includeHubPrices.TextUseParentText = false;
            this.includeHubPrices.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // includeHubPricesLabel
            // 
            this.includeHubPricesLabel.DatabaseKey = "Setup.HubAndSpoke.IncludeHubPrices";
            this.includeHubPricesLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.includeHubPricesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.includeHubPricesLabel.ForeColor = System.Drawing.Color.White;
            this.includeHubPricesLabel.IdentifierForControl = null;
            this.includeHubPricesLabel.Location = new System.Drawing.Point(101, 288);
            this.includeHubPricesLabel.Name = "includeHubPricesLabel";
            this.includeHubPricesLabel.Size = new System.Drawing.Size(355, 42);
            this.includeHubPricesLabel.StaticContentControl = true;
            this.includeHubPricesLabel.TabIndex = 87;
            this.includeHubPricesLabel.Text = "label";
            this.includeHubPricesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.includeHubPricesLabel.TextAlignLocked = false;
            this.includeHubPricesLabel.TextColorKey = null;
            this.includeHubPricesLabel.TextDatabaseKey = "Setup.HubAndSpoke.IncludeHubPrices";
            this.includeHubPricesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.includeHubPricesLabel.TextMargin = 0;
            this.includeHubPricesLabel.TextOpacity = ((byte)(255));
            this.includeHubPricesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.includeHubPricesLabel.TextUseParentText = true;
            this.includeHubPricesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableHubProductsLabel
            // 
            this.enableHubProductsLabel.DatabaseKey = "Setup.HubAndSpoke.EnableHubProducts";
            this.enableHubProductsLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableHubProductsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.enableHubProductsLabel.ForeColor = System.Drawing.Color.White;
            this.enableHubProductsLabel.IdentifierForControl = null;
            this.enableHubProductsLabel.Location = new System.Drawing.Point(101, 381);
            this.enableHubProductsLabel.Name = "enableHubProductsLabel";
            this.enableHubProductsLabel.Size = new System.Drawing.Size(355, 42);
            this.enableHubProductsLabel.StaticContentControl = true;
            this.enableHubProductsLabel.TabIndex = 89;
            this.enableHubProductsLabel.Text = "label";
            this.enableHubProductsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableHubProductsLabel.TextAlignLocked = false;
            this.enableHubProductsLabel.TextColorKey = null;
            this.enableHubProductsLabel.TextDatabaseKey = "Setup.HubAndSpoke.EnableHubProducts";
            this.enableHubProductsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.enableHubProductsLabel.TextMargin = 0;
            this.enableHubProductsLabel.TextOpacity = ((byte)(255));
            this.enableHubProductsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableHubProductsLabel.TextUseParentText = true;
            this.enableHubProductsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableHubProducts
            // 
            this.enableHubProducts.Checked = false;
            this.enableHubProducts.DatabaseKey = "Setup.CheckboxSmall";
            this.enableHubProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EnableButton;
            this.enableHubProducts.Hilighted = false;
            this.enableHubProducts.IdentifierForControl = null;
            this.enableHubProducts.Location = new System.Drawing.Point(36, 376);
            this.enableHubProducts.Name = "enableHubProducts";
            this.enableHubProducts.SecureLogging = false;
            this.enableHubProducts.Size = new System.Drawing.Size(52, 55);
            this.enableHubProducts.StaticContentControl = true;
            this.enableHubProducts.TabIndex = 90;
            this.enableHubProducts.Text = "imageToggleButton2";
            this.enableHubProducts.TextAlignLocked = false;
            this.enableHubProducts.TextColorKey = null;
            this.enableHubProducts.TextDatabaseKey = null;
            this.enableHubProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EnableButton;
            this.enableHubProducts.TextMargin = 0;
            this.enableHubProducts.TextOpacity = ((byte)(255));
            this.enableHubProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableHubProducts.TextUseParentText = false;
            this.enableHubProducts.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Setup.HubAndSpoke.LoadCatalog";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(12, 208);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(119, 72);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 91;
            this.transparentLabel1.Text = "label";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "Setup.HubAndSpoke.LoadCatalog";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "Setup.HubAndSpoke.ExportCatalog";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(21, 594);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(119, 70);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 92;
            this.transparentLabel2.Text = "label";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "Setup.HubAndSpoke.ExportCatalog";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "Setup.HubAndSpoke.LastLoadTime";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(329, 113);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(358, 42);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 93;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "Setup.HubAndSpoke.LastLoadTime";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = ((byte)(255));
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "Setup.HubAndSpoke.LastExportTime";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(329, 498);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(358, 42);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 94;
            this.transparentLabel4.Text = "label";
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "Setup.HubAndSpoke.LastExportTime";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExplainText;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = ((byte)(255));
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // exportHelperText
            // 
            this.exportHelperText.AcceptsTab = true;
            this.exportHelperText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportHelperText.Location = new System.Drawing.Point(146, 594);
            this.exportHelperText.MaxLength = 140;
            this.exportHelperText.Multiline = true;
            this.exportHelperText.Name = "exportHelperText";
            this.exportHelperText.ReadOnly = true;
            this.exportHelperText.Size = new System.Drawing.Size(545, 150);
            this.exportHelperText.TabIndex = 101;
            this.exportHelperText.TabStop = false;
            // 
            // FormHubAndSpokeCatalogConfiguration
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.exportHelperText);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.lastExportDate);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.enableHubProducts);
            this.Controls.Add(this.enableHubProductsLabel);
            this.Controls.Add(this.includeHubPrices);
            this.Controls.Add(this.includeHubPricesLabel);
            this.Controls.Add(this.loadButton);
            this.Controls.Add(this.lastLoadDate);
            this.Controls.Add(this.HorizLine);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.label2);
            this.MessageTextKey = "Setup.HubAndSpoke.CatalogConfig";
            this.Name = "FormHubAndSpokeCatalogConfiguration";
            this.Text = "Setup.HubAndSpoke.CatalogConfig";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.HorizLine, 0);
            this.Controls.SetChildIndex(this.lastLoadDate, 0);
            this.Controls.SetChildIndex(this.loadButton, 0);
            this.Controls.SetChildIndex(this.includeHubPricesLabel, 0);
            this.Controls.SetChildIndex(this.includeHubPrices, 0);
            this.Controls.SetChildIndex(this.enableHubProductsLabel, 0);
            this.Controls.SetChildIndex(this.enableHubProducts, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.lastExportDate, 0);
            this.Controls.SetChildIndex(this.exportButton, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.exportHelperText, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.Container components = null;
        private BorderPanel panelMain;
        private bool formUpdated;
        private System.Windows.Forms.Label label2;
        private BorderPanel borderPanel1;
        private BorderPanel borderPanel2;
        private TransparentLabel lastLoadDate;
        private BorderPanel HorizLine;
        private TransparentLabel lastExportDate;
        private ImageButton loadButton;
        private ImageButton exportButton;
        private TransparentLabel includeHubPricesLabel;
        private TransparentLabel enableHubProductsLabel;
        private TransparentLabel transparentLabel1;
        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel3;
        private TransparentLabel transparentLabel4;
        private TextBox exportHelperText;
        private ImageToggleButton enableHubProducts;
        /// <summary>
        /// Rebuilt on each activation; both lists are cleared first so repeated activations do not
        /// add the same controls twice.
        /// </summary>
        private ArrayList labelControls = new ArrayList();
        private ArrayList dataControls = new ArrayList();
        private ImageToggleButton includeHubPrices;

        private IMediaSupport databaseAccessor = MediaSupport.Instance;



        /// <summary>
        /// The action button is always shown, using the done graphic with the save text.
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

        /// <summary>
        /// Returns true when formUpdated is set or either toggle differs from the controller's
        /// stored value; e.g. enableHubProducts checked while GetProductEnablerStatus returns false
        /// gives true. formUpdated is reset, so the flag alone triggers only one prompt.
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
        public void KioskViewActivated()
        {
            // clear contents of the arrays
            labelControls.Clear();
            // Must run before the Add calls below, or each activation would append duplicates.
            dataControls.Clear();

            // get references to the labels and data controls on this form
            labelControls.Add(lastLoadDate);
            dataControls.Add(enableHubProducts);
            labelControls.Add(lastExportDate);
            dataControls.Add(includeHubPrices);
            dataControls.Add(loadButton);
            dataControls.Add(exportButton);

            //disable export controls, if necessary
            if (EnablerManager.IsDeviceEnabled("Satellite"))
            {
                UnhideExportControls();
                // The export date is fetched only when the export controls are shown.
                lastExportDate.Text = MyController.GetLastExportDate();
            }
            else
            {
                // Only export controls are switched here; the import controls keep whatever
                // visibility they already have.
                HideExportControls();
            }

            exportHelperText.Text = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.ExportHelper");

            // Toggles are loaded from the stored values, so CheckForChanges reports false right
            // after activation until the user changes one.
            enableHubProducts.Checked = MyController.GetProductEnablerStatus();
            includeHubPrices.Checked = MyController.GetIncludeStatus();
            lastLoadDate.Text = MyController.GetLastLoadDate();

            // Both folders are set on every activation, after the values are read.
            MyController.SetOutputFolder();
            MyController.SetImportFolder();

            // Shown only after every field has been filled.
            Visible = true;
        }

        private bool CheckForChanges()
        {
            //if productEnabler || includeHubPrices has changed, return true
            if ((enableHubProducts.Checked != MyController.GetProductEnablerStatus()) || (includeHubPrices.Checked != MyController.GetIncludeStatus()))
            {
                return true;
            }
            return false;
        }

        private void HideImportControls()
        {
            enableHubProducts.Hide();
            enableHubProductsLabel.Hide();
            includeHubPrices.Hide();
            includeHubPricesLabel.Hide();
            lastLoadDate.Hide();
            transparentLabel3.Hide();
            loadButton.Hide();
            transparentLabel1.Hide();
            
        }

        /// <summary>
        /// Hides the same five controls that UnhideExportControls shows.
        /// </summary>
        private void HideExportControls()
        {
            exportButton.Hide();
            transparentLabel4.Hide();
            transparentLabel2.Hide();
            lastExportDate.Hide();

            exportHelperText.Hide();
        }

        private void UnhideImportControls()
        {
            enableHubProducts.Show();
            enableHubProductsLabel.Show();
            includeHubPrices.Show();
            includeHubPricesLabel.Show();
            lastLoadDate.Show();
            transparentLabel3.Show();
            loadButton.Show();
            transparentLabel1.Show();
        }

        private void UnhideExportControls()
        {
            exportButton.Show();
            transparentLabel4.Show();
            transparentLabel2.Show();
            lastExportDate.Show();
            exportHelperText.Show();
        }

        private void loadButton_Click(object sender, EventArgs e)
        {
            ImportDialog();
        }
        private void exportButton_Click(object sender, EventArgs e)
        {
            CatalogDialogWindow();
        }
        /// <summary>
        /// Runs the export synchronously on the calling thread, with a wait dialog up meanwhile.
        /// </summary>
        private void CatalogDialogWindow()
        {
            HcmErrorCode currentError = HcmErrorCode.pending;
            KioskMessageBox dlg;

            PleaseWaitDialog waitMessage = new PleaseWaitDialog();
            waitMessage.SetLabelText("Dialog.PleaseWait");
            waitMessage.SetLabelFontCategory(TextCategory.DialogConfirmCancel);
            waitMessage.Visible = true;
            // Update forces the wait dialog to paint before the blocking ExportCatalog call;
            // otherwise it may not appear until the call returns.
            waitMessage.Update();
            currentError = MyController.ExportCatalog();

            // Only success goes to the question dialog; every other code, pending included, shows
            // an alert whose text key comes from GetErrorText and is resolved by GetTextString.
            if (currentError == HcmErrorCode.success)
            {
                waitMessage.Visible = false;
                waitMessage.Dispose();
                waitMessage = null;

                //Create a dialog box for success
                dlg = new KioskMessageBox();
                SuccessfulExportDialog(dlg, currentError);
            }
            else
            {
                waitMessage.Visible = false;
                waitMessage.Dispose();
                waitMessage = null;

                dlg = new KioskMessageBox();

                //Create a dialog box for error message
                dlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString(MyController.GetErrorText(currentError));
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ShowDialog();
                ((Component)dlg).Dispose();
                dlg = null;
            }

        }

        /// <summary>
        /// The message key is built by appending the enum name, e.g. HcmErrorCode.success gives
        /// "Setup.HubAndSpoke.CatalogConfig.Exportsuccess". The export date label is refreshed
        /// before the dialog blocks.
        /// </summary>
        private void SuccessfulExportDialog(KioskMessageBox _dlg, HcmErrorCode _catalogStatus)
        {
            //Create a dialog box for success
            _dlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.Export" + _catalogStatus);
            lastExportDate.Text = MyController.GetLastExportDate();

            _dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            _dlg.LabelDatabaseKeys = "FormInputSelect.CDLabel,Common.Cancel";
            _dlg.ButtonDatabaseKeys = "FormOutputProgress.SmallYellowCD,Common.SmallRedCancel";
            _dlg.ShowDialog();

            // Button 0 is the CD choice; the destination must be set to CD before SaveTo runs.
            // Cancel does nothing.
            if (_dlg.ButtonPressed == 0)
            {
                MyController.SetDestinationMediaChoiceCD();
                MyController.SaveTo();
            }
        }

        /// <summary>
        /// Asks whether to import from CD; any other button leaves everything unchanged.
        /// </summary>
        private void ImportDialog()
        {
            KioskMessageBox dlg = new KioskMessageBox();

            dlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.ImportChoice");
            dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            dlg.LabelDatabaseKeys = "FormInputSelect.CDLabel,Common.Cancel";
            dlg.ButtonDatabaseKeys = "FormOutputProgress.SmallYellowCD,Common.SmallRedCancel";
            dlg.ShowDialog();

            if (dlg.ButtonPressed == 0)
            {
                // Pushes on-screen toggle changes to the controller before Import, so the import
                // runs with the settings the user sees; nothing is written when they already
                // match.
                if (CheckForChanges())
                {
                    MyController.ChangeProductEnablerStatus(enableHubProducts.Checked);
                    MyController.ChangeIncludeStatus(includeHubPrices.Checked);
                }
                MyController.Import();
            }
        }

        /// <summary>
        /// Operations the form relies on: reading and writing the two flags and dates, folder and
        /// destination setup, export, import and mapping an error code to a text key.
        /// </summary>
        public interface IController
        {
            HcmErrorCode LoadCatalog();
            HcmErrorCode ExportCatalog();

            bool GetIncludeStatus();
            bool GetProductEnablerStatus();
            string GetLastLoadDate();
            string GetLastExportDate();

            void ChangeIncludeStatus(bool status);
            void ChangeProductEnablerStatus(bool status);

            void SetOutputFolder();
            void SaveTo();
            void SetDestinationMediaChoiceCD();
            void SetImportFolder();
            void Import();

            string GetErrorText(HcmErrorCode currentError);

            HcmErrorCode CatalogVersionCheck(out bool versionOlder);
        }

    }
}
