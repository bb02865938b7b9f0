/*
 * A kiosk setup screen for loading and exporting a hub catalog and for setting two toggles,
 * include hub prices and enable hub products. When the view is activated, it reads the toggle
 * states and the last load and export dates from the controller. It shows the export controls only
 * when the "Satellite" device is enabled, then sets the output and import folders. Export runs the
 * controller's ExportCatalog behind a please-wait dialog, then offers a CD save or shows an error.
 * Import asks for the CD, pushes any changed toggles to the controller, then calls Import. Save
 * pushes both toggles, then lets the base run the transition.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.HubCatalogManagement;
using Velneto.PM.Views;
using Velneto.PM.Views.HubAndSpoke;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.HubAndSpokeXL
{
    public class FormHubAndSpokeCatalogConfigurationXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        private System.ComponentModel.Container components = null;
        private ImageButtonWithLabel includeHubPrices;
        private ImageButtonWithLabel enableHubProducts;
        private ImageButtonWithLabel exportButton;

        private ArrayList labelControls = new ArrayList();
        private ArrayList dataControls = new ArrayList();
        private IMediaSupport databaseAccessor = MediaSupport.Instance;
        private ImageButtonWithLabel loadButton;
        /// <summary>
        /// Once PromptForVerify reports a change, it clears this flag. After that, later checks
        /// depend only on the toggles.
        /// </summary>
        private bool formUpdated = false;
        private BorderPanel borderPanel1;
        private TransparentLabel transparentLabel4;
        private TransparentLabel transparentLabel3;
        private TextBox lastLoadDate;
        private TextBox lastExportDate;
        private TextBox exportHelperText;

        public FormHubAndSpokeCatalogConfigurationXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            ButtonPlatformVisible = true;

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 'as' cast yields null when the attached controller does not implement this
        /// interface. Every member below relies on the base having assigned one that does.
        /// </summary>
        private FormHubAndSpokeCatalogConfiguration.IController MyController
        {
            get
            {
                return this.Controller as FormHubAndSpokeCatalogConfiguration.IController;
            }
        }

        /// <summary>
        /// Both toggles are written to the controller before base.HandleAction. The transition it
        /// triggers therefore sees the user's current choices.
        /// </summary>
        public override void HandleAction()
        {
            // When the next transition is executed, check to see if the user has set the includeHubPrices toggle.
            MyController.ChangeProductEnablerStatus(this.enableHubProducts.Checked);
            MyController.ChangeIncludeStatus(this.includeHubPrices.Checked);

            // Call this to invoke the next transition.
            base.HandleAction();
        }

        /// <summary>
        /// True when either toggle differs from the value stored in the controller. For example,
        /// enableHubProducts checked while GetProductEnablerStatus returns false gives true,
        /// whatever includeHubPrices holds.
        /// </summary>
        private bool CheckForChanges()
        {
            // checks if a change has been made to the controls
            if ((this.enableHubProducts.Checked != MyController.GetProductEnablerStatus()) || 
                (this.includeHubPrices.Checked != MyController.GetIncludeStatus()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if formUpdated was set or a toggle is unsaved. In either case it resets
        /// formUpdated before returning.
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Each SetChildIndex(..., 0) below moves that control to the front of the z-order in turn.
        /// As a result, exportHelperText, the last one moved, ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.includeHubPrices = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.enableHubProducts = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.exportButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.loadButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lastLoadDate = new System.Windows.Forms.TextBox();
            this.lastExportDate = new System.Windows.Forms.TextBox();
            this.exportHelperText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // includeHubPrices
            // 
            this.includeHubPrices.ButtonClickTogglesHighlight = true;
            this.includeHubPrices.ButtonSize = new System.Drawing.Size(79, 79);
            this.includeHubPrices.Checked = false;
            this.includeHubPrices.DatabaseKey = "Common.CheckBox";
            this.includeHubPrices.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.includeHubPrices.Hilighted = false;
            this.includeHubPrices.IdentifierForControl = null;
            this.includeHubPrices.Location = new System.Drawing.Point(189, 356);
            this.includeHubPrices.Name = "includeHubPrices";
            this.includeHubPrices.SecureLogging = false;
            this.includeHubPrices.Size = new System.Drawing.Size(578, 65);
            this.includeHubPrices.StaticContentControl = true;
            this.includeHubPrices.TabIndex = 86;
            this.includeHubPrices.Text = null;
            this.includeHubPrices.TextAlignLocked = false;
            this.includeHubPrices.TextColorKey = null;
            this.includeHubPrices.TextDatabaseKey = "Setup.HubAndSpoke.IncludeHubPrices";
            this.includeHubPrices.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.includeHubPrices.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.includeHubPrices.TextMargin = 6;
            this.includeHubPrices.TextOpacity = 255;
            this.includeHubPrices.TextTrimming = System.Drawing.StringTrimming.Word;
            this.includeHubPrices.TextUseParentText = false;
            this.includeHubPrices.Trimming = System.Drawing.StringTrimming.Word;
            this.includeHubPrices.UseVisualStyleBackColor = true;
            // 
            // enableHubProducts
            // 
            this.enableHubProducts.ButtonClickTogglesHighlight = true;
            this.enableHubProducts.ButtonSize = new System.Drawing.Size(79, 79);
            this.enableHubProducts.Checked = false;
            this.enableHubProducts.DatabaseKey = "Common.CheckBox";
            this.enableHubProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.enableHubProducts.Hilighted = false;
            this.enableHubProducts.IdentifierForControl = null;
            this.enableHubProducts.Location = new System.Drawing.Point(189, 476);
            this.enableHubProducts.Name = "enableHubProducts";
            this.enableHubProducts.SecureLogging = false;
            this.enableHubProducts.Size = new System.Drawing.Size(578, 65);
            this.enableHubProducts.StaticContentControl = true;
            this.enableHubProducts.TabIndex = 89;
            this.enableHubProducts.Text = "setting1TogBtn";
            this.enableHubProducts.TextAlignLocked = false;
            this.enableHubProducts.TextColorKey = null;
            this.enableHubProducts.TextDatabaseKey = "Setup.HubAndSpoke.EnableHubProducts";
            this.enableHubProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.enableHubProducts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.enableHubProducts.TextMargin = 6;
            this.enableHubProducts.TextOpacity = 255;
            this.enableHubProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableHubProducts.TextUseParentText = false;
            this.enableHubProducts.Trimming = System.Drawing.StringTrimming.Word;
            this.enableHubProducts.UseVisualStyleBackColor = true;
            // 
            // exportButton
            // 
            this.exportButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.exportButton.Checked = false;
            this.exportButton.DatabaseKey = "FormPrintReleaseSetup.AdvancedOptions";
            this.exportButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.exportButton.Hilighted = false;
            this.exportButton.IdentifierForControl = null;
            this.exportButton.Location = new System.Drawing.Point(171, 668);
            this.exportButton.Name = "exportButton";
            this.exportButton.SecureLogging = false;
            this.exportButton.Size = new System.Drawing.Size(100, 143);
            this.exportButton.StaticContentControl = true;
            this.exportButton.TabIndex = 92;
            this.exportButton.Text = "Underneath";
            this.exportButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.exportButton.TextAlignLocked = false;
            this.exportButton.TextColorKey = null;
            this.exportButton.TextDatabaseKey = "Setup.HubAndSpoke.ExportCatalog";
            this.exportButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.exportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.exportButton.TextMargin = 0;
            this.exportButton.TextOpacity = 255;
            this.exportButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.exportButton.TextUseParentText = true;
            this.exportButton.Trimming = System.Drawing.StringTrimming.Word;
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // loadButton
            // 
            this.loadButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.loadButton.Checked = false;
            this.loadButton.DatabaseKey = "Setup.HardDriveLocation";
            this.loadButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.loadButton.Hilighted = false;
            this.loadButton.IdentifierForControl = null;
            this.loadButton.Location = new System.Drawing.Point(171, 156);
            this.loadButton.Name = "loadButton";
            this.loadButton.SecureLogging = false;
            this.loadButton.Size = new System.Drawing.Size(100, 143);
            this.loadButton.StaticContentControl = true;
            this.loadButton.TabIndex = 94;
            this.loadButton.Text = "Underneath";
            this.loadButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.loadButton.TextAlignLocked = false;
            this.loadButton.TextColorKey = null;
            this.loadButton.TextDatabaseKey = "Setup.HubAndSpoke.LoadCatalog";
            this.loadButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.loadButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.loadButton.TextMargin = 0;
            this.loadButton.TextOpacity = 255;
            this.loadButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.loadButton.TextUseParentText = true;
            this.loadButton.Trimming = System.Drawing.StringTrimming.Word;
            this.loadButton.UseVisualStyleBackColor = true;
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(123, 596);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(800, 3);
            this.borderPanel1.TabIndex = 95;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "Setup.HubAndSpoke.LastExportTime";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(915, 643);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(358, 42);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 97;
            this.transparentLabel4.Text = "label";
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "Setup.HubAndSpoke.LastExportTime";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "Setup.HubAndSpoke.LastLoadTime";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(915, 132);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(358, 42);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 96;
            this.transparentLabel3.Text = "label";
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "Setup.HubAndSpoke.LastLoadTime";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Exception;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lastLoadDate
            // 
            this.lastLoadDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lastLoadDate.Location = new System.Drawing.Point(915, 177);
            this.lastLoadDate.MaxLength = 24;
            this.lastLoadDate.Multiline = true;
            this.lastLoadDate.Name = "lastLoadDate";
            this.lastLoadDate.ReadOnly = true;
            this.lastLoadDate.Size = new System.Drawing.Size(358, 40);
            this.lastLoadDate.TabIndex = 98;
            this.lastLoadDate.Text = "label";
            // 
            // lastExportDate
            // 
            this.lastExportDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lastExportDate.Location = new System.Drawing.Point(915, 685);
            this.lastExportDate.MaxLength = 24;
            this.lastExportDate.Multiline = true;
            this.lastExportDate.Name = "lastExportDate";
            this.lastExportDate.ReadOnly = true;
            this.lastExportDate.Size = new System.Drawing.Size(358, 40);
            this.lastExportDate.TabIndex = 99;
            this.lastExportDate.Text = "label";
            // 
            // exportHelperText
            // 
            this.exportHelperText.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportHelperText.Location = new System.Drawing.Point(549, 795);
            this.exportHelperText.MaxLength = 140;
            this.exportHelperText.Multiline = true;
            this.exportHelperText.Name = "exportHelperText";
            this.exportHelperText.ReadOnly = true;
            this.exportHelperText.Size = new System.Drawing.Size(724, 157);
            this.exportHelperText.TabIndex = 100;
            this.exportHelperText.TabStop = false;
            // 
            // FormHubAndSpokeCatalogConfigurationXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.exportHelperText);
            this.Controls.Add(this.lastExportDate);
            this.Controls.Add(this.lastLoadDate);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.loadButton);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.enableHubProducts);
            this.Controls.Add(this.includeHubPrices);
            this.MessageTextKey = "Setup.HubAndSpoke.CatalogConfig";
            this.Name = "FormHubAndSpokeCatalogConfigurationXL";
            this.ScreenTitleTextKey = "Setup.HubAndSpoke.CatalogConfig";
            this.Text = "Setup.FormHubCatalogConfig";
            this.Controls.SetChildIndex(this.includeHubPrices, 0);
            this.Controls.SetChildIndex(this.enableHubProducts, 0);
            this.Controls.SetChildIndex(this.exportButton, 0);
            this.Controls.SetChildIndex(this.loadButton, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.lastLoadDate, 0);
            this.Controls.SetChildIndex(this.lastExportDate, 0);
            this.Controls.SetChildIndex(this.exportHelperText, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The action button is always visible, shows the Done graphic and is labelled Save. Its
        /// press reaches HandleAction.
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
        /// The lists are cleared before being refilled, so repeated activations do not stack
        /// duplicate entries. The import controls are never hidden here, and the toggles and load
        /// date are refreshed on every activation.
        /// </summary>
        public void KioskViewActivated()
        {
            labelControls.Clear();
            dataControls.Clear();

            labelControls.Add(lastLoadDate);
            labelControls.Add(lastExportDate);

            dataControls.Add(enableHubProducts);
            dataControls.Add(includeHubPrices);

            // The export date is fetched only when the device is enabled. Otherwise the export
            // controls are hidden and lastExportDate keeps whatever text it had.
            if(EnablerManager.IsDeviceEnabled("Satellite"))
            {
                UnhideExportControls();
                lastExportDate.Text = MyController.GetLastExportDate();
            }
            else
            {
                HideExportControls();
            }
            exportHelperText.Text = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.ExportHelper");

            enableHubProducts.Checked = MyController.GetProductEnablerStatus();
            includeHubPrices.Checked = MyController.GetIncludeStatus();
            lastLoadDate.Text = MyController.GetLastLoadDate();
            // Folder setup comes after the controller has been read for toggles and dates. Both
            // calls run whether or not export is shown.
            MyController.SetOutputFolder();
            MyController.SetImportFolder();
            Visible = true;
        }

        private void HideImportControls()
        {
            this.enableHubProducts.Hide();
            this.includeHubPrices.Hide();
            this.lastLoadDate.Hide();
            this.transparentLabel3.Hide();
            this.loadButton.Hide();
        }

        /// <summary>
        /// Hides the same four controls that UnhideExportControls shows. Keep the two sets matched
        /// when adding export controls.
        /// </summary>
        private void HideExportControls()
        {
            this.exportButton.Hide();
            this.transparentLabel4.Hide();
            this.lastExportDate.Hide();
            this.exportHelperText.Hide();
        }

        private void UnhideImportControls()
        {
            this.enableHubProducts.Show();
            this.includeHubPrices.Show();
            this.lastLoadDate.Show();
            this.transparentLabel3.Show();
            this.loadButton.Show();
        }

        private void UnhideExportControls()
        {
            this.exportButton.Show();
            this.transparentLabel4.Show();
            this.lastExportDate.Show();
            this.exportHelperText.Show();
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
        /// ExportCatalog runs synchronously on the UI thread while the please-wait dialog is up.
        /// Both branches hide and dispose that dialog before showing the result, so it never
        /// overlaps the message box.
        /// </summary>
        private void CatalogDialogWindow()
        {
            HcmErrorCode catalogStatus = HcmErrorCode.ERROR;
            KioskMessageBoxXL KioskDlg;
            PleaseWaitDialogXL pwd = new PleaseWaitDialogXL();
            pwd.SetLabelText("Dialog.PleaseWait");

            pwd.SetLabelFontCategory(TextCategory.Prompt);            

            pwd.Visible = true;
            // Forces the dialog to paint now, since the export call blocks the message loop until
            // it returns.
            pwd.Update();
            
            catalogStatus = MyController.ExportCatalog();

            if (HcmErrorCode.SUCCESS == catalogStatus)
            {
                pwd.Visible = false;
                pwd.Dispose();
                pwd = null;

                // success, full stop
                KioskDlg = new KioskMessageBoxXL();
                SuccessfulExportDialog(KioskDlg, catalogStatus);
            }
            else
            {
                pwd.Visible = false;
                pwd.Dispose();
                pwd = null;

                // failure...display and leave
                KioskDlg = new KioskMessageBoxXL();
                // The controller maps the status to a text key, and MediaSupport resolves that key
                // to the displayed message.
                KioskDlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString(this.MyController.GetErrorText(catalogStatus));
                KioskDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                KioskDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                KioskDlg.LabelDatabaseKeys = "Common.OK";
                KioskDlg.ShowDialog();
                KioskDlg.Dispose();
                KioskDlg = null;
            }
        }

        /// <summary>
        /// The message key is built from the status name. For example, SUCCESS gives
        /// "Setup.HubAndSpoke.CatalogConfig.ExportSUCCESS". The export date is refreshed before the
        /// dialog is shown, so it is current even if the user cancels.
        /// </summary>
        private void SuccessfulExportDialog(KioskMessageBoxXL _dlg, HcmErrorCode _catalogStatus)
        {
            // success
            _dlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.Export" + _catalogStatus.ToString());

            lastExportDate.Text = MyController.GetLastExportDate();

            _dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            _dlg.LabelDatabaseKeys = "FormInputSelect.CDLabel,Common.Cancel";
            _dlg.ButtonDatabaseKeys = "FormOutputProgress.SmallYellowCD,Common.SmallRedCancel";
            _dlg.ShowDialog();

            // Button 0 is the first entry of the comma lists, the CD button. The destination must
            // be set to CD before SaveTo; Cancel leaves the export where it is.
            if (0 == _dlg.ButtonPressed)
            {
                MyController.SetDestinationMediaChoiceCD();
                MyController.SaveTo();
            }
        }

        /// <summary>
        /// On the CD choice, changed toggles are written first so the controller holds them when
        /// Import runs. Import is called even when nothing changed, and Cancel does nothing.
        /// </summary>
        private void ImportDialog()
        {
            KioskMessageBoxXL KioskDlg = new KioskMessageBoxXL();

            KioskDlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.ImportChoice");

            KioskDlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            KioskDlg.LabelDatabaseKeys = "FormInputSelect.CDLabel,Common.Cancel";
            KioskDlg.ButtonDatabaseKeys = "FormOutputProgress.SmallYellowCD,Common.SmallRedCancel";
            KioskDlg.ShowDialog();

            if (0 == KioskDlg.ButtonPressed)
            {
                if (CheckForChanges())
                {
                    MyController.ChangeProductEnablerStatus(this.enableHubProducts.Checked);
                    MyController.ChangeIncludeStatus(this.includeHubPrices.Checked);
                }

                MyController.Import();
            }
            
        }
    }
}
