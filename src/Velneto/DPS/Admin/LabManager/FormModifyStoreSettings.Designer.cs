namespace Velneto.DPS.Admin.LabManager
{
    partial class FormModifyStoreSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.spnCtrlStartup = new Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl();
            this.spnCtrlEarlyPickup = new Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl();
            this.spnCtrlLastPickup = new Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl();
            this.lblStartupTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEarliestPickupTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblLatestPickupTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblMultiNextCutoff = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlMultiNextCutoff = new Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl();
            this.lblSameDayPickup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlSameDayPickup = new Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl();
            this.btnMonday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblMonday = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnTuesday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnWednesday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblThursday = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnThursday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblFriday = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFriday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblSaturday = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSaturday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblApply = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSunday = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSunday = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imgVertLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "LabManager.FormModifyStoreSettings.lblTitle";
            this.lblTitle.Text = "Modify Store Settings";
            this.lblTitle.TextDatabaseKey = "LabManager.FormModifyStoreSettings.lblTitle";
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            // 
            // spnCtrlStartup
            // 
            this.spnCtrlStartup.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlStartup.Date = new System.DateTime(2009, 2, 11, 17, 12, 37, 99);
            this.spnCtrlStartup.LocalizedCoordsLanguage = "";
            this.spnCtrlStartup.Location = new System.Drawing.Point(306, 81);
            this.spnCtrlStartup.Name = "spnCtrlStartup";
            this.spnCtrlStartup.ReadOnly = false;
            this.spnCtrlStartup.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlStartup.StepValue = 1;
            this.spnCtrlStartup.TabIndex = 191;
            this.spnCtrlStartup.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // spnCtrlEarlyPickup
            // 
            this.spnCtrlEarlyPickup.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlEarlyPickup.Date = new System.DateTime(2009, 2, 11, 17, 12, 37, 99);
            this.spnCtrlEarlyPickup.LocalizedCoordsLanguage = "";
            this.spnCtrlEarlyPickup.Location = new System.Drawing.Point(306, 363);
            this.spnCtrlEarlyPickup.Name = "spnCtrlEarlyPickup";
            this.spnCtrlEarlyPickup.ReadOnly = false;
            this.spnCtrlEarlyPickup.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlEarlyPickup.StepValue = 1;
            this.spnCtrlEarlyPickup.TabIndex = 192;
            this.spnCtrlEarlyPickup.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // spnCtrlLastPickup
            // 
            this.spnCtrlLastPickup.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlLastPickup.Date = new System.DateTime(2009, 2, 11, 17, 12, 37, 99);
            this.spnCtrlLastPickup.LocalizedCoordsLanguage = "";
            this.spnCtrlLastPickup.Location = new System.Drawing.Point(306, 175);
            this.spnCtrlLastPickup.Name = "spnCtrlLastPickup";
            this.spnCtrlLastPickup.ReadOnly = false;
            this.spnCtrlLastPickup.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlLastPickup.StepValue = 1;
            this.spnCtrlLastPickup.TabIndex = 193;
            this.spnCtrlLastPickup.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblStartupTime
            // 
            this.lblStartupTime.DatabaseKey = "LabManager.FormStoreSettings.lblStartupTime";
            this.lblStartupTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStartupTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblStartupTime.ForeColor = System.Drawing.Color.White;
            this.lblStartupTime.IdentifierForControl = null;
            this.lblStartupTime.Location = new System.Drawing.Point(37, 88);
            this.lblStartupTime.Name = "lblStartupTime";
            this.lblStartupTime.Size = new System.Drawing.Size(192, 64);
            this.lblStartupTime.StaticContentControl = true;
            this.lblStartupTime.TabIndex = 344;
            this.lblStartupTime.Text = "Round Delivery time up to nearest:";
            this.lblStartupTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStartupTime.TextAlignLocked = false;
            this.lblStartupTime.TextColorKey = null;
            this.lblStartupTime.TextDatabaseKey = "LabManager.FormStoreSettings.lblStartupTime";
            this.lblStartupTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblStartupTime.TextMargin = 0;
            this.lblStartupTime.TextOpacity = ((byte)(255));
            this.lblStartupTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStartupTime.TextUseParentText = true;
            this.lblStartupTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblEarliestPickupTime
            // 
            this.lblEarliestPickupTime.DatabaseKey = "LabManager.FormStoreSettings.lblPickupTime";
            this.lblEarliestPickupTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEarliestPickupTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblEarliestPickupTime.ForeColor = System.Drawing.Color.White;
            this.lblEarliestPickupTime.IdentifierForControl = null;
            this.lblEarliestPickupTime.Location = new System.Drawing.Point(37, 370);
            this.lblEarliestPickupTime.Name = "lblEarliestPickupTime";
            this.lblEarliestPickupTime.Size = new System.Drawing.Size(192, 64);
            this.lblEarliestPickupTime.StaticContentControl = true;
            this.lblEarliestPickupTime.TabIndex = 345;
            this.lblEarliestPickupTime.Text = "Round Delivery time up to nearest:";
            this.lblEarliestPickupTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEarliestPickupTime.TextAlignLocked = false;
            this.lblEarliestPickupTime.TextColorKey = null;
            this.lblEarliestPickupTime.TextDatabaseKey = "LabManager.FormStoreSettings.lblPickupTime";
            this.lblEarliestPickupTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblEarliestPickupTime.TextMargin = 0;
            this.lblEarliestPickupTime.TextOpacity = ((byte)(255));
            this.lblEarliestPickupTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEarliestPickupTime.TextUseParentText = true;
            this.lblEarliestPickupTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblLatestPickupTime
            // 
            this.lblLatestPickupTime.DatabaseKey = "LabManager.FormStoreSettings.lblCutoffTime";
            this.lblLatestPickupTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLatestPickupTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblLatestPickupTime.ForeColor = System.Drawing.Color.White;
            this.lblLatestPickupTime.IdentifierForControl = null;
            this.lblLatestPickupTime.Location = new System.Drawing.Point(37, 182);
            this.lblLatestPickupTime.Name = "lblLatestPickupTime";
            this.lblLatestPickupTime.Size = new System.Drawing.Size(192, 64);
            this.lblLatestPickupTime.StaticContentControl = true;
            this.lblLatestPickupTime.TabIndex = 346;
            this.lblLatestPickupTime.Text = "Round Delivery time up to nearest:";
            this.lblLatestPickupTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLatestPickupTime.TextAlignLocked = false;
            this.lblLatestPickupTime.TextColorKey = null;
            this.lblLatestPickupTime.TextDatabaseKey = "LabManager.FormStoreSettings.lblCutoffTime";
            this.lblLatestPickupTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblLatestPickupTime.TextMargin = 0;
            this.lblLatestPickupTime.TextOpacity = ((byte)(255));
            this.lblLatestPickupTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLatestPickupTime.TextUseParentText = true;
            this.lblLatestPickupTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMultiNextCutoff
            // 
            this.lblMultiNextCutoff.DatabaseKey = "LabManager.FormServiceLevelSettings.lblNextMultiCutoff";
            this.lblMultiNextCutoff.Enabled = false;
            this.lblMultiNextCutoff.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMultiNextCutoff.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblMultiNextCutoff.ForeColor = System.Drawing.Color.White;
            this.lblMultiNextCutoff.IdentifierForControl = null;
            this.lblMultiNextCutoff.Location = new System.Drawing.Point(37, 464);
            this.lblMultiNextCutoff.Name = "lblMultiNextCutoff";
            this.lblMultiNextCutoff.Size = new System.Drawing.Size(206, 64);
            this.lblMultiNextCutoff.StaticContentControl = true;
            this.lblMultiNextCutoff.TabIndex = 358;
            this.lblMultiNextCutoff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMultiNextCutoff.TextAlignLocked = false;
            this.lblMultiNextCutoff.TextColorKey = null;
            this.lblMultiNextCutoff.TextDatabaseKey = "LabManager.FormServiceLevelSettings.lblNextMultiCutoff";
            this.lblMultiNextCutoff.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblMultiNextCutoff.TextMargin = 0;
            this.lblMultiNextCutoff.TextOpacity = ((byte)(255));
            this.lblMultiNextCutoff.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMultiNextCutoff.TextUseParentText = true;
            this.lblMultiNextCutoff.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlMultiNextCutoff
            // 
            this.spnCtrlMultiNextCutoff.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlMultiNextCutoff.Date = new System.DateTime(2009, 2, 11, 17, 12, 37, 99);
            this.spnCtrlMultiNextCutoff.LocalizedCoordsLanguage = "";
            this.spnCtrlMultiNextCutoff.Location = new System.Drawing.Point(306, 457);
            this.spnCtrlMultiNextCutoff.Name = "spnCtrlMultiNextCutoff";
            this.spnCtrlMultiNextCutoff.ReadOnly = false;
            this.spnCtrlMultiNextCutoff.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlMultiNextCutoff.StepValue = 1;
            this.spnCtrlMultiNextCutoff.TabIndex = 357;
            this.spnCtrlMultiNextCutoff.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblSameDayPickup
            // 
            this.lblSameDayPickup.DatabaseKey = "LabManager.FormServiceLevelSettings.lblSameDayTime";
            this.lblSameDayPickup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSameDayPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSameDayPickup.ForeColor = System.Drawing.Color.White;
            this.lblSameDayPickup.IdentifierForControl = null;
            this.lblSameDayPickup.Location = new System.Drawing.Point(37, 276);
            this.lblSameDayPickup.Name = "lblSameDayPickup";
            this.lblSameDayPickup.Size = new System.Drawing.Size(219, 64);
            this.lblSameDayPickup.StaticContentControl = true;
            this.lblSameDayPickup.TabIndex = 356;
            this.lblSameDayPickup.Text = "Round Delivery time up to nearest:";
            this.lblSameDayPickup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSameDayPickup.TextAlignLocked = false;
            this.lblSameDayPickup.TextColorKey = null;
            this.lblSameDayPickup.TextDatabaseKey = "LabManager.FormServiceLevelSettings.lblSameDayTime";
            this.lblSameDayPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSameDayPickup.TextMargin = 0;
            this.lblSameDayPickup.TextOpacity = ((byte)(255));
            this.lblSameDayPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSameDayPickup.TextUseParentText = true;
            this.lblSameDayPickup.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlSameDayPickup
            // 
            this.spnCtrlSameDayPickup.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlSameDayPickup.Date = new System.DateTime(2009, 2, 11, 17, 12, 37, 99);
            this.spnCtrlSameDayPickup.LocalizedCoordsLanguage = "";
            this.spnCtrlSameDayPickup.Location = new System.Drawing.Point(306, 269);
            this.spnCtrlSameDayPickup.Name = "spnCtrlSameDayPickup";
            this.spnCtrlSameDayPickup.ReadOnly = false;
            this.spnCtrlSameDayPickup.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlSameDayPickup.StepValue = 1;
            this.spnCtrlSameDayPickup.TabIndex = 355;
            this.spnCtrlSameDayPickup.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // btnMonday
            // 
            this.btnMonday.Checked = false;
            this.btnMonday.DatabaseKey = "CommonForm.checkbox";
            this.btnMonday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnMonday.Hilighted = false;
            this.btnMonday.IdentifierForControl = null;
            this.btnMonday.Location = new System.Drawing.Point(745, 126);
            this.btnMonday.Name = "btnMonday";
            this.btnMonday.Size = new System.Drawing.Size(50, 50);
            this.btnMonday.StaticContentControl = true;
            this.btnMonday.TabIndex = 360;
            this.btnMonday.Tag = "Monday";
            this.btnMonday.Text = null;
            this.btnMonday.TextAlignLocked = false;
            this.btnMonday.TextColorKey = null;
            this.btnMonday.TextDatabaseKey = null;
            this.btnMonday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnMonday.TextMargin = 0;
            this.btnMonday.TextOpacity = ((byte)(255));
            this.btnMonday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnMonday.TextUseParentText = false;
            this.btnMonday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnMonday.UseVisualStyleBackColor = true;
            this.btnMonday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // lblMonday
            // 
            this.lblMonday.DatabaseKey = "LabManager.FormStoreSettings.lblMon";
            this.lblMonday.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMonday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblMonday.ForeColor = System.Drawing.Color.White;
            this.lblMonday.IdentifierForControl = null;
            this.lblMonday.Location = new System.Drawing.Point(825, 127);
            this.lblMonday.Name = "lblMonday";
            this.lblMonday.Size = new System.Drawing.Size(180, 48);
            this.lblMonday.StaticContentControl = true;
            this.lblMonday.TabIndex = 361;
            this.lblMonday.Text = "label";
            this.lblMonday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMonday.TextAlignLocked = false;
            this.lblMonday.TextColorKey = null;
            this.lblMonday.TextDatabaseKey = "LabManager.FormStoreSettings.lblMon";
            this.lblMonday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblMonday.TextMargin = 0;
            this.lblMonday.TextOpacity = ((byte)(255));
            this.lblMonday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMonday.TextUseParentText = true;
            this.lblMonday.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "LabManager.FormStoreSettings.lblTue";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(825, 195);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(180, 48);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 363;
            this.transparentLabel1.Text = "label";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "LabManager.FormStoreSettings.lblTue";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnTuesday
            // 
            this.btnTuesday.Checked = false;
            this.btnTuesday.DatabaseKey = "CommonForm.checkbox";
            this.btnTuesday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnTuesday.Hilighted = false;
            this.btnTuesday.IdentifierForControl = null;
            this.btnTuesday.Location = new System.Drawing.Point(745, 194);
            this.btnTuesday.Name = "btnTuesday";
            this.btnTuesday.Size = new System.Drawing.Size(50, 50);
            this.btnTuesday.StaticContentControl = true;
            this.btnTuesday.TabIndex = 362;
            this.btnTuesday.Tag = "Tuesday";
            this.btnTuesday.Text = null;
            this.btnTuesday.TextAlignLocked = false;
            this.btnTuesday.TextColorKey = null;
            this.btnTuesday.TextDatabaseKey = null;
            this.btnTuesday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnTuesday.TextMargin = 0;
            this.btnTuesday.TextOpacity = ((byte)(255));
            this.btnTuesday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnTuesday.TextUseParentText = false;
            this.btnTuesday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnTuesday.UseVisualStyleBackColor = true;
            this.btnTuesday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "LabManager.FormStoreSettings.lblWed";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(825, 265);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(180, 48);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 365;
            this.transparentLabel2.Text = "label";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "LabManager.FormStoreSettings.lblWed";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnWednesday
            // 
            this.btnWednesday.Checked = false;
            this.btnWednesday.DatabaseKey = "CommonForm.checkbox";
            this.btnWednesday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnWednesday.Hilighted = false;
            this.btnWednesday.IdentifierForControl = null;
            this.btnWednesday.Location = new System.Drawing.Point(745, 262);
            this.btnWednesday.Name = "btnWednesday";
            this.btnWednesday.Size = new System.Drawing.Size(50, 50);
            this.btnWednesday.StaticContentControl = true;
            this.btnWednesday.TabIndex = 364;
            this.btnWednesday.Tag = "Wednesday";
            this.btnWednesday.Text = null;
            this.btnWednesday.TextAlignLocked = false;
            this.btnWednesday.TextColorKey = null;
            this.btnWednesday.TextDatabaseKey = null;
            this.btnWednesday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnWednesday.TextMargin = 0;
            this.btnWednesday.TextOpacity = ((byte)(255));
            this.btnWednesday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnWednesday.TextUseParentText = false;
            this.btnWednesday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnWednesday.UseVisualStyleBackColor = true;
            this.btnWednesday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // lblThursday
            // 
            this.lblThursday.DatabaseKey = "LabManager.FormStoreSettings.lblThr";
            this.lblThursday.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThursday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblThursday.ForeColor = System.Drawing.Color.White;
            this.lblThursday.IdentifierForControl = null;
            this.lblThursday.Location = new System.Drawing.Point(825, 331);
            this.lblThursday.Name = "lblThursday";
            this.lblThursday.Size = new System.Drawing.Size(180, 48);
            this.lblThursday.StaticContentControl = true;
            this.lblThursday.TabIndex = 367;
            this.lblThursday.Text = "label";
            this.lblThursday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblThursday.TextAlignLocked = false;
            this.lblThursday.TextColorKey = null;
            this.lblThursday.TextDatabaseKey = "LabManager.FormStoreSettings.lblThr";
            this.lblThursday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblThursday.TextMargin = 0;
            this.lblThursday.TextOpacity = ((byte)(255));
            this.lblThursday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblThursday.TextUseParentText = true;
            this.lblThursday.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnThursday
            // 
            this.btnThursday.Checked = false;
            this.btnThursday.DatabaseKey = "CommonForm.checkbox";
            this.btnThursday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnThursday.Hilighted = false;
            this.btnThursday.IdentifierForControl = null;
            this.btnThursday.Location = new System.Drawing.Point(745, 330);
            this.btnThursday.Name = "btnThursday";
            this.btnThursday.Size = new System.Drawing.Size(50, 50);
            this.btnThursday.StaticContentControl = true;
            this.btnThursday.TabIndex = 366;
            this.btnThursday.Tag = "Thursday";
            this.btnThursday.Text = null;
            this.btnThursday.TextAlignLocked = false;
            this.btnThursday.TextColorKey = null;
            this.btnThursday.TextDatabaseKey = null;
            this.btnThursday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnThursday.TextMargin = 0;
            this.btnThursday.TextOpacity = ((byte)(255));
            this.btnThursday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnThursday.TextUseParentText = false;
            this.btnThursday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnThursday.UseVisualStyleBackColor = true;
            this.btnThursday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // lblFriday
            // 
            this.lblFriday.DatabaseKey = "LabManager.FormStoreSettings.lblFri";
            this.lblFriday.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFriday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblFriday.ForeColor = System.Drawing.Color.White;
            this.lblFriday.IdentifierForControl = null;
            this.lblFriday.Location = new System.Drawing.Point(825, 399);
            this.lblFriday.Name = "lblFriday";
            this.lblFriday.Size = new System.Drawing.Size(180, 48);
            this.lblFriday.StaticContentControl = true;
            this.lblFriday.TabIndex = 369;
            this.lblFriday.Text = "label";
            this.lblFriday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFriday.TextAlignLocked = false;
            this.lblFriday.TextColorKey = null;
            this.lblFriday.TextDatabaseKey = "LabManager.FormStoreSettings.lblFri";
            this.lblFriday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblFriday.TextMargin = 0;
            this.lblFriday.TextOpacity = ((byte)(255));
            this.lblFriday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFriday.TextUseParentText = true;
            this.lblFriday.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFriday
            // 
            this.btnFriday.Checked = false;
            this.btnFriday.DatabaseKey = "CommonForm.checkbox";
            this.btnFriday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnFriday.Hilighted = false;
            this.btnFriday.IdentifierForControl = null;
            this.btnFriday.Location = new System.Drawing.Point(745, 398);
            this.btnFriday.Name = "btnFriday";
            this.btnFriday.Size = new System.Drawing.Size(50, 50);
            this.btnFriday.StaticContentControl = true;
            this.btnFriday.TabIndex = 368;
            this.btnFriday.Tag = "Friday";
            this.btnFriday.Text = null;
            this.btnFriday.TextAlignLocked = false;
            this.btnFriday.TextColorKey = null;
            this.btnFriday.TextDatabaseKey = null;
            this.btnFriday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnFriday.TextMargin = 0;
            this.btnFriday.TextOpacity = ((byte)(255));
            this.btnFriday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFriday.TextUseParentText = false;
            this.btnFriday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFriday.UseVisualStyleBackColor = true;
            this.btnFriday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // lblSaturday
            // 
            this.lblSaturday.DatabaseKey = "LabManager.FormStoreSettings.lblSat";
            this.lblSaturday.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSaturday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSaturday.ForeColor = System.Drawing.Color.White;
            this.lblSaturday.IdentifierForControl = null;
            this.lblSaturday.Location = new System.Drawing.Point(825, 467);
            this.lblSaturday.Name = "lblSaturday";
            this.lblSaturday.Size = new System.Drawing.Size(180, 48);
            this.lblSaturday.StaticContentControl = true;
            this.lblSaturday.TabIndex = 371;
            this.lblSaturday.Text = "label";
            this.lblSaturday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSaturday.TextAlignLocked = false;
            this.lblSaturday.TextColorKey = null;
            this.lblSaturday.TextDatabaseKey = "LabManager.FormStoreSettings.lblSat";
            this.lblSaturday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSaturday.TextMargin = 0;
            this.lblSaturday.TextOpacity = ((byte)(255));
            this.lblSaturday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSaturday.TextUseParentText = true;
            this.lblSaturday.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSaturday
            // 
            this.btnSaturday.Checked = false;
            this.btnSaturday.DatabaseKey = "CommonForm.checkbox";
            this.btnSaturday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSaturday.Hilighted = false;
            this.btnSaturday.IdentifierForControl = null;
            this.btnSaturday.Location = new System.Drawing.Point(745, 466);
            this.btnSaturday.Name = "btnSaturday";
            this.btnSaturday.Size = new System.Drawing.Size(50, 50);
            this.btnSaturday.StaticContentControl = true;
            this.btnSaturday.TabIndex = 370;
            this.btnSaturday.Tag = "Saturday";
            this.btnSaturday.Text = null;
            this.btnSaturday.TextAlignLocked = false;
            this.btnSaturday.TextColorKey = null;
            this.btnSaturday.TextDatabaseKey = null;
            this.btnSaturday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSaturday.TextMargin = 0;
            this.btnSaturday.TextOpacity = ((byte)(255));
            this.btnSaturday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSaturday.TextUseParentText = false;
            this.btnSaturday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSaturday.UseVisualStyleBackColor = true;
            this.btnSaturday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // lblApply
            // 
            this.lblApply.DatabaseKey = null;
            this.lblApply.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApply.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblApply.ForeColor = System.Drawing.Color.White;
            this.lblApply.IdentifierForControl = null;
            this.lblApply.Location = new System.Drawing.Point(680, 64);
            this.lblApply.Name = "lblApply";
            this.lblApply.Size = new System.Drawing.Size(180, 48);
            this.lblApply.StaticContentControl = true;
            this.lblApply.TabIndex = 372;
            this.lblApply.Text = "Apply to the following days:";
            this.lblApply.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblApply.TextAlignLocked = false;
            this.lblApply.TextColorKey = null;
            this.lblApply.TextDatabaseKey = null;
            this.lblApply.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblApply.TextMargin = 0;
            this.lblApply.TextOpacity = ((byte)(255));
            this.lblApply.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblApply.TextUseParentText = true;
            this.lblApply.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblSunday
            // 
            this.lblSunday.DatabaseKey = "LabManager.FormStoreSettings.lblSun";
            this.lblSunday.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSunday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSunday.ForeColor = System.Drawing.Color.White;
            this.lblSunday.IdentifierForControl = null;
            this.lblSunday.Location = new System.Drawing.Point(825, 535);
            this.lblSunday.Name = "lblSunday";
            this.lblSunday.Size = new System.Drawing.Size(180, 48);
            this.lblSunday.StaticContentControl = true;
            this.lblSunday.TabIndex = 374;
            this.lblSunday.Text = "label";
            this.lblSunday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSunday.TextAlignLocked = false;
            this.lblSunday.TextColorKey = null;
            this.lblSunday.TextDatabaseKey = "LabManager.FormStoreSettings.lblSun";
            this.lblSunday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSunday.TextMargin = 0;
            this.lblSunday.TextOpacity = ((byte)(255));
            this.lblSunday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSunday.TextUseParentText = true;
            this.lblSunday.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSunday
            // 
            this.btnSunday.Checked = false;
            this.btnSunday.DatabaseKey = "CommonForm.checkbox";
            this.btnSunday.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSunday.Hilighted = false;
            this.btnSunday.IdentifierForControl = null;
            this.btnSunday.Location = new System.Drawing.Point(745, 534);
            this.btnSunday.Name = "btnSunday";
            this.btnSunday.Size = new System.Drawing.Size(50, 50);
            this.btnSunday.StaticContentControl = true;
            this.btnSunday.TabIndex = 373;
            this.btnSunday.Tag = "Sunday";
            this.btnSunday.Text = null;
            this.btnSunday.TextAlignLocked = false;
            this.btnSunday.TextColorKey = null;
            this.btnSunday.TextDatabaseKey = null;
            this.btnSunday.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSunday.TextMargin = 0;
            this.btnSunday.TextOpacity = ((byte)(255));
            this.btnSunday.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSunday.TextUseParentText = false;
            this.btnSunday.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSunday.UseVisualStyleBackColor = true;
            this.btnSunday.Click += new System.EventHandler(this.applyToButtons_Click);
            // 
            // imgVertLine
            // 
            this.imgVertLine.DatabaseKey = "FormModifyStoreSettings.VertLine";
            this.imgVertLine.Location = new System.Drawing.Point(607, 77);
            this.imgVertLine.Name = "imgVertLine";
            this.imgVertLine.Size = new System.Drawing.Size(1, 500);
            this.imgVertLine.TabIndex = 375;
            // 
            // FormModifyStoreSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnMonday);
            this.Controls.Add(this.imgVertLine);
            this.Controls.Add(this.lblSunday);
            this.Controls.Add(this.btnSunday);
            this.Controls.Add(this.lblApply);
            this.Controls.Add(this.lblMultiNextCutoff);
            this.Controls.Add(this.spnCtrlMultiNextCutoff);
            this.Controls.Add(this.lblSameDayPickup);
            this.Controls.Add(this.spnCtrlSameDayPickup);
            this.Controls.Add(this.lblLatestPickupTime);
            this.Controls.Add(this.lblEarliestPickupTime);
            this.Controls.Add(this.lblStartupTime);
            this.Controls.Add(this.spnCtrlLastPickup);
            this.Controls.Add(this.spnCtrlEarlyPickup);
            this.Controls.Add(this.spnCtrlStartup);
            this.Controls.Add(this.lblMonday);
            this.Controls.Add(this.lblSaturday);
            this.Controls.Add(this.btnSaturday);
            this.Controls.Add(this.lblFriday);
            this.Controls.Add(this.btnFriday);
            this.Controls.Add(this.lblThursday);
            this.Controls.Add(this.btnThursday);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.btnWednesday);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.btnTuesday);
            this.Name = "FormModifyStoreSettings";
            this.Text = "FormStoreSetup";
            this.Controls.SetChildIndex(this.btnTuesday, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.btnWednesday, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.btnThursday, 0);
            this.Controls.SetChildIndex(this.lblThursday, 0);
            this.Controls.SetChildIndex(this.btnFriday, 0);
            this.Controls.SetChildIndex(this.lblFriday, 0);
            this.Controls.SetChildIndex(this.btnSaturday, 0);
            this.Controls.SetChildIndex(this.lblSaturday, 0);
            this.Controls.SetChildIndex(this.lblMonday, 0);
            this.Controls.SetChildIndex(this.spnCtrlStartup, 0);
            this.Controls.SetChildIndex(this.spnCtrlEarlyPickup, 0);
            this.Controls.SetChildIndex(this.spnCtrlLastPickup, 0);
            this.Controls.SetChildIndex(this.lblStartupTime, 0);
            this.Controls.SetChildIndex(this.lblEarliestPickupTime, 0);
            this.Controls.SetChildIndex(this.lblLatestPickupTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlSameDayPickup, 0);
            this.Controls.SetChildIndex(this.lblSameDayPickup, 0);
            this.Controls.SetChildIndex(this.spnCtrlMultiNextCutoff, 0);
            this.Controls.SetChildIndex(this.lblMultiNextCutoff, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblApply, 0);
            this.Controls.SetChildIndex(this.btnSunday, 0);
            this.Controls.SetChildIndex(this.lblSunday, 0);
            this.Controls.SetChildIndex(this.imgVertLine, 0);
            this.Controls.SetChildIndex(this.btnMonday, 0);
            this.ResumeLayout(false);

        }

        #endregion
        private Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl spnCtrlStartup;
        private Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl spnCtrlEarlyPickup;
        private Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl spnCtrlLastPickup;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStartupTime;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEarliestPickupTime;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblLatestPickupTime;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMultiNextCutoff;
        private Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl spnCtrlMultiNextCutoff;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSameDayPickup;
        private Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl spnCtrlSameDayPickup;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnMonday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMonday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnTuesday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnWednesday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblThursday;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnThursday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFriday;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnFriday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSaturday;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnSaturday;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblApply;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSunday;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnSunday;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgVertLine;

    }
}
