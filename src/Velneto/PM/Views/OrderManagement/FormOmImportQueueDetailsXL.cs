/*
 * Shows one import-queue entry on a kiosk screen: vendor, consumer, product and error details plus
 * up to three image thumbnails. On activation the view tells the controller it is entering, fills
 * every field with a "please wait" text, subscribes to the controller's five ready events and then
 * calls HookedUp. Each event handler re-invokes itself on the UI thread when needed before it
 * updates controls. Comma-separated info strings are shown one item per line. The Done action and
 * the timeout both unhook the controller and its events before leaving the screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Shows the details of an order in the import queue.
	/// </summary>
	public class FormOmImportQueueDetailsXL : Velneto.PM.GUIComponents.KioskFormBaseXL, 
												IKioskViewTransition, 
												IKioskActionSettings, 
												IKioskVersionLabelSettings
	{
		// ======================================================================
		#region Data Members

		private IMediaSupport _mm = MediaSupport.Instance;
        private ImageBox vendorInfoImageBox;
        private ImageBox consumerInfoImageBox;
        private ImageBox errorInfoImageBox;
        private ImageBox ProductInfoImageBox;
		private ImageBox backgroundImageBox;
		private TransparentLabel vendorInfoLabel;
		private TransparentLabel consumerInfoLabel;
		private TransparentLabel errorInfoLabel;
		private TransparentLabel productInfoLabel;
		private TransparentLabel imagesTextLabel;
		private TransparentLabel vendorInfoData;
		private TransparentLabel consumerInfoData;
		private TransparentLabel errorInfoData;
		private TextBox productInfoData;
        private ImageBox thumb1ImageBox;
        private ImageBox thumb2ImageBox;
        private ImageBox thumb3ImageBox;
        private ImaViewer thumb1ImaViewer;
        private ImaViewer thumb2ImaViewer;
        private ImaViewer thumb3ImaViewer;
        /// <summary>
        /// Last text shown in each data label, with commas already turned into line breaks; an
        /// empty string when the input was null or empty.
        /// </summary>
        private string _vendorInfo = "";
        private string _consumerInfo = "";
        private string _errorInfo = "";

        /// <summary>
        /// Number of thumbnail slots; both thumbnail arrays are indexed by loops up to this value,
        /// so raising it needs more controls in those arrays.
        /// </summary>
        private const int MAX_IMAGES = 3;
        /// <summary>
        /// The same index pairs a viewer with the frame image drawn behind it.
        /// </summary>
        private ImaViewer[] _thumbViewers;
        private ImageBox[] _thumbBackGrounds;
        /// <summary>
        /// Last file list passed to SetupThumbs, kept even when it is null or empty.
        /// </summary>
        private string[] _imageFileNameList;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;	

		private LoggingHelper _logger = null;


		/// <summary>
		/// Built once on first need and reused, only when no controller is set and DebugMode is on.
		/// </summary>
		private DummyController _dummy = null;

		/// <summary>
		/// The "as" cast yields null if the controller does not implement IController, so later
		/// member calls would throw.
		/// </summary>
		private FormOmImportQueueDetails.IController MyController 
		{
			get 
			{ 
				if ((this.Controller == null) && (DebugMode))
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy as FormOmImportQueueDetails.IController;
				} 
				return this.Controller as FormOmImportQueueDetails.IController; 
			}
		}


		
		#endregion
		// ======================================================================
		#region Construction 

		public FormOmImportQueueDetailsXL( ViewSettings viewSettings) : base( viewSettings)
		{
			// Must run before the arrays below are filled, or they would hold null references.
			InitializeComponent();
			
			_logger = new LoggingHelper("FormOmImportQueueDetailsXL");

            ScreenTitleTextKey = "OrderManagement.OrderDetailsTitle";

            // Index 0 is the leftmost slot (x 541), then 678 and 817.
            _thumbViewers = new ImaViewer[] { thumb1ImaViewer, thumb2ImaViewer, thumb3ImaViewer };
            _thumbBackGrounds = new ImageBox[] { thumb1ImageBox, thumb2ImageBox, thumb3ImageBox };
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.backgroundImageBox = new ImageBox();
            this.vendorInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.consumerInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.errorInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ProductInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.vendorInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.consumerInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.errorInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.productInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imagesTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.vendorInfoData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.consumerInfoData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.errorInfoData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.productInfoData = new System.Windows.Forms.TextBox();
            this.thumb1ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.thumb2ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.thumb3ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.thumb1ImaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.thumb2ImaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.thumb3ImaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.SuspendLayout();
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.DatabaseKey = "OrderManagement.DetailsBackground";
            this.backgroundImageBox.IdentifierForControl = "OrderManagement.DetailsBackground";
            this.backgroundImageBox.Location = new System.Drawing.Point(126, 110);
            this.backgroundImageBox.Name = "backgroundImageBox";
            this.backgroundImageBox.Size = new System.Drawing.Size(1225, 795);
            this.backgroundImageBox.StaticContentControl = false;
            this.backgroundImageBox.TabIndex = 2;
            // 
            // vendorInfoImageBox
            // 
            this.vendorInfoImageBox.DatabaseKey = "OrderManagement.VendorInfo";
            this.vendorInfoImageBox.IdentifierForControl = "OrderManagement.VendorInfo";
            this.vendorInfoImageBox.Location = new System.Drawing.Point(151, 165);
            this.vendorInfoImageBox.Name = "vendorInfoImageBox";
            this.vendorInfoImageBox.Size = new System.Drawing.Size(573, 98);
            this.vendorInfoImageBox.StaticContentControl = false;
            this.vendorInfoImageBox.TabIndex = 3;
            // 
            // consumerInfoImageBox
            // 
            this.consumerInfoImageBox.DatabaseKey = "OrderManagement.ConsumerInfo";
            this.consumerInfoImageBox.IdentifierForControl = "OrderManagement.ConsumerInfo";
            this.consumerInfoImageBox.Location = new System.Drawing.Point(151, 326);
            this.consumerInfoImageBox.Name = "consumerInfoImageBox";
            this.consumerInfoImageBox.Size = new System.Drawing.Size(573, 394);
            this.consumerInfoImageBox.StaticContentControl = false;
            this.consumerInfoImageBox.TabIndex = 4;
            // 
            // errorInfoImageBox
            // 
            this.errorInfoImageBox.DatabaseKey = "OrderManagement.ErorrInfo";
            this.errorInfoImageBox.IdentifierForControl = "OrderManagement.ErorrInfo";
            this.errorInfoImageBox.Location = new System.Drawing.Point(151, 782);
            this.errorInfoImageBox.Name = "errorInfoImageBox";
            this.errorInfoImageBox.Size = new System.Drawing.Size(1176, 98);
            this.errorInfoImageBox.StaticContentControl = false;
            this.errorInfoImageBox.TabIndex = 5;
            // 
            // ProductInfoImageBox
            // 
            this.ProductInfoImageBox.DatabaseKey = "OrderManagement.ProductInfo";
            this.ProductInfoImageBox.IdentifierForControl = "OrderManagement.ProductInfo";
            this.ProductInfoImageBox.Location = new System.Drawing.Point(750, 165);
            this.ProductInfoImageBox.Name = "ProductInfoImageBox";
            this.ProductInfoImageBox.Size = new System.Drawing.Size(511, 555);
            this.ProductInfoImageBox.StaticContentControl = false;
            this.ProductInfoImageBox.TabIndex = 6;
            // 
            // vendorInfoLabel
            // 
            this.vendorInfoLabel.DatabaseKey = "OrderManagement.VendorInfoLbl";
            this.vendorInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.vendorInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.vendorInfoLabel.ForeColor = System.Drawing.Color.White;
            this.vendorInfoLabel.IdentifierForControl = null;
            this.vendorInfoLabel.Location = new System.Drawing.Point(151, 128);
            this.vendorInfoLabel.Name = "vendorInfoLabel";
            this.vendorInfoLabel.Size = new System.Drawing.Size(469, 24);
            this.vendorInfoLabel.StaticContentControl = true;
            this.vendorInfoLabel.TabIndex = 7;
            this.vendorInfoLabel.Text = "transparenttitleLabel";
            this.vendorInfoLabel.TextAlignLocked = false;
            this.vendorInfoLabel.TextColorKey = "Dialog.ButtonText";
            this.vendorInfoLabel.TextDatabaseKey = "OrderManagement.VendorInfoLbl";
            this.vendorInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.vendorInfoLabel.TextMargin = 0;
            this.vendorInfoLabel.TextOpacity = 255;
            this.vendorInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.vendorInfoLabel.TextUseParentText = true;
            this.vendorInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // consumerInfoLabel
            // 
            this.consumerInfoLabel.DatabaseKey = "OrderManagement.ConsumerInfoLbl";
            this.consumerInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.consumerInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.consumerInfoLabel.ForeColor = System.Drawing.Color.White;
            this.consumerInfoLabel.IdentifierForControl = null;
            this.consumerInfoLabel.Location = new System.Drawing.Point(151, 286);
            this.consumerInfoLabel.Name = "consumerInfoLabel";
            this.consumerInfoLabel.Size = new System.Drawing.Size(469, 24);
            this.consumerInfoLabel.StaticContentControl = true;
            this.consumerInfoLabel.TabIndex = 8;
            this.consumerInfoLabel.Text = "transparenttitleLabel";
            this.consumerInfoLabel.TextAlignLocked = false;
            this.consumerInfoLabel.TextColorKey = "Dialog.ButtonText";
            this.consumerInfoLabel.TextDatabaseKey = "OrderManagement.ConsumerInfoLbl";
            this.consumerInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.consumerInfoLabel.TextMargin = 0;
            this.consumerInfoLabel.TextOpacity = 255;
            this.consumerInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.consumerInfoLabel.TextUseParentText = true;
            this.consumerInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // errorInfoLabel
            // 
            this.errorInfoLabel.DatabaseKey = "OrderManagement.ErrorInfoLbl";
            this.errorInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.errorInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.errorInfoLabel.ForeColor = System.Drawing.Color.White;
            this.errorInfoLabel.IdentifierForControl = null;
            this.errorInfoLabel.Location = new System.Drawing.Point(151, 742);
            this.errorInfoLabel.Name = "errorInfoLabel";
            this.errorInfoLabel.Size = new System.Drawing.Size(469, 24);
            this.errorInfoLabel.StaticContentControl = true;
            this.errorInfoLabel.TabIndex = 9;
            this.errorInfoLabel.Text = "transparentLabel2";
            this.errorInfoLabel.TextAlignLocked = false;
            this.errorInfoLabel.TextColorKey = "Dialog.ButtonText";
            this.errorInfoLabel.TextDatabaseKey = "OrderManagement.ErrorInfoLbl";
            this.errorInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.errorInfoLabel.TextMargin = 0;
            this.errorInfoLabel.TextOpacity = 255;
            this.errorInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.errorInfoLabel.TextUseParentText = true;
            this.errorInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // productInfoLabel
            // 
            this.productInfoLabel.DatabaseKey = "OrderManagement.ProductInfoLbl";
            this.productInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.productInfoLabel.ForeColor = System.Drawing.Color.White;
            this.productInfoLabel.IdentifierForControl = null;
            this.productInfoLabel.Location = new System.Drawing.Point(750, 128);
            this.productInfoLabel.Name = "productInfoLabel";
            this.productInfoLabel.Size = new System.Drawing.Size(469, 24);
            this.productInfoLabel.StaticContentControl = true;
            this.productInfoLabel.TabIndex = 10;
            this.productInfoLabel.Text = "transparentLabel3";
            this.productInfoLabel.TextAlignLocked = false;
            this.productInfoLabel.TextColorKey = "Dialog.ButtonText";
            this.productInfoLabel.TextDatabaseKey = "OrderManagement.ProductInfoLbl";
            this.productInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailTitle;
            this.productInfoLabel.TextMargin = 0;
            this.productInfoLabel.TextOpacity = 255;
            this.productInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productInfoLabel.TextUseParentText = true;
            this.productInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imagesTextLabel
            // 
            this.imagesTextLabel.DatabaseKey = "OrderManagement.SampleImagesLbl";
            this.imagesTextLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.imagesTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.imagesTextLabel.ForeColor = System.Drawing.Color.White;
            this.imagesTextLabel.IdentifierForControl = null;
            this.imagesTextLabel.Location = new System.Drawing.Point(330, 924);
            this.imagesTextLabel.Name = "imagesTextLabel";
            this.imagesTextLabel.Size = new System.Drawing.Size(189, 115);
            this.imagesTextLabel.StaticContentControl = true;
            this.imagesTextLabel.TabIndex = 11;
            this.imagesTextLabel.Text = "transparentLabel4";
            this.imagesTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.imagesTextLabel.TextAlignLocked = false;
            this.imagesTextLabel.TextColorKey = "Dialog.ButtonText";
            this.imagesTextLabel.TextDatabaseKey = "OrderManagement.SampleImagesLbl";
            this.imagesTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.imagesTextLabel.TextMargin = 0;
            this.imagesTextLabel.TextOpacity = 255;
            this.imagesTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imagesTextLabel.TextUseParentText = true;
            this.imagesTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // vendorInfoData
            // 
            this.vendorInfoData.DatabaseKey = null;
            this.vendorInfoData.Font = new System.Drawing.Font("Arial", 10F);
            this.vendorInfoData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.vendorInfoData.ForeColor = System.Drawing.Color.White;
            this.vendorInfoData.IdentifierForControl = null;
            this.vendorInfoData.Location = new System.Drawing.Point(160, 171);
            this.vendorInfoData.Name = "vendorInfoData";
            this.vendorInfoData.Size = new System.Drawing.Size(556, 84);
            this.vendorInfoData.StaticContentControl = true;
            this.vendorInfoData.TabIndex = 14;
            this.vendorInfoData.Text = "transparenttitleLabel";
            this.vendorInfoData.TextAlignLocked = false;
            this.vendorInfoData.TextColorKey = null;
            this.vendorInfoData.TextDatabaseKey = null;
            this.vendorInfoData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.vendorInfoData.TextMargin = 0;
            this.vendorInfoData.TextOpacity = 255;
            this.vendorInfoData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.vendorInfoData.TextUseParentText = true;
            this.vendorInfoData.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // consumerInfoData
            // 
            this.consumerInfoData.DatabaseKey = null;
            this.consumerInfoData.Font = new System.Drawing.Font("Arial", 10F);
            this.consumerInfoData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.consumerInfoData.ForeColor = System.Drawing.Color.White;
            this.consumerInfoData.IdentifierForControl = null;
            this.consumerInfoData.Location = new System.Drawing.Point(160, 332);
            this.consumerInfoData.Name = "consumerInfoData";
            this.consumerInfoData.Size = new System.Drawing.Size(556, 382);
            this.consumerInfoData.StaticContentControl = true;
            this.consumerInfoData.TabIndex = 15;
            this.consumerInfoData.Text = "transparenttitleLabel";
            this.consumerInfoData.TextAlignLocked = false;
            this.consumerInfoData.TextColorKey = null;
            this.consumerInfoData.TextDatabaseKey = null;
            this.consumerInfoData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.consumerInfoData.TextMargin = 0;
            this.consumerInfoData.TextOpacity = 255;
            this.consumerInfoData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.consumerInfoData.TextUseParentText = true;
            this.consumerInfoData.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // errorInfoData
            // 
            this.errorInfoData.DatabaseKey = null;
            this.errorInfoData.Font = new System.Drawing.Font("Arial", 10F);
            this.errorInfoData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.errorInfoData.ForeColor = System.Drawing.Color.White;
            this.errorInfoData.IdentifierForControl = null;
            this.errorInfoData.Location = new System.Drawing.Point(160, 788);
            this.errorInfoData.Name = "errorInfoData";
            this.errorInfoData.Size = new System.Drawing.Size(1159, 84);
            this.errorInfoData.StaticContentControl = true;
            this.errorInfoData.TabIndex = 16;
            this.errorInfoData.Text = "transparentLabel2";
            this.errorInfoData.TextAlignLocked = false;
            this.errorInfoData.TextColorKey = null;
            this.errorInfoData.TextDatabaseKey = null;
            this.errorInfoData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CompactDetailData;
            this.errorInfoData.TextMargin = 0;
            this.errorInfoData.TextOpacity = 255;
            this.errorInfoData.TextTrimming = System.Drawing.StringTrimming.Word;
            this.errorInfoData.TextUseParentText = true;
            this.errorInfoData.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // productInfoData
            // 
            this.productInfoData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(240)))), ((int)(((byte)(237)))));
            this.productInfoData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.productInfoData.Font = new System.Drawing.Font("Arial", 13F);
            this.productInfoData.Location = new System.Drawing.Point(750, 165);
            this.productInfoData.Multiline = true;
            this.productInfoData.Name = "productInfoData";
            this.productInfoData.ReadOnly = true;
            this.productInfoData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.productInfoData.Size = new System.Drawing.Size(511, 555);
            this.productInfoData.TabIndex = 17;
            // 
            // thumb1ImageBox
            // 
            this.thumb1ImageBox.DatabaseKey = "OrderManagement.DetailThumb";
            this.thumb1ImageBox.IdentifierForControl = "OrderManagement.DetailThumb";
            this.thumb1ImageBox.Location = new System.Drawing.Point(535, 918);
            this.thumb1ImageBox.Name = "thumb1ImageBox";
            this.thumb1ImageBox.Size = new System.Drawing.Size(127, 127);
            this.thumb1ImageBox.StaticContentControl = false;
            this.thumb1ImageBox.TabIndex = 18;
            // 
            // thumb2ImageBox
            // 
            this.thumb2ImageBox.DatabaseKey = "OrderManagement.DetailThumb";
            this.thumb2ImageBox.IdentifierForControl = "OrderManagement.DetailThumb";
            this.thumb2ImageBox.Location = new System.Drawing.Point(672, 918);
            this.thumb2ImageBox.Name = "thumb2ImageBox";
            this.thumb2ImageBox.Size = new System.Drawing.Size(127, 127);
            this.thumb2ImageBox.StaticContentControl = false;
            this.thumb2ImageBox.TabIndex = 19;
            // 
            // thumb3ImageBox
            // 
            this.thumb3ImageBox.DatabaseKey = "OrderManagement.DetailThumb";
            this.thumb3ImageBox.IdentifierForControl = "OrderManagement.DetailThumb";
            this.thumb3ImageBox.Location = new System.Drawing.Point(810, 918);
            this.thumb3ImageBox.Name = "thumb3ImageBox";
            this.thumb3ImageBox.Size = new System.Drawing.Size(127, 127);
            this.thumb3ImageBox.StaticContentControl = false;
            this.thumb3ImageBox.TabIndex = 20;
            // 
            // thumb1ImaViewer
            // 
            this.thumb1ImaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.thumb1ImaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumb1ImaViewer.ForeColor = System.Drawing.Color.White;
            this.thumb1ImaViewer.Location = new System.Drawing.Point(541, 924);
            this.thumb1ImaViewer.Name = "thumb1ImaViewer";
            this.thumb1ImaViewer.Size = new System.Drawing.Size(115, 115);
            this.thumb1ImaViewer.TabIndex = 21;
            // 
            // thumb2ImaViewer
            // 
            this.thumb2ImaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.thumb2ImaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumb2ImaViewer.ForeColor = System.Drawing.Color.White;
            this.thumb2ImaViewer.Location = new System.Drawing.Point(678, 924);
            this.thumb2ImaViewer.Name = "thumb2ImaViewer";
            this.thumb2ImaViewer.Size = new System.Drawing.Size(115, 115);
            this.thumb2ImaViewer.TabIndex = 22;
            // 
            // thumb3ImaViewer
            // 
            this.thumb3ImaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.thumb3ImaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thumb3ImaViewer.ForeColor = System.Drawing.Color.White;
            this.thumb3ImaViewer.Location = new System.Drawing.Point(817, 924);
            this.thumb3ImaViewer.Name = "thumb3ImaViewer";
            this.thumb3ImaViewer.Size = new System.Drawing.Size(115, 115);
            this.thumb3ImaViewer.TabIndex = 23;
            // 
            // FormOmImportQueueDetailsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ControlBox = false;
            this.Controls.Add(this.errorInfoLabel);
            this.Controls.Add(this.consumerInfoData);
            this.Controls.Add(this.thumb3ImaViewer);
            this.Controls.Add(this.thumb2ImaViewer);
            this.Controls.Add(this.thumb1ImaViewer);
            this.Controls.Add(this.thumb3ImageBox);
            this.Controls.Add(this.thumb2ImageBox);
            this.Controls.Add(this.thumb1ImageBox);
            this.Controls.Add(this.productInfoData);
            this.Controls.Add(this.errorInfoData);
            this.Controls.Add(this.vendorInfoData);
            this.Controls.Add(this.imagesTextLabel);
            this.Controls.Add(this.productInfoLabel);
            this.Controls.Add(this.consumerInfoLabel);
            this.Controls.Add(this.vendorInfoLabel);
            this.Controls.Add(this.ProductInfoImageBox);
            this.Controls.Add(this.errorInfoImageBox);
            this.Controls.Add(this.consumerInfoImageBox);
            this.Controls.Add(this.vendorInfoImageBox);
            this.Controls.Add(this.backgroundImageBox);
            this.MaximizeBox = false;
            this.MessageText = "";
            this.MinimizeBox = false;
            this.Name = "FormOmImportQueueDetailsXL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormOmImportQueueDetailsXL";
            this.Controls.SetChildIndex(this.backgroundImageBox, 0);
            this.Controls.SetChildIndex(this.vendorInfoImageBox, 0);
            this.Controls.SetChildIndex(this.consumerInfoImageBox, 0);
            this.Controls.SetChildIndex(this.errorInfoImageBox, 0);
            this.Controls.SetChildIndex(this.ProductInfoImageBox, 0);
            this.Controls.SetChildIndex(this.vendorInfoLabel, 0);
            this.Controls.SetChildIndex(this.consumerInfoLabel, 0);
            this.Controls.SetChildIndex(this.productInfoLabel, 0);
            this.Controls.SetChildIndex(this.imagesTextLabel, 0);
            this.Controls.SetChildIndex(this.vendorInfoData, 0);
            this.Controls.SetChildIndex(this.errorInfoData, 0);
            this.Controls.SetChildIndex(this.productInfoData, 0);
            this.Controls.SetChildIndex(this.thumb1ImageBox, 0);
            this.Controls.SetChildIndex(this.thumb2ImageBox, 0);
            this.Controls.SetChildIndex(this.thumb3ImageBox, 0);
            this.Controls.SetChildIndex(this.thumb1ImaViewer, 0);
            this.Controls.SetChildIndex(this.thumb2ImaViewer, 0);
            this.Controls.SetChildIndex(this.thumb3ImaViewer, 0);
            this.Controls.SetChildIndex(this.consumerInfoData, 0);
            this.Controls.SetChildIndex(this.errorInfoLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion
		#region Event handlers

		/// <summary>
		/// The cart is not shown on this screen.
		/// </summary>
		public override bool CartVisible
		{
			// Hides the cart on this screen.
			get {return false;}
		}
#endregion
		#region Other Methods 

		/// <summary>
		/// Events are removed before navigating back, so no late ready event reaches this form
		/// after it is left.
		/// </summary>
		private void AmDone()
		{
			unhook();
			
			this.HandlePrevious();
		}

		private void OnVendorInformationIsReady(string info)
		{
			// Invoke blocks until the UI thread runs this method again, where InvokeRequired is
			// false and the label is set.
			if (InvokeRequired)
			{
				FormOmImportQueueDetails.UpdateInfoEventHandler updateInfoEventHandler = new FormOmImportQueueDetails.UpdateInfoEventHandler(OnVendorInformationIsReady); 
				this.Invoke(updateInfoEventHandler, new object[]{info}); 
			} 
			else 
			{
				SetVendorInfo( info);
			}
		}


		/// <summary>
		/// Same marshalling pattern as the vendor handler.
		/// </summary>
		private void OnConsumerInformationIsReady(string info)
		{
			if (InvokeRequired)
			{
				FormOmImportQueueDetails.UpdateInfoEventHandler updateInfoEventHandler = new FormOmImportQueueDetails.UpdateInfoEventHandler(OnConsumerInformationIsReady); 
				this.Invoke(updateInfoEventHandler, new object[]{info}); 
			} 
			else 
			{
				SetConsumerInfo( info);
			}
		}


		/// <summary>
		/// Same pattern, but the payload is an array of lines.
		/// </summary>
		private void OnProductInformationIsReady(string[] info)
		{
			if (InvokeRequired)
			{
				FormOmImportQueueDetails.UpdateProductInfoEventHandler updateInfoEventHandler = new FormOmImportQueueDetails.UpdateProductInfoEventHandler(OnProductInformationIsReady); 
				this.Invoke(updateInfoEventHandler, new object[]{info}); 
			} 
			else 
			{
				SetProductInfo( info);
			}
		}


		/// <summary>
		/// Same marshalling pattern as the vendor handler.
		/// </summary>
		private void OnErrorInformationIsReady(string info)
		{
			if (InvokeRequired)
			{
				FormOmImportQueueDetails.UpdateInfoEventHandler updateInfoEventHandler = new FormOmImportQueueDetails.UpdateInfoEventHandler(OnErrorInformationIsReady); 
				this.Invoke(updateInfoEventHandler, new object[]{info}); 
			} 
			else 
			{
				SetErrorInfo( info);
			}
		}


		/// <summary>
		/// Same pattern; the file list is passed to SetupThumbs on the UI thread.
		/// </summary>
		private void OnImageFilesAreReady(string[] images)
		{
			if (InvokeRequired)
			{
				FormOmImportQueueDetails.UpdateImageFilesEventHandler updateInfoEventHandler = new FormOmImportQueueDetails.UpdateImageFilesEventHandler(OnImageFilesAreReady); 
				this.Invoke(updateInfoEventHandler, new object[]{images}); 
			} 
			else 
			{
				SetupThumbs( images);
			}
		}

		public void KioskViewActivated()
		{
			this.MyController.EnteringForm( FormOmImportQueueDetails.ButtonsPanel);

			// Placeholders and hidden thumbnails are set before subscribing, so any result that
			// arrives overwrites the wait text.
			SetupInfo();

			MyController.VendorInformationIsReady += new FormOmImportQueueDetails.UpdateInfoEventHandler(OnVendorInformationIsReady);
			MyController.ConsumerInformationIsReady += new FormOmImportQueueDetails.UpdateInfoEventHandler(OnConsumerInformationIsReady);
			MyController.ProductInformationIsReady += new FormOmImportQueueDetails.UpdateProductInfoEventHandler(OnProductInformationIsReady);
			MyController.ErrorInformationIsReady += new FormOmImportQueueDetails.UpdateInfoEventHandler(OnErrorInformationIsReady);
			MyController.ImageFilesAreReady += new FormOmImportQueueDetails.UpdateImageFilesEventHandler(OnImageFilesAreReady);

			// Called only after all five handlers are attached.
			MyController.HookedUp();
		}

		#endregion
		#region Properties 


        #region IKioskActionSettings Members
        /// <summary>
        /// Shows the action button with the small Done graphic and Done text; pressing it runs
        /// HandleAction.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Common.SmallDone";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }
        #endregion

        #region IKioskNavigationSettings Members

        /// <summary>
        /// Previous and Start Over buttons are hidden; leaving goes through the action button or
        /// the timeout.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IKioskEventHandling Members

        public override void HandleAction()
        {
            AmDone();
        }

        /// <summary>
        /// Unhooks first for the same reason as AmDone, then returns to the start through the base
        /// class.
        /// </summary>
        public override void HandleTimeout()
        {
            unhook();
            base.HandleStartOver();
        }

        #endregion

        #region Base Controller Overrides
        /// <summary>
        /// No confirmation is asked before going back or starting over.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            return true;
        }

        protected override bool VerifyStartOver()
        {
            return true;
        }
        #endregion

        #region IKioskQueueManagerSettings Members

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IKioskVersionLabelSettings Members
        /// <summary>
        /// Virtual, so a derived form may show the version label.
        /// </summary>
        public virtual bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Example: "Acme,Main St,Springfield" becomes three lines in the label.
        /// </summary>
        private void SetVendorInfo(string str)
        {
            if (str == null || str.Length == 0)
            {
                _vendorInfo = "";
            }
            else
            {
                _vendorInfo = SplitInfo(str);
            }

            vendorInfoData.Text = _vendorInfo;
        }

        private void SetConsumerInfo(string str)
        {
            if (str == null || str.Length == 0)
            {
                _consumerInfo = "";
            }
            else
            {
                _consumerInfo = SplitInfo(str);
            }

            consumerInfoData.Text = _consumerInfo;
        }

        /// <summary>
        /// Unlike the other setters, a null or empty array leaves the previous text, such as the
        /// wait message, in place.
        /// </summary>
        private void SetProductInfo(string[] lines)
        {
            if (lines != null && lines.Length > 0)
            {
                productInfoData.Lines = lines;
            }
        }

        private void SetErrorInfo(string str)
        {
            if (str == null || str.Length == 0)
            {
                _errorInfo = "";
            }
            else
            {
                _errorInfo = SplitInfo(str);
            }

            errorInfoData.Text = _errorInfo;
        }

        /// <summary>
        /// Joins comma-separated items with "\n"; empty items are kept and spaces are not trimmed,
        /// so "a, b,,c" gives "a", " b", "" and "c" on four lines. Returns null for null or empty
        /// input, but its callers check for that first.
        /// </summary>
        private string SplitInfo(string info)
        {
            string newInfo = "";

            if (info == null || info.Length == 0)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            string[] strs = info.Split(',');
            for (int i = 0; i < strs.Length; ++i)
            {
                sb.Append(strs[i]);
                if (i+1 < strs.Length)
                {
                    sb.Append("\n");
                }
            }
            newInfo = sb.ToString();

            return newInfo;
        }


        /// <summary>
        /// Stores the list, then shows one slot per file up to MAX_IMAGES; extra files are ignored.
        /// </summary>
        private void SetupThumbs(string[] fileList)
        {
            _imageFileNameList = fileList;

            // Returns without touching the slots, so they stay as they were, hidden after
            // activation.
            if (_imageFileNameList == null || _imageFileNameList.Length < 1)
            {
                _logger.LogErr("FormOmImportQueueDetailsXL::SetupThumbs() - No thumbnail images found.");
                return;
            }

            try
            {
                FileImageSource imageSource = null;

                // All slots are hidden first, so with two files the third slot stays hidden.
                HideThumbs();

                for (int i = 0; i < MAX_IMAGES && i < _imageFileNameList.Length; ++i)
                {
                    imageSource = new FileImageSource();
                    imageSource.OriginalFileName = _imageFileNameList[i];

                    // The frame is shown before Render; if Render throws, this frame stays visible
                    // without its viewer and later slots are skipped.
                    _thumbBackGrounds[i].Show();
                    _thumbViewers[i].Render("FormOmImportQueueDetailsXL", imageSource, ImageSize.Thumb, null);
                    _thumbViewers[i].Show();
                }
            }
            catch (Exception e)
            {
                // Any error ends the loop and is only logged; slots already shown stay visible.
                _logger.LogErr("FormOmImportQueueDetailsXL::SetupThumbs() - Error while rendering image.  Exception: ", e.ToString());
            }

        }

        private void SetupInfo()
        {
            HideThumbs();
            // The wait text comes from the media text store by key.
            string pleaseWait = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
            vendorInfoData.Text = pleaseWait;
            consumerInfoData.Text = pleaseWait;
            productInfoData.Text = pleaseWait;
            errorInfoData.Text = pleaseWait;
        }

        /// <summary>
        /// Unhook runs first; if it throws, the event removals are skipped and the error is only
        /// logged.
        /// </summary>
        private void unhook()
        {
            try
            {
                this.MyController.Unhook();
                // A new delegate for the same method and target removes the earlier subscription,
                // since delegates compare by target and method.
                MyController.VendorInformationIsReady -= new FormOmImportQueueDetails.UpdateInfoEventHandler(OnVendorInformationIsReady);
                MyController.ConsumerInformationIsReady -= new FormOmImportQueueDetails.UpdateInfoEventHandler(OnConsumerInformationIsReady);
                MyController.ProductInformationIsReady -= new FormOmImportQueueDetails.UpdateProductInfoEventHandler(OnProductInformationIsReady);
                MyController.ErrorInformationIsReady -= new FormOmImportQueueDetails.UpdateInfoEventHandler(OnErrorInformationIsReady);
                MyController.ImageFilesAreReady -= new FormOmImportQueueDetails.UpdateImageFilesEventHandler(OnImageFilesAreReady);
            }
            catch (Exception e)
            {
                _logger.LogErr("FormOmImportQueueDetailsXL::unhook() - Error while unhooking event handlers.  Exception: ", e.ToString());
            }
            
        }

        /// <summary>
        /// Hides all slots regardless of how many files there are.
        /// </summary>
        private void HideThumbs()
        {
            for (int i = 0; i < MAX_IMAGES; ++i)
            {
                _thumbBackGrounds[i].Hide();
                _thumbViewers[i].Hide();
            }
        }

		#endregion
	}
}
