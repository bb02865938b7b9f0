/*
 * A kiosk form that shows each product from the controller as a scroll-list row with its quantity,
 * lets the user select one row, and steps that row's quantity up or down within minimum and
 * maximum values the controller supplies. Activation rebuilds the rows and selects the first one.
 * Every selection or quantity change ends in enableQtyButtons, which sets the up and down buttons
 * and enables Save from the controller's pending-change flag. The handlers share selection state
 * through _currentItem and the text of fieldProduct, which must always hold an integer.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.CommonForms
{
    /// <summary>
    /// This form lists the available products with their quantities and lets the user
    /// adjust the quantity of the selected product within its allowed range
    /// </summary>    
    public class FormGenericSelectProductXL : Velneto.DPS.GUIComponents.FormDPSBaseXL, IKioskViewTransition, IKioskViewTransition2
    {
        private LoggingHelper _log = new LoggingHelper("FormGenericSelectProduct");
        /// <summary>
        /// Mirrors the last AnyPendingChanges value passed to SettingChanged; btnSave_Click
        /// forwards to the controller only when it is true.
        /// </summary>
        private bool m_haveChanges = false;
        /// <summary>
        /// The selected row, or null when nothing is selected; the up and down handlers use it
        /// without a null check, so they rely on those buttons being disabled while it is null.
        /// </summary>
        ProductSelectListItemControlXL _currentItem = null;

        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings;

        #region Form Elements
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSave;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSave;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBox1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCustomizableHeader;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProductSizeHeader;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProductQtyHeader;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProductDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProductUp;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProductQtyHeader2;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldProduct;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCancel;
        #endregion

        public FormGenericSelectProductXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            _viewSettings = viewSettings;
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.btnSave = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblCancel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSave = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.lblCustomizableHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblProductSizeHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblProductQtyHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnProductDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnProductUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblProductQtyHeader2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.fieldProduct = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.DatabaseKey = "CommonFormXL.btnSave";
            this.btnSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSave.Hilighted = false;
            this.btnSave.IdentifierForControl = null;
            this.btnSave.Location = new System.Drawing.Point(1764, 880);
            this.btnSave.Name = "btnSave";
            this.btnSave.SecureLogging = false;
            this.btnSave.Size = new System.Drawing.Size(96, 96);
            this.btnSave.StaticContentControl = true;
            this.btnSave.TabIndex = 41;
            this.btnSave.Text = null;
            this.btnSave.TextAlignLocked = false;
            this.btnSave.TextColorKey = null;
            this.btnSave.TextDatabaseKey = null;
            this.btnSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnSave.TextMargin = 0;
            this.btnSave.TextOpacity = 255;
            this.btnSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSave.TextUseParentText = false;
            this.btnSave.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "CommonFormXL.CancelSmallGold";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(1660, 928);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(48, 48);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 283;
            this.btnCancel.Text = null;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = null;
            this.btnCancel.TextDatabaseKey = null;
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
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
            this.lblCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCancel.IdentifierForControl = null;
            this.lblCancel.Location = new System.Drawing.Point(1626, 986);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new System.Drawing.Size(116, 50);
            this.lblCancel.StaticContentControl = true;
            this.lblCancel.TabIndex = 284;
            this.lblCancel.Text = "label";
            this.lblCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCancel.TextAlignLocked = false;
            this.lblCancel.TextColorKey = null;
            this.lblCancel.TextDatabaseKey = "Common.Cancel";
            this.lblCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblCancel.TextMargin = 0;
            this.lblCancel.TextOpacity = 255;
            this.lblCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCancel.TextUseParentText = true;
            this.lblCancel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblSave
            // 
            this.lblSave.DatabaseKey = "CommonForm.Button.Save";
            this.lblSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblSave.IdentifierForControl = null;
            this.lblSave.Location = new System.Drawing.Point(1754, 986);
            this.lblSave.Name = "lblSave";
            this.lblSave.Size = new System.Drawing.Size(116, 50);
            this.lblSave.StaticContentControl = true;
            this.lblSave.TabIndex = 224;
            this.lblSave.Text = "label";
            this.lblSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSave.TextAlignLocked = false;
            this.lblSave.TextColorKey = null;
            this.lblSave.TextDatabaseKey = "CommonForm.Button.Save";
            this.lblSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSave.TextMargin = 0;
            this.lblSave.TextOpacity = 255;
            this.lblSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSave.TextUseParentText = true;
            this.lblSave.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = false;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackgroundImageKey = "CommonForm.scrollBoxBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 0;
            this.smoothScrollBox1.BorderBetweenRows = 0;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "CommonForm.btnScrollDownBig";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 0;
            this.smoothScrollBox1.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.smoothScrollBox1.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.smoothScrollBox1.ImageKeyDownButton = "CommonForm.btnScrollDownBig";
            this.smoothScrollBox1.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.smoothScrollBox1.ImageKeyScrollKnob = "CommonForm.btnScrollTrackerBig";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "CommonForm.btnScrollUpBig";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(300, 249);
            this.smoothScrollBox1.Margin = new System.Windows.Forms.Padding(0);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hidden;
            this.smoothScrollBox1.ScrollBarImageKey = "CommonForm.scrollBar";
            this.smoothScrollBox1.ScrollingAmount = 1;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hidden;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBox1.ScrollingSpeed = 0;
            this.smoothScrollBox1.ScrollingSteps = 5;
            this.smoothScrollBox1.ScrollKnobImageKey = "CommonForm.btnScrollTrackerBig";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(810, 537);
            this.smoothScrollBox1.TabIndex = 285;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "CommonForm.btnScrollUpBig";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 0;
            this.smoothScrollBox1.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
            // 
            // lblCustomizableHeader
            // 
            this.lblCustomizableHeader.DatabaseKey = "Category_Poster";
            this.lblCustomizableHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomizableHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.lblCustomizableHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblCustomizableHeader.IdentifierForControl = null;
            this.lblCustomizableHeader.Location = new System.Drawing.Point(300, 160);
            this.lblCustomizableHeader.Name = "lblCustomizableHeader";
            this.lblCustomizableHeader.Size = new System.Drawing.Size(770, 24);
            this.lblCustomizableHeader.StaticContentControl = true;
            this.lblCustomizableHeader.TabIndex = 286;
            this.lblCustomizableHeader.Text = "label";
            this.lblCustomizableHeader.TextAlignLocked = false;
            this.lblCustomizableHeader.TextColorKey = null;
            this.lblCustomizableHeader.TextDatabaseKey = "Category_Poster";
            this.lblCustomizableHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
            this.lblCustomizableHeader.TextMargin = 0;
            this.lblCustomizableHeader.TextOpacity = 255;
            this.lblCustomizableHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCustomizableHeader.TextUseParentText = true;
            this.lblCustomizableHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblProductSizeHeader
            // 
            this.lblProductSizeHeader.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblProductSizeHeader.DatabaseKey = "FormSelectProduct.lblSize";
            this.lblProductSizeHeader.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductSizeHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductSizeHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProductSizeHeader.IdentifierForControl = null;
            this.lblProductSizeHeader.Location = new System.Drawing.Point(310, 200);
            this.lblProductSizeHeader.Name = "lblProductSizeHeader";
            this.lblProductSizeHeader.Size = new System.Drawing.Size(575, 48);
            this.lblProductSizeHeader.StaticContentControl = true;
            this.lblProductSizeHeader.TabIndex = 287;
            this.lblProductSizeHeader.Text = "label";
            this.lblProductSizeHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblProductSizeHeader.TextAlignLocked = false;
            this.lblProductSizeHeader.TextColorKey = null;
            this.lblProductSizeHeader.TextDatabaseKey = "FormSelectProduct.lblSize";
            this.lblProductSizeHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductSizeHeader.TextMargin = 0;
            this.lblProductSizeHeader.TextOpacity = 255;
            this.lblProductSizeHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProductSizeHeader.TextUseParentText = true;
            this.lblProductSizeHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblProductQtyHeader
            // 
            this.lblProductQtyHeader.DatabaseKey = "FormSelectProduct.lblQty";
            this.lblProductQtyHeader.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductQtyHeader.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductQtyHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProductQtyHeader.IdentifierForControl = null;
            this.lblProductQtyHeader.Location = new System.Drawing.Point(900, 200);
            this.lblProductQtyHeader.Name = "lblProductQtyHeader";
            this.lblProductQtyHeader.Size = new System.Drawing.Size(165, 48);
            this.lblProductQtyHeader.StaticContentControl = true;
            this.lblProductQtyHeader.TabIndex = 288;
            this.lblProductQtyHeader.Text = "label";
            this.lblProductQtyHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblProductQtyHeader.TextAlignLocked = false;
            this.lblProductQtyHeader.TextColorKey = null;
            this.lblProductQtyHeader.TextDatabaseKey = "FormSelectProduct.lblQty";
            this.lblProductQtyHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductQtyHeader.TextMargin = 0;
            this.lblProductQtyHeader.TextOpacity = 255;
            this.lblProductQtyHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProductQtyHeader.TextUseParentText = true;
            this.lblProductQtyHeader.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnProductDown
            // 
            this.btnProductDown.DatabaseKey = "FormEnterOrder.btnDown";
            this.btnProductDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductDown.Hilighted = false;
            this.btnProductDown.IdentifierForControl = null;
            this.btnProductDown.Location = new System.Drawing.Point(1260, 369);
            this.btnProductDown.Name = "btnProductDown";
            this.btnProductDown.SecureLogging = false;
            this.btnProductDown.Size = new System.Drawing.Size(48, 48);
            this.btnProductDown.StaticContentControl = true;
            this.btnProductDown.TabIndex = 290;
            this.btnProductDown.Text = null;
            this.btnProductDown.TextAlignLocked = false;
            this.btnProductDown.TextColorKey = null;
            this.btnProductDown.TextDatabaseKey = null;
            this.btnProductDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductDown.TextMargin = 0;
            this.btnProductDown.TextOpacity = 255;
            this.btnProductDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductDown.TextUseParentText = false;
            this.btnProductDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductDown.Click += new System.EventHandler(this.btnProductDown_Click);
            // 
            // btnProductUp
            // 
            this.btnProductUp.DatabaseKey = "FormEnterOrder.btnUp";
            this.btnProductUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductUp.Hilighted = false;
            this.btnProductUp.IdentifierForControl = null;
            this.btnProductUp.Location = new System.Drawing.Point(1260, 257);
            this.btnProductUp.Name = "btnProductUp";
            this.btnProductUp.SecureLogging = false;
            this.btnProductUp.Size = new System.Drawing.Size(48, 48);
            this.btnProductUp.StaticContentControl = true;
            this.btnProductUp.TabIndex = 289;
            this.btnProductUp.Text = null;
            this.btnProductUp.TextAlignLocked = false;
            this.btnProductUp.TextColorKey = null;
            this.btnProductUp.TextDatabaseKey = null;
            this.btnProductUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnProductUp.TextMargin = 0;
            this.btnProductUp.TextOpacity = 255;
            this.btnProductUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnProductUp.TextUseParentText = false;
            this.btnProductUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnProductUp.Click += new System.EventHandler(this.btnProductUp_Click);
            // 
            // lblProductQtyHeader2
            // 
            this.lblProductQtyHeader2.DatabaseKey = "FormSelectProduct.lblQty";
            this.lblProductQtyHeader2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductQtyHeader2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductQtyHeader2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProductQtyHeader2.IdentifierForControl = null;
            this.lblProductQtyHeader2.Location = new System.Drawing.Point(1330, 317);
            this.lblProductQtyHeader2.Name = "lblProductQtyHeader2";
            this.lblProductQtyHeader2.Size = new System.Drawing.Size(116, 40);
            this.lblProductQtyHeader2.StaticContentControl = true;
            this.lblProductQtyHeader2.TabIndex = 292;
            this.lblProductQtyHeader2.Text = "label";
            this.lblProductQtyHeader2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProductQtyHeader2.TextAlignLocked = false;
            this.lblProductQtyHeader2.TextColorKey = null;
            this.lblProductQtyHeader2.TextDatabaseKey = "FormSelectProduct.lblQty";
            this.lblProductQtyHeader2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblProductQtyHeader2.TextMargin = 0;
            this.lblProductQtyHeader2.TextOpacity = 255;
            this.lblProductQtyHeader2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProductQtyHeader2.TextUseParentText = true;
            this.lblProductQtyHeader2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormGenericSelectProduct.SelectProductBox";
            this.borderPanel1.Location = new System.Drawing.Point(300, 190);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(771, 595);
            this.borderPanel1.TabIndex = 300;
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
            this.fieldProduct.Location = new System.Drawing.Point(1260, 317);
            this.fieldProduct.Name = "fieldProduct";
            this.fieldProduct.Size = new System.Drawing.Size(48, 40);
            this.fieldProduct.SpaceWidth = 6;
            this.fieldProduct.TabIndex = 301;
            this.fieldProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldProduct.TextAlignLocked = false;
            this.fieldProduct.TextColorKey = "Text.Value";
            this.fieldProduct.TextDatabaseKey = null;
            this.fieldProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.fieldProduct.TextMargin = 5;
            this.fieldProduct.TextOpacity = 255;
            this.fieldProduct.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldProduct.TextUseParentText = true;
            //
            // FormGenericSelectProductXL
            //
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.fieldProduct);
            this.Controls.Add(this.lblProductQtyHeader);
            this.Controls.Add(this.lblProductSizeHeader);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.lblProductQtyHeader2);
            this.Controls.Add(this.btnProductDown);
            this.Controls.Add(this.btnProductUp);
            this.Controls.Add(this.lblCustomizableHeader);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblCancel);
            this.Name = "FormGenericSelectProductXL";
            this.ShowInTaskbar = false;
            this.Text = "FormGenericSelectProduct";
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.lblCustomizableHeader, 0);
            this.Controls.SetChildIndex(this.btnProductUp, 0);
            this.Controls.SetChildIndex(this.btnProductDown, 0);
            this.Controls.SetChildIndex(this.lblProductQtyHeader2, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.lblProductSizeHeader, 0);
            this.Controls.SetChildIndex(this.lblProductQtyHeader, 0);
            this.Controls.SetChildIndex(this.fieldProduct, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer generated code

        /// <summary>
        /// The "as" cast yields null when the base controller does not implement this interface,
        /// and every call through it would then throw NullReferenceException.
        /// </summary>
        private FormGenericSelectProduct.IController MyController
        {
            get 
            {
                return base.Controller as FormGenericSelectProduct.IController ;
            }
        }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            MyController.ViewSettings = this._viewSettings;
            m_task = MyController.DPSTaskEnum;
            base.ViewActivated();

            lblCustomizableHeader.TextDatabaseKey = MyController.CustomizableHeader;
            // Disabled up front: with an empty product list no row is selected and they stay off,
            // while selecting the first row re-evaluates them.
            btnProductDown.Enabled = btnProductUp.Enabled = false;
            LoadProducts();

            RefreshView();
        }

        /// <summary>
        /// Reactivation does not reload the rows, so quantities and selection stay as they were on
        /// screen.
        /// </summary>
        void Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2.KioskViewReActivated()
        {
            MyController.EnteringForm();
            RefreshView();
        }

        void Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2.KioskViewSuspended()
        {
        }

        #endregion

        private void RefreshView()
        {
        }

        /// <summary>
        /// Loads the products selection list.
        /// </summary>
        private void LoadProducts()
        {
            try
            {
                // Cleared first so that activating the form again does not append a second copy of
                // every row.
                smoothScrollBox1.RemoveAllRows();
                
                int rowIndex = 0;
                List<string> productList = MyController.ProductList;
                foreach (string productName in productList)
                {
                    ArrayList listOfControls = new ArrayList();
                    ProductSelectListItemControlXL listItemControl = new ProductSelectListItemControlXL();

                    // The product name in Tag is cast back to string and used as the key for every
                    // controller quantity call.
                    listItemControl.Tag = productName; 
                    listItemControl.SelectProductName = productName;
                    listItemControl.SelectProductQty = MyController.GetProductQty(productName);

                    listItemControl.IsSelected = false;
                    listItemControl.ListItemTouched += new EventHandler(listItemControl_Click);

                    // The click handler is called directly with a null EventArgs, which it never
                    // reads; this sets _currentItem and fieldProduct before the row is added to
                    // the list.
                    if (rowIndex == 0)
                    {
                        //set first item as selected
                        this.listItemControl_Click(listItemControl, null);
                    }

                    listOfControls.Add(listItemControl);
                    smoothScrollBox1.AddControls(listOfControls, rowIndex++);
                }

            }
            catch (Exception ex)
            {
                // An exception stops the loop, so rows added before the failure stay in the list
                // and later products are missing.
                _log.LogErr("Exception caught LoadScrollerWithProducts  " + ex.Message + ex.StackTrace);
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (m_haveChanges)
            {
                MyController.SaveClicked();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            MyController.CancelClicked();
        }

        /// <summary>
        /// Toggles selection: a click on another row deselects the previous one and shows the new
        /// row's quantity, while a second click on the selected row deselects it, sets the field to
        /// "0" and clears _currentItem.
        /// </summary>
        private void listItemControl_Click(object sender, System.EventArgs e)
        {
            ProductSelectListItemControlXL listItemControl = (ProductSelectListItemControlXL)sender;
            if (_currentItem != null && _currentItem != listItemControl)
            {
                _currentItem.IsSelected = false;
            }
            _currentItem = listItemControl;
            if (!listItemControl.IsSelected)
            {
                this.fieldProduct.Text = listItemControl.SelectProductQty;
                listItemControl.IsSelected = true;
            }
            else
            {
                this.fieldProduct.Text = "0";
                listItemControl.IsSelected = false;
                _currentItem = null;
            }
            this.enableQtyButtons();
        }

        private void btnProductUp_Click(object sender, System.EventArgs e)
        {
            // int.Parse throws FormatException if the field text is not an integer. For example, a
            // quantity of 3 with a maximum of 5 becomes 4 on screen, on the row and in the
            // controller, while 5 stays 5.
            int currentQty = int.Parse(fieldProduct.Text);
            int maxQty = int.Parse(MyController.GetProductMaxQty((string)_currentItem.Tag));
            if (currentQty < maxQty)
            {
                fieldProduct.Text = (++currentQty).ToString();
                _currentItem.SelectProductQty = currentQty.ToString();
                MyController.SetProductQty((string)_currentItem.Tag, currentQty.ToString());
            }
            enableQtyButtons();
        }

        private void btnProductDown_Click(object sender, System.EventArgs e)
        {
            int currentQty = int.Parse(fieldProduct.Text);
            // Mirrors the up handler. For example, a quantity of 2 with a minimum of 1 becomes 1,
            // and 1 stays 1.
            int minQty = int.Parse(MyController.GetProductMinQty((string)_currentItem.Tag));
            if (currentQty > minQty)
            {
                fieldProduct.Text = (--currentQty).ToString();
                _currentItem.SelectProductQty = currentQty.ToString();
                MyController.SetProductQty((string)_currentItem.Tag, currentQty.ToString());
            }
            enableQtyButtons();
        }

        private void enableQtyButtons()
        {
            if (_currentItem != null)
            {
                int currentQty = int.Parse(fieldProduct.Text);
                int maxQty = int.Parse(MyController.GetProductMaxQty((string)_currentItem.Tag));
                int minQty = int.Parse(MyController.GetProductMinQty((string)_currentItem.Tag));
                // With a minimum of 1 and a maximum of 5, a quantity of 1 enables only Up, 5
                // enables only Down, and 3 enables both.
                btnProductUp.Enabled = currentQty < maxQty ? true : false;
                btnProductDown.Enabled = currentQty == minQty ? false : true;
            }
            else
            {
                btnProductUp.Enabled = btnProductDown.Enabled = false;
            }
            // Runs after every selection and quantity change, even with no row selected, so Save
            // always follows the controller's current pending-change state.
            SettingChanged(MyController.AnyPendingChanges);
        }

        private void SettingChanged(bool changed)
        {
            this.btnSave.Enabled = changed;
            m_haveChanges = changed;
        }
    }
}
