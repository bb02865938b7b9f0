/*
 * Lets a customer pick an ID photo or passport product size and a print quantity, then save or
 * cancel. The selection state lives in the controller reached through MyController: on activation
 * RefreshView reads it, fills the scroll box with rows of a radio toggle plus a text label, and
 * each row click writes the choice back through the controller's setters. Each row button's name
 * carries the product and, for passports, the country, separated by SPACER, and itb_Click splits
 * the name to decide which setter to call. The quantity is edited only in the text field and goes
 * to the controller when Save is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.ManageOrders;
using Velneto.DPS.GUIComponents;
using AppObjects = Velneto.DPS.AppObjects;
using Velneto.DPS.Preview2;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.DPS.EnterOrder
{
	/// <summary>
	/// Summary description for FormIDPhotoEnterOrderXL.
	/// </summary>
	public class FormIDPhotoEnterOrderXL : FormDPSBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
	{
		/// <summary>
		/// Separates the fields in row names and tags; a product or country string containing this
		/// character would split into extra fields and shift the indices itb_Click reads.
		/// </summary>
		private const char SPACER = '|';

		private System.ComponentModel.Container components = null;

		private ImageButton btnCancel;
		private TransparentLabel lblCancel;

		private TextField _ProductQtyData_Label;
		private TransparentLabel _ProductQty_Label;
		private ImageButton _ProductQtyDown_Button;
		private ImageButton _ProductQtyUp_Button;
		private SmoothScrollBox _SizesList_SmoothScrollBox;
		private TransparentLabel _SizesList_Label;
		private TransparentLabel _Title_Label;
		private TransparentLabel _ProductType_Label;
		private TransparentLabel _ProductTypeIDPhoto_Label;
		private ImageToggleButton _ProductTypeIDPhoto_ImageButton;
		private TransparentLabel _ProductTypePassport_Label;
		private ImageToggleButton _ProductTypePassport_ImageButton;
		private ImageBox _ProductType_Box;

		private LoggingHelper _logger;

		private TransparentLabel lblSave;
		private ImageButton btnSave;
		private ImageBox _ProductQty_imageBox;

		/// <summary>
		/// True once a size row is checked; btnSave_Click uses it to decide between saving and
		/// acting as Cancel.
		/// </summary>
		private bool m_haveChanges;

		/// <summary>
		/// The as-cast yields null when the controller does not implement this interface, and every
		/// member call below would then throw.
		/// </summary>
		private FormIDPhotoEnterOrder.IController MyController
		{
			get { return Controller as FormIDPhotoEnterOrder.IController; }
		}

		#region Constructors

		public FormIDPhotoEnterOrderXL(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// constructor logic after InitializeComponent calls...
			_logger = new LoggingHelper("FormIDPhotoEnterOrderXL");
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new ImageButton();
			this.lblCancel = new TransparentLabel();
			this._ProductQtyData_Label = new TextField();
			this._ProductQty_Label = new TransparentLabel();
			this._ProductQtyDown_Button = new ImageButton();
			this._ProductQtyUp_Button = new ImageButton();
			this._SizesList_SmoothScrollBox = new SmoothScrollBox();
			this._SizesList_Label = new TransparentLabel();
			this._Title_Label = new TransparentLabel();
			this._ProductType_Label = new TransparentLabel();
			this._ProductTypeIDPhoto_Label = new TransparentLabel();
			this._ProductTypeIDPhoto_ImageButton = new ImageToggleButton();
			this._ProductTypePassport_Label = new TransparentLabel();
			this._ProductTypePassport_ImageButton = new ImageToggleButton();
			this._ProductType_Box = new ImageBox();
			this.lblSave = new TransparentLabel();
			this.btnSave = new ImageButton();
			this._ProductQty_imageBox = new ImageBox();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DatabaseKey = "CommonFormXL.CancelSmallGold";
			this.btnCancel.FontCategory = TextCategory.Button;
			this.btnCancel.Hilighted = false;
			this.btnCancel.IdentifierForControl = null;
			this.btnCancel.Location = new System.Drawing.Point(1660, 928);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.SecureLogging = false;
			this.btnCancel.Size = new System.Drawing.Size(48, 48);
			this.btnCancel.StaticContentControl = true;
			this.btnCancel.TabIndex = 287;
			this.btnCancel.Text = null;
			this.btnCancel.TextAlignLocked = false;
			this.btnCancel.TextColorKey = null;
			this.btnCancel.TextDatabaseKey = null;
			this.btnCancel.TextFontCategory = TextCategory.Button;
			this.btnCancel.TextMargin = 0;
			this.btnCancel.TextOpacity = ((byte)(255));
			this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnCancel.TextUseParentText = false;
			this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblCancel
			// 
			this.lblCancel.DatabaseKey = "Common.Cancel";
			this.lblCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCancel.FontCategory = TextCategory.Paragraph;
			this.lblCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblCancel.IdentifierForControl = null;
			this.lblCancel.Location = new System.Drawing.Point(1626, 986);
			this.lblCancel.Name = "lblCancel";
			this.lblCancel.Size = new System.Drawing.Size(116, 50);
			this.lblCancel.StaticContentControl = true;
			this.lblCancel.TabIndex = 288;
			this.lblCancel.Text = "label";
			this.lblCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCancel.TextAlignLocked = false;
			this.lblCancel.TextColorKey = null;
			this.lblCancel.TextDatabaseKey = "Common.Cancel";
			this.lblCancel.TextFontCategory = TextCategory.Paragraph;
			this.lblCancel.TextMargin = 0;
			this.lblCancel.TextOpacity = ((byte)(255));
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
			this._ProductQtyData_Label.DatabaseKey = "FormEnterOrderXL.editNumber";
			this._ProductQtyData_Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this._ProductQtyData_Label.ForeColor = System.Drawing.Color.White;
			this._ProductQtyData_Label.Location = new System.Drawing.Point(1176, 270);
			this._ProductQtyData_Label.Name = "_ProductQtyData_Label";
			this._ProductQtyData_Label.Size = new System.Drawing.Size(48, 40);
			this._ProductQtyData_Label.SpaceWidth = 6;
			this._ProductQtyData_Label.TabIndex = 297;
			this._ProductQtyData_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._ProductQtyData_Label.TextAlignLocked = false;
			this._ProductQtyData_Label.TextColorKey = "Text.Value";
			this._ProductQtyData_Label.TextDatabaseKey = null;
			this._ProductQtyData_Label.TextFontCategory = TextCategory.Category0;
			this._ProductQtyData_Label.TextMargin = 5;
			this._ProductQtyData_Label.TextOpacity = ((byte)(255));
			this._ProductQtyData_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductQtyData_Label.TextUseParentText = true;
			// 
			// _ProductQty_Label
			// 
			this._ProductQty_Label.DatabaseKey = "FormSelectProduct.lblQty";
			this._ProductQty_Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._ProductQty_Label.FontCategory = TextCategory.Paragraph_Bold;
			this._ProductQty_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this._ProductQty_Label.IdentifierForControl = null;
			this._ProductQty_Label.Location = new System.Drawing.Point(1140, 158);
			this._ProductQty_Label.Name = "_ProductQty_Label";
			this._ProductQty_Label.Size = new System.Drawing.Size(240, 20);
			this._ProductQty_Label.StaticContentControl = true;
			this._ProductQty_Label.TabIndex = 296;
			this._ProductQty_Label.Text = "label";
			this._ProductQty_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ProductQty_Label.TextAlignLocked = false;
			this._ProductQty_Label.TextColorKey = null;
			this._ProductQty_Label.TextDatabaseKey = "FormSelectProduct.lblQty";
			this._ProductQty_Label.TextFontCategory = TextCategory.Paragraph_Bold;
			this._ProductQty_Label.TextMargin = 0;
			this._ProductQty_Label.TextOpacity = ((byte)(255));
			this._ProductQty_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductQty_Label.TextUseParentText = true;
			this._ProductQty_Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ProductQtyDown_Button
			// 
			this._ProductQtyDown_Button.DatabaseKey = "FormEnterOrder.btnDown";
			this._ProductQtyDown_Button.FontCategory = TextCategory.Button;
			this._ProductQtyDown_Button.Hilighted = false;
			this._ProductQtyDown_Button.IdentifierForControl = null;
			this._ProductQtyDown_Button.Location = new System.Drawing.Point(1176, 322);
			this._ProductQtyDown_Button.Name = "_ProductQtyDown_Button";
			this._ProductQtyDown_Button.SecureLogging = false;
			this._ProductQtyDown_Button.Size = new System.Drawing.Size(48, 48);
			this._ProductQtyDown_Button.StaticContentControl = true;
			this._ProductQtyDown_Button.TabIndex = 295;
			this._ProductQtyDown_Button.Text = null;
			this._ProductQtyDown_Button.TextAlignLocked = false;
			this._ProductQtyDown_Button.TextColorKey = null;
			this._ProductQtyDown_Button.TextDatabaseKey = null;
			this._ProductQtyDown_Button.TextFontCategory = TextCategory.Button;
			this._ProductQtyDown_Button.TextMargin = 0;
			this._ProductQtyDown_Button.TextOpacity = ((byte)(255));
			this._ProductQtyDown_Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductQtyDown_Button.TextUseParentText = false;
			this._ProductQtyDown_Button.Trimming = System.Drawing.StringTrimming.Word;
			this._ProductQtyDown_Button.Click += new System.EventHandler(this._ProductQtyDown_Button_Click);
			// 
			// _ProductQtyUp_Button
			// 
			this._ProductQtyUp_Button.DatabaseKey = "FormEnterOrder.btnUp";
			this._ProductQtyUp_Button.FontCategory = TextCategory.Button;
			this._ProductQtyUp_Button.Hilighted = false;
			this._ProductQtyUp_Button.IdentifierForControl = null;
			this._ProductQtyUp_Button.Location = new System.Drawing.Point(1176, 210);
			this._ProductQtyUp_Button.Name = "_ProductQtyUp_Button";
			this._ProductQtyUp_Button.SecureLogging = false;
			this._ProductQtyUp_Button.Size = new System.Drawing.Size(48, 48);
			this._ProductQtyUp_Button.StaticContentControl = true;
			this._ProductQtyUp_Button.TabIndex = 294;
			this._ProductQtyUp_Button.Text = null;
			this._ProductQtyUp_Button.TextAlignLocked = false;
			this._ProductQtyUp_Button.TextColorKey = null;
			this._ProductQtyUp_Button.TextDatabaseKey = null;
			this._ProductQtyUp_Button.TextFontCategory = TextCategory.Button;
			this._ProductQtyUp_Button.TextMargin = 0;
			this._ProductQtyUp_Button.TextOpacity = ((byte)(255));
			this._ProductQtyUp_Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductQtyUp_Button.TextUseParentText = false;
			this._ProductQtyUp_Button.Trimming = System.Drawing.StringTrimming.Word;
			this._ProductQtyUp_Button.Click += new System.EventHandler(this._ProductQtyUp_Button_Click);
			// 
			// _SizesList_SmoothScrollBox
			// 
			this._SizesList_SmoothScrollBox.AllowDeselection = true;
			this._SizesList_SmoothScrollBox.AllowScrollWrap = false;
			this._SizesList_SmoothScrollBox.AllowSlideScrolling = false;
			this._SizesList_SmoothScrollBox.BackgroundImageKey = "FormOrderEntryXL.orderSummaryScrollbox";
			this._SizesList_SmoothScrollBox.BorderAroundScrollList = 1;
			this._SizesList_SmoothScrollBox.BorderBetweenControls = 10;
			this._SizesList_SmoothScrollBox.BorderBetweenRows = 30;
			this._SizesList_SmoothScrollBox.BorderSize = 1;
			this._SizesList_SmoothScrollBox.CausesValidation = false;
			this._SizesList_SmoothScrollBox.DownButtonImageKey = "CommonForm.btnScrollDownBig";
			this._SizesList_SmoothScrollBox.EnhanceSlideScrollingControl = 0;
			this._SizesList_SmoothScrollBox.HideScrollBar = false;
			this._SizesList_SmoothScrollBox.HorizontalBuffer = 10;
			this._SizesList_SmoothScrollBox.ImageKeyBackground = "FormOrderEntryXL.orderSummaryScrollbox";
			this._SizesList_SmoothScrollBox.ImageKeyDivider = "CommonForm.scrollBoxLine";
			this._SizesList_SmoothScrollBox.ImageKeyDownButton = "CommonForm.btnScrollDownBig";
			this._SizesList_SmoothScrollBox.ImageKeyScrollBar = "CommonForm.scrollBar";
			this._SizesList_SmoothScrollBox.ImageKeyScrollKnob = "CommonForm.btnScrollTrackerBig";
			this._SizesList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLogXL.DisplayFieldCyan";
			this._SizesList_SmoothScrollBox.ImageKeyUpButton = "CommonForm.btnScrollUpBig";
			this._SizesList_SmoothScrollBox.LeftMargin = 0;
			this._SizesList_SmoothScrollBox.Location = new System.Drawing.Point(300, 190);
			this._SizesList_SmoothScrollBox.Name = "_SizesList_SmoothScrollBox";
			this._SizesList_SmoothScrollBox.NumberOfSelectedRow = -1;
			this._SizesList_SmoothScrollBox.PauseLayoutRedrawing = false;
			this._SizesList_SmoothScrollBox.PauseUpdating = false;
			this._SizesList_SmoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hover;
			this._SizesList_SmoothScrollBox.ScrollBarImageKey = "CommonForm.scrollBar";
			this._SizesList_SmoothScrollBox.ScrollingAmount = 1;
			this._SizesList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hover;
			this._SizesList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.VERTICAL;
			this._SizesList_SmoothScrollBox.ScrollingSpeed = 10;
			this._SizesList_SmoothScrollBox.ScrollingSteps = 10;
			this._SizesList_SmoothScrollBox.ScrollKnobImageKey = "CommonForm.btnScrollTrackerBig";
			this._SizesList_SmoothScrollBox.SelectedRow = -1;
			this._SizesList_SmoothScrollBox.SelectionAlwaysVisible = false;
			this._SizesList_SmoothScrollBox.ShowSelectedRow = false;
			this._SizesList_SmoothScrollBox.Size = new System.Drawing.Size(820, 740);
			this._SizesList_SmoothScrollBox.TabIndex = 299;
			this._SizesList_SmoothScrollBox.TopMargin = 0;
			this._SizesList_SmoothScrollBox.TopRowAlwaysSelected = false;
			this._SizesList_SmoothScrollBox.UpButtonImageKey = "CommonForm.btnScrollUpBig";
			this._SizesList_SmoothScrollBox.UseDeselection = true;
			this._SizesList_SmoothScrollBox.UseDividers = true;
			this._SizesList_SmoothScrollBox.UseScrollWrap = false;
			this._SizesList_SmoothScrollBox.UseSelectedRow = false;
			this._SizesList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
			this._SizesList_SmoothScrollBox.UseSlideScrolling = false;
			this._SizesList_SmoothScrollBox.UseSnapToGrid = true;
			this._SizesList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
			this._SizesList_SmoothScrollBox.UseVerticalDivider = true;
			this._SizesList_SmoothScrollBox.VerticalBuffer = 30;
			this._SizesList_SmoothScrollBox.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
			// 
			// _SizesList_Label
			// 
			this._SizesList_Label.DatabaseKey = "IDPhoto.CountrySizes";
			this._SizesList_Label.Font = new System.Drawing.Font("Arial", 10F);
			this._SizesList_Label.FontCategory = TextCategory.Paragraph_Bold;
			this._SizesList_Label.ForeColor = System.Drawing.Color.White;
			this._SizesList_Label.IdentifierForControl = null;
			this._SizesList_Label.Location = new System.Drawing.Point(300, 158);
			this._SizesList_Label.Name = "_SizesList_Label";
			this._SizesList_Label.Size = new System.Drawing.Size(500, 22);
			this._SizesList_Label.StaticContentControl = true;
			this._SizesList_Label.TabIndex = 298;
			this._SizesList_Label.Text = "transparentLabel2";
			this._SizesList_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._SizesList_Label.TextAlignLocked = false;
			this._SizesList_Label.TextColorKey = null;
			this._SizesList_Label.TextDatabaseKey = "IDPhoto.CountrySizes";
			this._SizesList_Label.TextFontCategory = TextCategory.Paragraph_Bold;
			this._SizesList_Label.TextMargin = 0;
			this._SizesList_Label.TextOpacity = ((byte)(255));
			this._SizesList_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._SizesList_Label.TextUseParentText = true;
			this._SizesList_Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _Title_Label
			// 
			this._Title_Label.DatabaseKey = "IDPhoto.Title";
			this._Title_Label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._Title_Label.FontCategory = TextCategory.Paragraph_Bold;
			this._Title_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this._Title_Label.IdentifierForControl = null;
			this._Title_Label.Location = new System.Drawing.Point(60, 106);
			this._Title_Label.Name = "_Title_Label";
			this._Title_Label.Size = new System.Drawing.Size(805, 24);
			this._Title_Label.StaticContentControl = true;
			this._Title_Label.TabIndex = 300;
			this._Title_Label.Text = "label";
			this._Title_Label.TextAlignLocked = false;
			this._Title_Label.TextColorKey = null;
			this._Title_Label.TextDatabaseKey = "IDPhoto.Title";
			this._Title_Label.TextFontCategory = TextCategory.Paragraph_Bold;
			this._Title_Label.TextMargin = 0;
			this._Title_Label.TextOpacity = ((byte)(255));
			this._Title_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._Title_Label.TextUseParentText = true;
			this._Title_Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ProductType_Label
			// 
			this._ProductType_Label.DatabaseKey = "IDPhoto.Type";
			this._ProductType_Label.Font = new System.Drawing.Font("Arial", 10F);
			this._ProductType_Label.FontCategory = TextCategory.Paragraph_Bold;
			this._ProductType_Label.ForeColor = System.Drawing.Color.White;
			this._ProductType_Label.IdentifierForControl = null;
			this._ProductType_Label.Location = new System.Drawing.Point(60, 158);
			this._ProductType_Label.Name = "_ProductType_Label";
			this._ProductType_Label.Size = new System.Drawing.Size(220, 22);
			this._ProductType_Label.StaticContentControl = true;
			this._ProductType_Label.TabIndex = 301;
			this._ProductType_Label.Text = "transparentLabel2";
			this._ProductType_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._ProductType_Label.TextAlignLocked = false;
			this._ProductType_Label.TextColorKey = null;
			this._ProductType_Label.TextDatabaseKey = "IDPhoto.Type";
			this._ProductType_Label.TextFontCategory = TextCategory.Paragraph_Bold;
			this._ProductType_Label.TextMargin = 0;
			this._ProductType_Label.TextOpacity = ((byte)(255));
			this._ProductType_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductType_Label.TextUseParentText = true;
			this._ProductType_Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ProductTypeIDPhoto_Label
			// 
			this._ProductTypeIDPhoto_Label.DatabaseKey = "IDPhoto.IDPhoto";
			this._ProductTypeIDPhoto_Label.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._ProductTypeIDPhoto_Label.FontCategory = TextCategory.Button;
			this._ProductTypeIDPhoto_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this._ProductTypeIDPhoto_Label.IdentifierForControl = null;
			this._ProductTypeIDPhoto_Label.Location = new System.Drawing.Point(150, 308);
			this._ProductTypeIDPhoto_Label.Name = "_ProductTypeIDPhoto_Label";
			this._ProductTypeIDPhoto_Label.Size = new System.Drawing.Size(125, 22);
			this._ProductTypeIDPhoto_Label.StaticContentControl = true;
			this._ProductTypeIDPhoto_Label.TabIndex = 310;
			this._ProductTypeIDPhoto_Label.Text = "ManualReleaseLbl";
			this._ProductTypeIDPhoto_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ProductTypeIDPhoto_Label.TextAlignLocked = false;
			this._ProductTypeIDPhoto_Label.TextColorKey = null;
			this._ProductTypeIDPhoto_Label.TextDatabaseKey = "IDPhoto.IDPhoto";
			this._ProductTypeIDPhoto_Label.TextFontCategory = TextCategory.Button;
			this._ProductTypeIDPhoto_Label.TextMargin = 0;
			this._ProductTypeIDPhoto_Label.TextOpacity = ((byte)(255));
			this._ProductTypeIDPhoto_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductTypeIDPhoto_Label.TextUseParentText = true;
			this._ProductTypeIDPhoto_Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ProductTypeIDPhoto_ImageButton
			// 
			this._ProductTypeIDPhoto_ImageButton.Checked = false;
			this._ProductTypeIDPhoto_ImageButton.DatabaseKey = "CommonFormXL.radioButton";
			this._ProductTypeIDPhoto_ImageButton.FontCategory = TextCategory.Button;
			this._ProductTypeIDPhoto_ImageButton.Hilighted = false;
			this._ProductTypeIDPhoto_ImageButton.IdentifierForControl = null;
			this._ProductTypeIDPhoto_ImageButton.Location = new System.Drawing.Point(90, 290);
			this._ProductTypeIDPhoto_ImageButton.Name = "_ProductTypeIDPhoto_ImageButton";
			this._ProductTypeIDPhoto_ImageButton.SecureLogging = false;
			this._ProductTypeIDPhoto_ImageButton.Size = new System.Drawing.Size(48, 48);
			this._ProductTypeIDPhoto_ImageButton.StaticContentControl = true;
			this._ProductTypeIDPhoto_ImageButton.TabIndex = 312;
			this._ProductTypeIDPhoto_ImageButton.Text = null;
			this._ProductTypeIDPhoto_ImageButton.TextAlignLocked = false;
			this._ProductTypeIDPhoto_ImageButton.TextColorKey = null;
			this._ProductTypeIDPhoto_ImageButton.TextDatabaseKey = null;
			this._ProductTypeIDPhoto_ImageButton.TextFontCategory = TextCategory.Button;
			this._ProductTypeIDPhoto_ImageButton.TextMargin = 0;
			this._ProductTypeIDPhoto_ImageButton.TextOpacity = ((byte)(255));
			this._ProductTypeIDPhoto_ImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductTypeIDPhoto_ImageButton.TextUseParentText = false;
			this._ProductTypeIDPhoto_ImageButton.Trimming = System.Drawing.StringTrimming.Word;
			this._ProductTypeIDPhoto_ImageButton.Click += new System.EventHandler(this._ProductTypeIDPhoto_ImageButton_Click);
			// 
			// _ProductTypePassport_Label
			// 
			this._ProductTypePassport_Label.DatabaseKey = "IDPhoto.Passport";
			this._ProductTypePassport_Label.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._ProductTypePassport_Label.FontCategory = TextCategory.Button;
			this._ProductTypePassport_Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this._ProductTypePassport_Label.IdentifierForControl = null;
			this._ProductTypePassport_Label.Location = new System.Drawing.Point(150, 228);
			this._ProductTypePassport_Label.Name = "_ProductTypePassport_Label";
			this._ProductTypePassport_Label.Size = new System.Drawing.Size(125, 22);
			this._ProductTypePassport_Label.StaticContentControl = true;
			this._ProductTypePassport_Label.TabIndex = 309;
			this._ProductTypePassport_Label.Text = "AutoReleaseLbl";
			this._ProductTypePassport_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._ProductTypePassport_Label.TextAlignLocked = false;
			this._ProductTypePassport_Label.TextColorKey = null;
			this._ProductTypePassport_Label.TextDatabaseKey = "IDPhoto.Passport";
			this._ProductTypePassport_Label.TextFontCategory = TextCategory.Button;
			this._ProductTypePassport_Label.TextMargin = 0;
			this._ProductTypePassport_Label.TextOpacity = ((byte)(255));
			this._ProductTypePassport_Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductTypePassport_Label.TextUseParentText = true;
			this._ProductTypePassport_Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ProductTypePassport_ImageButton
			// 
			this._ProductTypePassport_ImageButton.Checked = false;
			this._ProductTypePassport_ImageButton.DatabaseKey = "CommonFormXL.radioButton";
			this._ProductTypePassport_ImageButton.FontCategory = TextCategory.Button;
			this._ProductTypePassport_ImageButton.Hilighted = false;
			this._ProductTypePassport_ImageButton.IdentifierForControl = null;
			this._ProductTypePassport_ImageButton.Location = new System.Drawing.Point(90, 210);
			this._ProductTypePassport_ImageButton.Name = "_ProductTypePassport_ImageButton";
			this._ProductTypePassport_ImageButton.SecureLogging = false;
			this._ProductTypePassport_ImageButton.Size = new System.Drawing.Size(48, 48);
			this._ProductTypePassport_ImageButton.StaticContentControl = true;
			this._ProductTypePassport_ImageButton.TabIndex = 311;
			this._ProductTypePassport_ImageButton.Text = null;
			this._ProductTypePassport_ImageButton.TextAlignLocked = false;
			this._ProductTypePassport_ImageButton.TextColorKey = null;
			this._ProductTypePassport_ImageButton.TextDatabaseKey = null;
			this._ProductTypePassport_ImageButton.TextFontCategory = TextCategory.Button;
			this._ProductTypePassport_ImageButton.TextMargin = 0;
			this._ProductTypePassport_ImageButton.TextOpacity = ((byte)(255));
			this._ProductTypePassport_ImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ProductTypePassport_ImageButton.TextUseParentText = false;
			this._ProductTypePassport_ImageButton.Trimming = System.Drawing.StringTrimming.Word;
			this._ProductTypePassport_ImageButton.Click += new System.EventHandler(this._ProductTypePassport_ImageButton_Click);
			// 
			// _ProductType_Box
			// 
			this._ProductType_Box.DatabaseKey = "FormIDPhotoEnterOrderXL.TypeBackground";
			this._ProductType_Box.IdentifierForControl = "FormIDPhotoEnterOrderXL.TypeBackground";
			this._ProductType_Box.Location = new System.Drawing.Point(60, 190);
			this._ProductType_Box.Name = "_ProductType_Box";
			this._ProductType_Box.Size = new System.Drawing.Size(220, 205);
			this._ProductType_Box.StaticContentControl = false;
			this._ProductType_Box.TabIndex = 308;
			this._ProductType_Box.TabStop = false;
			// 
			// lblSave
			// 
			this.lblSave.DatabaseKey = "CommonForm.Button.Save";
			this.lblSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSave.FontCategory = TextCategory.Paragraph;
			this.lblSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblSave.IdentifierForControl = null;
			this.lblSave.Location = new System.Drawing.Point(1754, 986);
			this.lblSave.Name = "lblSave";
			this.lblSave.Size = new System.Drawing.Size(116, 50);
			this.lblSave.StaticContentControl = true;
			this.lblSave.TabIndex = 286;
			this.lblSave.Text = "label";
			this.lblSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblSave.TextAlignLocked = false;
			this.lblSave.TextColorKey = null;
			this.lblSave.TextDatabaseKey = "CommonForm.Button.Save";
			this.lblSave.TextFontCategory = TextCategory.Paragraph;
			this.lblSave.TextMargin = 0;
			this.lblSave.TextOpacity = ((byte)(255));
			this.lblSave.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblSave.TextUseParentText = true;
			this.lblSave.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnSave
			// 
			this.btnSave.DatabaseKey = "CommonFormXL.btnSave";
			this.btnSave.FontCategory = TextCategory.Button;
			this.btnSave.Hilighted = false;
			this.btnSave.IdentifierForControl = null;
			this.btnSave.Location = new System.Drawing.Point(1764, 880);
			this.btnSave.Name = "btnSave";
			this.btnSave.SecureLogging = false;
			this.btnSave.Size = new System.Drawing.Size(96, 96);
			this.btnSave.StaticContentControl = true;
			this.btnSave.TabIndex = 285;
			this.btnSave.Text = null;
			this.btnSave.TextAlignLocked = false;
			this.btnSave.TextColorKey = null;
			this.btnSave.TextDatabaseKey = null;
			this.btnSave.TextFontCategory = TextCategory.Button;
			this.btnSave.TextMargin = 0;
			this.btnSave.TextOpacity = ((byte)(255));
			this.btnSave.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnSave.TextUseParentText = false;
			this.btnSave.Trimming = System.Drawing.StringTrimming.Word;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// _ProductQty_imageBox
			// 
			this._ProductQty_imageBox.DatabaseKey = "FormIDPhotoEnterOrderXL.ProdQtyBackground";
			this._ProductQty_imageBox.IdentifierForControl = "FormIDPhotoEnterOrderXL.ProdQtyBackground";
			this._ProductQty_imageBox.Location = new System.Drawing.Point(1140, 190);
			this._ProductQty_imageBox.Name = "_ProductQty_imageBox";
			this._ProductQty_imageBox.Size = new System.Drawing.Size(120, 205);
			this._ProductQty_imageBox.StaticContentControl = false;
			this._ProductQty_imageBox.TabIndex = 313;
			// 
			// FormIDPhotoEnterOrderXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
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
			this.Controls.Add(this._ProductQty_imageBox);
			this.MaximumSize = new System.Drawing.Size(1920, 1080);
			this.Name = "FormIDPhotoEnterOrderXL";
			this.ShowInTaskbar = false;
			this.Text = "FormIDPhotoEnterOrderXL";
			this.Controls.SetChildIndex(this._ProductQty_imageBox, 0);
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

		public new void KioskViewActivated()
		{
			// The controller is entered first so that RefreshView reads its current state.
			MyController.EnteringForm();
			m_task = DPSTask.None;
			base.ViewActivated();
			// Changes and Save are reset before RefreshView, which turns them back on if a loaded
			// row is already checked.
			m_haveChanges = false;
			btnSave.Enabled = false;
			RefreshView();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// With no checked row, Save behaves exactly like Cancel.
			if (!m_haveChanges)
			{
				MyController.CancelBtnClicked();
			}
			else
			{
				// The quantity is pushed before SaveBtnClicked so the controller sees the edited
				// value.
				MyController.QtyVal = int.Parse(_ProductQtyData_Label.Text);
				MyController.SaveBtnClicked();
			}
		}

		protected void btnCancel_Click(object sender, System.EventArgs e)
		{
			MyController.CancelBtnClicked();
		}

		/// <summary>
		/// Keeps the Save button and the change flag in step.
		/// </summary>
		private void SettingChanged(bool changed)
		{
			btnSave.Enabled = changed;
			m_haveChanges = changed;
		}

		private void RefreshView()
		{
			// Must run first: it may force a type checked in the controller and copies that state
			// onto the toggle buttons tested below.
			RefreshProductTypeVisibility();
			_SizesList_Label.DatabaseKey = MyController.PassportTypeChecked ?
				MyController.PassportHeaderTextKey :
				MyController.IDPhotoHeaderTextKey;
			_ProductQtyData_Label.Text = MyController.QtyVal.ToString();

			if (_ProductTypePassport_ImageButton.Checked)
			{
				LoadPassportCountryList();
			}
			else
			{
				LoadIDPhotoList();
			}
			RefreshQtyButtons();
		}
		/// <summary>
		/// If only one type is enabled, it is forced checked and the whole type group is hidden;
		/// the group shows only when both are enabled. Example: passport disabled, ID photo
		/// enabled, so IDPhotoTypeChecked becomes true and RefreshView loads the ID photo list.
		/// </summary>
		private void RefreshProductTypeVisibility()
		{
			if (!MyController.PassportTypeEnabled &&
				MyController.IDPhotoTypeEnabled)
			{
				MyController.IDPhotoTypeChecked = true;
			}
			if (MyController.PassportTypeEnabled &&
				!MyController.IDPhotoTypeEnabled)
			{
				MyController.PassportTypeChecked = true;
			}
			_ProductTypePassport_ImageButton.Enabled	= MyController.PassportTypeEnabled;
			_ProductTypePassport_ImageButton.Checked	= MyController.PassportTypeChecked;
			_ProductTypeIDPhoto_ImageButton.Enabled		= MyController.IDPhotoTypeEnabled;
			_ProductTypeIDPhoto_ImageButton.Checked		= MyController.IDPhotoTypeChecked;

			bool visible = MyController.PassportTypeEnabled && MyController.IDPhotoTypeEnabled;
			_ProductTypePassport_ImageButton.Visible	= visible;
			_ProductTypePassport_Label.Visible			= visible;
			_ProductTypeIDPhoto_ImageButton.Visible		= visible;
			_ProductTypeIDPhoto_Label.Visible			= visible;
			_ProductType_Box.Visible					= visible;
			_ProductType_Label.Visible					= visible;
		}
		private void RefreshQtyButtons()
		{
			try
			{
				// Compares by equality only, so a value beyond QtyMax or QtyMin leaves both
				// buttons enabled; a parse failure is logged and leaves the buttons unchanged.
				bool atQtyMax	= ( int.Parse(_ProductQtyData_Label.Text) == MyController.QtyMax );
				_ProductQtyUp_Button.Enabled	= !atQtyMax;
				
				bool atQtyMin	= ( int.Parse(_ProductQtyData_Label.Text) == MyController.QtyMin );
				_ProductQtyDown_Button.Enabled	= !atQtyMin;
			}
			catch (Exception e)
			{
				_logger.LogErr("RefreshQtyButtons: {0}", e.Message);
			}
		}
		/// <summary>
		/// Gives the list radio behaviour: checks the clicked button and unchecks every other one,
		/// treating MaxControlRow as the last row index and column 0 of each row as its toggle, as
		/// the Load methods build it.
		/// </summary>
		private void RefreshList(ImageToggleButton itb)
		{
			int itemsCnt = _SizesList_SmoothScrollBox.MaxControlRow;
			for (int i = 0; i <= itemsCnt; i++)
			{
				List<Control> row = _SizesList_SmoothScrollBox.GetControlsInRow(i);
				ImageToggleButton cur = row[0] as ImageToggleButton;

				if (cur.Equals(itb))
				{
					cur.Checked = true;
				}
				else if (cur.Checked)
				{
					cur.Checked = false;
				}
			}
		}
		/// <summary>
		/// Builds one row per country and size pair; if several pairs are reported checked, the
		/// last one decides which row is scrolled into view.
		/// </summary>
		private void LoadPassportCountryList()
		{
			// Clear SmoothScrollBox
			_SizesList_SmoothScrollBox.RemoveAllRows();

			int row = 0;
			int visibleRowNumber = -1;
			foreach (string passportCntry in MyController.PassportCountries)
			{
				foreach (string passpCsize in MyController.GetPassportCountryProducts(passportCntry))
				{
					ArrayList alCntrySizes = new ArrayList();
					// Example: size S and country C give "|S|C", so the button name "itb|S|C"
					// splits into "itb", "S", "C".
					string tagValue = SPACER + passpCsize + SPACER + passportCntry;

					ImageToggleButton itb = new ImageToggleButton();
					itb.DatabaseKey		= "CommonFormXL.radioButton";
					itb.Tag				= "itb" + tagValue;
					itb.Name			= "itb" + tagValue;
					itb.Size			= new Size(48, 48);
					itb.Click			+= itb_Click;
					itb.Checked			= MyController.GetIsPassportChecked(passportCntry, passpCsize);
					alCntrySizes.Add(itb);
					if (itb.Checked)
					{
						visibleRowNumber = row;
					}

					string sDim = MediaSupport.Instance.GetTextString(
						MediaSupport.Instance.GetMetricOrEnglishKey(passpCsize));
					string sLand = MediaSupport.Instance.GetTextString(
							MyController.GetPassportCountryTextKey(passportCntry));

					TransparentLabel lbl = new TransparentLabel();
					lbl.Size				= new System.Drawing.Size(640, 41);
					// The label key is the country text and the size text joined, each resolved at
					// build time.
					lbl.TextDatabaseKey		= sLand + " - " + sDim;
					lbl.FontCategory		= TextCategory.Paragraph_Bold;
					lbl.ForeColor			= System.Drawing.Color.White;
					lbl.TextAlign			= ContentAlignment.MiddleLeft;
					lbl.Tag					= "lbl" + tagValue;
					lbl.Name				= "lbl" + tagValue;
					alCntrySizes.Add(lbl);

					_SizesList_SmoothScrollBox.AddControls(alCntrySizes, row++);
				}
			}
			makeCheckedRowVisible(visibleRowNumber);
		}
		/// <summary>
		/// Builds one row per ID photo product; a product P gives the name "itb|P", which splits
		/// into two fields.
		/// </summary>
		private void LoadIDPhotoList()
		{
			// Clear SmoothScrollBox
			_SizesList_SmoothScrollBox.RemoveAllRows();

			int row = 0;
			int visibleRowNumber = -1;
			foreach (string productName in MyController.IDPhotoProducts)
			{
				ArrayList alCntrySizes = new ArrayList();
				string tagValue = SPACER + productName;

				ImageToggleButton itb = new ImageToggleButton();
				itb.DatabaseKey		= "CommonFormXL.radioButton";
				itb.Tag				= "itb" + tagValue;
				itb.Name			= "itb" + tagValue;
				itb.Size			= new Size(48, 48);
				itb.Click			+= itb_Click;
				itb.Checked			= MyController.GetIsIDPhotoChecked(productName);
				if (itb.Checked)
				{
					visibleRowNumber = row;
				}
				alCntrySizes.Add(itb);

				// The size text is resolved through the metric or English key at build time.
				string sDim = MediaSupport.Instance.GetTextString(
					MediaSupport.Instance.GetMetricOrEnglishKey(productName));

				TransparentLabel lbl = new TransparentLabel();
				lbl.Size			= new Size(640, 41);
				lbl.TextDatabaseKey	= sDim;
				lbl.FontCategory	= TextCategory.Paragraph_Bold;
				lbl.ForeColor		= Color.White;
				lbl.TextAlign		= ContentAlignment.MiddleLeft;
				lbl.Tag				= "lbl" + tagValue;
				lbl.Name			= "lbl" + tagValue;
				alCntrySizes.Add(lbl);

				_SizesList_SmoothScrollBox.AddControls(alCntrySizes, row++);
			}
			makeCheckedRowVisible(visibleRowNumber);
		}
		private void makeCheckedRowVisible(int visibleRowNumber)
		{
			// -1 means no row was checked, so Save is disabled; otherwise the row is scrolled into
			// view and Save enabled.
			if (visibleRowNumber < 0)
			{ 
				SettingChanged(false);
			}
			else
			{
				_SizesList_SmoothScrollBox.MakeRowVisible(visibleRowNumber);
				SettingChanged(true);
			}
		}

		private void itb_Click(object sender, System.EventArgs e)
		{
			ImageToggleButton itb = sender as ImageToggleButton;
			// A click that left the button unchecked is undone, so a checked row cannot be cleared
			// by clicking it again.
			if (!itb.Checked)
			{
				itb.Checked = true;
			}
			else
			{
				RefreshList(itb);

				string[] splitItbNameTag = itb.Name.Split(SPACER);
				if (splitItbNameTag != null && splitItbNameTag.Length > 0)
				{
					for (int i=0; i<splitItbNameTag.Length; i++)
					{
						// Field 1 always goes to SetIsIDPhotoChecked; for a passport name such as
						// "itb|S|C" the loop also reaches field 2 and calls
						// SetIsPassportChecked("C", "S") after the ID photo setter.
						switch(i)
						{
						case 1:
							MyController.SetIsIDPhotoChecked(splitItbNameTag[1]);
							break;
						case 2:
							MyController.SetIsPassportChecked(
								splitItbNameTag[2], splitItbNameTag[1]);
							break;
						}
					}
				}
				SettingChanged(true);
			}
		}
		
		private void _ProductQtyUp_Button_Click(object sender, EventArgs e)
		{
			try
			{
				// Changes only the text field; no clamp here, the limits rely on RefreshQtyButtons
				// disabling the button at QtyMax or QtyMin.
				int tempQtyVal = int.Parse(_ProductQtyData_Label.Text) + 1;
				_ProductQtyData_Label.Text = tempQtyVal.ToString();
				RefreshQtyButtons();
			}
			catch (Exception ex)
			{
				_logger.LogErr("_ProductQtyUp_Button_Click: {0}", ex.Message);
			}
		}
		private void _ProductQtyDown_Button_Click(object sender, EventArgs e)
		{
			try
			{
				int tempQtyVal = int.Parse(_ProductQtyData_Label.Text) - 1;
				_ProductQtyData_Label.Text = tempQtyVal.ToString();
				RefreshQtyButtons();
			}
			catch (Exception ex)
			{
				_logger.LogErr("_ProductQtyDown_Button_Click: {0}", ex.Message);
			}
		}

		private void _ProductTypePassport_ImageButton_Click(object sender, EventArgs e)
		{
			// Same re-check pattern as itb_Click; switching type unchecks the other type, records
			// the choice and reloads the list, which recomputes Save through
			// makeCheckedRowVisible.
			if (!_ProductTypePassport_ImageButton.Checked)
			{
				_ProductTypePassport_ImageButton.Checked = true;
			}
			else
			{
				_ProductTypeIDPhoto_ImageButton.Checked = false;
				_SizesList_Label.DatabaseKey = MyController.PassportHeaderTextKey;
				MyController.PassportTypeChecked = true;
				LoadPassportCountryList();
			}
		}

		private void _ProductTypeIDPhoto_ImageButton_Click(object sender, EventArgs e)
		{
			if (!_ProductTypeIDPhoto_ImageButton.Checked)
			{
				_ProductTypeIDPhoto_ImageButton.Checked = true;
			}
			else
			{
				_ProductTypePassport_ImageButton.Checked = false;
				_SizesList_Label.DatabaseKey = MyController.IDPhotoHeaderTextKey;
				MyController.IDPhotoTypeChecked = true;
				LoadIDPhotoList();
			}
		}

		public void LanguageChanged()
		{
			// Only a checked passport list is rebuilt, which recomputes its label texts and the
			// Save state.
			if (_ProductTypePassport_ImageButton.Checked)
			{
				LoadPassportCountryList();
			}
		}
	}
}
