namespace Velneto.DPS.EnterOrder
{
    partial class FormEnterOrderXL
    {		
		#region Windows Form Designer generated code
				
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.btnStart = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnDigital = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnArchive = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnModify = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblFirstName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblLastName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPhone = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEmail = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblInputSource = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblOrderSettings = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblModify = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnRecall = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblPrintSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblProduct = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnProductUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnProductDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblIndexPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblMoreProducts = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStart = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnIndexPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.editOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editFirstname = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editLastname = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblOrderInformation = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFlatbedScan = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblEnablePreview = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnablePreview = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblSatinFinish = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSatinFinish = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblGlossyFinish = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnGlossyFinish = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.fieldProduct = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.lblProducts = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblWhiteBorders = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnWhiteBorders = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblRecall = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Input_imageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.OrderSettingsWide_imageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.PrintSize_imageBox = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.MoreProducts_imageBox = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.OrderedProductList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.ssb_ordersettingspane = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.btnResetOrder = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblResetOrder = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPhone = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderEmail = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderTwinCheck = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lblAdditionalInfo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblFullImage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnFullImage = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnProject = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.txtClaimCheck = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtPhone1 = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtEmail = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtLastName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtFirstName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtOrderNumber = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.btnCDIndexPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnDVDArchive = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnPhotoID = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPictureCD = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnRetailCD = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnDVDCover = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btn5InchPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPosterPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnFileExport = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblPictureCD = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPhotoID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPosterPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl5InchPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCDIndexPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDVDCover = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDVDArchive = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblRetailCD = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblFileExport = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnProductScroll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnSquarePrints = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblSquarePrints = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEnlargement = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnEnlargement = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.DatabaseKey = "FormEnterOrder.btnStart";
            this.btnStart.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnStart.Hilighted = false;
            this.btnStart.IdentifierForControl = null;
            this.btnStart.Location = new System.Drawing.Point(1764, 880);
            this.btnStart.Name = "btnStart";
            this.btnStart.SecureLogging = false;
            this.btnStart.Size = new System.Drawing.Size(96, 96);
            this.btnStart.StaticContentControl = true;
            this.btnStart.TabIndex = 41;
            this.btnStart.Text = null;
            this.btnStart.TextAlignLocked = false;
            this.btnStart.TextColorKey = null;
            this.btnStart.TextDatabaseKey = null;
            this.btnStart.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnStart.TextMargin = 0;
            this.btnStart.TextOpacity = ((byte)(255));
            this.btnStart.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnStart.TextUseParentText = false;
            this.btnStart.Trimming = System.Drawing.StringTrimming.Word;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblOrderNumber
            // 
            this.lblOrderNumber.DatabaseKey = "FormEnterOrder.lblOrderNumber";
            this.lblOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblOrderNumber.IdentifierForControl = null;
            this.lblOrderNumber.Location = new System.Drawing.Point(60, 140);
            this.lblOrderNumber.Name = "lblOrderNumber";
            this.lblOrderNumber.Size = new System.Drawing.Size(260, 20);
            this.lblOrderNumber.StaticContentControl = true;
            this.lblOrderNumber.TabIndex = 0;
            this.lblOrderNumber.Text = "label";
            this.lblOrderNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblOrderNumber.TextAlignLocked = false;
            this.lblOrderNumber.TextColorKey = null;
            this.lblOrderNumber.TextDatabaseKey = "FormEnterOrder.lblOrderNumber";
            this.lblOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblOrderNumber.TextMargin = 1;
            this.lblOrderNumber.TextOpacity = ((byte)(255));
            this.lblOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOrderNumber.TextUseParentText = true;
            this.lblOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnDigital
            // 
            this.btnDigital.DatabaseKey = "FormEnterOrder.btnInputSmall";
            this.btnDigital.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDigital.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnDigital.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDigital.Hilighted = false;
            this.btnDigital.IdentifierForControl = null;
            this.btnDigital.Location = new System.Drawing.Point(productQuantityAdjusterSpacing, 350);
            this.btnDigital.Name = "btnDigital";
            this.btnDigital.SecureLogging = false;
            this.btnDigital.Size = new System.Drawing.Size(160, 50);
            this.btnDigital.StaticContentControl = true;
            this.btnDigital.TabIndex = 20;
            this.btnDigital.Tag = "InputSourceDigital";
            this.btnDigital.Text = null;
            this.btnDigital.TextAlignLocked = false;
            this.btnDigital.TextColorKey = "Text.Value";
            this.btnDigital.TextDatabaseKey = "FormEnterOrder.lblDigital";
            this.btnDigital.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnDigital.TextMargin = 0;
            this.btnDigital.TextOpacity = ((byte)(255));
            this.btnDigital.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDigital.TextUseParentText = false;
            this.btnDigital.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDigital.Click += new System.EventHandler(this.btnInputSource_Click);
            // 
            // btnArchive
            // 
            this.btnArchive.DatabaseKey = "FormEnterOrder.btnInputSmall";
            this.btnArchive.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnArchive.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnArchive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnArchive.Hilighted = false;
            this.btnArchive.IdentifierForControl = null;
            this.btnArchive.Location = new System.Drawing.Point(280, 350);
            this.btnArchive.Name = "btnArchive";
            this.btnArchive.SecureLogging = false;
            this.btnArchive.Size = new System.Drawing.Size(160, 50);
            this.btnArchive.StaticContentControl = true;
            this.btnArchive.TabIndex = 21;
            this.btnArchive.Tag = "InputSourceArchive";
            this.btnArchive.Text = null;
            this.btnArchive.TextAlignLocked = false;
            this.btnArchive.TextColorKey = "Text.Value";
            this.btnArchive.TextDatabaseKey = "FormEnterOrder.lblArchive";
            this.btnArchive.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnArchive.TextMargin = 0;
            this.btnArchive.TextOpacity = ((byte)(255));
            this.btnArchive.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnArchive.TextUseParentText = false;
            this.btnArchive.Trimming = System.Drawing.StringTrimming.Word;
            this.btnArchive.Click += new System.EventHandler(this.btnInputSource_Click);
            // 
            // btnModify
            // 
            this.btnModify.DatabaseKey = "FormEnterOrder.btnModifySmall";
            this.btnModify.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnModify.Hilighted = false;
            this.btnModify.IdentifierForControl = null;
            this.btnModify.Location = new System.Drawing.Point(1270, 470);
            this.btnModify.Name = "btnModify";
            this.btnModify.SecureLogging = false;
            this.btnModify.Size = new System.Drawing.Size(48, 48);
            this.btnModify.StaticContentControl = true;
            this.btnModify.TabIndex = 22;
            this.btnModify.Text = null;
            this.btnModify.TextAlignLocked = false;
            this.btnModify.TextColorKey = null;
            this.btnModify.TextDatabaseKey = null;
            this.btnModify.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnModify.TextMargin = 0;
            this.btnModify.TextOpacity = ((byte)(255));
            this.btnModify.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnModify.TextUseParentText = false;
            this.btnModify.Trimming = System.Drawing.StringTrimming.Word;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // lblFirstName
            // 
            this.lblFirstName.DatabaseKey = "FormEnterOrder.lblFirstName";
            this.lblFirstName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblFirstName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFirstName.IdentifierForControl = null;
            this.lblFirstName.Location = new System.Drawing.Point(340, 140);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(260, 20);
            this.lblFirstName.StaticContentControl = true;
            this.lblFirstName.TabIndex = 2;
            this.lblFirstName.Text = "label";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblFirstName.TextAlignLocked = false;
            this.lblFirstName.TextColorKey = null;
            this.lblFirstName.TextDatabaseKey = "FormEnterOrder.lblFirstName";
            this.lblFirstName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblFirstName.TextMargin = 1;
            this.lblFirstName.TextOpacity = ((byte)(255));
            this.lblFirstName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFirstName.TextUseParentText = true;
            this.lblFirstName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblLastName
            // 
            this.lblLastName.DatabaseKey = "FormEnterOrder.lblLastName";
            this.lblLastName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblLastName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblLastName.IdentifierForControl = null;
            this.lblLastName.Location = new System.Drawing.Point(620, 140);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(260, 20);
            this.lblLastName.StaticContentControl = true;
            this.lblLastName.TabIndex = 4;
            this.lblLastName.Text = "label";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblLastName.TextAlignLocked = false;
            this.lblLastName.TextColorKey = null;
            this.lblLastName.TextDatabaseKey = "FormEnterOrder.lblLastName";
            this.lblLastName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblLastName.TextMargin = 1;
            this.lblLastName.TextOpacity = ((byte)(255));
            this.lblLastName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLastName.TextUseParentText = true;
            this.lblLastName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPhone
            // 
            this.lblPhone.DatabaseKey = "FormEnterOrder.lblPhone";
            this.lblPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPhone.IdentifierForControl = null;
            this.lblPhone.Location = new System.Drawing.Point(920, 140);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(200, 20);
            this.lblPhone.StaticContentControl = true;
            this.lblPhone.TabIndex = 6;
            this.lblPhone.Text = "label";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblPhone.TextAlignLocked = false;
            this.lblPhone.TextColorKey = null;
            this.lblPhone.TextDatabaseKey = "FormEnterOrder.lblPhone";
            this.lblPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPhone.TextMargin = 1;
            this.lblPhone.TextOpacity = ((byte)(255));
            this.lblPhone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPhone.TextUseParentText = true;
            this.lblPhone.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblEmail
            // 
            this.lblEmail.DatabaseKey = "FormEnterOrder.lblEmail";
            this.lblEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEmail.IdentifierForControl = null;
            this.lblEmail.Location = new System.Drawing.Point(60, 220);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(400, 20);
            this.lblEmail.StaticContentControl = true;
            this.lblEmail.TabIndex = 8;
            this.lblEmail.Text = "label";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblEmail.TextAlignLocked = false;
            this.lblEmail.TextColorKey = null;
            this.lblEmail.TextDatabaseKey = "FormEnterOrder.lblEmail";
            this.lblEmail.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblEmail.TextMargin = 1;
            this.lblEmail.TextOpacity = ((byte)(255));
            this.lblEmail.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEmail.TextUseParentText = true;
            this.lblEmail.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblInputSource
            // 
            this.lblInputSource.DatabaseKey = "FormEnterOrder.lblInputSource";
            this.lblInputSource.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInputSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblInputSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblInputSource.IdentifierForControl = null;
            this.lblInputSource.Location = new System.Drawing.Point(60, 300);
            this.lblInputSource.Name = "lblInputSource";
            this.lblInputSource.Size = new System.Drawing.Size(1140, 20);
            this.lblInputSource.StaticContentControl = true;
            this.lblInputSource.TabIndex = 179;
            this.lblInputSource.Text = "label";
            this.lblInputSource.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblInputSource.TextAlignLocked = false;
            this.lblInputSource.TextColorKey = null;
            this.lblInputSource.TextDatabaseKey = "FormEnterOrder.lblInputSource";
            this.lblInputSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblInputSource.TextMargin = 0;
            this.lblInputSource.TextOpacity = ((byte)(255));
            this.lblInputSource.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblInputSource.TextUseParentText = true;
            this.lblInputSource.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblOrderSettings
            // 
            this.lblOrderSettings.DatabaseKey = "FormEnterOrder.lblOrderSettings";
            this.lblOrderSettings.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrderSettings.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblOrderSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblOrderSettings.IdentifierForControl = null;
            this.lblOrderSettings.Location = new System.Drawing.Point(1260, 130);
            this.lblOrderSettings.Name = "lblOrderSettings";
            this.lblOrderSettings.Size = new System.Drawing.Size(590, 20);
            this.lblOrderSettings.StaticContentControl = true;
            this.lblOrderSettings.TabIndex = 180;
            this.lblOrderSettings.Text = "label";
            this.lblOrderSettings.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblOrderSettings.TextAlignLocked = false;
            this.lblOrderSettings.TextColorKey = null;
            this.lblOrderSettings.TextDatabaseKey = "FormEnterOrder.lblOrderSettings";
            this.lblOrderSettings.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblOrderSettings.TextMargin = 0;
            this.lblOrderSettings.TextOpacity = ((byte)(255));
            this.lblOrderSettings.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOrderSettings.TextUseParentText = true;
            this.lblOrderSettings.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblModify
            // 
            this.lblModify.DatabaseKey = "FormEnterOrder.lblModify";
            this.lblModify.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModify.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblModify.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblModify.IdentifierForControl = null;
            this.lblModify.Location = new System.Drawing.Point(1330, 474);
            this.lblModify.Name = "lblModify";
            this.lblModify.Size = new System.Drawing.Size(150, 40);
            this.lblModify.StaticContentControl = true;
            this.lblModify.TabIndex = 181;
            this.lblModify.Text = "label";
            this.lblModify.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblModify.TextAlignLocked = false;
            this.lblModify.TextColorKey = "";
            this.lblModify.TextDatabaseKey = "FormEnterOrder.lblModify";
            this.lblModify.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblModify.TextMargin = 0;
            this.lblModify.TextOpacity = ((byte)(255));
            this.lblModify.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblModify.TextUseParentText = true;
            this.lblModify.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnRecall
            // 
            this.btnRecall.DatabaseKey = "FormEnterOrder.btnRecall3";
            this.btnRecall.Enabled = false;
            this.btnRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRecall.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnRecall.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnRecall.Hilighted = false;
            this.btnRecall.IdentifierForControl = null;
            this.btnRecall.Location = new System.Drawing.Point(1152, 160);
            this.btnRecall.Name = "btnRecall";
            this.btnRecall.SecureLogging = false;
            this.btnRecall.Size = new System.Drawing.Size(48, 48);
            this.btnRecall.StaticContentControl = true;
            this.btnRecall.TabIndex = 12;
            this.btnRecall.Text = null;
            this.btnRecall.TextAlignLocked = false;
            this.btnRecall.TextColorKey = "Text.Value";
            this.btnRecall.TextDatabaseKey = "";
            this.btnRecall.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnRecall.TextMargin = 0;
            this.btnRecall.TextOpacity = ((byte)(255));
            this.btnRecall.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRecall.TextUseParentText = false;
            this.btnRecall.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRecall.Click += new System.EventHandler(this.btnRecall_Click);
            // 
            // lblPrintSize
            // 
            this.lblPrintSize.DatabaseKey = "FormEnterOrder.lblPrintSize";
            this.lblPrintSize.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblPrintSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrintSize.IdentifierForControl = null;
            this.lblPrintSize.Location = new System.Drawing.Point(60, 440);
            this.lblPrintSize.Name = "lblPrintSize";
            this.lblPrintSize.Size = new System.Drawing.Size(1140, 20);
            this.lblPrintSize.StaticContentControl = true;
            this.lblPrintSize.TabIndex = 196;
            this.lblPrintSize.Text = "label";
            this.lblPrintSize.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblPrintSize.TextAlignLocked = false;
            this.lblPrintSize.TextColorKey = null;
            this.lblPrintSize.TextDatabaseKey = "FormEnterOrder.lblPrintSize";
            this.lblPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblPrintSize.TextMargin = 0;
            this.lblPrintSize.TextOpacity = ((byte)(255));
            this.lblPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrintSize.TextUseParentText = true;
            this.lblPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblProduct
            // 
            this.lblProduct.DatabaseKey = "Product";
            this.lblProduct.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProduct.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblProduct.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProduct.IdentifierForControl = null;
            this.lblProduct.Location = new System.Drawing.Point(74, 480);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(productQuantityAdjusterSpacing, 35);
            this.lblProduct.StaticContentControl = true;
            this.lblProduct.TabIndex = 197;
            this.lblProduct.Text = "label";
            this.lblProduct.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblProduct.TextAlignLocked = false;
            this.lblProduct.TextColorKey = null;
            this.lblProduct.TextDatabaseKey = "Product";
            this.lblProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblProduct.TextMargin = 0;
            this.lblProduct.TextOpacity = ((byte)(255));
            this.lblProduct.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProduct.TextUseParentText = true;
            this.lblProduct.Trimming = System.Drawing.StringTrimming.Word;
            this.lblProduct.Visible = false;
            // 
            // btnProductUp
            // 
            this.btnProductUp.DatabaseKey = "FormEnterOrder.btnUp";
            this.btnProductUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnProductUp.Hilighted = false;
            this.btnProductUp.IdentifierForControl = null;
            this.btnProductUp.Location = new System.Drawing.Point(productQuantityAdjusterSpacing, 520);
            this.btnProductUp.Name = "btnProductUp";
            this.btnProductUp.SecureLogging = false;
            this.btnProductUp.Size = new System.Drawing.Size(48, 48);
            this.btnProductUp.StaticContentControl = true;
            this.btnProductUp.TabIndex = 23;
            this.btnProductUp.Text = null;
            this.btnProductUp.TextAlignLocked = false;
            this.btnProductUp.TextColorKey = null;
            this.btnProductUp.TextDatabaseKey = null;
            this.btnProductUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnProductUp.TextMargin = 0;
            this.btnProductUp.TextOpacity = ((byte)(255));
            this.btnProductUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductUp.TextUseParentText = false;
            this.btnProductUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductUp.Visible = false;
            // 
            // btnProductDown
            // 
            this.btnProductDown.DatabaseKey = "FormEnterOrder.btnDown";
            this.btnProductDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnProductDown.Hilighted = false;
            this.btnProductDown.IdentifierForControl = null;
            this.btnProductDown.Location = new System.Drawing.Point(productQuantityAdjusterSpacing, 632);
            this.btnProductDown.Name = "btnProductDown";
            this.btnProductDown.SecureLogging = false;
            this.btnProductDown.Size = new System.Drawing.Size(48, 48);
            this.btnProductDown.StaticContentControl = true;
            this.btnProductDown.TabIndex = 25;
            this.btnProductDown.Text = null;
            this.btnProductDown.TextAlignLocked = false;
            this.btnProductDown.TextColorKey = null;
            this.btnProductDown.TextDatabaseKey = null;
            this.btnProductDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnProductDown.TextMargin = 0;
            this.btnProductDown.TextOpacity = ((byte)(255));
            this.btnProductDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductDown.TextUseParentText = false;
            this.btnProductDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductDown.Visible = false;
            // 
            // lblIndexPrint
            // 
            this.lblIndexPrint.DatabaseKey = "FormEnterOrder.lblIndexPrint";
            this.lblIndexPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndexPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblIndexPrint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblIndexPrint.IdentifierForControl = null;
            this.lblIndexPrint.Location = new System.Drawing.Point(306, 773);
            this.lblIndexPrint.Name = "lblIndexPrint";
            this.lblIndexPrint.Size = new System.Drawing.Size(116, 55);
            this.lblIndexPrint.StaticContentControl = true;
            this.lblIndexPrint.TabIndex = 218;
            this.lblIndexPrint.Text = "label";
            this.lblIndexPrint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblIndexPrint.TextAlignLocked = false;
            this.lblIndexPrint.TextColorKey = null;
            this.lblIndexPrint.TextDatabaseKey = "FormEnterOrder.lblIndexPrint";
            this.lblIndexPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblIndexPrint.TextMargin = 0;
            this.lblIndexPrint.TextOpacity = ((byte)(255));
            this.lblIndexPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblIndexPrint.TextUseParentText = true;
            this.lblIndexPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMoreProducts
            // 
            this.lblMoreProducts.DatabaseKey = "FormEnterOrder.lblMoreProducts";
            this.lblMoreProducts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMoreProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblMoreProducts.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblMoreProducts.IdentifierForControl = null;
            this.lblMoreProducts.Location = new System.Drawing.Point(60, 860);
            this.lblMoreProducts.Name = "lblMoreProducts";
            this.lblMoreProducts.Size = new System.Drawing.Size(1567, 20);
            this.lblMoreProducts.StaticContentControl = true;
            this.lblMoreProducts.TabIndex = 219;
            this.lblMoreProducts.Text = "label";
            this.lblMoreProducts.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblMoreProducts.TextAlignLocked = false;
            this.lblMoreProducts.TextColorKey = null;
            this.lblMoreProducts.TextDatabaseKey = "FormEnterOrder.lblMoreProducts";
            this.lblMoreProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblMoreProducts.TextMargin = 0;
            this.lblMoreProducts.TextOpacity = ((byte)(255));
            this.lblMoreProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMoreProducts.TextUseParentText = true;
            this.lblMoreProducts.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStart
            // 
            this.lblStart.DatabaseKey = "FormEnterOrder.lblStart";
            this.lblStart.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStart.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblStart.IdentifierForControl = null;
            this.lblStart.Location = new System.Drawing.Point(1754, 986);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(116, 50);
            this.lblStart.StaticContentControl = true;
            this.lblStart.TabIndex = 224;
            this.lblStart.Text = "label";
            this.lblStart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStart.TextAlignLocked = false;
            this.lblStart.TextColorKey = "";
            this.lblStart.TextDatabaseKey = "FormEnterOrder.lblStart";
            this.lblStart.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblStart.TextMargin = 0;
            this.lblStart.TextOpacity = ((byte)(255));
            this.lblStart.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStart.TextUseParentText = true;
            this.lblStart.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnIndexPrint
            // 
            this.btnIndexPrint.Checked = false;
            this.btnIndexPrint.DatabaseKey = "CommonFormXL.checkbox";
            this.btnIndexPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnIndexPrint.Hilighted = false;
            this.btnIndexPrint.IdentifierForControl = null;
            this.btnIndexPrint.Location = new System.Drawing.Point(340, 715);
            this.btnIndexPrint.Name = "btnIndexPrint";
            this.btnIndexPrint.SecureLogging = false;
            this.btnIndexPrint.Size = new System.Drawing.Size(48, 48);
            this.btnIndexPrint.StaticContentControl = true;
            this.btnIndexPrint.TabIndex = 38;
            this.btnIndexPrint.Text = null;
            this.btnIndexPrint.TextAlignLocked = false;
            this.btnIndexPrint.TextColorKey = null;
            this.btnIndexPrint.TextDatabaseKey = null;
            this.btnIndexPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnIndexPrint.TextMargin = 0;
            this.btnIndexPrint.TextOpacity = ((byte)(255));
            this.btnIndexPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnIndexPrint.TextUseParentText = false;
            this.btnIndexPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.btnIndexPrint.Click += new System.EventHandler(this.btnIndexPrint_Click);
            // 
            // editOrderNumber
            // 
            this.editOrderNumber.DatabaseKey = "FormEnterOrder.editOrderNumber";
            this.editOrderNumber.IdentifierForControl = "FormEnterOrder.editOrderNumber";
            this.editOrderNumber.Location = new System.Drawing.Point(60, 160);
            this.editOrderNumber.Name = "editOrderNumber";
            this.editOrderNumber.Size = new System.Drawing.Size(260, 48);
            this.editOrderNumber.StaticContentControl = false;
            this.editOrderNumber.TabIndex = 249;
            // 
            // editFirstname
            // 
            this.editFirstname.DatabaseKey = "FormEnterOrder.editFirstname";
            this.editFirstname.IdentifierForControl = "FormEnterOrder.editFirstname";
            this.editFirstname.Location = new System.Drawing.Point(340, 160);
            this.editFirstname.Name = "editFirstname";
            this.editFirstname.Size = new System.Drawing.Size(260, 48);
            this.editFirstname.StaticContentControl = false;
            this.editFirstname.TabIndex = 250;
            // 
            // editLastname
            // 
            this.editLastname.DatabaseKey = "FormEnterOrder.editFirstname";
            this.editLastname.IdentifierForControl = "FormEnterOrder.EditLastName";
            this.editLastname.Location = new System.Drawing.Point(620, 160);
            this.editLastname.Name = "editLastname";
            this.editLastname.Size = new System.Drawing.Size(260, 48);
            this.editLastname.StaticContentControl = false;
            this.editLastname.TabIndex = 251;
            // 
            // lblOrderInformation
            // 
            this.lblOrderInformation.DatabaseKey = "FormEnterOrder.lblOrderInformation";
            this.lblOrderInformation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrderInformation.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblOrderInformation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblOrderInformation.IdentifierForControl = null;
            this.lblOrderInformation.Location = new System.Drawing.Point(60, 110);
            this.lblOrderInformation.Name = "lblOrderInformation";
            this.lblOrderInformation.Size = new System.Drawing.Size(1140, 20);
            this.lblOrderInformation.StaticContentControl = true;
            this.lblOrderInformation.TabIndex = 261;
            this.lblOrderInformation.Text = "label";
            this.lblOrderInformation.TextAlignLocked = false;
            this.lblOrderInformation.TextColorKey = null;
            this.lblOrderInformation.TextDatabaseKey = "FormEnterOrder.lblOrderInformation";
            this.lblOrderInformation.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblOrderInformation.TextMargin = 0;
            this.lblOrderInformation.TextOpacity = ((byte)(255));
            this.lblOrderInformation.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOrderInformation.TextUseParentText = true;
            this.lblOrderInformation.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFlatbedScan
            // 
            this.btnFlatbedScan.DatabaseKey = "FormEnterOrder.btnInputSmall";
            this.btnFlatbedScan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFlatbedScan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnFlatbedScan.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnFlatbedScan.Hilighted = false;
            this.btnFlatbedScan.IdentifierForControl = null;
            this.btnFlatbedScan.Location = new System.Drawing.Point(460, 350);
            this.btnFlatbedScan.Name = "btnFlatbedScan";
            this.btnFlatbedScan.SecureLogging = false;
            this.btnFlatbedScan.Size = new System.Drawing.Size(160, 50);
            this.btnFlatbedScan.StaticContentControl = true;
            this.btnFlatbedScan.TabIndex = 262;
            this.btnFlatbedScan.Tag = "InputSourceBatchScanner";
            this.btnFlatbedScan.Text = null;
            this.btnFlatbedScan.TextAlignLocked = false;
            this.btnFlatbedScan.TextColorKey = "Text.Value";
            this.btnFlatbedScan.TextDatabaseKey = "FormEnterOrder.lblFlatbedScan";
            this.btnFlatbedScan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnFlatbedScan.TextMargin = 0;
            this.btnFlatbedScan.TextOpacity = ((byte)(255));
            this.btnFlatbedScan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFlatbedScan.TextUseParentText = false;
            this.btnFlatbedScan.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFlatbedScan.Click += new System.EventHandler(this.btnInputSource_Click);
            // 
            // lblEnablePreview
            // 
            this.lblEnablePreview.DatabaseKey = "FormEnterOrder.lblPreview";
            this.lblEnablePreview.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnablePreview.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblEnablePreview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEnablePreview.IdentifierForControl = null;
            this.lblEnablePreview.Location = new System.Drawing.Point(1320, 164);
            this.lblEnablePreview.Name = "lblEnablePreview";
            this.lblEnablePreview.Size = new System.Drawing.Size(150, 40);
            this.lblEnablePreview.StaticContentControl = true;
            this.lblEnablePreview.TabIndex = 264;
            this.lblEnablePreview.Text = "label";
            this.lblEnablePreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEnablePreview.TextAlignLocked = false;
            this.lblEnablePreview.TextColorKey = "";
            this.lblEnablePreview.TextDatabaseKey = "FormEnterOrder.lblPreview";
            this.lblEnablePreview.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblEnablePreview.TextMargin = 0;
            this.lblEnablePreview.TextOpacity = ((byte)(255));
            this.lblEnablePreview.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnablePreview.TextUseParentText = true;
            this.lblEnablePreview.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnablePreview
            // 
            this.btnEnablePreview.Checked = false;
            this.btnEnablePreview.DatabaseKey = "CommonFormXL.checkbox";
            this.btnEnablePreview.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnEnablePreview.Hilighted = false;
            this.btnEnablePreview.IdentifierForControl = null;
            this.btnEnablePreview.Location = new System.Drawing.Point(1262, 160);
            this.btnEnablePreview.Name = "btnEnablePreview";
            this.btnEnablePreview.SecureLogging = false;
            this.btnEnablePreview.Size = new System.Drawing.Size(48, 48);
            this.btnEnablePreview.StaticContentControl = true;
            this.btnEnablePreview.TabIndex = 263;
            this.btnEnablePreview.Text = null;
            this.btnEnablePreview.TextAlignLocked = false;
            this.btnEnablePreview.TextColorKey = null;
            this.btnEnablePreview.TextDatabaseKey = null;
            this.btnEnablePreview.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnEnablePreview.TextMargin = 0;
            this.btnEnablePreview.TextOpacity = ((byte)(255));
            this.btnEnablePreview.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnablePreview.TextUseParentText = false;
            this.btnEnablePreview.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnablePreview.Click += new System.EventHandler(this.btnEnablePreview_Click);
            // 
            // lblSatinFinish
            // 
            this.lblSatinFinish.DatabaseKey = "FormEnterOrder.lblSatinFinish";
            this.lblSatinFinish.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSatinFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblSatinFinish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSatinFinish.IdentifierForControl = null;
            this.lblSatinFinish.Location = new System.Drawing.Point(66, 773);
            this.lblSatinFinish.Name = "lblSatinFinish";
            this.lblSatinFinish.Size = new System.Drawing.Size(116, 55);
            this.lblSatinFinish.StaticContentControl = true;
            this.lblSatinFinish.TabIndex = 270;
            this.lblSatinFinish.Text = "label";
            this.lblSatinFinish.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSatinFinish.TextAlignLocked = false;
            this.lblSatinFinish.TextColorKey = null;
            this.lblSatinFinish.TextDatabaseKey = "FormEnterOrder.lblSatinFinish";
            this.lblSatinFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblSatinFinish.TextMargin = 0;
            this.lblSatinFinish.TextOpacity = ((byte)(255));
            this.lblSatinFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSatinFinish.TextUseParentText = true;
            this.lblSatinFinish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSatinFinish
            // 
            this.btnSatinFinish.Checked = false;
            this.btnSatinFinish.DatabaseKey = "CommonFormXL.radioButton";
            this.btnSatinFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnSatinFinish.Hilighted = false;
            this.btnSatinFinish.IdentifierForControl = null;
            this.btnSatinFinish.Location = new System.Drawing.Point(productQuantityAdjusterSpacing, 715);
            this.btnSatinFinish.Name = "btnSatinFinish";
            this.btnSatinFinish.SecureLogging = false;
            this.btnSatinFinish.Size = new System.Drawing.Size(48, 48);
            this.btnSatinFinish.StaticContentControl = true;
            this.btnSatinFinish.TabIndex = 269;
            this.btnSatinFinish.Text = null;
            this.btnSatinFinish.TextAlignLocked = false;
            this.btnSatinFinish.TextColorKey = null;
            this.btnSatinFinish.TextDatabaseKey = null;
            this.btnSatinFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnSatinFinish.TextMargin = 0;
            this.btnSatinFinish.TextOpacity = ((byte)(255));
            this.btnSatinFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSatinFinish.TextUseParentText = false;
            this.btnSatinFinish.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSatinFinish.Click += new System.EventHandler(this.btnSatinFinish_Click);
            // 
            // lblGlossyFinish
            // 
            this.lblGlossyFinish.DatabaseKey = "FormEnterOrder.lblGlossyFinish";
            this.lblGlossyFinish.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGlossyFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblGlossyFinish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblGlossyFinish.IdentifierForControl = null;
            this.lblGlossyFinish.Location = new System.Drawing.Point(186, 773);
            this.lblGlossyFinish.Name = "lblGlossyFinish";
            this.lblGlossyFinish.Size = new System.Drawing.Size(116, 55);
            this.lblGlossyFinish.StaticContentControl = true;
            this.lblGlossyFinish.TabIndex = 268;
            this.lblGlossyFinish.Text = "label";
            this.lblGlossyFinish.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblGlossyFinish.TextAlignLocked = false;
            this.lblGlossyFinish.TextColorKey = null;
            this.lblGlossyFinish.TextDatabaseKey = "FormEnterOrder.lblGlossyFinish";
            this.lblGlossyFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblGlossyFinish.TextMargin = 0;
            this.lblGlossyFinish.TextOpacity = ((byte)(255));
            this.lblGlossyFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblGlossyFinish.TextUseParentText = true;
            this.lblGlossyFinish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnGlossyFinish
            // 
            this.btnGlossyFinish.Checked = false;
            this.btnGlossyFinish.DatabaseKey = "CommonFormXL.radioButton";
            this.btnGlossyFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnGlossyFinish.Hilighted = false;
            this.btnGlossyFinish.IdentifierForControl = null;
            this.btnGlossyFinish.Location = new System.Drawing.Point(220, 715);
            this.btnGlossyFinish.Name = "btnGlossyFinish";
            this.btnGlossyFinish.SecureLogging = false;
            this.btnGlossyFinish.Size = new System.Drawing.Size(48, 48);
            this.btnGlossyFinish.StaticContentControl = true;
            this.btnGlossyFinish.TabIndex = 267;
            this.btnGlossyFinish.Text = null;
            this.btnGlossyFinish.TextAlignLocked = false;
            this.btnGlossyFinish.TextColorKey = null;
            this.btnGlossyFinish.TextDatabaseKey = null;
            this.btnGlossyFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnGlossyFinish.TextMargin = 0;
            this.btnGlossyFinish.TextOpacity = ((byte)(255));
            this.btnGlossyFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnGlossyFinish.TextUseParentText = false;
            this.btnGlossyFinish.Trimming = System.Drawing.StringTrimming.Word;
            this.btnGlossyFinish.Click += new System.EventHandler(this.btnGlossyFinish_Click);
            // 
            // fieldProduct
            // 
            this.fieldProduct.CaretBackgroundColor = System.Drawing.Color.White;
            this.fieldProduct.CaretColor = System.Drawing.Color.Black;
            this.fieldProduct.CaretHeight = 20;
            this.fieldProduct.CaretPosition = 0;
            this.fieldProduct.CaretWidth = 2;
            this.fieldProduct.DatabaseKey = "FormEnterOrderXL.editNumber";
            this.fieldProduct.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.fieldProduct.ForeColor = System.Drawing.Color.White;
            this.fieldProduct.Location = new System.Drawing.Point(productQuantityAdjusterSpacing, 580);
            this.fieldProduct.Name = "fieldProduct";
            this.fieldProduct.Size = new System.Drawing.Size(48, 48);
            this.fieldProduct.SpaceWidth = 6;
            this.fieldProduct.TabIndex = 273;
            this.fieldProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldProduct.TextAlignLocked = false;
            this.fieldProduct.TextColorKey = "Text.Value";
            this.fieldProduct.TextDatabaseKey = null;
            this.fieldProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.fieldProduct.TextMargin = 5;
            this.fieldProduct.TextOpacity = ((byte)(255));
            this.fieldProduct.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldProduct.TextUseParentText = true;
            this.fieldProduct.Visible = false;
            // 
            // lblProducts
            // 
            this.lblProducts.DatabaseKey = "FormPreviewOrder.lblOrderSummary";
            this.lblProducts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblProducts.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProducts.IdentifierForControl = null;
            this.lblProducts.Location = new System.Drawing.Point(1260, 560);
            this.lblProducts.Name = "lblProducts";
            this.lblProducts.Size = new System.Drawing.Size(560, 20);
            this.lblProducts.StaticContentControl = true;
            this.lblProducts.TabIndex = 275;
            this.lblProducts.Text = "label";
            this.lblProducts.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblProducts.TextAlignLocked = false;
            this.lblProducts.TextColorKey = null;
            this.lblProducts.TextDatabaseKey = "FormPreviewOrder.lblOrderSummary";
            this.lblProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
            this.lblProducts.TextMargin = 0;
            this.lblProducts.TextOpacity = ((byte)(255));
            this.lblProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProducts.TextUseParentText = true;
            this.lblProducts.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblWhiteBorders
            // 
            this.lblWhiteBorders.DatabaseKey = "FormEnterOrder.lblWhiteBorders";
            this.lblWhiteBorders.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhiteBorders.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblWhiteBorders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblWhiteBorders.IdentifierForControl = null;
            this.lblWhiteBorders.Location = new System.Drawing.Point(426, 773);
            this.lblWhiteBorders.Name = "lblWhiteBorders";
            this.lblWhiteBorders.Size = new System.Drawing.Size(116, 55);
            this.lblWhiteBorders.StaticContentControl = true;
            this.lblWhiteBorders.TabIndex = 277;
            this.lblWhiteBorders.Text = "label";
            this.lblWhiteBorders.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblWhiteBorders.TextAlignLocked = false;
            this.lblWhiteBorders.TextColorKey = null;
            this.lblWhiteBorders.TextDatabaseKey = "FormEnterOrder.lblWhiteBorders";
            this.lblWhiteBorders.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblWhiteBorders.TextMargin = 0;
            this.lblWhiteBorders.TextOpacity = ((byte)(255));
            this.lblWhiteBorders.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblWhiteBorders.TextUseParentText = true;
            this.lblWhiteBorders.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnWhiteBorders
            // 
            this.btnWhiteBorders.Checked = false;
            this.btnWhiteBorders.DatabaseKey = "CommonFormXL.checkbox";
            this.btnWhiteBorders.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnWhiteBorders.Hilighted = false;
            this.btnWhiteBorders.IdentifierForControl = null;
            this.btnWhiteBorders.Location = new System.Drawing.Point(460, 715);
            this.btnWhiteBorders.Name = "btnWhiteBorders";
            this.btnWhiteBorders.SecureLogging = false;
            this.btnWhiteBorders.Size = new System.Drawing.Size(48, 48);
            this.btnWhiteBorders.StaticContentControl = true;
            this.btnWhiteBorders.TabIndex = 276;
            this.btnWhiteBorders.Text = null;
            this.btnWhiteBorders.TextAlignLocked = false;
            this.btnWhiteBorders.TextColorKey = null;
            this.btnWhiteBorders.TextDatabaseKey = null;
            this.btnWhiteBorders.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnWhiteBorders.TextMargin = 0;
            this.btnWhiteBorders.TextOpacity = ((byte)(255));
            this.btnWhiteBorders.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnWhiteBorders.TextUseParentText = false;
            this.btnWhiteBorders.Trimming = System.Drawing.StringTrimming.Word;
            this.btnWhiteBorders.Click += new System.EventHandler(this.btnWhiteBorders_Click);
            // 
            // lblRecall
            // 
            this.lblRecall.DatabaseKey = "FormEnterOrder.lblRecall";
            this.lblRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecall.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblRecall.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblRecall.IdentifierForControl = null;
            this.lblRecall.Location = new System.Drawing.Point(1140, 219);
            this.lblRecall.Name = "lblRecall";
            this.lblRecall.Size = new System.Drawing.Size(70, 55);
            this.lblRecall.StaticContentControl = true;
            this.lblRecall.TabIndex = 280;
            this.lblRecall.Text = "label";
            this.lblRecall.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRecall.TextAlignLocked = false;
            this.lblRecall.TextColorKey = null;
            this.lblRecall.TextDatabaseKey = "FormEnterOrder.lblRecall";
            this.lblRecall.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblRecall.TextMargin = 1;
            this.lblRecall.TextOpacity = ((byte)(255));
            this.lblRecall.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRecall.TextUseParentText = true;
            this.lblRecall.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Input_imageBox
            // 
            this.Input_imageBox.DatabaseKey = "FormEnterOrderXL.InputBox3";
            this.Input_imageBox.IdentifierForControl = "FormEnterOrderXL.InputBox3";
            this.Input_imageBox.Location = new System.Drawing.Point(60, 330);
            this.Input_imageBox.Name = "Input_imageBox";
            this.Input_imageBox.Size = new System.Drawing.Size(1140, 90);
            this.Input_imageBox.StaticContentControl = false;
            this.Input_imageBox.TabIndex = 281;
            // 
            // OrderSettingsWide_imageBox
            // 
            this.OrderSettingsWide_imageBox.DatabaseKey = "FormEnterOrder.OrderSettingsWideBox3";
            this.OrderSettingsWide_imageBox.IdentifierForControl = "FormEnterOrder.OrderSettingsWideBox3";
            this.OrderSettingsWide_imageBox.Location = new System.Drawing.Point(1260, 240);
            this.OrderSettingsWide_imageBox.Name = "OrderSettingsWide_imageBox";
            this.OrderSettingsWide_imageBox.Size = new System.Drawing.Size(600, 300);
            this.OrderSettingsWide_imageBox.StaticContentControl = false;
            this.OrderSettingsWide_imageBox.TabIndex = 282;
            // 
            // PrintSize_imageBox
            // 
            this.PrintSize_imageBox.DatabaseKey = "FormEnterOrder.PrintSizesBox3";
            this.PrintSize_imageBox.Location = new System.Drawing.Point(60, 470);
            this.PrintSize_imageBox.Name = "PrintSize_imageBox";
            this.PrintSize_imageBox.Size = new System.Drawing.Size(1140, 370);
            this.PrintSize_imageBox.TabIndex = 283;
            // 
            // MoreProducts_imageBox
            // 
            this.MoreProducts_imageBox.DatabaseKey = "FormEnterOrder.MoreProductsBox3";
            this.MoreProducts_imageBox.Location = new System.Drawing.Point(60, 890);
            this.MoreProducts_imageBox.Name = "MoreProducts_imageBox";
            this.MoreProducts_imageBox.Size = new System.Drawing.Size(1567, 140);
            this.MoreProducts_imageBox.TabIndex = 284;
            // 
            // OrderedProductList_SmoothScrollBox
            // 
            this.OrderedProductList_SmoothScrollBox.AllowDeselection = true;
            this.OrderedProductList_SmoothScrollBox.AllowScrollWrap = false;
            this.OrderedProductList_SmoothScrollBox.AllowSlideScrolling = false;
            this.OrderedProductList_SmoothScrollBox.BackgroundImageKey = "CommonForm.scrollBoxBackground";
            this.OrderedProductList_SmoothScrollBox.BorderAroundScrollList = 5;
            this.OrderedProductList_SmoothScrollBox.BorderBetweenControls = 2;
            this.OrderedProductList_SmoothScrollBox.BorderBetweenRows = 1;
            this.OrderedProductList_SmoothScrollBox.BorderSize = 5;
            this.OrderedProductList_SmoothScrollBox.CausesValidation = false;
            this.OrderedProductList_SmoothScrollBox.DownButtonImageKey = "CommonFormXL.btnScrollDown";
            this.OrderedProductList_SmoothScrollBox.EnhanceSlideScrollingControl = 0;
            this.OrderedProductList_SmoothScrollBox.HideScrollBar = false;
            this.OrderedProductList_SmoothScrollBox.HorizontalBuffer = 2;
            this.OrderedProductList_SmoothScrollBox.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.OrderedProductList_SmoothScrollBox.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.OrderedProductList_SmoothScrollBox.ImageKeyDownButton = "CommonFormXL.btnScrollDown";
            this.OrderedProductList_SmoothScrollBox.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.OrderedProductList_SmoothScrollBox.ImageKeyScrollKnob = "CommonFormXL.btnScrollTracker";
            this.OrderedProductList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLogXL.DisplayFieldCyan";
            this.OrderedProductList_SmoothScrollBox.ImageKeyUpButton = "CommonFormXL.btnScrollUp";
            this.OrderedProductList_SmoothScrollBox.LeftMargin = 0;
            this.OrderedProductList_SmoothScrollBox.Location = new System.Drawing.Point(1260, 590);
            this.OrderedProductList_SmoothScrollBox.Name = "OrderedProductList_SmoothScrollBox";
            this.OrderedProductList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this.OrderedProductList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this.OrderedProductList_SmoothScrollBox.PauseUpdating = false;
            this.OrderedProductList_SmoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.AlwaysHidden;
            this.OrderedProductList_SmoothScrollBox.ScrollBarImageKey = "CommonForm.scrollBar";
            this.OrderedProductList_SmoothScrollBox.ScrollingAmount = 1;
            this.OrderedProductList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.AlwaysHidden;
            this.OrderedProductList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.OrderedProductList_SmoothScrollBox.ScrollingSpeed = 0;
            this.OrderedProductList_SmoothScrollBox.ScrollingSteps = 2;
            this.OrderedProductList_SmoothScrollBox.ScrollKnobImageKey = "CommonFormXL.btnScrollTracker";
            this.OrderedProductList_SmoothScrollBox.SelectedRow = -1;
            this.OrderedProductList_SmoothScrollBox.SelectionAlwaysVisible = false;
            this.OrderedProductList_SmoothScrollBox.ShowSelectedRow = false;
            this.OrderedProductList_SmoothScrollBox.Size = new System.Drawing.Size(600, 250);
            this.OrderedProductList_SmoothScrollBox.TabIndex = 290;
            this.OrderedProductList_SmoothScrollBox.TopMargin = 0;
            this.OrderedProductList_SmoothScrollBox.TopRowAlwaysSelected = false;
            this.OrderedProductList_SmoothScrollBox.UpButtonImageKey = "CommonFormXL.btnScrollUp";
            this.OrderedProductList_SmoothScrollBox.UseDeselection = true;
            this.OrderedProductList_SmoothScrollBox.UseDividers = true;
            this.OrderedProductList_SmoothScrollBox.UseScrollWrap = false;
            this.OrderedProductList_SmoothScrollBox.UseSelectedRow = false;
            this.OrderedProductList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this.OrderedProductList_SmoothScrollBox.UseSlideScrolling = false;
            this.OrderedProductList_SmoothScrollBox.UseSnapToGrid = true;
            this.OrderedProductList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            this.OrderedProductList_SmoothScrollBox.UseVerticalDivider = true;
            this.OrderedProductList_SmoothScrollBox.VerticalBuffer = 1;
            this.OrderedProductList_SmoothScrollBox.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
            // 
            // ssb_ordersettingspane
            // 
            this.ssb_ordersettingspane.AllowDeselection = true;
            this.ssb_ordersettingspane.AllowScrollWrap = false;
            this.ssb_ordersettingspane.AllowSlideScrolling = false;
            this.ssb_ordersettingspane.BackgroundImageKey = "CommonForm.scrollBoxBackground";
            this.ssb_ordersettingspane.BorderAroundScrollList = 1;
            this.ssb_ordersettingspane.BorderBetweenControls = 2;
            this.ssb_ordersettingspane.BorderBetweenRows = 0;
            this.ssb_ordersettingspane.BorderSize = 1;
            this.ssb_ordersettingspane.CausesValidation = false;
            this.ssb_ordersettingspane.DownButtonImageKey = "CommonFormXL.btnScrollDown";
            this.ssb_ordersettingspane.EnhanceSlideScrollingControl = 0;
            this.ssb_ordersettingspane.HideScrollBar = false;
            this.ssb_ordersettingspane.HorizontalBuffer = 2;
            this.ssb_ordersettingspane.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.ssb_ordersettingspane.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.ssb_ordersettingspane.ImageKeyDownButton = "CommonFormXL.btnScrollDown";
            this.ssb_ordersettingspane.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.ssb_ordersettingspane.ImageKeyScrollKnob = "CommonFormXL.btnSmallScrollTracker";
            this.ssb_ordersettingspane.ImageKeySelectionBox = "FormManageFilmProcessorLogXL.DisplayFieldCyan";
            this.ssb_ordersettingspane.ImageKeyUpButton = "CommonFormXL.btnScrollUp";
            this.ssb_ordersettingspane.LeftMargin = 0;
            this.ssb_ordersettingspane.Location = new System.Drawing.Point(1270, 250);
            this.ssb_ordersettingspane.Name = "ssb_ordersettingspane";
            this.ssb_ordersettingspane.NumberOfSelectedRow = -1;
            this.ssb_ordersettingspane.PauseLayoutRedrawing = false;
            this.ssb_ordersettingspane.PauseUpdating = false;
            this.ssb_ordersettingspane.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.AlwaysHidden;
            this.ssb_ordersettingspane.ScrollBarImageKey = "CommonForm.scrollBar";
            this.ssb_ordersettingspane.ScrollingAmount = 1;
            this.ssb_ordersettingspane.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.AlwaysHidden;
            this.ssb_ordersettingspane.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.ssb_ordersettingspane.ScrollingSpeed = 0;
            this.ssb_ordersettingspane.ScrollingSteps = 2;
            this.ssb_ordersettingspane.ScrollKnobImageKey = "CommonFormXL.btnSmallScrollTracker";
            this.ssb_ordersettingspane.SelectedRow = -1;
            this.ssb_ordersettingspane.SelectionAlwaysVisible = false;
            this.ssb_ordersettingspane.ShowSelectedRow = false;
            this.ssb_ordersettingspane.Size = new System.Drawing.Size(580, 210);
            this.ssb_ordersettingspane.TabIndex = 298;
            this.ssb_ordersettingspane.TopMargin = 0;
            this.ssb_ordersettingspane.TopRowAlwaysSelected = false;
            this.ssb_ordersettingspane.UpButtonImageKey = "CommonFormXL.btnScrollUp";
            this.ssb_ordersettingspane.UseDeselection = true;
            this.ssb_ordersettingspane.UseDividers = false;
            this.ssb_ordersettingspane.UseScrollWrap = false;
            this.ssb_ordersettingspane.UseSelectedRow = false;
            this.ssb_ordersettingspane.UseSelectionAlwaysVisible = false;
            this.ssb_ordersettingspane.UseSlideScrolling = false;
            this.ssb_ordersettingspane.UseSnapToGrid = true;
            this.ssb_ordersettingspane.UseTopRowAlwaysSelected = false;
            this.ssb_ordersettingspane.UseVerticalDivider = false;
            this.ssb_ordersettingspane.VerticalBuffer = 0;
            this.ssb_ordersettingspane.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
            // 
            // btnResetOrder
            // 
            this.btnResetOrder.DatabaseKey = "FormEnterOrder.btnResetOrder";
            this.btnResetOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnResetOrder.Hilighted = false;
            this.btnResetOrder.IdentifierForControl = null;
            this.btnResetOrder.Location = new System.Drawing.Point(1660, 928);
            this.btnResetOrder.Name = "btnResetOrder";
            this.btnResetOrder.SecureLogging = false;
            this.btnResetOrder.Size = new System.Drawing.Size(48, 48);
            this.btnResetOrder.StaticContentControl = true;
            this.btnResetOrder.TabIndex = 301;
            this.btnResetOrder.Text = null;
            this.btnResetOrder.TextAlignLocked = false;
            this.btnResetOrder.TextColorKey = null;
            this.btnResetOrder.TextDatabaseKey = null;
            this.btnResetOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnResetOrder.TextMargin = 0;
            this.btnResetOrder.TextOpacity = ((byte)(255));
            this.btnResetOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnResetOrder.TextUseParentText = false;
            this.btnResetOrder.Trimming = System.Drawing.StringTrimming.Word;
            this.btnResetOrder.Click += new System.EventHandler(this.btnResetOrder_Click);
            // 
            // lblResetOrder
            // 
            this.lblResetOrder.DatabaseKey = "FormEnterOrder.lblResetOrder";
            this.lblResetOrder.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResetOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblResetOrder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblResetOrder.IdentifierForControl = null;
            this.lblResetOrder.Location = new System.Drawing.Point(1626, 986);
            this.lblResetOrder.Name = "lblResetOrder";
            this.lblResetOrder.Size = new System.Drawing.Size(116, 50);
            this.lblResetOrder.StaticContentControl = true;
            this.lblResetOrder.TabIndex = 302;
            this.lblResetOrder.Text = "label";
            this.lblResetOrder.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblResetOrder.TextAlignLocked = false;
            this.lblResetOrder.TextColorKey = "";
            this.lblResetOrder.TextDatabaseKey = "FormEnterOrder.lblResetOrder";
            this.lblResetOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblResetOrder.TextMargin = 0;
            this.lblResetOrder.TextOpacity = ((byte)(255));
            this.lblResetOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblResetOrder.TextUseParentText = true;
            this.lblResetOrder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPhone
            // 
            this.borderPhone.DatabaseKey = "FormEnterOrder.EditPhone3";
            this.borderPhone.Location = new System.Drawing.Point(920, 160);
            this.borderPhone.Name = "borderPhone";
            this.borderPhone.Size = new System.Drawing.Size(200, 48);
            this.borderPhone.TabIndex = 303;
            // 
            // borderEmail
            // 
            this.borderEmail.DatabaseKey = "FormEnterOrder.EditEmail3";
            this.borderEmail.Location = new System.Drawing.Point(60, 240);
            this.borderEmail.Name = "borderEmail";
            this.borderEmail.Size = new System.Drawing.Size(400, 48);
            this.borderEmail.TabIndex = 304;
            // 
            // borderTwinCheck
            // 
            this.borderTwinCheck.DatabaseKey = "FormEnterOrder.OtherInformation";
            this.borderTwinCheck.Location = new System.Drawing.Point(480, 240);
            this.borderTwinCheck.Name = "borderTwinCheck";
            this.borderTwinCheck.Size = new System.Drawing.Size(640, 48);
            this.borderTwinCheck.TabIndex = 305;
            // 
            // lblAdditionalInfo
            // 
            this.lblAdditionalInfo.DatabaseKey = "FormEnterOrder.AdditionalInfo";
            this.lblAdditionalInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdditionalInfo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblAdditionalInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblAdditionalInfo.IdentifierForControl = null;
            this.lblAdditionalInfo.Location = new System.Drawing.Point(480, 220);
            this.lblAdditionalInfo.Name = "lblAdditionalInfo";
            this.lblAdditionalInfo.Size = new System.Drawing.Size(640, 20);
            this.lblAdditionalInfo.StaticContentControl = true;
            this.lblAdditionalInfo.TabIndex = 10;
            this.lblAdditionalInfo.Text = "Claim Check";
            this.lblAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblAdditionalInfo.TextAlignLocked = false;
            this.lblAdditionalInfo.TextColorKey = null;
            this.lblAdditionalInfo.TextDatabaseKey = "FormEnterOrder.AdditionalInfo";
            this.lblAdditionalInfo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblAdditionalInfo.TextMargin = 1;
            this.lblAdditionalInfo.TextOpacity = ((byte)(255));
            this.lblAdditionalInfo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAdditionalInfo.TextUseParentText = true;
            this.lblAdditionalInfo.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFullImage
            // 
            this.lblFullImage.DatabaseKey = "FormEnterOrder.lblFullImage";
            this.lblFullImage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFullImage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblFullImage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFullImage.IdentifierForControl = null;
            this.lblFullImage.Location = new System.Drawing.Point(546, 773);
            this.lblFullImage.Name = "lblFullImage";
            this.lblFullImage.Size = new System.Drawing.Size(116, 55);
            this.lblFullImage.StaticContentControl = true;
            this.lblFullImage.TabIndex = 307;
            this.lblFullImage.Text = "label";
            this.lblFullImage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblFullImage.TextAlignLocked = false;
            this.lblFullImage.TextColorKey = null;
            this.lblFullImage.TextDatabaseKey = "FormEnterOrder.lblFullImage";
            this.lblFullImage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblFullImage.TextMargin = 0;
            this.lblFullImage.TextOpacity = ((byte)(255));
            this.lblFullImage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFullImage.TextUseParentText = true;
            this.lblFullImage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFullImage
            // 
            this.btnFullImage.Checked = false;
            this.btnFullImage.DatabaseKey = "CommonFormXL.checkbox";
            this.btnFullImage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnFullImage.Hilighted = false;
            this.btnFullImage.IdentifierForControl = null;
            this.btnFullImage.Location = new System.Drawing.Point(580, 715);
            this.btnFullImage.Name = "btnFullImage";
            this.btnFullImage.SecureLogging = false;
            this.btnFullImage.Size = new System.Drawing.Size(48, 48);
            this.btnFullImage.StaticContentControl = true;
            this.btnFullImage.TabIndex = 306;
            this.btnFullImage.Text = null;
            this.btnFullImage.TextAlignLocked = false;
            this.btnFullImage.TextColorKey = null;
            this.btnFullImage.TextDatabaseKey = null;
            this.btnFullImage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnFullImage.TextMargin = 0;
            this.btnFullImage.TextOpacity = ((byte)(255));
            this.btnFullImage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFullImage.TextUseParentText = false;
            this.btnFullImage.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFullImage.Click += new System.EventHandler(this.btnFullImage_Click);
            // 
            // btnProject
            // 
            this.btnProject.DatabaseKey = "FormEnterOrder.btnInputSmall";
            this.btnProject.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProject.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnProject.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnProject.Hilighted = false;
            this.btnProject.IdentifierForControl = null;
            this.btnProject.Location = new System.Drawing.Point(640, 350);
            this.btnProject.Name = "btnProject";
            this.btnProject.SecureLogging = false;
            this.btnProject.Size = new System.Drawing.Size(160, 50);
            this.btnProject.StaticContentControl = true;
            this.btnProject.TabIndex = 308;
            this.btnProject.Tag = "InputSourceDigitalProject";
            this.btnProject.Text = null;
            this.btnProject.TextAlignLocked = false;
            this.btnProject.TextColorKey = "Text.Value";
            this.btnProject.TextDatabaseKey = "FormEnterOrder.lblProject";
            this.btnProject.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.btnProject.TextMargin = 0;
            this.btnProject.TextOpacity = ((byte)(255));
            this.btnProject.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProject.TextUseParentText = false;
            this.btnProject.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProject.Click += new System.EventHandler(this.btnInputSource_Click);
            // 
            // txtClaimCheck
            // 
            this.txtClaimCheck.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtClaimCheck.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtClaimCheck.Location = new System.Drawing.Point(495, 256);
            this.txtClaimCheck.MaxLength = 24;
            this.txtClaimCheck.Name = "txtClaimCheck";
            this.txtClaimCheck.Size = new System.Drawing.Size(615, 19);
            this.txtClaimCheck.TabIndex = 10;
            this.txtClaimCheck.TextChanged += new System.EventHandler(this.txtClaimCheck_TextChanged);
            this.txtClaimCheck.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtClaimCheck_KeyPress);
            // 
            // txtPhone1
            // 
            this.txtPhone1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPhone1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPhone1.Location = new System.Drawing.Point(935, 176);
            this.txtPhone1.MaxLength = 13;
            this.txtPhone1.Name = "txtPhone1";
            this.txtPhone1.Size = new System.Drawing.Size(175, 19);
            this.txtPhone1.TabIndex = 7;
            this.txtPhone1.TextChanged += new System.EventHandler(this.txtPhone1_TextChanged);
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEmail.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.Location = new System.Drawing.Point(75, 256);
            this.txtEmail.MaxLength = productQuantityAdjusterSpacing;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(375, 19);
            this.txtEmail.TabIndex = 9;
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            // 
            // txtLastName
            // 
            this.txtLastName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLastName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLastName.Location = new System.Drawing.Point(635, 176);
            this.txtLastName.MaxLength = 64;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(235, 19);
            this.txtLastName.TabIndex = 5;
            this.txtLastName.TextChanged += new System.EventHandler(this.txtLastName_TextChanged);
            // 
            // txtFirstName
            // 
            this.txtFirstName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFirstName.Location = new System.Drawing.Point(355, 176);
            this.txtFirstName.MaxLength = 64;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(235, 19);
            this.txtFirstName.TabIndex = 3;
            this.txtFirstName.TextChanged += new System.EventHandler(this.txtFirstName_TextChanged);
            // 
            // txtOrderNumber
            // 
            this.txtOrderNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtOrderNumber.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOrderNumber.Location = new System.Drawing.Point(75, 176);
            this.txtOrderNumber.MaxLength = 7;
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.Size = new System.Drawing.Size(235, 19);
            this.txtOrderNumber.TabIndex = 1;
            this.txtOrderNumber.TextChanged += new System.EventHandler(this.txtOrderNumber_TextChanged);
            // 
            // btnCDIndexPrint
            // 
            this.btnCDIndexPrint.Checked = false;
            this.btnCDIndexPrint.DatabaseKey = "CommonFormXL.checkbox";
            this.btnCDIndexPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnCDIndexPrint.Hilighted = false;
            this.btnCDIndexPrint.IdentifierForControl = null;
            this.btnCDIndexPrint.Location = new System.Drawing.Point(580, 905);
            this.btnCDIndexPrint.Name = "btnCDIndexPrint";
            this.btnCDIndexPrint.SecureLogging = false;
            this.btnCDIndexPrint.Size = new System.Drawing.Size(48, 48);
            this.btnCDIndexPrint.StaticContentControl = true;
            this.btnCDIndexPrint.TabIndex = 309;
            this.btnCDIndexPrint.Text = null;
            this.btnCDIndexPrint.TextAlignLocked = false;
            this.btnCDIndexPrint.TextColorKey = null;
            this.btnCDIndexPrint.TextDatabaseKey = null;
            this.btnCDIndexPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnCDIndexPrint.TextMargin = 0;
            this.btnCDIndexPrint.TextOpacity = ((byte)(255));
            this.btnCDIndexPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCDIndexPrint.TextUseParentText = false;
            this.btnCDIndexPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCDIndexPrint.Click += new System.EventHandler(this.btnCDIndexPrint_Click);
            // 
            // btnDVDArchive
            // 
            this.btnDVDArchive.Checked = false;
            this.btnDVDArchive.DatabaseKey = "CommonFormXL.radioButton";
            this.btnDVDArchive.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnDVDArchive.Hilighted = false;
            this.btnDVDArchive.IdentifierForControl = null;
            this.btnDVDArchive.Location = new System.Drawing.Point(340, 905);
            this.btnDVDArchive.Name = "btnDVDArchive";
            this.btnDVDArchive.SecureLogging = false;
            this.btnDVDArchive.Size = new System.Drawing.Size(48, 48);
            this.btnDVDArchive.StaticContentControl = true;
            this.btnDVDArchive.TabIndex = 310;
            this.btnDVDArchive.Text = null;
            this.btnDVDArchive.TextAlignLocked = false;
            this.btnDVDArchive.TextColorKey = null;
            this.btnDVDArchive.TextDatabaseKey = null;
            this.btnDVDArchive.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnDVDArchive.TextMargin = 0;
            this.btnDVDArchive.TextOpacity = ((byte)(255));
            this.btnDVDArchive.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDVDArchive.TextUseParentText = false;
            this.btnDVDArchive.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDVDArchive.Click += new System.EventHandler(this.btnDVDArchive_Click);
            // 
            // btnPhotoID
            // 
            this.btnPhotoID.DatabaseKey = "CommonForm.DualState.Active";
            this.btnPhotoID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnPhotoID.Hilighted = false;
            this.btnPhotoID.IdentifierForControl = null;
            this.btnPhotoID.Location = new System.Drawing.Point(1060, 905);
            this.btnPhotoID.Name = "btnPhotoID";
            this.btnPhotoID.SecureLogging = false;
            this.btnPhotoID.Size = new System.Drawing.Size(48, 48);
            this.btnPhotoID.StaticContentControl = true;
            this.btnPhotoID.TabIndex = 311;
            this.btnPhotoID.Text = null;
            this.btnPhotoID.TextAlignLocked = false;
            this.btnPhotoID.TextColorKey = null;
            this.btnPhotoID.TextDatabaseKey = null;
            this.btnPhotoID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnPhotoID.TextMargin = 0;
            this.btnPhotoID.TextOpacity = ((byte)(255));
            this.btnPhotoID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPhotoID.TextUseParentText = false;
            this.btnPhotoID.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPhotoID.UseVisualStyleBackColor = true;
            this.btnPhotoID.Click += new System.EventHandler(this.btnPhotoID_Click);
            // 
            // btnPictureCD
            // 
            this.btnPictureCD.Checked = false;
            this.btnPictureCD.DatabaseKey = "CommonFormXL.checkbox";
            this.btnPictureCD.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnPictureCD.Hilighted = false;
            this.btnPictureCD.IdentifierForControl = null;
            this.btnPictureCD.Location = new System.Drawing.Point(productQuantityAdjusterSpacing, 905);
            this.btnPictureCD.Name = "btnPictureCD";
            this.btnPictureCD.SecureLogging = false;
            this.btnPictureCD.Size = new System.Drawing.Size(48, 48);
            this.btnPictureCD.StaticContentControl = true;
            this.btnPictureCD.TabIndex = 312;
            this.btnPictureCD.Text = null;
            this.btnPictureCD.TextAlignLocked = false;
            this.btnPictureCD.TextColorKey = null;
            this.btnPictureCD.TextDatabaseKey = null;
            this.btnPictureCD.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnPictureCD.TextMargin = 0;
            this.btnPictureCD.TextOpacity = ((byte)(255));
            this.btnPictureCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPictureCD.TextUseParentText = false;
            this.btnPictureCD.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPictureCD.Click += new System.EventHandler(this.btnPictureCD_Click);
            // 
            // btnRetailCD
            // 
            this.btnRetailCD.Checked = false;
            this.btnRetailCD.DatabaseKey = "CommonFormXL.radioButton";
            this.btnRetailCD.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnRetailCD.Hilighted = false;
            this.btnRetailCD.IdentifierForControl = null;
            this.btnRetailCD.Location = new System.Drawing.Point(220, 905);
            this.btnRetailCD.Name = "btnRetailCD";
            this.btnRetailCD.SecureLogging = false;
            this.btnRetailCD.Size = new System.Drawing.Size(48, 48);
            this.btnRetailCD.StaticContentControl = true;
            this.btnRetailCD.TabIndex = 313;
            this.btnRetailCD.Text = null;
            this.btnRetailCD.TextAlignLocked = false;
            this.btnRetailCD.TextColorKey = null;
            this.btnRetailCD.TextDatabaseKey = null;
            this.btnRetailCD.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnRetailCD.TextMargin = 0;
            this.btnRetailCD.TextOpacity = ((byte)(255));
            this.btnRetailCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRetailCD.TextUseParentText = false;
            this.btnRetailCD.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRetailCD.Click += new System.EventHandler(this.btnRetailCD_Click);
            // 
            // btnDVDCover
            // 
            this.btnDVDCover.Checked = false;
            this.btnDVDCover.DatabaseKey = "CommonFormXL.checkbox";
            this.btnDVDCover.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnDVDCover.Hilighted = false;
            this.btnDVDCover.IdentifierForControl = null;
            this.btnDVDCover.Location = new System.Drawing.Point(460, 905);
            this.btnDVDCover.Name = "btnDVDCover";
            this.btnDVDCover.SecureLogging = false;
            this.btnDVDCover.Size = new System.Drawing.Size(48, 48);
            this.btnDVDCover.StaticContentControl = true;
            this.btnDVDCover.TabIndex = 314;
            this.btnDVDCover.Text = null;
            this.btnDVDCover.TextAlignLocked = false;
            this.btnDVDCover.TextColorKey = null;
            this.btnDVDCover.TextDatabaseKey = null;
            this.btnDVDCover.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnDVDCover.TextMargin = 0;
            this.btnDVDCover.TextOpacity = ((byte)(255));
            this.btnDVDCover.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDVDCover.TextUseParentText = false;
            this.btnDVDCover.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDVDCover.Click += new System.EventHandler(this.btnDVDCover_Click);
            // 
            // btn5InchPrint
            // 
            this.btn5InchPrint.DatabaseKey = "CommonForm.DualState.Active";
            this.btn5InchPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btn5InchPrint.Hilighted = false;
            this.btn5InchPrint.IdentifierForControl = null;
            this.btn5InchPrint.Location = new System.Drawing.Point(700, 905);
            this.btn5InchPrint.Name = "btn5InchPrint";
            this.btn5InchPrint.SecureLogging = false;
            this.btn5InchPrint.Size = new System.Drawing.Size(48, 48);
            this.btn5InchPrint.StaticContentControl = true;
            this.btn5InchPrint.TabIndex = 315;
            this.btn5InchPrint.Text = null;
            this.btn5InchPrint.TextAlignLocked = false;
            this.btn5InchPrint.TextColorKey = null;
            this.btn5InchPrint.TextDatabaseKey = null;
            this.btn5InchPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btn5InchPrint.TextMargin = 0;
            this.btn5InchPrint.TextOpacity = ((byte)(255));
            this.btn5InchPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btn5InchPrint.TextUseParentText = false;
            this.btn5InchPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.btn5InchPrint.UseVisualStyleBackColor = true;
            this.btn5InchPrint.Click += new System.EventHandler(this.btn5InchPrint_Click);
            // 
            // btnPosterPrint
            // 
            this.btnPosterPrint.DatabaseKey = "CommonForm.DualState.Active";
            this.btnPosterPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnPosterPrint.Hilighted = false;
            this.btnPosterPrint.IdentifierForControl = null;
            this.btnPosterPrint.Location = new System.Drawing.Point(940, 905);
            this.btnPosterPrint.Name = "btnPosterPrint";
            this.btnPosterPrint.SecureLogging = false;
            this.btnPosterPrint.Size = new System.Drawing.Size(48, 48);
            this.btnPosterPrint.StaticContentControl = true;
            this.btnPosterPrint.TabIndex = 316;
            this.btnPosterPrint.Text = null;
            this.btnPosterPrint.TextAlignLocked = false;
            this.btnPosterPrint.TextColorKey = null;
            this.btnPosterPrint.TextDatabaseKey = null;
            this.btnPosterPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnPosterPrint.TextMargin = 0;
            this.btnPosterPrint.TextOpacity = ((byte)(255));
            this.btnPosterPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPosterPrint.TextUseParentText = false;
            this.btnPosterPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPosterPrint.UseVisualStyleBackColor = true;
            this.btnPosterPrint.Click += new System.EventHandler(this.btnPosterPrint_Click);
            // 
            // btnFileExport
            // 
            this.btnFileExport.Checked = false;
            this.btnFileExport.DatabaseKey = "CommonFormXL.checkbox";
            this.btnFileExport.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnFileExport.Hilighted = false;
            this.btnFileExport.IdentifierForControl = null;
            this.btnFileExport.Location = new System.Drawing.Point(1180, 905);
            this.btnFileExport.Name = "btnFileExport";
            this.btnFileExport.SecureLogging = false;
            this.btnFileExport.Size = new System.Drawing.Size(48, 48);
            this.btnFileExport.StaticContentControl = true;
            this.btnFileExport.TabIndex = 317;
            this.btnFileExport.Text = null;
            this.btnFileExport.TextAlignLocked = false;
            this.btnFileExport.TextColorKey = null;
            this.btnFileExport.TextDatabaseKey = null;
            this.btnFileExport.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnFileExport.TextMargin = 0;
            this.btnFileExport.TextOpacity = ((byte)(255));
            this.btnFileExport.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnFileExport.TextUseParentText = false;
            this.btnFileExport.Trimming = System.Drawing.StringTrimming.Word;
            this.btnFileExport.Click += new System.EventHandler(this.btnFileExport_Click);
            // 
            // lblPictureCD
            // 
            this.lblPictureCD.DatabaseKey = "FormEnterOrder.lblPictureCD";
            this.lblPictureCD.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPictureCD.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPictureCD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPictureCD.IdentifierForControl = null;
            this.lblPictureCD.Location = new System.Drawing.Point(66, 963);
            this.lblPictureCD.Name = "lblPictureCD";
            this.lblPictureCD.Size = new System.Drawing.Size(116, 55);
            this.lblPictureCD.StaticContentControl = true;
            this.lblPictureCD.TabIndex = 318;
            this.lblPictureCD.Text = "label";
            this.lblPictureCD.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPictureCD.TextAlignLocked = false;
            this.lblPictureCD.TextColorKey = null;
            this.lblPictureCD.TextDatabaseKey = "FormEnterOrder.lblPictureCD";
            this.lblPictureCD.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPictureCD.TextMargin = 0;
            this.lblPictureCD.TextOpacity = ((byte)(255));
            this.lblPictureCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPictureCD.TextUseParentText = true;
            this.lblPictureCD.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPhotoID
            // 
            this.lblPhotoID.DatabaseKey = "Category_IDPhoto";
            this.lblPhotoID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhotoID.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPhotoID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPhotoID.IdentifierForControl = null;
            this.lblPhotoID.Location = new System.Drawing.Point(1026, 963);
            this.lblPhotoID.Name = "lblPhotoID";
            this.lblPhotoID.Size = new System.Drawing.Size(116, 55);
            this.lblPhotoID.StaticContentControl = true;
            this.lblPhotoID.TabIndex = 319;
            this.lblPhotoID.Text = "label";
            this.lblPhotoID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPhotoID.TextAlignLocked = false;
            this.lblPhotoID.TextColorKey = null;
            this.lblPhotoID.TextDatabaseKey = "Category_IDPhoto";
            this.lblPhotoID.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPhotoID.TextMargin = 0;
            this.lblPhotoID.TextOpacity = ((byte)(255));
            this.lblPhotoID.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPhotoID.TextUseParentText = true;
            this.lblPhotoID.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPosterPrint
            // 
            this.lblPosterPrint.DatabaseKey = "Category_Poster";
            this.lblPosterPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPosterPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPosterPrint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPosterPrint.IdentifierForControl = null;
            this.lblPosterPrint.Location = new System.Drawing.Point(906, 963);
            this.lblPosterPrint.Name = "lblPosterPrint";
            this.lblPosterPrint.Size = new System.Drawing.Size(116, 55);
            this.lblPosterPrint.StaticContentControl = true;
            this.lblPosterPrint.TabIndex = 320;
            this.lblPosterPrint.Text = "label";
            this.lblPosterPrint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPosterPrint.TextAlignLocked = false;
            this.lblPosterPrint.TextColorKey = null;
            this.lblPosterPrint.TextDatabaseKey = "Category_Poster";
            this.lblPosterPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblPosterPrint.TextMargin = 0;
            this.lblPosterPrint.TextOpacity = ((byte)(255));
            this.lblPosterPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPosterPrint.TextUseParentText = true;
            this.lblPosterPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl5InchPrint
            // 
            this.lbl5InchPrint.DatabaseKey = "Category_5InchPrint";
            this.lbl5InchPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl5InchPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lbl5InchPrint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl5InchPrint.IdentifierForControl = null;
            this.lbl5InchPrint.Location = new System.Drawing.Point(666, 963);
            this.lbl5InchPrint.Name = "lbl5InchPrint";
            this.lbl5InchPrint.Size = new System.Drawing.Size(116, 55);
            this.lbl5InchPrint.StaticContentControl = true;
            this.lbl5InchPrint.TabIndex = 321;
            this.lbl5InchPrint.Text = "label";
            this.lbl5InchPrint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbl5InchPrint.TextAlignLocked = false;
            this.lbl5InchPrint.TextColorKey = null;
            this.lbl5InchPrint.TextDatabaseKey = "Category_5InchPrint";
            this.lbl5InchPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lbl5InchPrint.TextMargin = 0;
            this.lbl5InchPrint.TextOpacity = ((byte)(255));
            this.lbl5InchPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl5InchPrint.TextUseParentText = true;
            this.lbl5InchPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCDIndexPrint
            // 
            this.lblCDIndexPrint.DatabaseKey = "FormEnterOrder.lblCDIndexPrint";
            this.lblCDIndexPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCDIndexPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblCDIndexPrint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCDIndexPrint.IdentifierForControl = null;
            this.lblCDIndexPrint.Location = new System.Drawing.Point(546, 963);
            this.lblCDIndexPrint.Name = "lblCDIndexPrint";
            this.lblCDIndexPrint.Size = new System.Drawing.Size(116, 55);
            this.lblCDIndexPrint.StaticContentControl = true;
            this.lblCDIndexPrint.TabIndex = 322;
            this.lblCDIndexPrint.Text = "label";
            this.lblCDIndexPrint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCDIndexPrint.TextAlignLocked = false;
            this.lblCDIndexPrint.TextColorKey = null;
            this.lblCDIndexPrint.TextDatabaseKey = "FormEnterOrder.lblCDIndexPrint";
            this.lblCDIndexPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblCDIndexPrint.TextMargin = 0;
            this.lblCDIndexPrint.TextOpacity = ((byte)(255));
            this.lblCDIndexPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCDIndexPrint.TextUseParentText = true;
            this.lblCDIndexPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDVDCover
            // 
            this.lblDVDCover.DatabaseKey = "PictureDVDCover";
            this.lblDVDCover.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDVDCover.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblDVDCover.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblDVDCover.IdentifierForControl = null;
            this.lblDVDCover.Location = new System.Drawing.Point(426, 963);
            this.lblDVDCover.Name = "lblDVDCover";
            this.lblDVDCover.Size = new System.Drawing.Size(116, 55);
            this.lblDVDCover.StaticContentControl = true;
            this.lblDVDCover.TabIndex = 323;
            this.lblDVDCover.Text = "label";
            this.lblDVDCover.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDVDCover.TextAlignLocked = false;
            this.lblDVDCover.TextColorKey = null;
            this.lblDVDCover.TextDatabaseKey = "PictureDVDCover";
            this.lblDVDCover.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblDVDCover.TextMargin = 0;
            this.lblDVDCover.TextOpacity = ((byte)(255));
            this.lblDVDCover.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDVDCover.TextUseParentText = true;
            this.lblDVDCover.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDVDArchive
            // 
            this.lblDVDArchive.DatabaseKey = "PictureDVDArchive";
            this.lblDVDArchive.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDVDArchive.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblDVDArchive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblDVDArchive.IdentifierForControl = null;
            this.lblDVDArchive.Location = new System.Drawing.Point(306, 963);
            this.lblDVDArchive.Name = "lblDVDArchive";
            this.lblDVDArchive.Size = new System.Drawing.Size(116, 55);
            this.lblDVDArchive.StaticContentControl = true;
            this.lblDVDArchive.TabIndex = 324;
            this.lblDVDArchive.Text = "label";
            this.lblDVDArchive.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDVDArchive.TextAlignLocked = false;
            this.lblDVDArchive.TextColorKey = null;
            this.lblDVDArchive.TextDatabaseKey = "PictureDVDArchive";
            this.lblDVDArchive.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblDVDArchive.TextMargin = 0;
            this.lblDVDArchive.TextOpacity = ((byte)(255));
            this.lblDVDArchive.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDVDArchive.TextUseParentText = true;
            this.lblDVDArchive.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblRetailCD
            // 
            this.lblRetailCD.DatabaseKey = "FormEnterOrder.lblRetailCD";
            this.lblRetailCD.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRetailCD.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblRetailCD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblRetailCD.IdentifierForControl = null;
            this.lblRetailCD.Location = new System.Drawing.Point(186, 963);
            this.lblRetailCD.Name = "lblRetailCD";
            this.lblRetailCD.Size = new System.Drawing.Size(116, 55);
            this.lblRetailCD.StaticContentControl = true;
            this.lblRetailCD.TabIndex = 325;
            this.lblRetailCD.Text = "label";
            this.lblRetailCD.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRetailCD.TextAlignLocked = false;
            this.lblRetailCD.TextColorKey = null;
            this.lblRetailCD.TextDatabaseKey = "FormEnterOrder.lblRetailCD";
            this.lblRetailCD.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblRetailCD.TextMargin = 0;
            this.lblRetailCD.TextOpacity = ((byte)(255));
            this.lblRetailCD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRetailCD.TextUseParentText = true;
            this.lblRetailCD.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFileExport
            // 
            this.lblFileExport.DatabaseKey = "FormEnterOrder.FileExport";
            this.lblFileExport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileExport.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblFileExport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFileExport.IdentifierForControl = null;
            this.lblFileExport.Location = new System.Drawing.Point(1146, 963);
            this.lblFileExport.Name = "lblFileExport";
            this.lblFileExport.Size = new System.Drawing.Size(116, 55);
            this.lblFileExport.StaticContentControl = true;
            this.lblFileExport.TabIndex = 326;
            this.lblFileExport.Text = "label";
            this.lblFileExport.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblFileExport.TextAlignLocked = false;
            this.lblFileExport.TextColorKey = null;
            this.lblFileExport.TextDatabaseKey = "FormEnterOrder.FileExport";
            this.lblFileExport.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblFileExport.TextMargin = 0;
            this.lblFileExport.TextOpacity = ((byte)(255));
            this.lblFileExport.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFileExport.TextUseParentText = true;
            this.lblFileExport.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnProductScroll
            // 
            this.btnProductScroll.DatabaseKey = "FormEnterOrder.btnProductScrollRight";
            this.btnProductScroll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnProductScroll.Hilighted = false;
            this.btnProductScroll.IdentifierForControl = null;
            this.btnProductScroll.Location = new System.Drawing.Point(1100, 525);
            this.btnProductScroll.Name = "btnProductScroll";
            this.btnProductScroll.SecureLogging = false;
            this.btnProductScroll.Size = new System.Drawing.Size(48, 160);
            this.btnProductScroll.StaticContentControl = true;
            this.btnProductScroll.TabIndex = 327;
            this.btnProductScroll.Text = null;
            this.btnProductScroll.TextAlignLocked = false;
            this.btnProductScroll.TextColorKey = null;
            this.btnProductScroll.TextDatabaseKey = null;
            this.btnProductScroll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnProductScroll.TextMargin = 0;
            this.btnProductScroll.TextOpacity = ((byte)(255));
            this.btnProductScroll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductScroll.TextUseParentText = false;
            this.btnProductScroll.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductScroll.Click += new System.EventHandler(this.btnProductScroll_Click);
            // 
            // btnSquarePrints
            // 
            this.btnSquarePrints.DatabaseKey = "CommonForm.DualState.Active";
            this.btnSquarePrints.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnSquarePrints.Hilighted = false;
            this.btnSquarePrints.IdentifierForControl = null;
            this.btnSquarePrints.Location = new System.Drawing.Point(820, 905);
            this.btnSquarePrints.Name = "btnSquarePrints";
            this.btnSquarePrints.SecureLogging = false;
            this.btnSquarePrints.Size = new System.Drawing.Size(48, 48);
            this.btnSquarePrints.StaticContentControl = true;
            this.btnSquarePrints.TabIndex = 328;
            this.btnSquarePrints.Text = null;
            this.btnSquarePrints.TextAlignLocked = false;
            this.btnSquarePrints.TextColorKey = null;
            this.btnSquarePrints.TextDatabaseKey = null;
            this.btnSquarePrints.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnSquarePrints.TextMargin = 0;
            this.btnSquarePrints.TextOpacity = ((byte)(255));
            this.btnSquarePrints.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSquarePrints.TextUseParentText = false;
            this.btnSquarePrints.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSquarePrints.UseVisualStyleBackColor = true;
            this.btnSquarePrints.Click += new System.EventHandler(this.btnSquarePrints_Click);
            // 
            // lblSquarePrints
            // 
            this.lblSquarePrints.DatabaseKey = "Category_SquarePrints";
            this.lblSquarePrints.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSquarePrints.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblSquarePrints.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSquarePrints.IdentifierForControl = null;
            this.lblSquarePrints.Location = new System.Drawing.Point(786, 963);
            this.lblSquarePrints.Name = "lblSquarePrints";
            this.lblSquarePrints.Size = new System.Drawing.Size(116, 55);
            this.lblSquarePrints.StaticContentControl = true;
            this.lblSquarePrints.TabIndex = 329;
            this.lblSquarePrints.Text = "label";
            this.lblSquarePrints.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSquarePrints.TextAlignLocked = false;
            this.lblSquarePrints.TextColorKey = null;
            this.lblSquarePrints.TextDatabaseKey = "Category_SquarePrints";
            this.lblSquarePrints.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblSquarePrints.TextMargin = 0;
            this.lblSquarePrints.TextOpacity = ((byte)(255));
            this.lblSquarePrints.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSquarePrints.TextUseParentText = true;
            this.lblSquarePrints.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblEnlargement
            // 
            this.lblEnlargement.DatabaseKey = "Category_Enlargement";
            this.lblEnlargement.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnlargement.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblEnlargement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEnlargement.IdentifierForControl = null;
            this.lblEnlargement.Location = new System.Drawing.Point(1266, 963);
            this.lblEnlargement.Name = "lblEnlargement";
            this.lblEnlargement.Size = new System.Drawing.Size(116, 55);
            this.lblEnlargement.StaticContentControl = true;
            this.lblEnlargement.TabIndex = 331;
            this.lblEnlargement.Text = "label";
            this.lblEnlargement.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblEnlargement.TextAlignLocked = false;
            this.lblEnlargement.TextColorKey = null;
            this.lblEnlargement.TextDatabaseKey = "Category_Enlargement";
            this.lblEnlargement.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button5;
            this.lblEnlargement.TextMargin = 0;
            this.lblEnlargement.TextOpacity = ((byte)(255));
            this.lblEnlargement.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEnlargement.TextUseParentText = true;
            this.lblEnlargement.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnlargement
            // 
            this.btnEnlargement.DatabaseKey = "CommonForm.DualState.Active";
            this.btnEnlargement.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnEnlargement.Hilighted = false;
            this.btnEnlargement.IdentifierForControl = null;
            this.btnEnlargement.Location = new System.Drawing.Point(1300, 905);
            this.btnEnlargement.Name = "btnEnlargement";
            this.btnEnlargement.SecureLogging = false;
            this.btnEnlargement.Size = new System.Drawing.Size(48, 48);
            this.btnEnlargement.StaticContentControl = true;
            this.btnEnlargement.TabIndex = 330;
            this.btnEnlargement.Text = null;
            this.btnEnlargement.TextAlignLocked = false;
            this.btnEnlargement.TextColorKey = null;
            this.btnEnlargement.TextDatabaseKey = null;
            this.btnEnlargement.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnEnlargement.TextMargin = 0;
            this.btnEnlargement.TextOpacity = ((byte)(255));
            this.btnEnlargement.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnlargement.TextUseParentText = false;
            this.btnEnlargement.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnlargement.UseVisualStyleBackColor = true;
            this.btnEnlargement.Click += new System.EventHandler(this.btnEnlargement_Click);
            // 
            // FormEnterOrderXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.lblEnlargement);
            this.Controls.Add(this.btnEnlargement);
            this.Controls.Add(this.btnProductScroll);
            this.Controls.Add(this.lblSquarePrints);
            this.Controls.Add(this.btnSquarePrints);
            this.Controls.Add(this.lblFileExport);
            this.Controls.Add(this.lblRetailCD);
            this.Controls.Add(this.lblDVDArchive);
            this.Controls.Add(this.lblDVDCover);
            this.Controls.Add(this.lblCDIndexPrint);
            this.Controls.Add(this.lbl5InchPrint);
            this.Controls.Add(this.lblPosterPrint);
            this.Controls.Add(this.lblPhotoID);
            this.Controls.Add(this.lblPictureCD);
            this.Controls.Add(this.btnFileExport);
            this.Controls.Add(this.btnPosterPrint);
            this.Controls.Add(this.btn5InchPrint);
            this.Controls.Add(this.btnDVDCover);
            this.Controls.Add(this.btnRetailCD);
            this.Controls.Add(this.btnPictureCD);
            this.Controls.Add(this.btnPhotoID);
            this.Controls.Add(this.btnDVDArchive);
            this.Controls.Add(this.btnCDIndexPrint);
            this.Controls.Add(this.lblFirstName);
            this.Controls.Add(this.txtClaimCheck);
            this.Controls.Add(this.txtPhone1);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblMoreProducts);
            this.Controls.Add(this.lblProducts);
            this.Controls.Add(this.lblPrintSize);
            this.Controls.Add(this.lblOrderNumber);
            this.Controls.Add(this.lblModify);
            this.Controls.Add(this.lblAdditionalInfo);
            this.Controls.Add(this.editOrderNumber);
            this.Controls.Add(this.editLastname);
            this.Controls.Add(this.editFirstname);
            this.Controls.Add(this.btnArchive);
            this.Controls.Add(this.btnProductDown);
            this.Controls.Add(this.btnFlatbedScan);
            this.Controls.Add(this.btnFullImage);
            this.Controls.Add(this.btnProject);
            this.Controls.Add(this.lblFullImage);
            this.Controls.Add(this.borderTwinCheck);
            this.Controls.Add(this.lblResetOrder);
            this.Controls.Add(this.btnResetOrder);
            this.Controls.Add(this.ssb_ordersettingspane);
            this.Controls.Add(this.OrderedProductList_SmoothScrollBox);
            this.Controls.Add(this.btnDigital);
            this.Controls.Add(this.Input_imageBox);
            this.Controls.Add(this.lblRecall);
            this.Controls.Add(this.lblWhiteBorders);
            this.Controls.Add(this.btnWhiteBorders);
            this.Controls.Add(this.fieldProduct);
            this.Controls.Add(this.lblSatinFinish);
            this.Controls.Add(this.btnSatinFinish);
            this.Controls.Add(this.lblGlossyFinish);
            this.Controls.Add(this.btnGlossyFinish);
            this.Controls.Add(this.lblEnablePreview);
            this.Controls.Add(this.btnEnablePreview);
            this.Controls.Add(this.lblOrderInformation);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblIndexPrint);
            this.Controls.Add(this.btnIndexPrint);
            this.Controls.Add(this.btnProductUp);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblOrderSettings);
            this.Controls.Add(this.MoreProducts_imageBox);
            this.Controls.Add(this.PrintSize_imageBox);
            this.Controls.Add(this.OrderSettingsWide_imageBox);
            this.Controls.Add(this.lblInputSource);
            this.Controls.Add(this.btnRecall);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.borderPhone);
            this.Controls.Add(this.borderEmail);
            this.Name = "FormEnterOrderXL";
            this.ShowInTaskbar = false;
            this.Text = "FormEnterOrder";
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.borderEmail, 0);
            this.Controls.SetChildIndex(this.borderPhone, 0);
            this.Controls.SetChildIndex(this.lblLastName, 0);
            this.Controls.SetChildIndex(this.lblPhone, 0);
            this.Controls.SetChildIndex(this.lblEmail, 0);
            this.Controls.SetChildIndex(this.btnRecall, 0);
            this.Controls.SetChildIndex(this.lblInputSource, 0);
            this.Controls.SetChildIndex(this.OrderSettingsWide_imageBox, 0);
            this.Controls.SetChildIndex(this.PrintSize_imageBox, 0);
            this.Controls.SetChildIndex(this.MoreProducts_imageBox, 0);
            this.Controls.SetChildIndex(this.lblOrderSettings, 0);
            this.Controls.SetChildIndex(this.lblProduct, 0);
            this.Controls.SetChildIndex(this.btnProductUp, 0);
            this.Controls.SetChildIndex(this.btnIndexPrint, 0);
            this.Controls.SetChildIndex(this.lblIndexPrint, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnModify, 0);
            this.Controls.SetChildIndex(this.lblStart, 0);
            this.Controls.SetChildIndex(this.lblOrderInformation, 0);
            this.Controls.SetChildIndex(this.btnEnablePreview, 0);
            this.Controls.SetChildIndex(this.lblEnablePreview, 0);
            this.Controls.SetChildIndex(this.btnGlossyFinish, 0);
            this.Controls.SetChildIndex(this.lblGlossyFinish, 0);
            this.Controls.SetChildIndex(this.btnSatinFinish, 0);
            this.Controls.SetChildIndex(this.lblSatinFinish, 0);
            this.Controls.SetChildIndex(this.fieldProduct, 0);
            this.Controls.SetChildIndex(this.btnWhiteBorders, 0);
            this.Controls.SetChildIndex(this.lblWhiteBorders, 0);
            this.Controls.SetChildIndex(this.lblRecall, 0);
            this.Controls.SetChildIndex(this.Input_imageBox, 0);
            this.Controls.SetChildIndex(this.btnDigital, 0);
            this.Controls.SetChildIndex(this.OrderedProductList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.ssb_ordersettingspane, 0);
            this.Controls.SetChildIndex(this.btnResetOrder, 0);
            this.Controls.SetChildIndex(this.lblResetOrder, 0);
            this.Controls.SetChildIndex(this.borderTwinCheck, 0);
            this.Controls.SetChildIndex(this.lblFullImage, 0);
            this.Controls.SetChildIndex(this.btnProject, 0);
            this.Controls.SetChildIndex(this.btnFullImage, 0);
            this.Controls.SetChildIndex(this.btnFlatbedScan, 0);
            this.Controls.SetChildIndex(this.btnProductDown, 0);
            this.Controls.SetChildIndex(this.btnArchive, 0);
            this.Controls.SetChildIndex(this.editFirstname, 0);
            this.Controls.SetChildIndex(this.editLastname, 0);
            this.Controls.SetChildIndex(this.editOrderNumber, 0);
            this.Controls.SetChildIndex(this.lblAdditionalInfo, 0);
            this.Controls.SetChildIndex(this.lblModify, 0);
            this.Controls.SetChildIndex(this.lblOrderNumber, 0);
            this.Controls.SetChildIndex(this.lblPrintSize, 0);
            this.Controls.SetChildIndex(this.lblProducts, 0);
            this.Controls.SetChildIndex(this.lblMoreProducts, 0);
            this.Controls.SetChildIndex(this.txtEmail, 0);
            this.Controls.SetChildIndex(this.txtFirstName, 0);
            this.Controls.SetChildIndex(this.txtLastName, 0);
            this.Controls.SetChildIndex(this.txtOrderNumber, 0);
            this.Controls.SetChildIndex(this.txtPhone1, 0);
            this.Controls.SetChildIndex(this.txtClaimCheck, 0);
            this.Controls.SetChildIndex(this.lblFirstName, 0);
            this.Controls.SetChildIndex(this.btnCDIndexPrint, 0);
            this.Controls.SetChildIndex(this.btnDVDArchive, 0);
            this.Controls.SetChildIndex(this.btnPhotoID, 0);
            this.Controls.SetChildIndex(this.btnPictureCD, 0);
            this.Controls.SetChildIndex(this.btnRetailCD, 0);
            this.Controls.SetChildIndex(this.btnDVDCover, 0);
            this.Controls.SetChildIndex(this.btn5InchPrint, 0);
            this.Controls.SetChildIndex(this.btnPosterPrint, 0);
            this.Controls.SetChildIndex(this.btnFileExport, 0);
            this.Controls.SetChildIndex(this.lblPictureCD, 0);
            this.Controls.SetChildIndex(this.lblPhotoID, 0);
            this.Controls.SetChildIndex(this.lblPosterPrint, 0);
            this.Controls.SetChildIndex(this.lbl5InchPrint, 0);
            this.Controls.SetChildIndex(this.lblCDIndexPrint, 0);
            this.Controls.SetChildIndex(this.lblDVDCover, 0);
            this.Controls.SetChildIndex(this.lblDVDArchive, 0);
            this.Controls.SetChildIndex(this.lblRetailCD, 0);
            this.Controls.SetChildIndex(this.lblFileExport, 0);
            this.Controls.SetChildIndex(this.btnSquarePrints, 0);
            this.Controls.SetChildIndex(this.lblSquarePrints, 0);
            this.Controls.SetChildIndex(this.btnProductScroll, 0);
            this.Controls.SetChildIndex(this.btnEnlargement, 0);
            this.Controls.SetChildIndex(this.lblEnlargement, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnStart;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOrderNumber;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDigital;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnArchive;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnModify;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFirstName;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblLastName;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPhone;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEmail;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblInputSource;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOrderSettings;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblModify;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRecall;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrintSize;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProduct;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProductUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProductDown;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblIndexPrint;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMoreProducts;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStart;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnIndexPrint;
        
        private System.Windows.Forms.Timer ResetFormTimer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editOrderNumber;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editFirstname;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editLastname;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOrderInformation;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnFlatbedScan;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnablePreview;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnablePreview;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSatinFinish;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnSatinFinish;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblGlossyFinish;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnGlossyFinish;
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldProduct;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProducts;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblWhiteBorders;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnWhiteBorders;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRecall;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox Input_imageBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox OrderSettingsWide_imageBox;
        private RetailPlatform.Gui.WinForm.BorderPanel PrintSize_imageBox;
        private RetailPlatform.Gui.WinForm.BorderPanel MoreProducts_imageBox;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox OrderedProductList_SmoothScrollBox;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox ssb_ordersettingspane;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnResetOrder;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblResetOrder;
        private RetailPlatform.Gui.WinForm.BorderPanel borderPhone;
        private RetailPlatform.Gui.WinForm.BorderPanel borderEmail;
        private RetailPlatform.Gui.WinForm.BorderPanel borderTwinCheck;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblAdditionalInfo;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFullImage;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnFullImage;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProject;
        private AppObjects.ColorfulTextInput txtClaimCheck;
        private AppObjects.ColorfulTextInput txtPhone1;
        private AppObjects.ColorfulTextInput txtEmail;
        private AppObjects.ColorfulTextInput txtLastName;
        private AppObjects.ColorfulTextInput txtFirstName;
        private AppObjects.ColorfulTextInput txtOrderNumber;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnCDIndexPrint;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnDVDArchive;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPhotoID;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnPictureCD;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnRetailCD;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnDVDCover;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btn5InchPrint;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPosterPrint;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnFileExport;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPictureCD;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPhotoID;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPosterPrint;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lbl5InchPrint;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCDIndexPrint;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDVDCover;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDVDArchive;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRetailCD;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFileExport;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProductScroll;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSquarePrints;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSquarePrints;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblEnlargement;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnEnlargement;
        
        
    }
}
