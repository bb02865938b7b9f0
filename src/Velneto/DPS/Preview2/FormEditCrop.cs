/*
 * Drives a kiosk screen for editing a photo's crop region, passing all data and decisions through
 * a controller that must implement the nested IController, since MyController casts to it.
 * KioskViewActivated loads the controller's edit parameters, renders a preview into cropViewer,
 * applies the stored region of interest and fills the labels. Move, zoom, rotate and reset
 * handlers change the crop box in the viewer and then call RefreshView, which enables or disables
 * the buttons from the box's position and the controller's print-full-image flag. Save copies the
 * viewer's crop values into the controller's RegionOfInterest before calling SaveBtnClicked. The
 * m_bBadImage flag is shared between SetPreviewerImage and KioskViewActivated so that a failed
 * image load leaves the viewer hidden and skips the crop setup.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.DPS.ManageOrders;
using System.Windows.Forms.VisualStyles;



namespace Velneto.DPS.Preview2
{
	/// <summary>
	/// Summary description for FormEditCrop.
	/// </summary>
	public class FormEditCrop : FormDPSBase, IKioskViewTransition
	{
		#region Private Variables

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSave;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSave;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCancel;
		/// <summary>
		/// The designer gives this viewer a crop box at 0,0 of size 1 with maximum 1, and
		/// RefreshView multiplies CropHeight and CropWidth by pixel sizes, so crop values are
		/// treated as fractions of the image.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer cropViewer;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox thumbBack;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblImage;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblProduct;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblOrderNumber;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox buttonBase;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTitle;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDown;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnLeft;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRight;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnReset;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblReset;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRotate;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblZoomOut;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblZoomIn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnZoomIn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnZoomOut;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotate;
		/// <summary>
		/// Every handler below catches its exceptions and reports them through this logger instead
		/// of letting them reach the message loop.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
		/// <summary>
		/// Set by SetPreviewerImage when the preview fails to load; read by KioskViewActivated to
		/// skip applying the crop, filling labels and showing the viewer.
		/// </summary>
		private bool m_bBadImage = false;
		#endregion
		#region Public Functions

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="viewSettings"></param>
		public FormEditCrop(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Created in the constructor so it exists before KioskViewActivated or any button
			// handler can run.
			m_log = new LoggingHelper("DPSFormEditCrop");

			// Set the task description
			m_task = DPSTask.Task2;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null)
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
			this.btnSave = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblSave = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.cropViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
			this.thumbBack = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.lblImage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblProduct = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonBase = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblCancel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.lblTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnReset = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblReset = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblRotate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblZoomOut = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblZoomIn = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnZoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnZoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRotate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.SuspendLayout();
			// 
			// btnSave
			// 
			this.btnSave.DatabaseKey = "CommonForm.btnSave";
			this.btnSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnSave.Hilighted = false;
			this.btnSave.IdentifierForControl = null;
			this.btnSave.Location = new System.Drawing.Point(903, 627);
			this.btnSave.Name = "btnSave";
			this.btnSave.SecureLogging = false;
			this.btnSave.Size = new System.Drawing.Size(85, 85);
			this.btnSave.StaticContentControl = true;
			this.btnSave.TabIndex = 19;
			this.btnSave.Text = null;
			this.btnSave.TextAlignLocked = false;
			this.btnSave.TextColorKey = null;
			this.btnSave.TextDatabaseKey = null;
			this.btnSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnSave.TextMargin = 0;
			this.btnSave.TextOpacity = ((System.Byte)(255));
			this.btnSave.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnSave.TextUseParentText = false;
			this.btnSave.Trimming = System.Drawing.StringTrimming.Word;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblSave
			// 
			this.lblSave.DatabaseKey = "CommonForm.Button.Done";
			this.lblSave.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblSave.ForeColor = System.Drawing.Color.White;
			this.lblSave.IdentifierForControl = null;
			this.lblSave.Location = new System.Drawing.Point(882, 717);
			this.lblSave.Name = "lblSave";
			this.lblSave.Size = new System.Drawing.Size(122, 22);
			this.lblSave.StaticContentControl = true;
			this.lblSave.TabIndex = 64;
			this.lblSave.Text = "transparentLabel1";
			this.lblSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblSave.TextAlignLocked = false;
			this.lblSave.TextColorKey = null;
			this.lblSave.TextDatabaseKey = "CommonForm.Button.Done";
			this.lblSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblSave.TextMargin = 0;
			this.lblSave.TextOpacity = ((System.Byte)(255));
			this.lblSave.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblSave.TextUseParentText = true;
			this.lblSave.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// cropViewer
			// 
			this.cropViewer.AllowCropBoxMovement = true;
			this.cropViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.cropViewer.CropHeight = 1;
			this.cropViewer.CropLineColor = System.Drawing.Color.Red;
			this.cropViewer.CropLineWidth = 3;
			this.cropViewer.CropMaxHeight = 1;
			this.cropViewer.CropMaxWidth = 1;
			this.cropViewer.CropMinHeight = 0;
			this.cropViewer.CropMinWidth = 0;
			this.cropViewer.CropWidth = 1;
			this.cropViewer.CropX = 0;
			this.cropViewer.CropY = 0;
			this.cropViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cropViewer.ForeColor = System.Drawing.Color.White;
			this.cropViewer.Location = new System.Drawing.Point(56, 156);
			this.cropViewer.MaintainAspectRatio = true;
			this.cropViewer.Name = "cropViewer";
			this.cropViewer.ProcessMouseClicks = true;
			this.cropViewer.ShadeAlpha = 150;
			this.cropViewer.ShadeColor = System.Drawing.Color.Gray;
			this.cropViewer.ShowCropBox = true;
			this.cropViewer.Size = new System.Drawing.Size(558, 514);
			this.cropViewer.TabIndex = 65;
			this.cropViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cropViewer_MouseUp);
			// 
			// thumbBack
			// 
			this.thumbBack.DatabaseKey = "ImageCell1.SelectedAcceptedBackground";
			this.thumbBack.IdentifierForControl = "ImageCell1.SelectedAcceptedBackground";
			this.thumbBack.Location = new System.Drawing.Point(15, 124);
			this.thumbBack.Name = "thumbBack";
			this.thumbBack.Size = new System.Drawing.Size(640, 579);
			this.thumbBack.StaticContentControl = false;
			this.thumbBack.TabIndex = 66;
			// 
			// lblImage
			// 
			this.lblImage.DatabaseKey = "";
			this.lblImage.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblImage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.lblImage.ForeColor = System.Drawing.Color.White;
			this.lblImage.IdentifierForControl = null;
			this.lblImage.Location = new System.Drawing.Point(24, 133);
			this.lblImage.Name = "lblImage";
			this.lblImage.Size = new System.Drawing.Size(590, 22);
			this.lblImage.StaticContentControl = true;
			this.lblImage.TabIndex = 67;
			this.lblImage.Text = "transparentLabel1";
			this.lblImage.TextAlignLocked = false;
			this.lblImage.TextColorKey = null;
			this.lblImage.TextDatabaseKey = "";
			this.lblImage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.lblImage.TextMargin = 0;
			this.lblImage.TextOpacity = ((System.Byte)(255));
			this.lblImage.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblImage.TextUseParentText = true;
			this.lblImage.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblProduct
			// 
			this.lblProduct.DatabaseKey = "";
			this.lblProduct.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProduct.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.lblProduct.ForeColor = System.Drawing.Color.White;
			this.lblProduct.IdentifierForControl = null;
			this.lblProduct.Location = new System.Drawing.Point(400, 683);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(249, 17);
			this.lblProduct.StaticContentControl = true;
			this.lblProduct.TabIndex = 68;
			this.lblProduct.Text = "transparentLabel2";
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblProduct.TextAlignLocked = false;
			this.lblProduct.TextColorKey = null;
			this.lblProduct.TextDatabaseKey = "";
			this.lblProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.lblProduct.TextMargin = 0;
			this.lblProduct.TextOpacity = ((System.Byte)(255));
			this.lblProduct.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblProduct.TextUseParentText = true;
			this.lblProduct.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblOrderNumber
			// 
			this.lblOrderNumber.DatabaseKey = "";
			this.lblOrderNumber.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
			this.lblOrderNumber.ForeColor = System.Drawing.Color.White;
			this.lblOrderNumber.IdentifierForControl = null;
			this.lblOrderNumber.Location = new System.Drawing.Point(18, 64);
			this.lblOrderNumber.Name = "lblOrderNumber";
			this.lblOrderNumber.Size = new System.Drawing.Size(640, 23);
			this.lblOrderNumber.StaticContentControl = true;
			this.lblOrderNumber.TabIndex = 69;
			this.lblOrderNumber.Text = "Order Number:";
			this.lblOrderNumber.TextAlignLocked = false;
			this.lblOrderNumber.TextColorKey = null;
			this.lblOrderNumber.TextDatabaseKey = "";
			this.lblOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
			this.lblOrderNumber.TextMargin = 0;
			this.lblOrderNumber.TextOpacity = ((System.Byte)(255));
			this.lblOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblOrderNumber.TextUseParentText = true;
			this.lblOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonBase
			// 
			this.buttonBase.DatabaseKey = "FormPreview.PreviewPlainButtonBase";
			this.buttonBase.IdentifierForControl = "FormPreview.PreviewPlainButtonBase";
			this.buttonBase.Location = new System.Drawing.Point(661, 95);
			this.buttonBase.Name = "buttonBase";
			this.buttonBase.Size = new System.Drawing.Size(363, 655);
			this.buttonBase.StaticContentControl = false;
			this.buttonBase.TabIndex = 70;
			// 
			// btnCancel
			// 
			this.btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
			this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnCancel.Hilighted = false;
			this.btnCancel.IdentifierForControl = null;
			this.btnCancel.Location = new System.Drawing.Point(746, 645);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.SecureLogging = false;
			this.btnCancel.Size = new System.Drawing.Size(56, 56);
			this.btnCancel.StaticContentControl = true;
			this.btnCancel.TabIndex = 71;
			this.btnCancel.Text = null;
			this.btnCancel.TextAlignLocked = false;
			this.btnCancel.TextColorKey = null;
			this.btnCancel.TextDatabaseKey = null;
			this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnCancel.TextMargin = 0;
			this.btnCancel.TextOpacity = ((System.Byte)(255));
			this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnCancel.TextUseParentText = false;
			this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblCancel
			// 
			this.lblCancel.DatabaseKey = "CommonForm.Button.Cancel";
			this.lblCancel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblCancel.ForeColor = System.Drawing.Color.White;
			this.lblCancel.IdentifierForControl = null;
			this.lblCancel.Location = new System.Drawing.Point(727, 704);
			this.lblCancel.Name = "lblCancel";
			this.lblCancel.Size = new System.Drawing.Size(94, 32);
			this.lblCancel.StaticContentControl = true;
			this.lblCancel.TabIndex = 72;
			this.lblCancel.Text = "transparentLabel1";
			this.lblCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCancel.TextAlignLocked = false;
			this.lblCancel.TextColorKey = null;
			this.lblCancel.TextDatabaseKey = "CommonForm.Button.Cancel";
			this.lblCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblCancel.TextMargin = 0;
			this.lblCancel.TextOpacity = ((System.Byte)(255));
			this.lblCancel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCancel.TextUseParentText = true;
			this.lblCancel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// borderPanel1
			// 
			this.borderPanel1.DatabaseKey = "FormPreview.VerticalLine";
			this.borderPanel1.Location = new System.Drawing.Point(873, 621);
			this.borderPanel1.Name = "borderPanel1";
			this.borderPanel1.Size = new System.Drawing.Size(3, 99);
			this.borderPanel1.TabIndex = 73;
			// 
			// borderPanel2
			// 
			this.borderPanel2.DatabaseKey = "FormPreview.HorizontalLine";
			this.borderPanel2.Location = new System.Drawing.Point(674, 127);
			this.borderPanel2.Name = "borderPanel2";
			this.borderPanel2.Size = new System.Drawing.Size(331, 3);
			this.borderPanel2.TabIndex = 74;
			// 
			// lblTitle
			// 
			this.lblTitle.DatabaseKey = "FormEditCrop.lblTitle";
			this.lblTitle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
			this.lblTitle.ForeColor = System.Drawing.Color.White;
			this.lblTitle.IdentifierForControl = null;
			this.lblTitle.Location = new System.Drawing.Point(674, 103);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(331, 20);
			this.lblTitle.StaticContentControl = true;
			this.lblTitle.TabIndex = 75;
			this.lblTitle.Text = "transparentLabel2";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.TextAlignLocked = false;
			this.lblTitle.TextColorKey = null;
			this.lblTitle.TextDatabaseKey = "FormEditCrop.lblTitle";
			this.lblTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
			this.lblTitle.TextMargin = 0;
			this.lblTitle.TextOpacity = ((System.Byte)(255));
			this.lblTitle.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTitle.TextUseParentText = true;
			this.lblTitle.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnUp
			// 
			this.btnUp.DatabaseKey = "FormEditCrop.btnUp";
			this.btnUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnUp.Hilighted = false;
			this.btnUp.IdentifierForControl = null;
			this.btnUp.Location = new System.Drawing.Point(753, 136);
			this.btnUp.Name = "btnUp";
			this.btnUp.SecureLogging = false;
			this.btnUp.Size = new System.Drawing.Size(64, 42);
			this.btnUp.StaticContentControl = true;
			this.btnUp.TabIndex = 76;
			this.btnUp.Text = null;
			this.btnUp.TextAlignLocked = false;
			this.btnUp.TextColorKey = null;
			this.btnUp.TextDatabaseKey = null;
			this.btnUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnUp.TextMargin = 0;
			this.btnUp.TextOpacity = ((System.Byte)(255));
			this.btnUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnUp.TextUseParentText = false;
			this.btnUp.Trimming = System.Drawing.StringTrimming.Word;
			this.btnUp.AutoClick += new System.EventHandler(this.btnUp_AutoClick);
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.DatabaseKey = "FormEditCrop.btnDown";
			this.btnDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnDown.Hilighted = false;
			this.btnDown.IdentifierForControl = null;
			this.btnDown.Location = new System.Drawing.Point(753, 256);
			this.btnDown.Name = "btnDown";
			this.btnDown.SecureLogging = false;
			this.btnDown.Size = new System.Drawing.Size(64, 42);
			this.btnDown.StaticContentControl = true;
			this.btnDown.TabIndex = 77;
			this.btnDown.Text = null;
			this.btnDown.TextAlignLocked = false;
			this.btnDown.TextColorKey = null;
			this.btnDown.TextDatabaseKey = null;
			this.btnDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnDown.TextMargin = 0;
			this.btnDown.TextOpacity = ((System.Byte)(255));
			this.btnDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDown.TextUseParentText = false;
			this.btnDown.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDown.AutoClick += new System.EventHandler(this.btnDown_AutoClick);
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnLeft
			// 
			this.btnLeft.DatabaseKey = "FormEditCrop.btnLeft";
			this.btnLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnLeft.Hilighted = false;
			this.btnLeft.IdentifierForControl = null;
			this.btnLeft.Location = new System.Drawing.Point(704, 185);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.SecureLogging = false;
			this.btnLeft.Size = new System.Drawing.Size(42, 64);
			this.btnLeft.StaticContentControl = true;
			this.btnLeft.TabIndex = 78;
			this.btnLeft.Text = null;
			this.btnLeft.TextAlignLocked = false;
			this.btnLeft.TextColorKey = null;
			this.btnLeft.TextDatabaseKey = null;
			this.btnLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnLeft.TextMargin = 0;
			this.btnLeft.TextOpacity = ((System.Byte)(255));
			this.btnLeft.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnLeft.TextUseParentText = false;
			this.btnLeft.Trimming = System.Drawing.StringTrimming.Word;
			this.btnLeft.AutoClick += new System.EventHandler(this.btnLeft_AutoClick);
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// btnRight
			// 
			this.btnRight.DatabaseKey = "FormEditCrop.btnRight";
			this.btnRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnRight.Hilighted = false;
			this.btnRight.IdentifierForControl = null;
			this.btnRight.Location = new System.Drawing.Point(824, 185);
			this.btnRight.Name = "btnRight";
			this.btnRight.SecureLogging = false;
			this.btnRight.Size = new System.Drawing.Size(42, 64);
			this.btnRight.StaticContentControl = true;
			this.btnRight.TabIndex = 79;
			this.btnRight.Text = null;
			this.btnRight.TextAlignLocked = false;
			this.btnRight.TextColorKey = null;
			this.btnRight.TextDatabaseKey = null;
			this.btnRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnRight.TextMargin = 0;
			this.btnRight.TextOpacity = ((System.Byte)(255));
			this.btnRight.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRight.TextUseParentText = false;
			this.btnRight.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRight.AutoClick += new System.EventHandler(this.btnRight_AutoClick);
			this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
			// 
			// btnReset
			// 
			this.btnReset.DatabaseKey = "FormEditCrop.btnReset";
			this.btnReset.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnReset.Hilighted = false;
			this.btnReset.IdentifierForControl = null;
			this.btnReset.Location = new System.Drawing.Point(925, 184);
			this.btnReset.Name = "btnReset";
			this.btnReset.SecureLogging = false;
			this.btnReset.Size = new System.Drawing.Size(56, 56);
			this.btnReset.StaticContentControl = true;
			this.btnReset.TabIndex = 80;
			this.btnReset.Text = null;
			this.btnReset.TextAlignLocked = false;
			this.btnReset.TextColorKey = null;
			this.btnReset.TextDatabaseKey = null;
			this.btnReset.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnReset.TextMargin = 0;
			this.btnReset.TextOpacity = ((System.Byte)(255));
			this.btnReset.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnReset.TextUseParentText = false;
			this.btnReset.Trimming = System.Drawing.StringTrimming.Word;
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// lblReset
			// 
			this.lblReset.DatabaseKey = "FormEditCrop.lblReset";
			this.lblReset.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblReset.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblReset.ForeColor = System.Drawing.Color.White;
			this.lblReset.IdentifierForControl = null;
			this.lblReset.Location = new System.Drawing.Point(903, 243);
			this.lblReset.Name = "lblReset";
			this.lblReset.Size = new System.Drawing.Size(100, 60);
			this.lblReset.StaticContentControl = true;
			this.lblReset.TabIndex = 81;
			this.lblReset.Text = "transparentLabel2";
			this.lblReset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblReset.TextAlignLocked = false;
			this.lblReset.TextColorKey = null;
			this.lblReset.TextDatabaseKey = "FormEditCrop.lblReset";
			this.lblReset.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblReset.TextMargin = 0;
			this.lblReset.TextOpacity = ((System.Byte)(255));
			this.lblReset.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblReset.TextUseParentText = true;
			this.lblReset.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblRotate
			// 
			this.lblRotate.DatabaseKey = "FormEditCrop.lblRotateBox";
			this.lblRotate.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblRotate.ForeColor = System.Drawing.Color.White;
			this.lblRotate.IdentifierForControl = null;
			this.lblRotate.Location = new System.Drawing.Point(903, 370);
			this.lblRotate.Name = "lblRotate";
			this.lblRotate.Size = new System.Drawing.Size(100, 60);
			this.lblRotate.StaticContentControl = true;
			this.lblRotate.TabIndex = 82;
			this.lblRotate.Text = "transparentLabel2";
			this.lblRotate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblRotate.TextAlignLocked = false;
			this.lblRotate.TextColorKey = null;
			this.lblRotate.TextDatabaseKey = "FormEditCrop.lblRotateBox";
			this.lblRotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblRotate.TextMargin = 0;
			this.lblRotate.TextOpacity = ((System.Byte)(255));
			this.lblRotate.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblRotate.TextUseParentText = true;
			this.lblRotate.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblZoomOut
			// 
			this.lblZoomOut.DatabaseKey = "FormEditCrop.lblZoomOut";
			this.lblZoomOut.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblZoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblZoomOut.ForeColor = System.Drawing.Color.White;
			this.lblZoomOut.IdentifierForControl = null;
			this.lblZoomOut.Location = new System.Drawing.Point(790, 370);
			this.lblZoomOut.Name = "lblZoomOut";
			this.lblZoomOut.Size = new System.Drawing.Size(100, 60);
			this.lblZoomOut.StaticContentControl = true;
			this.lblZoomOut.TabIndex = 83;
			this.lblZoomOut.Text = "transparentLabel2";
			this.lblZoomOut.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblZoomOut.TextAlignLocked = false;
			this.lblZoomOut.TextColorKey = null;
			this.lblZoomOut.TextDatabaseKey = "FormEditCrop.lblZoomOut";
			this.lblZoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblZoomOut.TextMargin = 0;
			this.lblZoomOut.TextOpacity = ((System.Byte)(255));
			this.lblZoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblZoomOut.TextUseParentText = true;
			this.lblZoomOut.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblZoomIn
			// 
			this.lblZoomIn.DatabaseKey = "FormEditCrop.lblZoomIn";
			this.lblZoomIn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblZoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblZoomIn.ForeColor = System.Drawing.Color.White;
			this.lblZoomIn.IdentifierForControl = null;
			this.lblZoomIn.Location = new System.Drawing.Point(676, 370);
			this.lblZoomIn.Name = "lblZoomIn";
			this.lblZoomIn.Size = new System.Drawing.Size(100, 60);
			this.lblZoomIn.StaticContentControl = true;
			this.lblZoomIn.TabIndex = 84;
			this.lblZoomIn.Text = "transparentLabel2";
			this.lblZoomIn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblZoomIn.TextAlignLocked = false;
			this.lblZoomIn.TextColorKey = null;
			this.lblZoomIn.TextDatabaseKey = "FormEditCrop.lblZoomIn";
			this.lblZoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigationButtonPrimaryText;
			this.lblZoomIn.TextMargin = 0;
			this.lblZoomIn.TextOpacity = ((System.Byte)(255));
			this.lblZoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblZoomIn.TextUseParentText = true;
			this.lblZoomIn.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.DatabaseKey = "FormEditCrop.btnZoomIn";
			this.btnZoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnZoomIn.Hilighted = false;
			this.btnZoomIn.IdentifierForControl = null;
			this.btnZoomIn.Location = new System.Drawing.Point(698, 312);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.SecureLogging = false;
			this.btnZoomIn.Size = new System.Drawing.Size(56, 56);
			this.btnZoomIn.StaticContentControl = true;
			this.btnZoomIn.TabIndex = 85;
			this.btnZoomIn.Text = null;
			this.btnZoomIn.TextAlignLocked = false;
			this.btnZoomIn.TextColorKey = null;
			this.btnZoomIn.TextDatabaseKey = null;
			this.btnZoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnZoomIn.TextMargin = 0;
			this.btnZoomIn.TextOpacity = ((System.Byte)(255));
			this.btnZoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnZoomIn.TextUseParentText = false;
			this.btnZoomIn.Trimming = System.Drawing.StringTrimming.Word;
			this.btnZoomIn.AutoClick += new System.EventHandler(this.btnZoomIn_AutoClick);
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.DatabaseKey = "FormEditCrop.btnZoomOut";
			this.btnZoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnZoomOut.Hilighted = false;
			this.btnZoomOut.IdentifierForControl = null;
			this.btnZoomOut.Location = new System.Drawing.Point(812, 312);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.SecureLogging = false;
			this.btnZoomOut.Size = new System.Drawing.Size(56, 56);
			this.btnZoomOut.StaticContentControl = true;
			this.btnZoomOut.TabIndex = 86;
			this.btnZoomOut.Text = null;
			this.btnZoomOut.TextAlignLocked = false;
			this.btnZoomOut.TextColorKey = null;
			this.btnZoomOut.TextDatabaseKey = null;
			this.btnZoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnZoomOut.TextMargin = 0;
			this.btnZoomOut.TextOpacity = ((System.Byte)(255));
			this.btnZoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnZoomOut.TextUseParentText = false;
			this.btnZoomOut.Trimming = System.Drawing.StringTrimming.Word;
			this.btnZoomOut.AutoClick += new System.EventHandler(this.btnZoomOut_AutoClick);
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// btnRotate
			// 
			this.btnRotate.DatabaseKey = "FormEditCrop.btnRotateBox";
			this.btnRotate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnRotate.Hilighted = false;
			this.btnRotate.IdentifierForControl = null;
			this.btnRotate.Location = new System.Drawing.Point(925, 312);
			this.btnRotate.Name = "btnRotate";
			this.btnRotate.SecureLogging = false;
			this.btnRotate.Size = new System.Drawing.Size(56, 56);
			this.btnRotate.StaticContentControl = true;
			this.btnRotate.TabIndex = 87;
			this.btnRotate.Text = null;
			this.btnRotate.TextAlignLocked = false;
			this.btnRotate.TextColorKey = null;
			this.btnRotate.TextDatabaseKey = null;
			this.btnRotate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryText;
			this.btnRotate.TextMargin = 0;
			this.btnRotate.TextOpacity = ((System.Byte)(255));
			this.btnRotate.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRotate.TextUseParentText = false;
			this.btnRotate.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
			// 
			// FormEditCrop
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.btnRotate);
			this.Controls.Add(this.btnZoomOut);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.lblZoomIn);
			this.Controls.Add(this.lblZoomOut);
			this.Controls.Add(this.lblRotate);
			this.Controls.Add(this.lblReset);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.borderPanel2);
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.lblCancel);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblSave);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.buttonBase);
			this.Controls.Add(this.lblOrderNumber);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblImage);
			this.Controls.Add(this.cropViewer);
			this.Controls.Add(this.thumbBack);
			this.Name = "FormEditCrop";
			this.Controls.SetChildIndex(this.thumbBack, 0);
			this.Controls.SetChildIndex(this.cropViewer, 0);
			this.Controls.SetChildIndex(this.lblImage, 0);
			this.Controls.SetChildIndex(this.lblProduct, 0);
			this.Controls.SetChildIndex(this.lblOrderNumber, 0);
			this.Controls.SetChildIndex(this.buttonBase, 0);
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.Controls.SetChildIndex(this.lblSave, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.lblCancel, 0);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.Controls.SetChildIndex(this.borderPanel2, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.btnUp, 0);
			this.Controls.SetChildIndex(this.btnDown, 0);
			this.Controls.SetChildIndex(this.btnLeft, 0);
			this.Controls.SetChildIndex(this.btnRight, 0);
			this.Controls.SetChildIndex(this.btnReset, 0);
			this.Controls.SetChildIndex(this.lblReset, 0);
			this.Controls.SetChildIndex(this.lblRotate, 0);
			this.Controls.SetChildIndex(this.lblZoomOut, 0);
			this.Controls.SetChildIndex(this.lblZoomIn, 0);
			this.Controls.SetChildIndex(this.btnZoomIn, 0);
			this.Controls.SetChildIndex(this.btnZoomOut, 0);
			this.Controls.SetChildIndex(this.btnRotate, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Called by KioskFormSwitch
		/// </summary>
		public void KioskViewActivated()
		{
			// Any exception here is logged only, and the viewer, hidden below, stays hidden for
			// the rest of this activation.
			try
			{
				// base method
				ViewActivated();

				// load the edit parameters
				MyController.LoadEditParameters();

				// disable the control while the form is being
				// initialized
				cropViewer.Visible = false;

                // always maintain aspect ratio
				cropViewer.MaintainAspectRatio = true;
              
				// set the min crop area
				cropViewer.CropMinHeight = MyController.MinCropSize;
				// The same MinCropSize bound is applied to height and width, and RefreshView
				// compares against it again to decide whether zoom in stays enabled.
				cropViewer.CropMinWidth = MyController.MinCropSize;

				// set the bitmap
				SetPreviewerImage();

				// set the thumb background color
				if (MyController.ProductAccepted)
				{
                    // The thumbnail frame uses the accepted or rejected background according to
                    // the controller's ProductAccepted.
                    thumbBack.DatabaseKey = "ImageCell1.SelectedAcceptedBackground";
				}
				else
				{
                    thumbBack.DatabaseKey = "ImageCell1.SelectedRejectedBackground";
				}

				// When the preview failed to load, the crop, labels and button states are left
				// untouched and cropViewer stays invisible.
				if (!m_bBadImage)
				{
					// get the crop region and 
					// set the crop region
					Roi roi = MyController.RegionOfInterest;
					// The controller's stored region is pushed into the viewer before RefreshView,
					// because the enable rules read the viewer's crop values.
					SetCrop(roi);

					// set label info
					lblImage.Text = MyController.ImageFileName;
					// ProductInfo is assigned as the label's database key rather than its text,
					// unlike the file name and order number labels.
					lblProduct.DatabaseKey = MyController.ProductInfo;
					// The order number is substituted into the FormPreview.OrderNumber text
					// template.
					lblOrderNumber.Text = MediaSupport.Instance.GetTextStringSubst("FormPreview.OrderNumber",new string[]{MyController.OrderNumber});

					// refresh the form abilities
					RefreshView();

					// show the viewer
					cropViewer.Visible = true;
				}
			}
			catch(Exception ex)
			{
				m_log.LogErr("An error occurred while setting up the form in KioskViewActivate(). {0}" , ex.ToString());
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// Save changes on the crop tool
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The four viewer crop values are copied into a new Roi and assigned to the controller
			// before SaveBtnClicked, so the controller sees the edited region when it acts.
			try
			{
                //Get the crop region and save the segment.
                Roi roi = new Roi();
                roi.Height = cropViewer.CropHeight;
                roi.Width = cropViewer.CropWidth;
                roi.XLoc = cropViewer.CropX;
                roi.YLoc = cropViewer.CropY;
                MyController.RegionOfInterest = roi;
                // hide the viewer because it can take a while to display
                // the next screen if it takes the controller a while
                // to get to the next screen
                cropViewer.Visible = false;
                // Update forces an immediate repaint, so the viewer disappears before
                // SaveBtnClicked runs on the UI thread.
                cropViewer.Update();
				
				// If this throws, the error is logged and the viewer remains hidden.
				MyController.SaveBtnClicked();
			}
			catch(Exception ex)
			{
                m_log.LogErr("An error occurred while saving the crop region. {0}" , ex.ToString());
			}
		}

		/// <summary>
		/// Cancel changes on the crop tool
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel has no try/catch and no RefreshView; everything after the click is left to
			// the controller.
			MyController.CancelBtnClicked();
		}

        /// <summary>
        /// A plain click moves the crop box up by the full CropMovePercent. RefreshView runs
        /// afterwards even when the move threw, so the arrow states stay in step with the viewer.
        /// </summary>
        private void btnUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveUp(MyController.CropMovePercent);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region up. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// The AutoClick path moves by a third of the click step; for example, a CropMovePercent of
        /// 0.09 moves by 0.03 per event.
        /// </summary>
        private void btnUp_AutoClick(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveUp(MyController.CropMovePercent / 3);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region up. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// Moves right by the full step; RefreshView then disables this button once the box's right
        /// edge reaches CropMaxWidth.
        /// </summary>
        private void btnRight_Click(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveRight(MyController.CropMovePercent);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region right. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// Auto-repeat variant moving right by a third of CropMovePercent.
        /// </summary>
        private void btnRight_AutoClick(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveRight(MyController.CropMovePercent / 3);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region right. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// Moves left by the full step; the button is disabled once CropX reaches 0.
        /// </summary>
        private void btnLeft_Click(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveLeft(MyController.CropMovePercent);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region left. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// Auto-repeat variant moving left by a third of CropMovePercent.
        /// </summary>
        private void btnLeft_AutoClick(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveLeft(MyController.CropMovePercent / 3);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region left. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// Moves down by the full step; the button is disabled once the box's bottom edge reaches
        /// CropMaxHeight.
        /// </summary>
        private void btnDown_Click(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveDown(MyController.CropMovePercent);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region down. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// Auto-repeat variant moving down by a third of CropMovePercent.
        /// </summary>
        private void btnDown_AutoClick(object sender, System.EventArgs e)
        {
            try
            {
                cropViewer.MoveDown(MyController.CropMovePercent / 3);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while moving the crop region down. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();
        }

        /// <summary>
        /// The controller restores its original region first, and the restored region is then read
        /// back and applied to the viewer.
        /// </summary>
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            try
            {
                MyController.ResetToOriginalRegionOfInterest();
                SetCrop(MyController.RegionOfInterest);
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while resetting the crop region. {0}" , ex.ToString());
            }

            // update the view
			RefreshView();
        }

        /// <summary>
        /// While the print-full-image view is on, a press only clears the flag, and RefreshView
        /// then calls DisablePrintFullImage; the crop is zoomed only on later presses.
        /// </summary>
        private void btnZoomIn_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MyController.PrintFullImageApplied == true)
                {
                    // the print full image was turned on, so just display the
                    // default crop again (could have been the default or
                    // an existing cropped area)
                    MyController.PrintFullImageApplied = false;
                }
                else
                {
                    cropViewer.ZoomIn(MyController.ZoomInPercent);
                }
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while zooming in the crop region. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();

        }

        /// <summary>
        /// Same rule as the click handler, but zooming by a third of ZoomInPercent.
        /// </summary>
        private void btnZoomIn_AutoClick(object sender, System.EventArgs e)
        {
            try
            {
                if (MyController.PrintFullImageApplied == true)
                {
                    // the print full image was turned on, so just display the
                    // default crop again (could have been the default or
                    // an existing cropped area)
                    MyController.PrintFullImageApplied = false;
                }
                else
                {
                    cropViewer.ZoomIn(MyController.ZoomInPercent / 3);
                }
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while zooming in the crop region. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();

        }

        /// <summary>
        /// If the crop box already spans the full height or full width (a value of 1), zooming out
        /// switches to the print-full-image view instead; RefreshView then disables zoom out in
        /// that state.
        /// </summary>
        private void btnZoomOut_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (cropViewer.CropHeight == 1 || cropViewer.CropWidth == 1)
                {
                    // in the case where the height or width = 1,
                    // either the default print full image was 
                    // applied or I am already zoomed out as much
                    // as possible so just display the print full image
                    MyController.PrintFullImageApplied = true;
                }
                else
                {
					cropViewer.ZoomOut(MyController.ZoomOutPercent);
				}
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while zooming out the crop region. {0}" , ex.ToString());
            }

            // update the view
			RefreshView();

        }

        /// <summary>
        /// Same rule as the click handler, but zooming out by a third of ZoomOutPercent.
        /// </summary>
        private void btnZoomOut_AutoClick(object sender, System.EventArgs e)
        {
            try
            {
                if (cropViewer.CropHeight == 1 || cropViewer.CropWidth == 1)
                {
                    // in the case where the height or width = 1,
                    // either the default print full image was 
                    // applied or I am already zoomed out as much
                    // as possible so just display the print full image
                    MyController.PrintFullImageApplied = true;
                }
                else
                {
                    cropViewer.ZoomOut(MyController.ZoomOutPercent / 3);
                }
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while zooming out the crop region. {0}" , ex.ToString());
            }

            // update the view
			RefreshView();

        }

        /// <summary>
        /// The viewer rotates its own crop box, and RefreshView then re-checks the edges against
        /// the changed dimensions.
        /// </summary>
        private void btnRotate_Click(object sender, System.EventArgs e)
        {

            try
            {
                cropViewer.RotateCrop();
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while rotating the crop region. {0}" , ex.ToString());
            }

            // update the view
            RefreshView();

        }

        /// <summary>
        /// The crop box can be dragged with the mouse, so the button states are recomputed from its
        /// new position when the mouse is released.
        /// </summary>
        private void cropViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // get the crop height and width
            RefreshView();
        }

		#endregion

		#region Private Functions

		/// <summary>
		/// This property returns the controller.
		/// </summary>
		private IController MyController
		{
			// The base Controller is cast on every access; a controller that does not implement
			// IController throws here, and the callers catch and log that exception.
			get { return (IController)Controller; }
		}

		/// <summary>
		/// This function maintains the state of the current form
		/// based on the current crop region size.
		/// </summary>
		private void RefreshView()
		{
            // Button states are derived in two parts: the print-full-image branch sets the move,
            // zoom-out and rotate buttons, and the zoom-in rule after the branch applies in both
            // cases.
            double currentDimension = 0;
			// set button states based on the current crop region
			try
			{
				// In print-full-image mode the viewer shows the product's full-image display, and
				// every crop-changing button except zoom in and reset is disabled.
				if (MyController.PrintFullImageApplied == true)
				{
					// disable several buttons when print full image is applied
					// move up down left right buttons 
					// zoom out
					// rotate button
					btnUp.Enabled = false;
					btnDown.Enabled = false;
					btnLeft.Enabled = false;
					btnRight.Enabled = false;
					btnZoomOut.Enabled = false;
					btnRotate.Enabled = false;

					// update the viewer to display the print full image
					cropViewer.EnablePrintFullImage(MyController.ProductID);
				}
				else
				{
					// enable all buttons
					btnUp.Enabled = (cropViewer.CropY == 0) ? false : true;
					// Down stays enabled only while the bottom edge is strictly inside the
					// maximum; for example, CropY 0.2 with CropHeight 0.8 and a max of 1 gives
					// 1.0, which disables it.
					btnDown.Enabled = (cropViewer.CropY + cropViewer.CropHeight < cropViewer.CropMaxHeight) ? true : false;
					btnLeft.Enabled = (cropViewer.CropX == 0) ? false : true;
					// Right uses the same strict test on CropX + CropWidth against CropMaxWidth.
					btnRight.Enabled = (cropViewer.CropX + cropViewer.CropWidth < cropViewer.CropMaxWidth) ? true : false;
					// Outside print-full-image mode zoom out is always available, because at full
					// extent it switches to that mode instead of zooming.
					btnZoomOut.Enabled = true;
					// Rotate is enabled or disabled by the controller rather than by the crop
					// geometry.
					btnRotate.Enabled = MyController.EnableRotateCropBox;

					cropViewer.DisablePrintFullImage();
				}

                // Zoom in is allowed while the box's shorter on-screen side, as a fraction of the
                // viewer's longer side, exceeds MinCropSize. With the designer size 558x514 and a
                // crop of 0.5 high by 0.4 wide, the result is min(257, 223.2) / 558 = 0.4.
                double maxDimention = Math.Max(this.cropViewer.Width, this.cropViewer.Height);
                double tmpHeight = this.cropViewer.Height * this.cropViewer.CropHeight;
                double tmpWidth = this.cropViewer.Width * this.cropViewer.CropWidth;
                currentDimension = Math.Min(tmpHeight, tmpWidth) / maxDimention;

                // Evaluated in both branches, so zoom in stays usable in print-full-image mode and
                // can be used to leave it.
                this.btnZoomIn.Enabled = currentDimension > MyController.MinCropSize;
	

			}
			catch(Exception ex)
			{
                m_log.LogErr("An error occurred while refreshing the view. {0}" , ex.ToString());
			}
		}

        /// <summary>
        /// Loads the preview image sized to the viewer and records in m_bBadImage whether loading
        /// failed.
        /// </summary>
        private void SetPreviewerImage()
        {
            try
            {
                // Cleared first, so a failure from an earlier activation does not carry over.
                m_bBadImage = false;
                // The larger of the viewer's width and height bounds the preview size; with the
                // designer size of 558x514 this is 558.
                int maxDimension = this.cropViewer.Width > this.cropViewer.Height ? this.cropViewer.Width : this.cropViewer.Height;
                Image previewImage = MyController.GetPreviewImage(maxDimension);
                this.cropViewer.PreRenderedImageSource = previewImage;

                if (previewImage != null)
                {
                    // The form holds no reference to the preview image once it has been handed to
                    // the viewer.
                    previewImage.Dispose();
                    previewImage = null;
                }
            }
            catch (System.Exception ex)
            {
                m_log.LogErr("Exception occurred while getting the image to display : {0}.", ex.ToString());
                // Any failure from GetPreviewImage or from assigning the image marks the image as
                // bad.
                m_bBadImage = true;
            }
        }

        /// <summary>
        /// Applies a Roi to the viewer, setting height, width, X and Y in that order; if one
        /// assignment throws, the earlier ones stay applied and the error is only logged.
        /// </summary>
        private void SetCrop(Velneto.RetailPlatform.Imaging.Common.Roi roi)
        {
            // set the crop region of the viewer
            try
            {
                cropViewer.CropHeight = roi.Height;
                cropViewer.CropWidth = roi.Width;
                cropViewer.CropX = roi.XLoc;
                cropViewer.CropY = roi.YLoc;
            }
            catch(Exception ex)
            {
                m_log.LogErr("An error occurred while setting the crop region on the viewer. {0}" , ex.ToString());
            }
        }

        #endregion

		#region Nested Interface: IController

		/// <summary>
		/// This interface is implemented by the controller (implements an MVC
		/// pattern).  
		/// </summary>
		public interface IController
		{
			/// <summary>
			/// This function is called when the save button is clicked.
			/// </summary>
			void SaveBtnClicked();

			/// <summary>
			/// This function is called when the cancel button is clicked.
			/// </summary>
			void CancelBtnClicked();

			/// <summary>
			/// Loads the edit parameters - called from the KioskViewActivated method.
			/// </summary>
			void LoadEditParameters();

			/// <summary>
			/// This function gets the image to edit in the with the region of interest
			/// for the current segment.  NOTE: This function is being made available
			/// summarily to expedite the implementation of this form.  It really
			/// does not belong here because of the models access to the file system
			/// for the preview image.
			/// </summary>
            Image GetPreviewImage(int maxDimension);

			/// <summary>
			/// Calling this function will modify the region of interest for
			/// the segment.
			/// </summary>
			Velneto.RetailPlatform.Imaging.Common.Roi RegionOfInterest{get; set;}

            /// <summary>
			/// Calling this function will return the image to the original crop
			/// region before the crop tool was invoked (without saving).
			/// </summary>
			void ResetToOriginalRegionOfInterest();

			/// <summary>
			/// Gets the percentage the crop region will move up, down, left or right.
			/// </summary>
			double CropMovePercent { get; }

			/// <summary>
			/// This function gets the percentage that the crop region will zoom in
			/// or zoom out.
			/// </summary>
			double ZoomInPercent { get; }

			/// <summary>
			/// This function gets the percentage that the crop region will zoom in
			/// or zoom out.
			/// </summary>
			double ZoomOutPercent { get; }

			/// <summary>
			/// This function gets the minimum normalized height and width
			/// the crop region can be sized.
			/// </summary>
			double MinCropSize { get; }

			/// <summary>
			/// This function gets the image file name to display on the screen.
			/// </summary>
			string ImageFileName { get; }

			/// <summary>
			/// This function gets if the product has been accepted
			/// </summary>
			bool ProductAccepted { get; }

			/// <summary>
			/// This function determines if the rotate crop box button is enabled.
			/// I made this format for controller consitency.
			/// </summary>
			bool EnableRotateCropBox { get; }

			/// <summary>
			/// Gets the reference to ProductInfo
			/// </summary>
			string ProductInfo{ get; }

            /// <summary>
            /// Gets the product ID to find the bitmap.
            /// </summary>
            string ProductID { get; }

			/// <summary>
			/// Gets the order number.
			/// </summary>
			string OrderNumber { get; }

			/// <summary>
			/// Get/Set for the PrintFullImageApplied
			/// </summary>
			bool PrintFullImageApplied { get; set;}

		}

		#endregion
	}
}
