namespace Velneto.DPS.EnterOrder
{
    partial class FormIDPhotoEnterOrder // Velneto.DPS.ManageOrders.FormDPSBase
    {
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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
           this.btnSave = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblSave = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblCancel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ProductQtyData_Label = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._ProductQty_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ProductQtyDown_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._ProductQtyUp_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._SizesList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this._SizesList_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._Title_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ProductType_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ProductTypeIDPhoto_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ProductTypeIDPhoto_ImageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._ProductTypePassport_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ProductTypePassport_ImageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._ProductType_Box = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            //
            // btnSave
            //
            this.btnSave.DatabaseKey = "CommonForm.btnSave";
            this.btnSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnSave.Hilighted = false;
            this.btnSave.IdentifierForControl = null;
            this.btnSave.Location = new System.Drawing.Point(903, 627);
            this.btnSave.Name = "btnSave";
            this.btnSave.SecureLogging = false;
            this.btnSave.Size = new System.Drawing.Size(85, 85);
            this.btnSave.StaticContentControl = true;
            this.btnSave.TabIndex = 285;
            this.btnSave.Text = null;
            this.btnSave.TextAlignLocked = false;
            this.btnSave.TextColorKey = null;
            this.btnSave.TextDatabaseKey = null;
            this.btnSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnSave.TextMargin = 0;
            this.btnSave.TextOpacity = 255;
            this.btnSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSave.TextUseParentText = false;
            this.btnSave.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // lblSave
            //
            this.lblSave.DatabaseKey = "CommonForm.Button.Save";
            this.lblSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this.lblSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this.lblSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lblSave.IdentifierForControl = null;
            this.lblSave.Location = new System.Drawing.Point(882, 717);
            this.lblSave.Name = "lblSave";
            this.lblSave.Size = new System.Drawing.Size(122, 22);
            this.lblSave.StaticContentControl = true;
            this.lblSave.TabIndex = 286;
            this.lblSave.Text = "label";
            this.lblSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSave.TextAlignLocked = false;
            this.lblSave.TextColorKey = null;
            this.lblSave.TextDatabaseKey = "CommonForm.Button.Save";
            this.lblSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this.lblSave.TextMargin = 0;
            this.lblSave.TextOpacity = 255;
            this.lblSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSave.TextUseParentText = true;
            this.lblSave.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnCancel
            //
            this.btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(746, 645);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(56, 56);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 287;
            this.btnCancel.Text = null;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = null;
            this.btnCancel.TextDatabaseKey = null;
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = 255;
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // lblCancel
            //
            this.lblCancel.DatabaseKey = "Common.Cancel";
            this.lblCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this.lblCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this.lblCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this.lblCancel.IdentifierForControl = null;
            this.lblCancel.Location = new System.Drawing.Point(724, 704);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new System.Drawing.Size(100, 35);
            this.lblCancel.StaticContentControl = true;
            this.lblCancel.TabIndex = 288;
            this.lblCancel.Text = "label";
            this.lblCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCancel.TextAlignLocked = false;
            this.lblCancel.TextColorKey = null;
            this.lblCancel.TextDatabaseKey = "Common.Cancel";
            this.lblCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this.lblCancel.TextMargin = 0;
            this.lblCancel.TextOpacity = 255;
            this.lblCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCancel.TextUseParentText = true;
            this.lblCancel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ProductQtyData_Label
            // 
            this._ProductQtyData_Label.CaretBackgroundColor = System.Drawing.Color.White;
            this._ProductQtyData_Label.CaretColor = System.Drawing.Color.Black;
            this._ProductQtyData_Label.CaretHeight = 20;
            this._ProductQtyData_Label.CaretPosition = 0;
            this._ProductQtyData_Label.CaretWidth = 2;
            this._ProductQtyData_Label.DatabaseKey = "FormEnterOrder.editNumber";
            this._ProductQtyData_Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this._ProductQtyData_Label.ForeColor = System.Drawing.Color.White;
            this._ProductQtyData_Label.Location = new System.Drawing.Point(496, 354);
            this._ProductQtyData_Label.Name = "_ProductQtyData_Label";
            this._ProductQtyData_Label.Size = new System.Drawing.Size(54, 29);
            this._ProductQtyData_Label.SpaceWidth = 6;
            this._ProductQtyData_Label.TabIndex = 297;
            this._ProductQtyData_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._ProductQtyData_Label.TextAlignLocked = false;
            this._ProductQtyData_Label.TextColorKey = "Text.Value";
            this._ProductQtyData_Label.TextDatabaseKey = null;
            this._ProductQtyData_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text1;
            this._ProductQtyData_Label.TextMargin = 5;
            this._ProductQtyData_Label.TextOpacity = 255;
            this._ProductQtyData_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductQtyData_Label.TextUseParentText = true;
            // 
            // _ProductQty_Label
            // 
            this._ProductQty_Label.DatabaseKey = "FormSelectProduct.lblQty";
            this._ProductQty_Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this._ProductQty_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductQty_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this._ProductQty_Label.IdentifierForControl = null;
            this._ProductQty_Label.Location = new System.Drawing.Point(556, 357);
            this._ProductQty_Label.Name = "_ProductQty_Label";
            this._ProductQty_Label.Size = new System.Drawing.Size(179, 20);
            this._ProductQty_Label.StaticContentControl = true;
            this._ProductQty_Label.TabIndex = 296;
            this._ProductQty_Label.Text = "label";
            this._ProductQty_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ProductQty_Label.TextAlignLocked = false;
            this._ProductQty_Label.TextColorKey = null;
            this._ProductQty_Label.TextDatabaseKey = "FormSelectProduct.lblQty";
            this._ProductQty_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductQty_Label.TextMargin = 0;
            this._ProductQty_Label.TextOpacity = 255;
            this._ProductQty_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductQty_Label.TextUseParentText = true;
            this._ProductQty_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ProductQtyDown_Button
            // 
            this._ProductQtyDown_Button.DatabaseKey = "FormEnterOrder.btnDown";
            this._ProductQtyDown_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductQtyDown_Button.Hilighted = false;
            this._ProductQtyDown_Button.IdentifierForControl = null;
            this._ProductQtyDown_Button.Location = new System.Drawing.Point(498, 384);
            this._ProductQtyDown_Button.Name = "_ProductQtyDown_Button";
            this._ProductQtyDown_Button.SecureLogging = false;
            this._ProductQtyDown_Button.Size = new System.Drawing.Size(51, 51);
            this._ProductQtyDown_Button.StaticContentControl = true;
            this._ProductQtyDown_Button.TabIndex = 295;
            this._ProductQtyDown_Button.Text = null;
            this._ProductQtyDown_Button.TextAlignLocked = false;
            this._ProductQtyDown_Button.TextColorKey = null;
            this._ProductQtyDown_Button.TextDatabaseKey = null;
            this._ProductQtyDown_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductQtyDown_Button.TextMargin = 0;
            this._ProductQtyDown_Button.TextOpacity = 255;
            this._ProductQtyDown_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductQtyDown_Button.TextUseParentText = false;
            this._ProductQtyDown_Button.Trimming = System.Drawing.StringTrimming.Word;
            this._ProductQtyDown_Button.Click += new System.EventHandler(this._ProductQtyDown_Button_Click);
            // 
            // _ProductQtyUp_Button
            // 
            this._ProductQtyUp_Button.DatabaseKey = "FormEnterOrder.btnUp";
            this._ProductQtyUp_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductQtyUp_Button.Hilighted = false;
            this._ProductQtyUp_Button.IdentifierForControl = null;
            this._ProductQtyUp_Button.Location = new System.Drawing.Point(498, 302);
            this._ProductQtyUp_Button.Name = "_ProductQtyUp_Button";
            this._ProductQtyUp_Button.SecureLogging = false;
            this._ProductQtyUp_Button.Size = new System.Drawing.Size(51, 51);
            this._ProductQtyUp_Button.StaticContentControl = true;
            this._ProductQtyUp_Button.TabIndex = 294;
            this._ProductQtyUp_Button.Text = null;
            this._ProductQtyUp_Button.TextAlignLocked = false;
            this._ProductQtyUp_Button.TextColorKey = null;
            this._ProductQtyUp_Button.TextDatabaseKey = null;
            this._ProductQtyUp_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductQtyUp_Button.TextMargin = 0;
            this._ProductQtyUp_Button.TextOpacity = 255;
            this._ProductQtyUp_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductQtyUp_Button.TextUseParentText = false;
            this._ProductQtyUp_Button.Trimming = System.Drawing.StringTrimming.Word;
            this._ProductQtyUp_Button.Click += new System.EventHandler(this._ProductQtyUp_Button_Click);
            // 
            // _SizesList_SmoothScrollBox
            // 
            this._SizesList_SmoothScrollBox.BorderAroundScrollList = 1;
            this._SizesList_SmoothScrollBox.BorderBetweenControls = 10;
            this._SizesList_SmoothScrollBox.BorderBetweenRows = 10;
            this._SizesList_SmoothScrollBox.CausesValidation = false;
            this._SizesList_SmoothScrollBox.HideScrollBar = false;
            this._SizesList_SmoothScrollBox.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this._SizesList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this._SizesList_SmoothScrollBox.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this._SizesList_SmoothScrollBox.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this._SizesList_SmoothScrollBox.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this._SizesList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this._SizesList_SmoothScrollBox.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this._SizesList_SmoothScrollBox.Location = new System.Drawing.Point(32, 298);
            this._SizesList_SmoothScrollBox.Name = "_SizesList_SmoothScrollBox";
            this._SizesList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this._SizesList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this._SizesList_SmoothScrollBox.ScrollingAmount = 1;
            this._SizesList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Regular;
            this._SizesList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this._SizesList_SmoothScrollBox.ScrollingSpeed = 10;
            this._SizesList_SmoothScrollBox.ScrollingSteps = 10;
            this._SizesList_SmoothScrollBox.Size = new System.Drawing.Size(407, 381);
            this._SizesList_SmoothScrollBox.TabIndex = 299;
            this._SizesList_SmoothScrollBox.UseDeselection = true;
            this._SizesList_SmoothScrollBox.UseDividers = true;
            this._SizesList_SmoothScrollBox.UseScrollWrap = false;
            this._SizesList_SmoothScrollBox.UseSelectedRow = false;
            this._SizesList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this._SizesList_SmoothScrollBox.UseSlideScrolling = false;
            this._SizesList_SmoothScrollBox.UseSnapToGrid = true;
            this._SizesList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            // 
            // _SizesList_Label
            // 
            this._SizesList_Label.DatabaseKey = "IDPhoto.CountrySizes";
            this._SizesList_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._SizesList_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this._SizesList_Label.ForeColor = System.Drawing.Color.White;
            this._SizesList_Label.IdentifierForControl = null;
            this._SizesList_Label.Location = new System.Drawing.Point(33, 269);
            this._SizesList_Label.Name = "_SizesList_Label";
            this._SizesList_Label.Size = new System.Drawing.Size(345, 26);
            this._SizesList_Label.StaticContentControl = true;
            this._SizesList_Label.TabIndex = 298;
            this._SizesList_Label.Text = "transparentLabel2";
            this._SizesList_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._SizesList_Label.TextAlignLocked = false;
            this._SizesList_Label.TextColorKey = null;
            this._SizesList_Label.TextDatabaseKey = "IDPhoto.CountrySizes";
            this._SizesList_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this._SizesList_Label.TextMargin = 0;
            this._SizesList_Label.TextOpacity = 255;
            this._SizesList_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._SizesList_Label.TextUseParentText = true;
            this._SizesList_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _Title_Label
            // 
            this._Title_Label.DatabaseKey = "IDPhoto.Title";
            this._Title_Label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this._Title_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
            this._Title_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this._Title_Label.IdentifierForControl = null;
            this._Title_Label.Location = new System.Drawing.Point(19, 68);
            this._Title_Label.Name = "_Title_Label";
            this._Title_Label.Size = new System.Drawing.Size(805, 31);
            this._Title_Label.StaticContentControl = true;
            this._Title_Label.TabIndex = 300;
            this._Title_Label.Text = "label";
            this._Title_Label.TextAlignLocked = false;
            this._Title_Label.TextColorKey = null;
            this._Title_Label.TextDatabaseKey = "IDPhoto.Title";
            this._Title_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header1;
            this._Title_Label.TextMargin = 0;
            this._Title_Label.TextOpacity = 255;
            this._Title_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._Title_Label.TextUseParentText = true;
            this._Title_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ProductType_Label
            // 
            this._ProductType_Label.DatabaseKey = "IDPhoto.Type";
            this._ProductType_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._ProductType_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this._ProductType_Label.ForeColor = System.Drawing.Color.White;
            this._ProductType_Label.IdentifierForControl = null;
            this._ProductType_Label.Location = new System.Drawing.Point(33, 117);
            this._ProductType_Label.Name = "_ProductType_Label";
            this._ProductType_Label.Size = new System.Drawing.Size(345, 26);
            this._ProductType_Label.StaticContentControl = true;
            this._ProductType_Label.TabIndex = 301;
            this._ProductType_Label.Text = "transparentLabel2";
            this._ProductType_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._ProductType_Label.TextAlignLocked = false;
            this._ProductType_Label.TextColorKey = null;
            this._ProductType_Label.TextDatabaseKey = "IDPhoto.Type";
            this._ProductType_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this._ProductType_Label.TextMargin = 0;
            this._ProductType_Label.TextOpacity = 255;
            this._ProductType_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductType_Label.TextUseParentText = true;
            this._ProductType_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ProductTypeIDPhoto_Label
            // 
            this._ProductTypeIDPhoto_Label.DatabaseKey = "IDPhoto.IDPhoto";
            this._ProductTypeIDPhoto_Label.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this._ProductTypeIDPhoto_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScanLabel;
            this._ProductTypeIDPhoto_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this._ProductTypeIDPhoto_Label.IdentifierForControl = null;
            this._ProductTypeIDPhoto_Label.Location = new System.Drawing.Point(315, 164);
            this._ProductTypeIDPhoto_Label.Name = "_ProductTypeIDPhoto_Label";
            this._ProductTypeIDPhoto_Label.Size = new System.Drawing.Size(160, 40);
            this._ProductTypeIDPhoto_Label.StaticContentControl = true;
            this._ProductTypeIDPhoto_Label.TabIndex = 310;
            this._ProductTypeIDPhoto_Label.Text = "ManualReleaseLbl";
            this._ProductTypeIDPhoto_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ProductTypeIDPhoto_Label.TextAlignLocked = false;
            this._ProductTypeIDPhoto_Label.TextColorKey = null;
            this._ProductTypeIDPhoto_Label.TextDatabaseKey = "IDPhoto.IDPhoto";
            this._ProductTypeIDPhoto_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScanLabel;
            this._ProductTypeIDPhoto_Label.TextMargin = 0;
            this._ProductTypeIDPhoto_Label.TextOpacity = 255;
            this._ProductTypeIDPhoto_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductTypeIDPhoto_Label.TextUseParentText = true;
            this._ProductTypeIDPhoto_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ProductTypeIDPhoto_ImageButton
            // 
            this._ProductTypeIDPhoto_ImageButton.Checked = false;
            this._ProductTypeIDPhoto_ImageButton.DatabaseKey = "CommonAdminForm.RadioButton";
            this._ProductTypeIDPhoto_ImageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductTypeIDPhoto_ImageButton.Hilighted = false;
            this._ProductTypeIDPhoto_ImageButton.IdentifierForControl = null;
            this._ProductTypeIDPhoto_ImageButton.Location = new System.Drawing.Point(267, 164);
            this._ProductTypeIDPhoto_ImageButton.Name = "_ProductTypeIDPhoto_ImageButton";
            this._ProductTypeIDPhoto_ImageButton.SecureLogging = false;
            this._ProductTypeIDPhoto_ImageButton.Size = new System.Drawing.Size(40, 40);
            this._ProductTypeIDPhoto_ImageButton.StaticContentControl = true;
            this._ProductTypeIDPhoto_ImageButton.TabIndex = 312;
            this._ProductTypeIDPhoto_ImageButton.Text = null;
            this._ProductTypeIDPhoto_ImageButton.TextAlignLocked = false;
            this._ProductTypeIDPhoto_ImageButton.TextColorKey = null;
            this._ProductTypeIDPhoto_ImageButton.TextDatabaseKey = null;
            this._ProductTypeIDPhoto_ImageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductTypeIDPhoto_ImageButton.TextMargin = 0;
            this._ProductTypeIDPhoto_ImageButton.TextOpacity = 255;
            this._ProductTypeIDPhoto_ImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductTypeIDPhoto_ImageButton.TextUseParentText = false;
            this._ProductTypeIDPhoto_ImageButton.Trimming = System.Drawing.StringTrimming.Word;
            this._ProductTypeIDPhoto_ImageButton.Click += new System.EventHandler(this._ProductTypeIDPhoto_ImageButton_Click);
            //
            // _ProductTypePassport_Label
            //
            this._ProductTypePassport_Label.DatabaseKey = "IDPhoto.Passport";
            this._ProductTypePassport_Label.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)(0));
            this._ProductTypePassport_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScanLabel;
            this._ProductTypePassport_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            this._ProductTypePassport_Label.IdentifierForControl = null;
            this._ProductTypePassport_Label.Location = new System.Drawing.Point(99, 164);
            this._ProductTypePassport_Label.Name = "_ProductTypePassport_Label";
            this._ProductTypePassport_Label.Size = new System.Drawing.Size(160, 40);
            this._ProductTypePassport_Label.StaticContentControl = true;
            this._ProductTypePassport_Label.TabIndex = 309;
            this._ProductTypePassport_Label.Text = "AutoReleaseLbl";
            this._ProductTypePassport_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ProductTypePassport_Label.TextAlignLocked = false;
            this._ProductTypePassport_Label.TextColorKey = null;
            this._ProductTypePassport_Label.TextDatabaseKey = "IDPhoto.Passport";
            this._ProductTypePassport_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScanLabel;
            this._ProductTypePassport_Label.TextMargin = 0;
            this._ProductTypePassport_Label.TextOpacity = 255;
            this._ProductTypePassport_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductTypePassport_Label.TextUseParentText = true;
            this._ProductTypePassport_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ProductTypePassport_ImageButton
            // 
            this._ProductTypePassport_ImageButton.Checked = false;
            this._ProductTypePassport_ImageButton.DatabaseKey = "CommonAdminForm.RadioButton";
            this._ProductTypePassport_ImageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductTypePassport_ImageButton.Hilighted = false;
            this._ProductTypePassport_ImageButton.IdentifierForControl = null;
            this._ProductTypePassport_ImageButton.Location = new System.Drawing.Point(51, 164);
            this._ProductTypePassport_ImageButton.Name = "_ProductTypePassport_ImageButton";
            this._ProductTypePassport_ImageButton.SecureLogging = false;
            this._ProductTypePassport_ImageButton.Size = new System.Drawing.Size(40, 40);
            this._ProductTypePassport_ImageButton.StaticContentControl = true;
            this._ProductTypePassport_ImageButton.TabIndex = 311;
            this._ProductTypePassport_ImageButton.Text = null;
            this._ProductTypePassport_ImageButton.TextAlignLocked = false;
            this._ProductTypePassport_ImageButton.TextColorKey = null;
            this._ProductTypePassport_ImageButton.TextDatabaseKey = null;
            this._ProductTypePassport_ImageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button2;
            this._ProductTypePassport_ImageButton.TextMargin = 0;
            this._ProductTypePassport_ImageButton.TextOpacity = 255;
            this._ProductTypePassport_ImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ProductTypePassport_ImageButton.TextUseParentText = false;
            this._ProductTypePassport_ImageButton.Trimming = System.Drawing.StringTrimming.Word;
            this._ProductTypePassport_ImageButton.Click += new System.EventHandler(this._ProductTypePassport_ImageButton_Click);
            // 
            // _ProductType_Box
            // 
            this._ProductType_Box.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this._ProductType_Box.IdentifierForControl = "CommonAdminForm.SetupPlatform7";
            this._ProductType_Box.Location = new System.Drawing.Point(32, 148);
            this._ProductType_Box.Name = "_ProductType_Box";
            this._ProductType_Box.Size = new System.Drawing.Size(458, 80);
            this._ProductType_Box.StaticContentControl = false;
            this._ProductType_Box.TabIndex = 308;
            this._ProductType_Box.TabStop = false;
            // 
            // FormIDPhotoEnterOrder
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._ProductTypeIDPhoto_Label);
            this.Controls.Add(this._ProductTypeIDPhoto_ImageButton);
            this.Controls.Add(this._ProductTypePassport_Label);
            this.Controls.Add(this._ProductTypePassport_ImageButton);
            this.Controls.Add(this._ProductType_Box);
            this.Controls.Add(this._ProductType_Label);
            this.Controls.Add(this._Title_Label);
            this.Controls.Add(this._SizesList_SmoothScrollBox);
            this.Controls.Add(this._SizesList_Label);
            this.Controls.Add(this._ProductQtyData_Label);
            this.Controls.Add(this._ProductQty_Label);
            this.Controls.Add(this._ProductQtyDown_Button);
            this.Controls.Add(this._ProductQtyUp_Button);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblCancel);
            this.Name = "FormIDPhotoEnterOrder";
            this.ShowInTaskbar = false;
            this.Text = "FormIDPhotoEnterOrder";
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this._ProductQtyUp_Button, 0);
            this.Controls.SetChildIndex(this._ProductQtyDown_Button, 0);
            this.Controls.SetChildIndex(this._ProductQty_Label, 0);
            this.Controls.SetChildIndex(this._ProductQtyData_Label, 0);
            this.Controls.SetChildIndex(this._SizesList_Label, 0);
            this.Controls.SetChildIndex(this._SizesList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this._Title_Label, 0);
            this.Controls.SetChildIndex(this._ProductType_Label, 0);
            this.Controls.SetChildIndex(this._ProductType_Box, 0);
            this.Controls.SetChildIndex(this._ProductTypePassport_ImageButton, 0);
            this.Controls.SetChildIndex(this._ProductTypePassport_Label, 0);
            this.Controls.SetChildIndex(this._ProductTypeIDPhoto_ImageButton, 0);
            this.Controls.SetChildIndex(this._ProductTypeIDPhoto_Label, 0);
            this.ResumeLayout(false);

       }


        #endregion

       private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSave;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSave;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCancel;
        private Velneto.RetailPlatform.Gui.WinForm.TextField _ProductQtyData_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _ProductQty_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton _ProductQtyDown_Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton _ProductQtyUp_Button;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox _SizesList_SmoothScrollBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _SizesList_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _Title_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _ProductType_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _ProductTypeIDPhoto_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _ProductTypeIDPhoto_ImageButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _ProductTypePassport_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _ProductTypePassport_ImageButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox _ProductType_Box;
    }
}
