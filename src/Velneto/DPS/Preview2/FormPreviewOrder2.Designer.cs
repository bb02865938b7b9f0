namespace Velneto.DPS.Preview2
{
    partial class FormPreviewOrder2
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPreviewOrder2));
            this.lblMoreSizes = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnMoreSizes = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblSephia = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSephia = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblBandW = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnBandW = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblRotateLeft = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblRotateRight = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnRotateRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnRotateLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnCrop = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblCrop = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.passportEditControl = new PassportEditControl();
            this.labelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnBGWhitener = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblBGWhitener = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblOrderLockedDisclaimer = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblMoreSizes
            // 
            this.lblMoreSizes.DatabaseKey = "FormPreviewOrder.lblMoreSizes";
            this.lblMoreSizes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMoreSizes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblMoreSizes.ForeColor = System.Drawing.Color.White;
            this.lblMoreSizes.IdentifierForControl = null;
            this.lblMoreSizes.Location = new System.Drawing.Point(931, 479);
            this.lblMoreSizes.Name = "lblMoreSizes";
            this.lblMoreSizes.Size = new System.Drawing.Size(80, 45);
            this.lblMoreSizes.StaticContentControl = true;
            this.lblMoreSizes.TabIndex = 361;
            this.lblMoreSizes.Text = "transparentLabel4";
            this.lblMoreSizes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMoreSizes.TextAlignLocked = false;
            this.lblMoreSizes.TextColorKey = "";
            this.lblMoreSizes.TextDatabaseKey = "FormPreviewOrder.lblMoreSizes";
            this.lblMoreSizes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblMoreSizes.TextMargin = 0;
            this.lblMoreSizes.TextOpacity = 255;
            this.lblMoreSizes.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMoreSizes.TextUseParentText = true;
            this.lblMoreSizes.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnMoreSizes
            // 
            this.btnMoreSizes.DatabaseKey = "FormPreviewOrder.btnMoreSizes";
            this.btnMoreSizes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnMoreSizes.Hilighted = false;
            this.btnMoreSizes.IdentifierForControl = null;
            this.btnMoreSizes.Location = new System.Drawing.Point(943, 424);
            this.btnMoreSizes.Name = "btnMoreSizes";
            this.btnMoreSizes.SecureLogging = false;
            this.btnMoreSizes.Size = new System.Drawing.Size(56, 56);
            this.btnMoreSizes.StaticContentControl = true;
            this.btnMoreSizes.TabIndex = 360;
            this.btnMoreSizes.Text = null;
            this.btnMoreSizes.TextAlignLocked = false;
            this.btnMoreSizes.TextColorKey = null;
            this.btnMoreSizes.TextDatabaseKey = null;
            this.btnMoreSizes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnMoreSizes.TextMargin = 0;
            this.btnMoreSizes.TextOpacity = 255;
            this.btnMoreSizes.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnMoreSizes.TextUseParentText = false;
            this.btnMoreSizes.Trimming = System.Drawing.StringTrimming.Word;
            this.btnMoreSizes.Click += new System.EventHandler(this.btnMoreSizes_Click);
            // 
            // lblSephia
            // 
            this.lblSephia.DatabaseKey = "FormPreview.Sephia";
            this.lblSephia.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSephia.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSephia.ForeColor = System.Drawing.Color.White;
            this.lblSephia.IdentifierForControl = null;
            this.lblSephia.Location = new System.Drawing.Point(931, 378);
            this.lblSephia.Name = "lblSephia";
            this.lblSephia.Size = new System.Drawing.Size(80, 45);
            this.lblSephia.StaticContentControl = true;
            this.lblSephia.TabIndex = 359;
            this.lblSephia.Text = "transparentLabel2";
            this.lblSephia.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSephia.TextAlignLocked = false;
            this.lblSephia.TextColorKey = "";
            this.lblSephia.TextDatabaseKey = "FormPreview.Sephia";
            this.lblSephia.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSephia.TextMargin = 0;
            this.lblSephia.TextOpacity = 255;
            this.lblSephia.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSephia.TextUseParentText = true;
            this.lblSephia.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSephia
            // 
            this.btnSephia.Checked = false;
            this.btnSephia.DatabaseKey = "FormPreviewOrder.btnSepia";
            this.btnSephia.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnSephia.Hilighted = false;
            this.btnSephia.IdentifierForControl = null;
            this.btnSephia.Location = new System.Drawing.Point(943, 323);
            this.btnSephia.Name = "btnSephia";
            this.btnSephia.SecureLogging = false;
            this.btnSephia.Size = new System.Drawing.Size(56, 56);
            this.btnSephia.StaticContentControl = true;
            this.btnSephia.TabIndex = 358;
            this.btnSephia.Text = null;
            this.btnSephia.TextAlignLocked = false;
            this.btnSephia.TextColorKey = null;
            this.btnSephia.TextDatabaseKey = null;
            this.btnSephia.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnSephia.TextMargin = 0;
            this.btnSephia.TextOpacity = 255;
            this.btnSephia.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSephia.TextUseParentText = false;
            this.btnSephia.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSephia.Click += new System.EventHandler(this.btnSephia_Click);
            // 
            // lblBandW
            // 
            this.lblBandW.DatabaseKey = "FormPreviewOrder.BandW";
            this.lblBandW.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBandW.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblBandW.ForeColor = System.Drawing.Color.White;
            this.lblBandW.IdentifierForControl = null;
            this.lblBandW.Location = new System.Drawing.Point(844, 378);
            this.lblBandW.Name = "lblBandW";
            this.lblBandW.Size = new System.Drawing.Size(80, 45);
            this.lblBandW.StaticContentControl = true;
            this.lblBandW.TabIndex = 357;
            this.lblBandW.Text = "transparentLabel2";
            this.lblBandW.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblBandW.TextAlignLocked = false;
            this.lblBandW.TextColorKey = "";
            this.lblBandW.TextDatabaseKey = "FormPreviewOrder.BandW";
            this.lblBandW.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblBandW.TextMargin = 0;
            this.lblBandW.TextOpacity = 255;
            this.lblBandW.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblBandW.TextUseParentText = true;
            this.lblBandW.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnBandW
            // 
            this.btnBandW.Checked = false;
            this.btnBandW.DatabaseKey = "FormPreviewOrder.btnBW";
            this.btnBandW.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnBandW.Hilighted = false;
            this.btnBandW.IdentifierForControl = null;
            this.btnBandW.Location = new System.Drawing.Point(856, 323);
            this.btnBandW.Name = "btnBandW";
            this.btnBandW.SecureLogging = false;
            this.btnBandW.Size = new System.Drawing.Size(56, 56);
            this.btnBandW.StaticContentControl = true;
            this.btnBandW.TabIndex = 356;
            this.btnBandW.Text = null;
            this.btnBandW.TextAlignLocked = false;
            this.btnBandW.TextColorKey = null;
            this.btnBandW.TextDatabaseKey = null;
            this.btnBandW.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnBandW.TextMargin = 0;
            this.btnBandW.TextOpacity = 255;
            this.btnBandW.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnBandW.TextUseParentText = false;
            this.btnBandW.Trimming = System.Drawing.StringTrimming.Word;
            this.btnBandW.Click += new System.EventHandler(this.btnBandW_Click);
            // 
            // lblRotateLeft
            // 
            this.lblRotateLeft.DatabaseKey = "FormPreviewOrder.lblRotateLeft";
            this.lblRotateLeft.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRotateLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblRotateLeft.ForeColor = System.Drawing.Color.White;
            this.lblRotateLeft.IdentifierForControl = null;
            this.lblRotateLeft.Location = new System.Drawing.Point(670, 378);
            this.lblRotateLeft.Name = "lblRotateLeft";
            this.lblRotateLeft.Size = new System.Drawing.Size(80, 45);
            this.lblRotateLeft.StaticContentControl = true;
            this.lblRotateLeft.TabIndex = 355;
            this.lblRotateLeft.Text = "transparentLabel5";
            this.lblRotateLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRotateLeft.TextAlignLocked = false;
            this.lblRotateLeft.TextColorKey = "";
            this.lblRotateLeft.TextDatabaseKey = "FormPreviewOrder.lblRotateLeft";
            this.lblRotateLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblRotateLeft.TextMargin = 0;
            this.lblRotateLeft.TextOpacity = 255;
            this.lblRotateLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRotateLeft.TextUseParentText = true;
            this.lblRotateLeft.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblRotateRight
            // 
            this.lblRotateRight.DatabaseKey = "FormPreviewOrder.lblRotateRight";
            this.lblRotateRight.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRotateRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblRotateRight.ForeColor = System.Drawing.Color.White;
            this.lblRotateRight.IdentifierForControl = null;
            this.lblRotateRight.Location = new System.Drawing.Point(757, 378);
            this.lblRotateRight.Name = "lblRotateRight";
            this.lblRotateRight.Size = new System.Drawing.Size(80, 45);
            this.lblRotateRight.StaticContentControl = true;
            this.lblRotateRight.TabIndex = 354;
            this.lblRotateRight.Text = "transparentLabel3";
            this.lblRotateRight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRotateRight.TextAlignLocked = false;
            this.lblRotateRight.TextColorKey = "";
            this.lblRotateRight.TextDatabaseKey = "FormPreviewOrder.lblRotateRight";
            this.lblRotateRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblRotateRight.TextMargin = 0;
            this.lblRotateRight.TextOpacity = 255;
            this.lblRotateRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRotateRight.TextUseParentText = true;
            this.lblRotateRight.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnRotateRight
            // 
            this.btnRotateRight.DatabaseKey = "FormPreviewOrder.btnRotateRight";
            this.btnRotateRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnRotateRight.Hilighted = false;
            this.btnRotateRight.IdentifierForControl = null;
            this.btnRotateRight.Location = new System.Drawing.Point(769, 323);
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.SecureLogging = false;
            this.btnRotateRight.Size = new System.Drawing.Size(56, 56);
            this.btnRotateRight.StaticContentControl = true;
            this.btnRotateRight.TabIndex = 353;
            this.btnRotateRight.Text = null;
            this.btnRotateRight.TextAlignLocked = false;
            this.btnRotateRight.TextColorKey = null;
            this.btnRotateRight.TextDatabaseKey = null;
            this.btnRotateRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnRotateRight.TextMargin = 0;
            this.btnRotateRight.TextOpacity = 255;
            this.btnRotateRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRotateRight.TextUseParentText = false;
            this.btnRotateRight.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRotateRight.Click += new System.EventHandler(this.btnRotateRight_Click);
            // 
            // btnRotateLeft
            // 
            this.btnRotateLeft.DatabaseKey = "FormPreviewOrder.btnRotateLeft";
            this.btnRotateLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnRotateLeft.Hilighted = false;
            this.btnRotateLeft.IdentifierForControl = null;
            this.btnRotateLeft.Location = new System.Drawing.Point(682, 323);
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.SecureLogging = false;
            this.btnRotateLeft.Size = new System.Drawing.Size(56, 56);
            this.btnRotateLeft.StaticContentControl = true;
            this.btnRotateLeft.TabIndex = 352;
            this.btnRotateLeft.Text = null;
            this.btnRotateLeft.TextAlignLocked = false;
            this.btnRotateLeft.TextColorKey = null;
            this.btnRotateLeft.TextDatabaseKey = null;
            this.btnRotateLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnRotateLeft.TextMargin = 0;
            this.btnRotateLeft.TextOpacity = 255;
            this.btnRotateLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRotateLeft.TextUseParentText = false;
            this.btnRotateLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRotateLeft.Click += new System.EventHandler(this.btnRotateLeft_Click);
            // 
            // btnCrop
            // 
            this.btnCrop.DatabaseKey = "FormPreviewOrder.btnCrop";
            this.btnCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnCrop.Hilighted = false;
            this.btnCrop.IdentifierForControl = null;
            this.btnCrop.Location = new System.Drawing.Point(682, 424);
            this.btnCrop.Name = "btnCrop";
            this.btnCrop.SecureLogging = false;
            this.btnCrop.Size = new System.Drawing.Size(56, 56);
            this.btnCrop.StaticContentControl = true;
            this.btnCrop.TabIndex = 362;
            this.btnCrop.Text = null;
            this.btnCrop.TextAlignLocked = false;
            this.btnCrop.TextColorKey = null;
            this.btnCrop.TextDatabaseKey = null;
            this.btnCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnCrop.TextMargin = 0;
            this.btnCrop.TextOpacity = 255;
            this.btnCrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCrop.TextUseParentText = false;
            this.btnCrop.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
            // 
            // lblCrop
            // 
            this.lblCrop.DatabaseKey = "FormPreviewOrder.lblCrop";
            this.lblCrop.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblCrop.ForeColor = System.Drawing.Color.White;
            this.lblCrop.IdentifierForControl = null;
            this.lblCrop.Location = new System.Drawing.Point(670, 479);
            this.lblCrop.Name = "lblCrop";
            this.lblCrop.Size = new System.Drawing.Size(80, 45);
            this.lblCrop.StaticContentControl = true;
            this.lblCrop.TabIndex = 363;
            this.lblCrop.Text = "transparentLabel2";
            this.lblCrop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCrop.TextAlignLocked = false;
            this.lblCrop.TextColorKey = "";
            this.lblCrop.TextDatabaseKey = "FormPreviewOrder.lblCrop";
            this.lblCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblCrop.TextMargin = 0;
            this.lblCrop.TextOpacity = 255;
            this.lblCrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCrop.TextUseParentText = true;
            this.lblCrop.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // passportEditControl
            // 
            this.passportEditControl.LocalizedCoordsLanguage = "";
            this.passportEditControl.Location = new System.Drawing.Point(10, 92);
            this.passportEditControl.Name = "passportEditControl";
            this.passportEditControl.Product = null;
            this.passportEditControl.RegionOfInterest = ((Velneto.RetailPlatform.Imaging.Common.Roi)(resources.GetObject("passportEditControl.RegionOfInterest")));
            this.passportEditControl.Size = new System.Drawing.Size(647, 455);
            this.passportEditControl.TabIndex = 364;
            this.passportEditControl.Visible = false;
            this.passportEditControl.RoiChanged += new System.EventHandler(this.passportEditControl_RoiChanged);
            // 
            // labelPleaseWait
            // 
            this.labelPleaseWait.DatabaseKey = "FormOrderDetails.PleaseWait1";
            this.labelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.labelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.labelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.labelPleaseWait.IdentifierForControl = null;
            this.labelPleaseWait.Location = new System.Drawing.Point(100, 390);
            this.labelPleaseWait.Name = "labelPleaseWait";
            this.labelPleaseWait.Size = new System.Drawing.Size(473, 48);
            this.labelPleaseWait.StaticContentControl = true;
            this.labelPleaseWait.TabIndex = 365;
            this.labelPleaseWait.Text = "label";
            this.labelPleaseWait.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelPleaseWait.TextAlignLocked = false;
            this.labelPleaseWait.TextColorKey = null;
            this.labelPleaseWait.TextDatabaseKey = "FormOrderDetails.PleaseWait1";
            this.labelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.labelPleaseWait.TextMargin = 0;
            this.labelPleaseWait.TextOpacity = 255;
            this.labelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPleaseWait.TextUseParentText = true;
            this.labelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.labelPleaseWait.Visible = false;
            // 
            // btnBGWhitener
            // 
            this.btnBGWhitener.Checked = false;
            this.btnBGWhitener.DatabaseKey = "FormPreview.BackgroundWhitener";
            this.btnBGWhitener.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnBGWhitener.Hilighted = false;
            this.btnBGWhitener.IdentifierForControl = null;
            this.btnBGWhitener.Location = new System.Drawing.Point(944, 225);
            this.btnBGWhitener.Name = "btnBGWhitener";
            this.btnBGWhitener.SecureLogging = false;
            this.btnBGWhitener.Size = new System.Drawing.Size(50, 50);
            this.btnBGWhitener.StaticContentControl = true;
            this.btnBGWhitener.TabIndex = 366;
            this.btnBGWhitener.Text = null;
            this.btnBGWhitener.TextAlignLocked = false;
            this.btnBGWhitener.TextColorKey = null;
            this.btnBGWhitener.TextDatabaseKey = null;
            this.btnBGWhitener.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonIndicator;
            this.btnBGWhitener.TextMargin = 0;
            this.btnBGWhitener.TextOpacity = 255;
            this.btnBGWhitener.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnBGWhitener.TextUseParentText = false;
            this.btnBGWhitener.Trimming = System.Drawing.StringTrimming.Word;
            this.btnBGWhitener.Click += new System.EventHandler(this.btnBGWhitener_Click);
            // 
            // lblBGWhitener
            // 
            this.lblBGWhitener.DatabaseKey = "IDPhotoPreview.BackgroundWhitener";
            this.lblBGWhitener.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBGWhitener.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblBGWhitener.ForeColor = System.Drawing.Color.White;
            this.lblBGWhitener.IdentifierForControl = null;
            this.lblBGWhitener.Location = new System.Drawing.Point(931, 276);
            this.lblBGWhitener.Name = "lblBGWhitener";
            this.lblBGWhitener.Size = new System.Drawing.Size(80, 45);
            this.lblBGWhitener.StaticContentControl = true;
            this.lblBGWhitener.TabIndex = 367;
            this.lblBGWhitener.Text = "transparentLabel2";
            this.lblBGWhitener.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblBGWhitener.TextAlignLocked = false;
            this.lblBGWhitener.TextColorKey = "";
            this.lblBGWhitener.TextDatabaseKey = "IDPhotoPreview.BackgroundWhitener";
            this.lblBGWhitener.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblBGWhitener.TextMargin = 0;
            this.lblBGWhitener.TextOpacity = 255;
            this.lblBGWhitener.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblBGWhitener.TextUseParentText = true;
            this.lblBGWhitener.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblOrderLockedDisclaimer
            // 
            this.lblOrderLockedDisclaimer.DatabaseKey = "FormOrderPreview2.OrderLockedDisclaimer";
            this.lblOrderLockedDisclaimer.Font = new System.Drawing.Font("Arial", 10F);
            this.lblOrderLockedDisclaimer.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.lblOrderLockedDisclaimer.ForeColor = System.Drawing.Color.White;
            this.lblOrderLockedDisclaimer.IdentifierForControl = null;
            this.lblOrderLockedDisclaimer.Location = new System.Drawing.Point(197, 64);
            this.lblOrderLockedDisclaimer.Name = "lblOrderLockedDisclaimer";
            this.lblOrderLockedDisclaimer.Size = new System.Drawing.Size(624, 25);
            this.lblOrderLockedDisclaimer.StaticContentControl = true;
            this.lblOrderLockedDisclaimer.TabIndex = 368;
            this.lblOrderLockedDisclaimer.Text = "label";
            this.lblOrderLockedDisclaimer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblOrderLockedDisclaimer.TextAlignLocked = true;
            this.lblOrderLockedDisclaimer.TextColorKey = null;
            this.lblOrderLockedDisclaimer.TextDatabaseKey = "FormOrderPreview2.OrderLockedDisclaimer";
            this.lblOrderLockedDisclaimer.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.lblOrderLockedDisclaimer.TextMargin = 0;
            this.lblOrderLockedDisclaimer.TextOpacity = 255;
            this.lblOrderLockedDisclaimer.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblOrderLockedDisclaimer.TextUseParentText = true;
            this.lblOrderLockedDisclaimer.Trimming = System.Drawing.StringTrimming.Word;
            this.lblOrderLockedDisclaimer.Visible = false;
            // 
            // FormPreviewOrder2
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblOrderLockedDisclaimer);
            this.Controls.Add(this.labelPleaseWait);
            this.Controls.Add(this.passportEditControl);
            this.Controls.Add(this.btnBandW);
            this.Controls.Add(this.btnBGWhitener);
            this.Controls.Add(this.lblBandW);
            this.Controls.Add(this.lblBGWhitener);
            this.Controls.Add(this.lblCrop);
            this.Controls.Add(this.btnCrop);
            this.Controls.Add(this.lblSephia);
            this.Controls.Add(this.btnSephia);
            this.Controls.Add(this.lblRotateLeft);
            this.Controls.Add(this.lblRotateRight);
            this.Controls.Add(this.btnRotateRight);
            this.Controls.Add(this.btnRotateLeft);
            this.Controls.Add(this.lblMoreSizes);
            this.Controls.Add(this.btnMoreSizes);
            this.Name = "FormPreviewOrder2";
            this.Controls.SetChildIndex(this.txtField1, 0);
            this.Controls.SetChildIndex(this.txtField2, 0);
            this.Controls.SetChildIndex(this.txtField3, 0);
            this.Controls.SetChildIndex(this.txtField4, 0);
            this.Controls.SetChildIndex(this.txtField5, 0);
            this.Controls.SetChildIndex(this.btnQtyDown, 0);
            this.Controls.SetChildIndex(this.btnQtyUp, 0);
            this.Controls.SetChildIndex(this.txtFieldQty, 0);
            this.Controls.SetChildIndex(this.lblSelectAll, 0);
            this.Controls.SetChildIndex(this.btnSaveOrder, 0);
            this.Controls.SetChildIndex(this.btnDeleteOrder, 0);
            this.Controls.SetChildIndex(this.OrderedProductList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.ssb_images, 0);
            this.Controls.SetChildIndex(this.dlistView, 0);
            this.Controls.SetChildIndex(this.labelOrderNumber, 0);
            this.Controls.SetChildIndex(this.labelViewListTitle, 0);
            this.Controls.SetChildIndex(this.btnDown1, 0);
            this.Controls.SetChildIndex(this.btnDown5, 0);
            this.Controls.SetChildIndex(this.btnDown4, 0);
            this.Controls.SetChildIndex(this.btnDown3, 0);
            this.Controls.SetChildIndex(this.btnDown2, 0);
            this.Controls.SetChildIndex(this.btnUp1, 0);
            this.Controls.SetChildIndex(this.btnUp2, 0);
            this.Controls.SetChildIndex(this.btnUp3, 0);
            this.Controls.SetChildIndex(this.btnUp4, 0);
            this.Controls.SetChildIndex(this.btnUp5, 0);
            this.Controls.SetChildIndex(this.btnAccept, 0);
            this.Controls.SetChildIndex(this.btnReject, 0);
            this.Controls.SetChildIndex(this.btnSelectAll, 0);
            this.Controls.SetChildIndex(this.btnMoreSizes, 0);
            this.Controls.SetChildIndex(this.lblMoreSizes, 0);
            this.Controls.SetChildIndex(this.btnRotateLeft, 0);
            this.Controls.SetChildIndex(this.btnRotateRight, 0);
            this.Controls.SetChildIndex(this.lblRotateRight, 0);
            this.Controls.SetChildIndex(this.lblRotateLeft, 0);
            this.Controls.SetChildIndex(this.btnSephia, 0);
            this.Controls.SetChildIndex(this.lblSephia, 0);
            this.Controls.SetChildIndex(this.btnCrop, 0);
            this.Controls.SetChildIndex(this.lblCrop, 0);
            this.Controls.SetChildIndex(this.lblBGWhitener, 0);
            this.Controls.SetChildIndex(this.lblBandW, 0);
            this.Controls.SetChildIndex(this.btnBGWhitener, 0);
            this.Controls.SetChildIndex(this.btnBandW, 0);
            this.Controls.SetChildIndex(this.passportEditControl, 0);
            this.Controls.SetChildIndex(this.labelPleaseWait, 0);
            this.Controls.SetChildIndex(this.lblOrderLockedDisclaimer, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMoreSizes;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnMoreSizes;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSephia;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnSephia;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblBandW;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnBandW;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRotateLeft;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRotateRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotateRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotateLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCrop;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCrop;
        private PassportEditControl passportEditControl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelPleaseWait;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnBGWhitener;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblBGWhitener;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOrderLockedDisclaimer;

    }
}
