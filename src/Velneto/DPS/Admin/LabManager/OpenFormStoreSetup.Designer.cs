namespace Velneto.DPS.Admin.LabManager
{
    partial class FormStoreSetup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private const string BLANK_TIME = "--:--";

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imgTimeGrid = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnModify = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblStoreOpen = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnStoreOpen = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblStoreOpenText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();

            this.storeTimeListItemControl7 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.storeTimeListItemControl6 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.storeTimeListItemControl5 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.storeTimeListItemControl4 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.storeTimeListItemControl3 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.storeTimeListItemControl2 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.storeTimeListItemControl1 = new Velneto.DPS.Admin.LabManager.StoreTimeListItemControl();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "LabManager.FormStoreSettings.lblTitle";
            this.lblTitle.TextDatabaseKey = "LabManager.FormStoreSettings.lblTitle";
            //
            // btnSave
            //
            this.btnSave.Enabled = false;
            // 
            // imgTimeGrid
            //
            this.imgTimeGrid.DatabaseKey = "FormStoreSettings.TimeChartBackground";
            this.imgTimeGrid.Location = new System.Drawing.Point(20, 77);
            this.imgTimeGrid.Name = "imgTimeGrid";
            this.imgTimeGrid.Size = new System.Drawing.Size(983, 399);
            this.imgTimeGrid.TabIndex = 192;
            // 
            // transparentLabel1
            //
            this.transparentLabel1.DatabaseKey = "LabManager.FormStoreSettings.lblDay";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(24, 81);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(125, 54);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 199;
            this.transparentLabel1.Text = "Day";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "LabManager.FormStoreSettings.lblDay";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            //
            this.transparentLabel2.DatabaseKey = "LabManager.FormStoreSettings.lblTitleStartup";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(156, 81);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(157, 54);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 200;
            this.transparentLabel2.Text = "Startup Time";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "LabManager.FormStoreSettings.lblTitleStartup";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "LabManager.FormStoreSettings.lblTitleCutoff";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(321, 81);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(157, 54);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 201;
            this.transparentLabel3.Text = "Pickup Time";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "LabManager.FormStoreSettings.lblTitleCutoff";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "LabManager.FormStoreSettings.lblTitleSameDayPickup";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(485, 81);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(157, 54);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 202;
            this.transparentLabel4.Text = "Cutoff Time";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "LabManager.FormStoreSettings.lblTitleSameDayPickup";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = "LabManager.FormStoreSettings.lblTitlePickup";
            this.transparentLabel5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.IdentifierForControl = null;
            this.transparentLabel5.Location = new System.Drawing.Point(649, 81);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(173, 54);
            this.transparentLabel5.StaticContentControl = true;
            this.transparentLabel5.TabIndex = 203;
            this.transparentLabel5.Text = "Same Day Pickup Time";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "LabManager.FormStoreSettings.lblTitlePickup";
            this.transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = 255;
            this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.DatabaseKey = "LabManager.FormStoreSettings.lblTitleNextMultiCutoff";
            this.transparentLabel6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel6.ForeColor = System.Drawing.Color.White;
            this.transparentLabel6.IdentifierForControl = null;
            this.transparentLabel6.Location = new System.Drawing.Point(827, 81);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(173, 54);
            this.transparentLabel6.StaticContentControl = true;
            this.transparentLabel6.TabIndex = 204;
            this.transparentLabel6.Text = "Next/Multi Day Cutoff Time";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel6.TextAlignLocked = false;
            this.transparentLabel6.TextColorKey = null;
            this.transparentLabel6.TextDatabaseKey = "LabManager.FormStoreSettings.lblTitleNextMultiCutoff";
            this.transparentLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.transparentLabel6.TextMargin = 0;
            this.transparentLabel6.TextOpacity = 255;
            this.transparentLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel6.TextUseParentText = true;
            this.transparentLabel6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnModify
            // 
            this.btnModify.DatabaseKey = "Setup.Common.btnButton";
            this.btnModify.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnModify.Hilighted = false;
            this.btnModify.IdentifierForControl = null;
            this.btnModify.Location = new System.Drawing.Point(16, 487);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(139, 56);
            this.btnModify.StaticContentControl = true;
            this.btnModify.TabIndex = 209;
            this.btnModify.Text = null;
            this.btnModify.TextAlignLocked = false;
            this.btnModify.TextColorKey = null;
            this.btnModify.TextDatabaseKey = "PrinterSetup2.ButtonModify";
            this.btnModify.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.btnModify.TextMargin = 0;
            this.btnModify.TextOpacity = 255;
            this.btnModify.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnModify.TextUseParentText = false;
            this.btnModify.Trimming = System.Drawing.StringTrimming.Word;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // lblStoreOpen
            // 
            this.lblStoreOpen.DatabaseKey = "LabManager.FormModifyStoreSettings.lblStoreHours";
            this.lblStoreOpen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStoreOpen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.lblStoreOpen.ForeColor = System.Drawing.Color.White;
            this.lblStoreOpen.IdentifierForControl = null;
            this.lblStoreOpen.Location = new System.Drawing.Point(63, 610);
            this.lblStoreOpen.Name = "lblStoreOpen";
            this.lblStoreOpen.Size = new System.Drawing.Size(360, 17);
            this.lblStoreOpen.StaticContentControl = true;
            this.lblStoreOpen.TabIndex = 318;
            this.lblStoreOpen.Text = "label";
            this.lblStoreOpen.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblStoreOpen.TextAlignLocked = false;
            this.lblStoreOpen.TextColorKey = null;
            this.lblStoreOpen.TextDatabaseKey = "LabManager.FormModifyStoreSettings.lblStoreHours";
            this.lblStoreOpen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButton;
            this.lblStoreOpen.TextMargin = 0;
            this.lblStoreOpen.TextOpacity = 255;
            this.lblStoreOpen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStoreOpen.TextUseParentText = true;
            this.lblStoreOpen.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnStoreOpen
            // 
            this.btnStoreOpen.Checked = false;
            this.btnStoreOpen.DatabaseKey = "CommonForm.checkbox";
            this.btnStoreOpen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.btnStoreOpen.Hilighted = false;
            this.btnStoreOpen.IdentifierForControl = null;
            this.btnStoreOpen.Location = new System.Drawing.Point(63, 648);
            this.btnStoreOpen.Name = "btnStoreOpen";
            this.btnStoreOpen.Size = new System.Drawing.Size(50, 50);
            this.btnStoreOpen.StaticContentControl = true;
            this.btnStoreOpen.TabIndex = 317;
            this.btnStoreOpen.Text = null;
            this.btnStoreOpen.TextAlignLocked = false;
            this.btnStoreOpen.TextColorKey = null;
            this.btnStoreOpen.TextDatabaseKey = null;
            this.btnStoreOpen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Message;
            this.btnStoreOpen.TextMargin = 0;
            this.btnStoreOpen.TextOpacity = 255;
            this.btnStoreOpen.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnStoreOpen.TextUseParentText = false;
            this.btnStoreOpen.Trimming = System.Drawing.StringTrimming.Word;
            this.btnStoreOpen.UseVisualStyleBackColor = true;
            this.btnStoreOpen.Click += new System.EventHandler(this.btnStoreOpen_Click);
            // 
            // lblStoreOpenText
            // 
            this.lblStoreOpenText.DatabaseKey = "LabManager.FormStoreSettings.lblPhotoLabClosed";
            this.lblStoreOpenText.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStoreOpenText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblStoreOpenText.ForeColor = System.Drawing.Color.White;
            this.lblStoreOpenText.IdentifierForControl = null;
            this.lblStoreOpenText.Location = new System.Drawing.Point(128, 648);
            this.lblStoreOpenText.Name = "lblStoreOpenText";
            this.lblStoreOpenText.Size = new System.Drawing.Size(327, 50);
            this.lblStoreOpenText.StaticContentControl = true;
            this.lblStoreOpenText.TabIndex = 319;
            this.lblStoreOpenText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStoreOpenText.TextAlignLocked = false;
            this.lblStoreOpenText.TextColorKey = null;
            this.lblStoreOpenText.TextDatabaseKey = "LabManager.FormStoreSettings.lblPhotoLabClosed";
            this.lblStoreOpenText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblStoreOpenText.TextMargin = 0;
            this.lblStoreOpenText.TextOpacity = 255;
            this.lblStoreOpenText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStoreOpenText.TextUseParentText = true;
            this.lblStoreOpenText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // storeTimeListItemControl7
            // 
            this.storeTimeListItemControl7.Day = "";
            this.storeTimeListItemControl7.EarliestPickupTime = "label";
            this.storeTimeListItemControl7.IsSelected = false;
            this.storeTimeListItemControl7.IsStoreOpen = false;
            this.storeTimeListItemControl7.LatestPickupTime = "label";
            this.storeTimeListItemControl7.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl7.Location = new System.Drawing.Point(21, 428);
            this.storeTimeListItemControl7.Name = "storeTimeListItemControl7";
            this.storeTimeListItemControl7.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl7.SamedayPickupTime = "label";
            this.storeTimeListItemControl7.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl7.StartupTime = "label";
            this.storeTimeListItemControl7.TabIndex = 198;
            this.storeTimeListItemControl7.Tag = "Sunday";
            this.storeTimeListItemControl7.IdentifierForControl = "Sunday";
            this.storeTimeListItemControl7.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // storeTimeListItemControl6
            // 
            this.storeTimeListItemControl6.Day = "";
            this.storeTimeListItemControl6.EarliestPickupTime = "label";
            this.storeTimeListItemControl6.IsSelected = false;
            this.storeTimeListItemControl6.IsStoreOpen = false;
            this.storeTimeListItemControl6.LatestPickupTime = "label";
            this.storeTimeListItemControl6.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl6.Location = new System.Drawing.Point(21, 380);
            this.storeTimeListItemControl6.Name = "storeTimeListItemControl6";
            this.storeTimeListItemControl6.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl6.SamedayPickupTime = "label";
            this.storeTimeListItemControl6.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl6.StartupTime = "label";
            this.storeTimeListItemControl6.TabIndex = 197;
            this.storeTimeListItemControl6.Tag = "Saturday";
            this.storeTimeListItemControl6.IdentifierForControl = "Saturday";
            this.storeTimeListItemControl6.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // storeTimeListItemControl5
            // 
            this.storeTimeListItemControl5.Day = "";
            this.storeTimeListItemControl5.EarliestPickupTime = "label";
            this.storeTimeListItemControl5.IsSelected = false;
            this.storeTimeListItemControl5.IsStoreOpen = false;
            this.storeTimeListItemControl5.LatestPickupTime = "label";
            this.storeTimeListItemControl5.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl5.Location = new System.Drawing.Point(21, 332);
            this.storeTimeListItemControl5.Name = "storeTimeListItemControl5";
            this.storeTimeListItemControl5.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl5.SamedayPickupTime = "label";
            this.storeTimeListItemControl5.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl5.StartupTime = "label";
            this.storeTimeListItemControl5.TabIndex = 196;
            this.storeTimeListItemControl5.Tag = "Friday";
            this.storeTimeListItemControl5.IdentifierForControl = "Friday";
            this.storeTimeListItemControl5.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // storeTimeListItemControl4
            // 
            this.storeTimeListItemControl4.Day = "";
            this.storeTimeListItemControl4.EarliestPickupTime = "label";
            this.storeTimeListItemControl4.IsSelected = false;
            this.storeTimeListItemControl4.IsStoreOpen = false;
            this.storeTimeListItemControl4.LatestPickupTime = "label";
            this.storeTimeListItemControl4.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl4.Location = new System.Drawing.Point(21, 284);
            this.storeTimeListItemControl4.Name = "storeTimeListItemControl4";
            this.storeTimeListItemControl4.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl4.SamedayPickupTime = "label";
            this.storeTimeListItemControl4.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl4.StartupTime = "label";
            this.storeTimeListItemControl4.TabIndex = 195;
            this.storeTimeListItemControl4.Tag = "Thursday";
            this.storeTimeListItemControl4.IdentifierForControl = "Thursday";
            this.storeTimeListItemControl4.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // storeTimeListItemControl3
            // 
            this.storeTimeListItemControl3.Day = "";
            this.storeTimeListItemControl3.EarliestPickupTime = "label";
            this.storeTimeListItemControl3.IsSelected = false;
            this.storeTimeListItemControl3.IsStoreOpen = false;
            this.storeTimeListItemControl3.LatestPickupTime = "label";
            this.storeTimeListItemControl3.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl3.Location = new System.Drawing.Point(21, 236);
            this.storeTimeListItemControl3.Name = "storeTimeListItemControl3";
            this.storeTimeListItemControl3.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl3.SamedayPickupTime = "label";
            this.storeTimeListItemControl3.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl3.StartupTime = "label";
            this.storeTimeListItemControl3.TabIndex = 194;
            this.storeTimeListItemControl3.Tag = "Wednesday";
            this.storeTimeListItemControl3.IdentifierForControl = "Wednesday";
            this.storeTimeListItemControl3.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // storeTimeListItemControl2
            // 
            this.storeTimeListItemControl2.Day = "";
            this.storeTimeListItemControl2.EarliestPickupTime = "label";
            this.storeTimeListItemControl2.IsSelected = false;
            this.storeTimeListItemControl2.IsStoreOpen = false;
            this.storeTimeListItemControl2.LatestPickupTime = "label";
            this.storeTimeListItemControl2.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl2.Location = new System.Drawing.Point(21, 188);
            this.storeTimeListItemControl2.Name = "storeTimeListItemControl2";
            this.storeTimeListItemControl2.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl2.SamedayPickupTime = "label";
            this.storeTimeListItemControl2.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl2.StartupTime = "label";
            this.storeTimeListItemControl2.TabIndex = 193;
            this.storeTimeListItemControl2.Tag = "Tuesday";
            this.storeTimeListItemControl2.IdentifierForControl = "Tuesday";
            this.storeTimeListItemControl2.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // storeTimeListItemControl1
            // 
            this.storeTimeListItemControl1.Day = "";
            this.storeTimeListItemControl1.EarliestPickupTime = "label";
            this.storeTimeListItemControl1.IsSelected = false;
            this.storeTimeListItemControl1.IsStoreOpen = false;
            this.storeTimeListItemControl1.LatestPickupTime = "label";
            this.storeTimeListItemControl1.LocalizedCoordsLanguage = "";
            this.storeTimeListItemControl1.Location = new System.Drawing.Point(21, 140);
            this.storeTimeListItemControl1.Name = "storeTimeListItemControl1";
            this.storeTimeListItemControl1.NextMultiCutoffTime = "label";
            this.storeTimeListItemControl1.SamedayPickupTime = "label";
            this.storeTimeListItemControl1.Size = new System.Drawing.Size(981, 47);
            this.storeTimeListItemControl1.StartupTime = "label";
            this.storeTimeListItemControl1.TabIndex = 191;
            this.storeTimeListItemControl1.Tag = "Monday";
            this.storeTimeListItemControl1.IdentifierForControl = "Monday";
            this.storeTimeListItemControl1.ListItemTouched += new System.EventHandler(this.storeTimeListItem_Click);
            // 
            // FormStoreSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblStoreOpenText);
            this.Controls.Add(this.lblStoreOpen);
            this.Controls.Add(this.btnStoreOpen);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.storeTimeListItemControl7);
            this.Controls.Add(this.storeTimeListItemControl6);
            this.Controls.Add(this.storeTimeListItemControl5);
            this.Controls.Add(this.storeTimeListItemControl4);
            this.Controls.Add(this.storeTimeListItemControl3);
            this.Controls.Add(this.storeTimeListItemControl2);
            this.Controls.Add(this.storeTimeListItemControl1);
            this.Controls.Add(this.imgTimeGrid);
            this.Name = "FormStoreSetup";
            this.Text = "FormStoreSetup";
            this.Controls.SetChildIndex(this.imgTimeGrid, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl1, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl2, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl3, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl4, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl5, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl6, 0);
            this.Controls.SetChildIndex(this.storeTimeListItemControl7, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.transparentLabel6, 0);
            this.Controls.SetChildIndex(this.btnModify, 0);
            this.Controls.SetChildIndex(this.btnStoreOpen, 0);
            this.Controls.SetChildIndex(this.lblStoreOpen, 0);
            this.Controls.SetChildIndex(this.lblStoreOpenText, 0);
            this.ResumeLayout(false);
        }

        #endregion
        private StoreTimeListItemControl storeTimeListItemControl1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgTimeGrid;
        private StoreTimeListItemControl storeTimeListItemControl2;
        private StoreTimeListItemControl storeTimeListItemControl3;
        private StoreTimeListItemControl storeTimeListItemControl4;
        private StoreTimeListItemControl storeTimeListItemControl5;
        private StoreTimeListItemControl storeTimeListItemControl6;
        private StoreTimeListItemControl storeTimeListItemControl7;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel4;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel5;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel6;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnModify;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStoreOpen;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnStoreOpen;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStoreOpenText;
    }
}
