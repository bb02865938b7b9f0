/*
 * A kiosk form for entering a passport-photo order: the customer picks one country/product row
 * from a scrollable list of toggle buttons, sets a quantity with up/down buttons, and types order
 * number, names, phone and email. The form keeps almost no state of its own; each edit is pushed
 * to the controller through the nested IController interface, and RefreshView reads the quantity,
 * its limits and the save-button state back. Activation calls EnteringForm first, then builds the
 * list, then refreshes. Each toggle's Name encodes product and country around SPACER, and the
 * click handler splits it to report the choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.DPS.EnterOrder
{
    public class FormPassportEnterOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
    {
        /// <summary>
        /// Joins the parts of generated row names, e.g. "itb|B|A" for product "B" and country "A",
        /// so Split gives ["itb", "B", "A"]. Product and country strings must not contain it, or
        /// the indices read in itb_Click move.
        /// </summary>
        const char SPACER = '|';

        #region Constructor

        public FormPassportEnterOrder(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // This call is required by the Windows Forms Designer.
            InitializeComponent();
            _logger = new LoggingHelper(typeof(FormPassportEnterOrder).Name);
            
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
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
            this.txtPhone = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtEmail = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtFirstName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.txtOrderNumber = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.lblEmail = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPhone = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblLastName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblFirstName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPhone = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderEmail = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.txtLastName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.borderLastname = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderFirstname = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.DatabaseKey = "CommonForm.btnDone";
            this.btnSave.FontCategory = TextCategory.Button;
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
            this.btnSave.TextFontCategory = TextCategory.Button;
            this.btnSave.TextMargin = 0;
            this.btnSave.TextOpacity = byte.MaxValue;
            this.btnSave.TextTrimming = StringTrimming.Word;
            this.btnSave.TextUseParentText = false;
            this.btnSave.Trimming = StringTrimming.Word;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblSave
            // 
            this.lblSave.DatabaseKey = "Common.Continue";
            this.lblSave.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSave.FontCategory = TextCategory.Generic;
            this.lblSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblSave.TextDatabaseKey = "Common.Continue";
            this.lblSave.TextFontCategory = TextCategory.Generic;
            this.lblSave.TextMargin = 0;
            this.lblSave.TextOpacity = byte.MaxValue;
            this.lblSave.TextTrimming = StringTrimming.Word;
            this.lblSave.TextUseParentText = true;
            this.lblSave.Trimming = StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
            this.btnCancel.FontCategory = TextCategory.Button;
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
            this.btnCancel.TextFontCategory = TextCategory.Button;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = byte.MaxValue;
            this.btnCancel.TextTrimming = StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = StringTrimming.Word;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblCancel
            // 
            this.lblCancel.DatabaseKey = "Common.Cancel";
            this.lblCancel.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCancel.FontCategory = TextCategory.Generic;
            this.lblCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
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
            this.lblCancel.TextFontCategory = TextCategory.Generic;
            this.lblCancel.TextMargin = 0;
            this.lblCancel.TextOpacity = byte.MaxValue;
            this.lblCancel.TextTrimming = StringTrimming.Word;
            this.lblCancel.TextUseParentText = true;
            this.lblCancel.Trimming = StringTrimming.Word;
            // 
            // _ProductQtyData_Label
            // 
            this._ProductQtyData_Label.CaretBackgroundColor = System.Drawing.Color.White;
            this._ProductQtyData_Label.CaretColor = System.Drawing.Color.Black;
            this._ProductQtyData_Label.CaretHeight = 20;
            this._ProductQtyData_Label.CaretPosition = 0;
            this._ProductQtyData_Label.CaretWidth = 2;
            this._ProductQtyData_Label.DatabaseKey = "FormEnterOrder.editNumber";
            this._ProductQtyData_Label.Font = new System.Drawing.Font("Arial", 9.75f, FontStyle.Bold);
            this._ProductQtyData_Label.ForeColor = System.Drawing.Color.White;
            this._ProductQtyData_Label.Location = new System.Drawing.Point(460, 211);
            this._ProductQtyData_Label.Name = "_ProductQtyData_Label";
            this._ProductQtyData_Label.Size = new System.Drawing.Size(54, 29);
            this._ProductQtyData_Label.SpaceWidth = 6;
            this._ProductQtyData_Label.TabIndex = 297;
            this._ProductQtyData_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._ProductQtyData_Label.TextAlignLocked = false;
            this._ProductQtyData_Label.TextColorKey = "Text.Value";
            this._ProductQtyData_Label.TextDatabaseKey = null;
            this._ProductQtyData_Label.TextFontCategory = TextCategory.Generic;
            this._ProductQtyData_Label.TextMargin = 5;
            this._ProductQtyData_Label.TextOpacity = byte.MaxValue;
            this._ProductQtyData_Label.TextTrimming = StringTrimming.Word;
            this._ProductQtyData_Label.TextUseParentText = true;
            // 
            // _ProductQty_Label
            // 
            this._ProductQty_Label.DatabaseKey = "FormSelectProduct.lblQty";
            this._ProductQty_Label.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this._ProductQty_Label.FontCategory = TextCategory.Button;
            this._ProductQty_Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this._ProductQty_Label.IdentifierForControl = null;
            this._ProductQty_Label.Location = new System.Drawing.Point(520, 214);
            this._ProductQty_Label.Name = "_ProductQty_Label";
            this._ProductQty_Label.Size = new System.Drawing.Size(179, 20);
            this._ProductQty_Label.StaticContentControl = true;
            this._ProductQty_Label.TabIndex = 296;
            this._ProductQty_Label.Text = "label";
            this._ProductQty_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ProductQty_Label.TextAlignLocked = false;
            this._ProductQty_Label.TextColorKey = null;
            this._ProductQty_Label.TextDatabaseKey = "FormSelectProduct.lblQty";
            this._ProductQty_Label.TextFontCategory = TextCategory.Button;
            this._ProductQty_Label.TextMargin = 0;
            this._ProductQty_Label.TextOpacity = byte.MaxValue;
            this._ProductQty_Label.TextTrimming = StringTrimming.Word;
            this._ProductQty_Label.TextUseParentText = true;
            this._ProductQty_Label.Trimming = StringTrimming.Word;
            // 
            // _ProductQtyDown_Button
            // 
            this._ProductQtyDown_Button.DatabaseKey = "FormEnterOrder.btnDown";
            this._ProductQtyDown_Button.FontCategory = TextCategory.Button;
            this._ProductQtyDown_Button.Hilighted = false;
            this._ProductQtyDown_Button.IdentifierForControl = null;
            this._ProductQtyDown_Button.Location = new System.Drawing.Point(462, 241);
            this._ProductQtyDown_Button.Name = "_ProductQtyDown_Button";
            this._ProductQtyDown_Button.SecureLogging = false;
            this._ProductQtyDown_Button.Size = new System.Drawing.Size(51, 51);
            this._ProductQtyDown_Button.StaticContentControl = true;
            this._ProductQtyDown_Button.TabIndex = 295;
            this._ProductQtyDown_Button.Text = null;
            this._ProductQtyDown_Button.TextAlignLocked = false;
            this._ProductQtyDown_Button.TextColorKey = null;
            this._ProductQtyDown_Button.TextDatabaseKey = null;
            this._ProductQtyDown_Button.TextFontCategory = TextCategory.Button;
            this._ProductQtyDown_Button.TextMargin = 0;
            this._ProductQtyDown_Button.TextOpacity = byte.MaxValue;
            this._ProductQtyDown_Button.TextTrimming = StringTrimming.Word;
            this._ProductQtyDown_Button.TextUseParentText = false;
            this._ProductQtyDown_Button.Trimming = StringTrimming.Word;
            this._ProductQtyDown_Button.Click += new System.EventHandler(this._ProductQtyDown_Button_Click);
            // 
            // _ProductQtyUp_Button
            // 
            this._ProductQtyUp_Button.DatabaseKey = "FormEnterOrder.btnUp";
            this._ProductQtyUp_Button.FontCategory = TextCategory.Button;
            this._ProductQtyUp_Button.Hilighted = false;
            this._ProductQtyUp_Button.IdentifierForControl = null;
            this._ProductQtyUp_Button.Location = new System.Drawing.Point(462, 159);
            this._ProductQtyUp_Button.Name = "_ProductQtyUp_Button";
            this._ProductQtyUp_Button.SecureLogging = false;
            this._ProductQtyUp_Button.Size = new System.Drawing.Size(51, 51);
            this._ProductQtyUp_Button.StaticContentControl = true;
            this._ProductQtyUp_Button.TabIndex = 294;
            this._ProductQtyUp_Button.Text = null;
            this._ProductQtyUp_Button.TextAlignLocked = false;
            this._ProductQtyUp_Button.TextColorKey = null;
            this._ProductQtyUp_Button.TextDatabaseKey = null;
            this._ProductQtyUp_Button.TextFontCategory = TextCategory.Button;
            this._ProductQtyUp_Button.TextMargin = 0;
            this._ProductQtyUp_Button.TextOpacity = byte.MaxValue;
            this._ProductQtyUp_Button.TextTrimming = StringTrimming.Word;
            this._ProductQtyUp_Button.TextUseParentText = false;
            this._ProductQtyUp_Button.Trimming = StringTrimming.Word;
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
            this._SizesList_SmoothScrollBox.Location = new System.Drawing.Point(33, 159);
            this._SizesList_SmoothScrollBox.Name = "_SizesList_SmoothScrollBox";
            this._SizesList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this._SizesList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this._SizesList_SmoothScrollBox.ScrollingAmount = 1;
            this._SizesList_SmoothScrollBox.ScrollingAppearance = ScrollBarType.Always;
            this._SizesList_SmoothScrollBox.ScrollingDirection = ScrollDirection.Vertical;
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
            this._SizesList_Label.FontCategory = TextCategory.PrintQuality;
            this._SizesList_Label.ForeColor = System.Drawing.Color.White;
            this._SizesList_Label.IdentifierForControl = null;
            this._SizesList_Label.Location = new System.Drawing.Point(33, 130);
            this._SizesList_Label.Name = "_SizesList_Label";
            this._SizesList_Label.Size = new System.Drawing.Size(345, 26);
            this._SizesList_Label.StaticContentControl = true;
            this._SizesList_Label.TabIndex = 298;
            this._SizesList_Label.Text = "transparentLabel2";
            this._SizesList_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._SizesList_Label.TextAlignLocked = false;
            this._SizesList_Label.TextColorKey = null;
            this._SizesList_Label.TextDatabaseKey = "IDPhoto.CountrySizes";
            this._SizesList_Label.TextFontCategory = TextCategory.PrintQuality;
            this._SizesList_Label.TextMargin = 0;
            this._SizesList_Label.TextOpacity = byte.MaxValue;
            this._SizesList_Label.TextTrimming = StringTrimming.Word;
            this._SizesList_Label.TextUseParentText = true;
            this._SizesList_Label.Trimming = StringTrimming.Word;
            // 
            // _Title_Label
            // 
            this._Title_Label.DatabaseKey = "IDPhoto.Passport";
            this._Title_Label.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this._Title_Label.FontCategory = TextCategory.OverlayTitle;
            this._Title_Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this._Title_Label.IdentifierForControl = null;
            this._Title_Label.Location = new System.Drawing.Point(19, 68);
            this._Title_Label.Name = "_Title_Label";
            this._Title_Label.Size = new System.Drawing.Size(805, 31);
            this._Title_Label.StaticContentControl = true;
            this._Title_Label.TabIndex = 300;
            this._Title_Label.Text = "label";
            this._Title_Label.TextAlignLocked = false;
            this._Title_Label.TextColorKey = null;
            this._Title_Label.TextDatabaseKey = "IDPhoto.Passport";
            this._Title_Label.TextFontCategory = TextCategory.OverlayTitle;
            this._Title_Label.TextMargin = 0;
            this._Title_Label.TextOpacity = byte.MaxValue;
            this._Title_Label.TextTrimming = StringTrimming.Word;
            this._Title_Label.TextUseParentText = true;
            this._Title_Label.Trimming = StringTrimming.Word;
            // 
            // txtPhone
            // 
            this.txtPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPhone.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtPhone.Location = new System.Drawing.Point(813, 276);
            this.txtPhone.MaxLength = 13;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(179, 19);
            this.txtPhone.TabIndex = 320;
            this.txtPhone.TextChanged += new System.EventHandler(this.txtPhone_TextChanged);
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEmail.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtEmail.Location = new System.Drawing.Point(813, 317);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(179, 19);
            this.txtEmail.TabIndex = 322;
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            // 
            // txtFirstName
            // 
            this.txtFirstName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstName.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtFirstName.Location = new System.Drawing.Point(813, 194);
            this.txtFirstName.MaxLength = 64;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(179, 19);
            this.txtFirstName.TabIndex = 316;
            this.txtFirstName.TextChanged += new System.EventHandler(this.txtFirstName_TextChanged);
            // 
            // txtOrderNumber
            // 
            this.txtOrderNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtOrderNumber.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtOrderNumber.Location = new System.Drawing.Point(813, 153);
            this.txtOrderNumber.MaxLength = 7;
            this.txtOrderNumber.Name = "txtOrderNumber";
            this.txtOrderNumber.Size = new System.Drawing.Size(179, 19);
            this.txtOrderNumber.TabIndex = 314;
            this.txtOrderNumber.TextChanged += new System.EventHandler(this.txtOrderNumber_TextChanged);
            // 
            // lblEmail
            // 
            this.lblEmail.DatabaseKey = "FormEnterOrder.lblEmail";
            this.lblEmail.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblEmail.FontCategory = TextCategory.ButtonProductOption;
            this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEmail.IdentifierForControl = null;
            this.lblEmail.Location = new System.Drawing.Point(656, 315);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(143, 22);
            this.lblEmail.StaticContentControl = true;
            this.lblEmail.TabIndex = 321;
            this.lblEmail.Text = "label";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblEmail.TextAlignLocked = false;
            this.lblEmail.TextColorKey = null;
            this.lblEmail.TextDatabaseKey = "FormEnterOrder.lblEmail";
            this.lblEmail.TextFontCategory = TextCategory.ButtonProductOption;
            this.lblEmail.TextMargin = 1;
            this.lblEmail.TextOpacity = byte.MaxValue;
            this.lblEmail.TextTrimming = StringTrimming.Word;
            this.lblEmail.TextUseParentText = true;
            this.lblEmail.Trimming = StringTrimming.Word;
            // 
            // lblPhone
            // 
            this.lblPhone.DatabaseKey = "FormEnterOrder.lblPhone";
            this.lblPhone.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPhone.FontCategory = TextCategory.ButtonProductOption;
            this.lblPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPhone.IdentifierForControl = null;
            this.lblPhone.Location = new System.Drawing.Point(656, 274);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(143, 22);
            this.lblPhone.StaticContentControl = true;
            this.lblPhone.TabIndex = 319;
            this.lblPhone.Text = "label";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblPhone.TextAlignLocked = false;
            this.lblPhone.TextColorKey = null;
            this.lblPhone.TextDatabaseKey = "FormEnterOrder.lblPhone";
            this.lblPhone.TextFontCategory = TextCategory.ButtonProductOption;
            this.lblPhone.TextMargin = 1;
            this.lblPhone.TextOpacity = byte.MaxValue;
            this.lblPhone.TextTrimming = StringTrimming.Word;
            this.lblPhone.TextUseParentText = true;
            this.lblPhone.Trimming = StringTrimming.Word;
            // 
            // lblLastName
            // 
            this.lblLastName.DatabaseKey = "FormEnterOrder.lblLastName";
            this.lblLastName.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblLastName.FontCategory = TextCategory.ButtonProductOption;
            this.lblLastName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblLastName.IdentifierForControl = null;
            this.lblLastName.Location = new System.Drawing.Point(656, 233);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(143, 22);
            this.lblLastName.StaticContentControl = true;
            this.lblLastName.TabIndex = 317;
            this.lblLastName.Text = "label";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblLastName.TextAlignLocked = false;
            this.lblLastName.TextColorKey = null;
            this.lblLastName.TextDatabaseKey = "FormEnterOrder.lblLastName";
            this.lblLastName.TextFontCategory = TextCategory.ButtonProductOption;
            this.lblLastName.TextMargin = 1;
            this.lblLastName.TextOpacity = byte.MaxValue;
            this.lblLastName.TextTrimming = StringTrimming.Word;
            this.lblLastName.TextUseParentText = true;
            this.lblLastName.Trimming = StringTrimming.Word;
            // 
            // lblFirstName
            // 
            this.lblFirstName.DatabaseKey = "FormEnterOrder.lblFirstName";
            this.lblFirstName.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFirstName.FontCategory = TextCategory.ButtonProductOption;
            this.lblFirstName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFirstName.IdentifierForControl = null;
            this.lblFirstName.Location = new System.Drawing.Point(656, 192);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(143, 22);
            this.lblFirstName.StaticContentControl = true;
            this.lblFirstName.TabIndex = 315;
            this.lblFirstName.Text = "label";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblFirstName.TextAlignLocked = false;
            this.lblFirstName.TextColorKey = null;
            this.lblFirstName.TextDatabaseKey = "FormEnterOrder.lblFirstName";
            this.lblFirstName.TextFontCategory = TextCategory.ButtonProductOption;
            this.lblFirstName.TextMargin = 1;
            this.lblFirstName.TextOpacity = byte.MaxValue;
            this.lblFirstName.TextTrimming = StringTrimming.Word;
            this.lblFirstName.TextUseParentText = true;
            this.lblFirstName.Trimming = StringTrimming.Word;
            // 
            // lblOrderNumber
            // 
            this.lblOrderNumber.DatabaseKey = "FormEnterOrder.lblOrderNumber";
            this.lblOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOrderNumber.FontCategory = TextCategory.ButtonProductOption;
            this.lblOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblOrderNumber.IdentifierForControl = null;
            this.lblOrderNumber.Location = new System.Drawing.Point(656, 151);
            this.lblOrderNumber.Name = "lblOrderNumber";
            this.lblOrderNumber.Size = new System.Drawing.Size(143, 22);
            this.lblOrderNumber.StaticContentControl = true;
            this.lblOrderNumber.TabIndex = 313;
            this.lblOrderNumber.Text = "label";
            this.lblOrderNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblOrderNumber.TextAlignLocked = false;
            this.lblOrderNumber.TextColorKey = null;
            this.lblOrderNumber.TextDatabaseKey = "FormEnterOrder.lblOrderNumber";
            this.lblOrderNumber.TextFontCategory = TextCategory.ButtonProductOption;
            this.lblOrderNumber.TextMargin = 1;
            this.lblOrderNumber.TextOpacity = byte.MaxValue;
            this.lblOrderNumber.TextTrimming = StringTrimming.Word;
            this.lblOrderNumber.TextUseParentText = true;
            this.lblOrderNumber.Trimming = StringTrimming.Word;
            // 
            // borderPhone
            // 
            this.borderPhone.DatabaseKey = "FormEnterOrder.EditPhone3";
            this.borderPhone.Location = new System.Drawing.Point(808, 271);
            this.borderPhone.Name = "borderPhone";
            this.borderPhone.Size = new System.Drawing.Size(189, 29);
            this.borderPhone.TabIndex = 326;
            // 
            // borderEmail
            // 
            this.borderEmail.DatabaseKey = "FormEnterOrder.EditEmail3";
            this.borderEmail.Location = new System.Drawing.Point(808, 312);
            this.borderEmail.Name = "borderEmail";
            this.borderEmail.Size = new System.Drawing.Size(189, 29);
            this.borderEmail.TabIndex = 327;
            // 
            // txtLastName
            // 
            this.txtLastName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLastName.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtLastName.Location = new System.Drawing.Point(813, 235);
            this.txtLastName.MaxLength = 64;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(179, 19);
            this.txtLastName.TabIndex = 318;
            this.txtLastName.TextChanged += new System.EventHandler(this.txtLastName_TextChanged);
            // 
            // borderLastname
            // 
            this.borderLastname.DatabaseKey = "FormEnterOrder.EditEmail3";
            this.borderLastname.Location = new System.Drawing.Point(808, 230);
            this.borderLastname.Name = "borderLastname";
            this.borderLastname.Size = new System.Drawing.Size(189, 29);
            this.borderLastname.TabIndex = 328;
            // 
            // borderFirstname
            // 
            this.borderFirstname.DatabaseKey = "FormEnterOrder.EditEmail3";
            this.borderFirstname.Location = new System.Drawing.Point(808, 189);
            this.borderFirstname.Name = "borderFirstname";
            this.borderFirstname.Size = new System.Drawing.Size(189, 29);
            this.borderFirstname.TabIndex = 329;
            // 
            // borderOrderNumber
            // 
            this.borderOrderNumber.DatabaseKey = "FormEnterOrder.EditEmail3";
            this.borderOrderNumber.Location = new System.Drawing.Point(808, 148);
            this.borderOrderNumber.Name = "borderOrderNumber";
            this.borderOrderNumber.Size = new System.Drawing.Size(189, 29);
            this.borderOrderNumber.TabIndex = 330;
            // 
            // FormPassportEnterOrder
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.txtOrderNumber);
            this.Controls.Add(this.borderOrderNumber);
            this.Controls.Add(this.borderFirstname);
            this.Controls.Add(this.borderLastname);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.borderEmail);
            this.Controls.Add(this.borderPhone);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.lblFirstName);
            this.Controls.Add(this.lblOrderNumber);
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
            this.Name = "FormPassportEnterOrder";
            this.ShowInTaskbar = false;
            this.Text = "FormPassportEnterOrder";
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
            this.Controls.SetChildIndex(this.lblOrderNumber, 0);
            this.Controls.SetChildIndex(this.lblFirstName, 0);
            this.Controls.SetChildIndex(this.lblLastName, 0);
            this.Controls.SetChildIndex(this.lblPhone, 0);
            this.Controls.SetChildIndex(this.lblEmail, 0);
            this.Controls.SetChildIndex(this.borderPhone, 0);
            this.Controls.SetChildIndex(this.borderEmail, 0);
            this.Controls.SetChildIndex(this.txtEmail, 0);
            this.Controls.SetChildIndex(this.txtPhone, 0);
            this.Controls.SetChildIndex(this.borderLastname, 0);
            this.Controls.SetChildIndex(this.borderFirstname, 0);
            this.Controls.SetChildIndex(this.borderOrderNumber, 0);
            this.Controls.SetChildIndex(this.txtOrderNumber, 0);
            this.Controls.SetChildIndex(this.txtFirstName, 0);
            this.Controls.SetChildIndex(this.txtLastName, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// KioskViewActivated - Called when the view is activated.  
        /// At this point, the controller has updated the view settings, 
        /// and this view can apply them
        /// </summary>
        public void KioskViewActivated()
        {
            // Called before any controller value is read below, so the controller can set up its
            // state for this visit.
            MyController.EnteringForm();
            m_task = DPSTask.EnterOrder;
            ViewActivated();


            btnSave.Enabled = MyController.EnableMainActionButton;

			// Initializes the list with passport media setting information.
			LoadPassportCountryList();
			// Runs after the list is built, so the quantity and buttons reflect the controller as
			// it stands after EnteringForm.
			RefreshView();
        }


        #region IKioskViewTransition2 Members

        /// <summary>
        /// Unlike KioskViewActivated, this neither calls EnteringForm nor rebuilds the list; it
        /// only re-reads the quantity and the save-button state.
        /// </summary>
        void IKioskViewTransition2.KioskViewReActivated()
        {
            base.KioskViewReActivated();
            ViewActivated();
            RefreshView();
        }

        void IKioskViewTransition2.KioskViewSuspended()
        {
            base.KioskViewSuspended();
        }

        #endregion

        #region Button Clicks
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The displayed quantity is copied into the controller before SaveBtnClicked, so the
            // save sees what is shown; int.Parse is not wrapped in a try here.
            MyController.QtyVal = int.Parse(_ProductQtyData_Label.Text);
            MyController.SaveBtnClicked();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        private void itb_Click(object sender, EventArgs e)
        {
            try
            {
                ImageToggleButton itb = sender as ImageToggleButton;

                // If this click left the button unchecked, it is checked again and the handler
                // returns at once, so the chosen row cannot be cleared; the controller is not told
                // and SettingChanged below is skipped.
                if (!itb.Checked)
                {
                    itb.Checked = true;
                    return;
                }

                // Unchecks the toggle in every other row, the first control of each row, so at
                // most one row stays selected.
                for (int currentRow = 0; currentRow <= _SizesList_SmoothScrollBox.NumberOfRows; currentRow++)
                {
                    List<Control> ctrlList = _SizesList_SmoothScrollBox.GetControlsInRow(currentRow);

                    ImageToggleButton curItbButton = ctrlList[0] as ImageToggleButton;

                    if (!curItbButton.Equals(itb) && curItbButton.Checked)
                        curItbButton.Checked = false;
                }


                // Get the product and country of the clicked itb.
                string[] passportDetails = itb.Name.Split(SPACER);

                // Arguments go as (country, product) to match the interface; for "itb|B|A" that is
                // country "A", product "B".
                MyController.SetIsPassportChecked(passportDetails[2], passportDetails[1]);
                
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception occurred while handling a click event from a passport product toggle button. {0}", 
                    exc.ToString());
            }

            // Reached after a normal pass or a caught exception, but not after the early return
            // above.
            this.SettingChanged(true);
        }

        private void _ProductQtyUp_Button_Click(object sender, EventArgs e)
        {
            try
            {
                // No clamping here; the button is kept from passing QtyMax only because
                // RefreshView disables it at that value.
                int newValue = int.Parse(_ProductQtyData_Label.Text) + 1;
                _ProductQtyData_Label.Text = Convert.ToString(newValue);
                // Pushes the new value to the controller and re-evaluates both quantity buttons.
                QuantityButtonChanged();
            }
            catch (Exception exc)
            {
                _logger.LogErr("_ProductQtyUp_Button_Click: {0}", exc.Message);
            }
        }

        private void _ProductQtyDown_Button_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the up button, bounded only by RefreshView disabling this one at QtyMin.
                int newValue = int.Parse(_ProductQtyData_Label.Text) - 1;
                _ProductQtyData_Label.Text = Convert.ToString(newValue);
                QuantityButtonChanged();
            }
            catch (Exception exc)
            {
                _logger.LogErr("_ProductQtyDown_Button_Click: {0}", exc.Message);
            }
        }
        #endregion // Button Clicks

        #region TextChange Handlers

        private void txtOrderNumber_TextChanged(object sender, EventArgs e)
        {
			// Only the order number triggers RefreshView, so the save button's enabled state is
			// re-read after each change to it.
			MyController.OrderNumber = txtOrderNumber.Text;
			RefreshView();
        }

		/// <summary>
		/// The name, phone and email handlers only store text; the save-button state is not
		/// re-evaluated until the next RefreshView.
		/// </summary>
		private void txtFirstName_TextChanged(object sender, EventArgs e)
		{
			MyController.FirstName = txtFirstName.Text;
		}

		private void txtLastName_TextChanged(object sender, EventArgs e)
		{
			MyController.LastName = txtLastName.Text;
		}

		private void txtPhone_TextChanged(object sender, EventArgs e)
		{
			MyController.PhoneNumber = txtPhone.Text;
		}

		private void txtEmail_TextChanged(object sender, EventArgs e)
		{
			MyController.Email = txtEmail.Text;
		}

        #endregion // TextChange Handlers
        #endregion // IKioskViewTransition Members

        /// <summary>
        /// SettingChanged
        /// </summary>
        /// <param name="changed"></param>
        private void SettingChanged(bool changed)
        {
            MyController.HaveChanges = changed;
        }

        private void RefreshView()
        {
            try
            {
                btnSave.Enabled = MyController.EnableMainActionButton;

                // The controller value is written to the label and then parsed back, so the label
                // always shows what the controller holds.
                _ProductQtyData_Label.Text = MyController.QtyVal.ToString();

                int qtyval = int.Parse(_ProductQtyData_Label.Text);

                // Limits are tested by equality: with QtyMax 5, a value of 5 disables Up, while 4
                // leaves it enabled.
                bool qtyReachedMax = (qtyval == MyController.QtyMax);
                this._ProductQtyUp_Button.Enabled = (qtyReachedMax == false);
                
                bool qtyReachedMin = (qtyval == MyController.QtyMin);
                this._ProductQtyDown_Button.Enabled = (qtyReachedMin == false);
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception occurred while refreshing the view. {0}", exc.ToString());
            }
        }

        private void QuantityButtonChanged()
        {
            try
            {
                // Stores the label's value in the controller before RefreshView reads it back from
                // there.
                MyController.QtyVal = int.Parse(_ProductQtyData_Label.Text);
                RefreshView();
            }
            catch (Exception exc)
            {
                _logger.LogErr("QuantityButtonChanged: {0}", exc.ToString());
            }
        }


        /// <summary>
        /// Loads the list of passport product settings.
        /// </summary>
        private void LoadPassportCountryList()
        {
            try
            {
                // Clears old rows first, because this also runs on every language change and would
                // otherwise append duplicates.
                _SizesList_SmoothScrollBox.RemoveAllRows();

                // Base on the passport country setting creates the list of products that can be checked.
                int currentRow = 0;
                
                int selectedRow = -1;

                foreach (string country in MyController.PassportCountries)
                {
                    foreach (string product in MyController.GetPassportCountryProducts(country))
                    {
                        const string ADMINFORM_RADIOBUTTON_DBKEY = "CommonAdminForm.RadioButton";

                        ArrayList rowCtrlList = new ArrayList();

                        // Gives a string such as "|B|A", which is prefixed with "itb" or "lbl" for
                        // the row's two controls.
                        string arrayString = SPACER + product + SPACER + country;
                        ImageToggleButton itbPassport = new ImageToggleButton();

                        itbPassport.DatabaseKey = ADMINFORM_RADIOBUTTON_DBKEY;
                        itbPassport.Tag = "itb" + arrayString;
                        itbPassport.Name = "itb" + arrayString;
                        itbPassport.Size = new Size(43, 43);
                        itbPassport.Click += new EventHandler(itb_Click);
                        // The initial check state comes from the controller, so a selection made
                        // earlier survives a rebuild.
                        itbPassport.Checked = MyController.GetIsPassportChecked(country, product);
                        rowCtrlList.Add(itbPassport);
                        if (itbPassport.Checked)
                        {
                            selectedRow = currentRow;
                        }

                        // Texts are resolved now in the current language and stored as fixed text,
                        // which is why LanguageChanged rebuilds the whole list.
                        string mediaKeyText = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(product));
                        string countryText = MediaSupport.Instance.GetTextString(MyController.GetPassportCountryTextKey(country));

                        TransparentLabel lblPassportDescription = new TransparentLabel();
                        lblPassportDescription.Size = new Size(250, 41);
                        lblPassportDescription.TextDatabaseKey = countryText + " - " + mediaKeyText;
                        // The product descriptions are in White.
                        lblPassportDescription.FontCategory = TextCategory.ButtonProductOption;
                        lblPassportDescription.ForeColor = Color.White;
                        lblPassportDescription.TextColorKey = "Text.White";
                        lblPassportDescription.TextAlign = ContentAlignment.MiddleLeft;
                        lblPassportDescription.Tag = "lbl" + arrayString;
                        lblPassportDescription.Name = "lbl" + arrayString;
                        rowCtrlList.Add(lblPassportDescription);
                                    
                        // Rows are numbered from 0 in country-then-product order; each row holds
                        // the toggle at index 0 and the label at index 1, which itb_Click relies
                        // on.
                        _SizesList_SmoothScrollBox.AddControls(rowCtrlList, currentRow++);
                    }  
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception occurred while initializing the listbox of passport products. {0}", exc.ToString());
            }
        }


        #region IKioskLanguageChangeHandler Members

        /// <summary>
        /// Only the passport list is rebuilt; quantity and typed fields are not re-read here.
        /// </summary>
        public void LanguageChanged()
        {
            LoadPassportCountryList();
        }

        #endregion


        #region Controller
        /// <summary>
        /// Casts the base class's Controller; if it does not implement IController this is null and
        /// every call on it throws.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        /// <summary>
        /// This is the thing the Controller must implement!
        /// </summary>
        public interface IController
        { 
            /// <summary>
            /// Called once per activation before the view reads any other member.
            /// </summary>
            void EnteringForm();
            void SaveBtnClicked();
            void CancelBtnClicked();
            bool HaveChanges { get; set; }
            /// <summary>
            /// Both check methods take (country, product) in that order, and the view passes them
            /// that way.
            /// </summary>
            bool GetIsPassportChecked(string country, string product);
            void SetIsPassportChecked(string country, string product);
            List<string> PassportCountries { get; }
            string GetPassportCountryTextKey(string country);
            List<string> GetPassportCountryProducts(string country);
            /// <summary>
            /// RefreshView compares the quantity to QtyMax and QtyMin by equality only.
            /// </summary>
            int QtyMax { get; }
            int QtyMin { get; }
            int QtyVal { get; set; }
            string OrderNumber { get; set; }
            string FirstName { get; set; }
            string LastName { get; set; }
            string PhoneNumber { get; set; }
            string Email { get; set; }
            /// <summary>
            /// Read on activation and on every refresh to enable or disable the save button.
            /// </summary>
            bool EnableMainActionButton { get; }
        }
        #endregion //Controller

        #region Local var
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSave;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSave;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCancel;

        /// <summary>
        /// InitializeComponent never assigns it, so the null check in Dispose skips it.
        /// </summary>
        private Container components;

        private TextField _ProductQtyData_Label;
        private TransparentLabel _ProductQty_Label;
        private ImageButton _ProductQtyDown_Button;
        private ImageButton _ProductQtyUp_Button;
        /// <summary>
        /// Filled at run time by LoadPassportCountryList; the designer only sets its look.
        /// </summary>
        private SmoothScrollBox _SizesList_SmoothScrollBox;
        private TransparentLabel _SizesList_Label;
        private TransparentLabel _Title_Label;
        private LoggingHelper _logger;
        private ColorfulTextInput txtPhone;
        private ColorfulTextInput txtEmail;
        private ColorfulTextInput txtFirstName;
        private ColorfulTextInput txtOrderNumber;
        private TransparentLabel lblEmail;
        private TransparentLabel lblPhone;
        private TransparentLabel lblLastName;
        private TransparentLabel lblFirstName;
        private TransparentLabel lblOrderNumber;
        private BorderPanel borderPhone;
        private ColorfulTextInput txtLastName;
        private BorderPanel borderLastname;
        private BorderPanel borderFirstname;
        private BorderPanel borderOrderNumber;
        private BorderPanel borderEmail;
        #endregion // Local var
    
    }
}
