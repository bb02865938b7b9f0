/*
 * Admin setup screen for backing up and restoring settings, either to CD or to a safe area; it
 * holds no settings logic itself and forwards each button press to a controller through
 * IController. When the view is activated it sets up the controller first, then resets the screen:
 * Save becomes a Done button, Cancel is hidden, and the personality option is selected. Two toggle
 * buttons act as a radio pair, and their state picks what a CD restore loads. The restore and
 * option controls follow the base class's ActionEnabled flag; the backup buttons do not.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.DPS.Admin;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;


namespace Velneto.DPS.Admin.SystemConfig
{
    public class FormSetupSaveLoadSettings : FormSetupBase, IKioskViewTransition
    {
        #region Controller Interface
        // Put a public interface defining methods the controller can call here.
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm();
            void CancelBtnClicked();
            void SaveBtnClicked();
            void BackupButtonClicked();
            void RestoreButtonClicked( bool personalityCD );
            void BackupToSafeAreaButtonClicked();
            bool SettingsToRestoreFromSafeAreaExist();
            void RestoreFromSafeAreaButtonClicked();
        }
        // private property to return IController instead of IViewController
        private IController MyController
        {
            // The "as" cast gives null when the assigned controller does not implement
            // IController, and every handler below would then throw NullReferenceException.
            get { return Controller as IController; }
        }
        #endregion
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        private ImageButton btnBackupToCD;
        private ImageButton btnRestoreFromCD;
        private TransparentLabel lblPersonalityCD;
        /// <summary>
        /// Paired with btnPersonalityCD; the two click handlers keep exactly one of them checked.
        /// </summary>
        private ImageToggleButton btnAllSettings;
        private TransparentLabel lblConfigSettings;
        private ImageButton btnBackupToSafeArea;
        private ImageButton btnRestoreFromSafeArea;
        private BorderPanel borderPanel2;
        private BorderPanel borderPanel1;
        private ImageToggleButton btnPersonalityCD;


        public FormSetupSaveLoadSettings( ViewSettings viewSettings )
        : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupSaveLoadSettings");
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        // ************************************************************************
        // InitializeComponent
        // ************************************************************************
        private void InitializeComponent()
        {
            this.btnBackupToCD = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnRestoreFromCD = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblPersonalityCD = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnAllSettings = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnPersonalityCD = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblConfigSettings = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnBackupToSafeArea = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnRestoreFromSafeArea = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "Setup.SaveLoadSettings.lblTitle";
            this.lblTitle.TextDatabaseKey = "Setup.SaveLoadSettings.lblTitle";
            // 
            // btnBackupToCD
            // 
            this.btnBackupToCD.DatabaseKey = "Setup.Common.btnButton";
            this.btnBackupToCD.FontCategory = TextCategory.AdminSmall;
            this.btnBackupToCD.Hilighted = false;
            this.btnBackupToCD.IdentifierForControl = null;
            this.btnBackupToCD.Location = new System.Drawing.Point(61, 90);
            this.btnBackupToCD.Name = "btnBackupToCD";
            this.btnBackupToCD.SecureLogging = false;
            this.btnBackupToCD.Size = new System.Drawing.Size(139, 56);
            this.btnBackupToCD.StaticContentControl = true;
            this.btnBackupToCD.TabIndex = 191;
            this.btnBackupToCD.Text = null;
            this.btnBackupToCD.TextAlignLocked = false;
            this.btnBackupToCD.TextColorKey = null;
            this.btnBackupToCD.TextDatabaseKey = "FormSystemConfig.Backup";
            this.btnBackupToCD.TextFontCategory = TextCategory.AdminSmall;
            this.btnBackupToCD.TextMargin = 0;
            this.btnBackupToCD.TextOpacity = 255;
            this.btnBackupToCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnBackupToCD.TextUseParentText = false;
            this.btnBackupToCD.Trimming = System.Drawing.StringTrimming.Word;
            this.btnBackupToCD.Click += new System.EventHandler(this.btnBackupToCD_Click);
            // 
            // btnRestoreFromCD
            // 
            this.btnRestoreFromCD.DatabaseKey = "Setup.Common.btnButton";
            this.btnRestoreFromCD.FontCategory = TextCategory.AdminSmall;
            this.btnRestoreFromCD.Hilighted = false;
            this.btnRestoreFromCD.IdentifierForControl = null;
            this.btnRestoreFromCD.Location = new System.Drawing.Point(61, 165);
            this.btnRestoreFromCD.Name = "btnRestoreFromCD";
            this.btnRestoreFromCD.SecureLogging = false;
            this.btnRestoreFromCD.Size = new System.Drawing.Size(139, 56);
            this.btnRestoreFromCD.StaticContentControl = true;
            this.btnRestoreFromCD.TabIndex = 192;
            this.btnRestoreFromCD.Text = null;
            this.btnRestoreFromCD.TextAlignLocked = false;
            this.btnRestoreFromCD.TextColorKey = null;
            this.btnRestoreFromCD.TextDatabaseKey = "FormSystemConfig.Restore";
            this.btnRestoreFromCD.TextFontCategory = TextCategory.AdminSmall;
            this.btnRestoreFromCD.TextMargin = 0;
            this.btnRestoreFromCD.TextOpacity = 255;
            this.btnRestoreFromCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRestoreFromCD.TextUseParentText = false;
            this.btnRestoreFromCD.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRestoreFromCD.Click += new System.EventHandler(this.btnRestoreFromCD_Click);
            // 
            // lblPersonalityCD
            // 
            this.lblPersonalityCD.DatabaseKey = "FormBackupRestore.RestorePersonalityMsg";
            this.lblPersonalityCD.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPersonalityCD.FontCategory = TextCategory.ControlText;
            this.lblPersonalityCD.ForeColor = System.Drawing.Color.White;
            this.lblPersonalityCD.IdentifierForControl = null;
            this.lblPersonalityCD.Location = new System.Drawing.Point(161, 310);
            this.lblPersonalityCD.Name = "lblPersonalityCD";
            this.lblPersonalityCD.Size = new System.Drawing.Size(329, 48);
            this.lblPersonalityCD.StaticContentControl = true;
            this.lblPersonalityCD.TabIndex = 318;
            this.lblPersonalityCD.Text = "Load Personality";
            this.lblPersonalityCD.TextAlignLocked = false;
            this.lblPersonalityCD.TextColorKey = null;
            this.lblPersonalityCD.TextDatabaseKey = "FormBackupRestore.RestorePersonalityMsg";
            this.lblPersonalityCD.TextFontCategory = TextCategory.ControlText;
            this.lblPersonalityCD.TextMargin = 0;
            this.lblPersonalityCD.TextOpacity = 255;
            this.lblPersonalityCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPersonalityCD.TextUseParentText = true;
            this.lblPersonalityCD.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnAllSettings
            // 
            this.btnAllSettings.Checked = false;
            this.btnAllSettings.DatabaseKey = "CommonForm.radioButton";
            this.btnAllSettings.FontCategory = TextCategory.AdminButtonLabel;
            this.btnAllSettings.Hilighted = false;
            this.btnAllSettings.IdentifierForControl = null;
            this.btnAllSettings.Location = new System.Drawing.Point(95, 234);
            this.btnAllSettings.Name = "btnAllSettings";
            this.btnAllSettings.SecureLogging = false;
            this.btnAllSettings.Size = new System.Drawing.Size(50, 50);
            this.btnAllSettings.StaticContentControl = true;
            this.btnAllSettings.TabIndex = 320;
            this.btnAllSettings.Tag = "DHCP";
            this.btnAllSettings.Text = null;
            this.btnAllSettings.TextAlignLocked = false;
            this.btnAllSettings.TextColorKey = null;
            this.btnAllSettings.TextDatabaseKey = null;
            this.btnAllSettings.TextFontCategory = TextCategory.AdminButtonLabel;
            this.btnAllSettings.TextMargin = 0;
            this.btnAllSettings.TextOpacity = 255;
            this.btnAllSettings.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnAllSettings.TextUseParentText = false;
            this.btnAllSettings.Trimming = System.Drawing.StringTrimming.Word;
            this.btnAllSettings.Click += new System.EventHandler(this.btnAllSettings_Click);
            // 
            // btnPersonalityCD
            // 
            this.btnPersonalityCD.Checked = false;
            this.btnPersonalityCD.DatabaseKey = "CommonForm.radioButton";
            this.btnPersonalityCD.FontCategory = TextCategory.AdminButtonLabel;
            this.btnPersonalityCD.Hilighted = false;
            this.btnPersonalityCD.IdentifierForControl = null;
            this.btnPersonalityCD.Location = new System.Drawing.Point(95, 295);
            this.btnPersonalityCD.Name = "btnPersonalityCD";
            this.btnPersonalityCD.SecureLogging = false;
            this.btnPersonalityCD.Size = new System.Drawing.Size(50, 50);
            this.btnPersonalityCD.StaticContentControl = true;
            this.btnPersonalityCD.TabIndex = 321;
            this.btnPersonalityCD.Tag = "DHCP";
            this.btnPersonalityCD.Text = null;
            this.btnPersonalityCD.TextAlignLocked = false;
            this.btnPersonalityCD.TextColorKey = null;
            this.btnPersonalityCD.TextDatabaseKey = null;
            this.btnPersonalityCD.TextFontCategory = TextCategory.AdminButtonLabel;
            this.btnPersonalityCD.TextMargin = 0;
            this.btnPersonalityCD.TextOpacity = 255;
            this.btnPersonalityCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPersonalityCD.TextUseParentText = false;
            this.btnPersonalityCD.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPersonalityCD.Click += new System.EventHandler(this.btnPersonalityCD_Click);
            // 
            // lblConfigSettings
            // 
            this.lblConfigSettings.DatabaseKey = "FormBackupRestore.ConfigSettings";
            this.lblConfigSettings.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConfigSettings.FontCategory = TextCategory.ControlText;
            this.lblConfigSettings.ForeColor = System.Drawing.Color.White;
            this.lblConfigSettings.IdentifierForControl = null;
            this.lblConfigSettings.Location = new System.Drawing.Point(161, 249);
            this.lblConfigSettings.Name = "lblConfigSettings";
            this.lblConfigSettings.Size = new System.Drawing.Size(329, 49);
            this.lblConfigSettings.StaticContentControl = true;
            this.lblConfigSettings.TabIndex = 322;
            this.lblConfigSettings.Text = "Load Personality";
            this.lblConfigSettings.TextAlignLocked = false;
            this.lblConfigSettings.TextColorKey = null;
            this.lblConfigSettings.TextDatabaseKey = "FormBackupRestore.ConfigSettings";
            this.lblConfigSettings.TextFontCategory = TextCategory.ControlText;
            this.lblConfigSettings.TextMargin = 0;
            this.lblConfigSettings.TextOpacity = 255;
            this.lblConfigSettings.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblConfigSettings.TextUseParentText = true;
            this.lblConfigSettings.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnBackupToSafeArea
            // 
            this.btnBackupToSafeArea.DatabaseKey = "Setup.Common.btnButton";
            this.btnBackupToSafeArea.FontCategory = TextCategory.AdminSmall;
            this.btnBackupToSafeArea.Hilighted = false;
            this.btnBackupToSafeArea.IdentifierForControl = null;
            this.btnBackupToSafeArea.Location = new System.Drawing.Point(559, 90);
            this.btnBackupToSafeArea.Name = "btnBackupToSafeArea";
            this.btnBackupToSafeArea.SecureLogging = false;
            this.btnBackupToSafeArea.Size = new System.Drawing.Size(139, 56);
            this.btnBackupToSafeArea.StaticContentControl = true;
            this.btnBackupToSafeArea.TabIndex = 323;
            this.btnBackupToSafeArea.Text = null;
            this.btnBackupToSafeArea.TextAlignLocked = false;
            this.btnBackupToSafeArea.TextColorKey = null;
            this.btnBackupToSafeArea.TextDatabaseKey = "FormSystemConfig.BackupToSafeArea";
            this.btnBackupToSafeArea.TextFontCategory = TextCategory.AdminSmall;
            this.btnBackupToSafeArea.TextMargin = 0;
            this.btnBackupToSafeArea.TextOpacity = 255;
            this.btnBackupToSafeArea.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnBackupToSafeArea.TextUseParentText = false;
            this.btnBackupToSafeArea.Trimming = System.Drawing.StringTrimming.Word;
            this.btnBackupToSafeArea.Click += new System.EventHandler(this.btnBackupToSafeArea_Click);
            // 
            // btnRestoreFromSafeArea
            // 
            this.btnRestoreFromSafeArea.DatabaseKey = "Setup.Common.btnButton";
            this.btnRestoreFromSafeArea.FontCategory = TextCategory.AdminSmall;
            this.btnRestoreFromSafeArea.Hilighted = false;
            this.btnRestoreFromSafeArea.IdentifierForControl = null;
            this.btnRestoreFromSafeArea.Location = new System.Drawing.Point(559, 167);
            this.btnRestoreFromSafeArea.Name = "btnRestoreFromSafeArea";
            this.btnRestoreFromSafeArea.SecureLogging = false;
            this.btnRestoreFromSafeArea.Size = new System.Drawing.Size(139, 56);
            this.btnRestoreFromSafeArea.StaticContentControl = true;
            this.btnRestoreFromSafeArea.TabIndex = 324;
            this.btnRestoreFromSafeArea.Text = null;
            this.btnRestoreFromSafeArea.TextAlignLocked = false;
            this.btnRestoreFromSafeArea.TextColorKey = null;
            this.btnRestoreFromSafeArea.TextDatabaseKey = "FormSystemConfig.RestoreFromSafeArea";
            this.btnRestoreFromSafeArea.TextFontCategory = TextCategory.AdminSmall;
            this.btnRestoreFromSafeArea.TextMargin = 0;
            this.btnRestoreFromSafeArea.TextOpacity = 255;
            this.btnRestoreFromSafeArea.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRestoreFromSafeArea.TextUseParentText = false;
            this.btnRestoreFromSafeArea.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRestoreFromSafeArea.Click += new System.EventHandler(this.btnRestoreFromSafeArea_Click);
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.borderPanel2.Location = new System.Drawing.Point(532, 68);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(458, 188);
            this.borderPanel2.TabIndex = 393;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.borderPanel1.Location = new System.Drawing.Point(32, 68);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(458, 301);
            this.borderPanel1.TabIndex = 394;
            // 
            // FormSetupSaveLoadSettings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnBackupToCD);
            this.Controls.Add(this.btnPersonalityCD);
            this.Controls.Add(this.btnAllSettings);
            this.Controls.Add(this.btnRestoreFromCD);
            this.Controls.Add(this.lblConfigSettings);
            this.Controls.Add(this.lblPersonalityCD);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.btnRestoreFromSafeArea);
            this.Controls.Add(this.btnBackupToSafeArea);
            this.Controls.Add(this.borderPanel2);
            this.Name = "FormSetupSaveLoadSettings";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.btnBackupToSafeArea, 0);
            this.Controls.SetChildIndex(this.btnRestoreFromSafeArea, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.lblPersonalityCD, 0);
            this.Controls.SetChildIndex(this.lblConfigSettings, 0);
            this.Controls.SetChildIndex(this.btnRestoreFromCD, 0);
            this.Controls.SetChildIndex(this.btnAllSettings, 0);
            this.Controls.SetChildIndex(this.btnPersonalityCD, 0);
            this.Controls.SetChildIndex(this.btnBackupToCD, 0);
            this.ResumeLayout(false);

        }
        #region IKioskViewTransition Members


        public void KioskViewActivated()
        {
            // Runs before the safe-area query below, so the controller is entered before it is
            // asked anything.
            MyController.EnteringForm();

            btnSave.Enabled = true;
            // Cancel is hidden below, so the single remaining Save button is relabelled as Done.
            lblSave.TextDatabaseKey = "Common.Done";

            btnCancel.Hide();
            lblCancel.Hide();
            rule.Hide();


            // The choice is reset on every activation, so restore from CD defaults to personality
            // only.
            btnAllSettings.Checked = false;
            btnPersonalityCD.Checked = true;

            // The restore button is shown only when the controller reports saved settings in the
            // safe area.
            btnRestoreFromSafeArea.Visible = MyController.SettingsToRestoreFromSafeAreaExist();

            // ActionEnabled gates only the restore buttons and the option toggles; both backup
            // buttons stay enabled.
            btnRestoreFromCD.Enabled = ActionEnabled;
            btnRestoreFromSafeArea.Enabled = ActionEnabled;
            btnAllSettings.Enabled = ActionEnabled;
            btnPersonalityCD.Enabled = ActionEnabled;

        }

        #endregion


        protected override void btnSave_Click( object sender, System.EventArgs e )
        {
            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click( object sender, System.EventArgs e )
        {
            MyController.CancelBtnClicked();
        }

        private void btnBackupToCD_Click( object sender, System.EventArgs e )
        {
            MyController.BackupButtonClicked();
        }

        private void btnRestoreFromCD_Click( object sender, System.EventArgs e )
        {
            // Passes true when personality only is chosen and false when all settings is chosen.
            MyController.RestoreButtonClicked(btnPersonalityCD.Checked );
        }

        /// <summary>
        /// Sets both toggles explicitly, so clicking an already checked option leaves the pair
        /// unchanged.
        /// </summary>
        private void btnAllSettings_Click( object sender, System.EventArgs e )
        {
            btnPersonalityCD.Checked = false;
            btnAllSettings.Checked = true;
        }

        private void btnPersonalityCD_Click( object sender, System.EventArgs e )
        {
            btnPersonalityCD.Checked = true;
            btnAllSettings.Checked = false;
        }

        private void btnBackupToSafeArea_Click( object sender, System.EventArgs e )
        {
            MyController.BackupToSafeAreaButtonClicked();
        }

        private void btnRestoreFromSafeArea_Click( object sender, System.EventArgs e )
        {
            MyController.RestoreFromSafeAreaButtonClicked();
        }
    }
}
