/*
 * Drives a kiosk setup screen for receipt barcode options, backed by a controller that owns the
 * settings. On activation the form pulls values from the controller. Each click pushes one value
 * back, and most handlers then call setBarcodeStateDependencies. That method re-reads the
 * controller and rebuilds the checked, enabled and visible state of the dependent controls, so the
 * controller's values win over the controls'. The save action validates both prefixes and stops on
 * failure, shows pricing warnings without stopping, then saves. PromptForVerify reports to the
 * base form whether there are pending changes.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.Views.Receipt
{
	public class FormReceiptBarcodeSetup : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Created in the constructor after InitializeComponent; handlers and HandleAction use it
		/// to log clicks, validation errors and pricing warnings.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		/// <summary>
		/// Master switch for barcode printing; setBarcodeStateDependencies uses its controller
		/// value to enable the format radios and the line item and order total toggles.
		/// </summary>
		private ImageToggleButton enableBarcodeBtn;
		private ImageToggleButton enableUPCABtn;
		private ImageToggleButton enableEAN13Btn;
		private ImageToggleButton enableCode128Btn;
		private ImageToggleButton enableLineItemBarcodeBtn;
		private ImageToggleButton enableOrderTotalBarcodeBtn;
		private TransparentLabel enableBarcodeLabel;
		private TransparentLabel BarcodeFormatLabel;
		private TransparentLabel BarcodeTypeLabel;
		private TransparentLabel enableUPCLabel;
		private TransparentLabel enableEAN13Label;
		private TransparentLabel enableCode128Label;
		private TransparentLabel enableLineItemBarcodeLabel;
		private TransparentLabel enableOrderTotalBarcodeLabel;
		private TransparentLabel code128RetailerPrefixLbl;
		private ImageButton keypadButton;
		/// <summary>
		/// Read-only in the designer, so this box and the ITF one change only through the keypad
		/// dialogs or when the form is activated.
		/// </summary>
		private TextBox code128RetailerPrefixText;
		private ImageBox horizRule1;
		private ImageBox horizRule2;
		private BorderPanel borderPanel1;
		private ImageButton keypadButtonITF;
		private TransparentLabel ITFRetailerPrefixLbl;
		private TextBox ITFRetailerPrefixText;
		private ImageToggleButton enableITFBtn;
		private TransparentLabel enableITFLabel;
		private TransparentLabel IncludeTaxesLabel;
		private ImageToggleButton IncludeTaxesButton;
		private ImageToggleButton BarcodeAPEXBtn;
		private TransparentLabel BarcodeAPEXLabel;
		private TransparentLabel enableExternalOrderReleaseLabel;
        private ImageToggleButton enableExternalOrderReleaseBtn;

		public FormReceiptBarcodeSetup(ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_logger = new LoggingHelper("FormReceiptBarcodeSetup");
		}

		/// <summary>
		/// Disposes the designer container only on explicit disposal, and calls the base
		/// implementation in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
		private void InitializeComponent()
		{
            this.borderPanel1 = new BorderPanel();
            this.enableBarcodeBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableUPCABtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableEAN13Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableCode128Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableLineItemBarcodeBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableOrderTotalBarcodeBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableBarcodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BarcodeFormatLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BarcodeTypeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableUPCLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableEAN13Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableCode128Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableLineItemBarcodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableOrderTotalBarcodeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.code128RetailerPrefixLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.keypadButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.code128RetailerPrefixText = new System.Windows.Forms.TextBox();
            this.horizRule1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.horizRule2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.keypadButtonITF = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ITFRetailerPrefixLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ITFRetailerPrefixText = new System.Windows.Forms.TextBox();
            this.enableITFBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.enableITFLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.IncludeTaxesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.IncludeTaxesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.BarcodeAPEXBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.BarcodeAPEXLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableExternalOrderReleaseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.enableExternalOrderReleaseBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.Panel";
            this.borderPanel1.Location = new System.Drawing.Point(0, 80);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(712, 671);
            this.borderPanel1.TabIndex = 7;
            // 
            // enableBarcodeBtn
            // 
            this.enableBarcodeBtn.Checked = false;
            this.enableBarcodeBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.enableBarcodeBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableBarcodeBtn.Hilighted = false;
            this.enableBarcodeBtn.IdentifierForControl = null;
            this.enableBarcodeBtn.Location = new System.Drawing.Point(41, 113);
            this.enableBarcodeBtn.Name = "enableBarcodeBtn";
            this.enableBarcodeBtn.Size = new System.Drawing.Size(55, 55);
            this.enableBarcodeBtn.StaticContentControl = true;
            this.enableBarcodeBtn.TabIndex = 0;
            this.enableBarcodeBtn.Text = null;
            this.enableBarcodeBtn.TextAlignLocked = false;
            this.enableBarcodeBtn.TextColorKey = null;
            this.enableBarcodeBtn.TextDatabaseKey = null;
            this.enableBarcodeBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableBarcodeBtn.TextMargin = 0;
            this.enableBarcodeBtn.TextOpacity = ((byte)(255));
            this.enableBarcodeBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableBarcodeBtn.TextUseParentText = false;
            this.enableBarcodeBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableBarcodeBtn.Click += new System.EventHandler(this.enableBarcodeBtn_Click);
            // 
            // enableUPCABtn
            // 
            this.enableUPCABtn.Checked = false;
            this.enableUPCABtn.DatabaseKey = "Common.Radio";
            this.enableUPCABtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableUPCABtn.Hilighted = false;
            this.enableUPCABtn.IdentifierForControl = null;
            this.enableUPCABtn.Location = new System.Drawing.Point(56, 224);
            this.enableUPCABtn.Name = "enableUPCABtn";
            this.enableUPCABtn.Size = new System.Drawing.Size(62, 62);
            this.enableUPCABtn.StaticContentControl = true;
            this.enableUPCABtn.TabIndex = 0;
            this.enableUPCABtn.Text = null;
            this.enableUPCABtn.TextAlignLocked = false;
            this.enableUPCABtn.TextColorKey = null;
            this.enableUPCABtn.TextDatabaseKey = null;
            this.enableUPCABtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableUPCABtn.TextMargin = 0;
            this.enableUPCABtn.TextOpacity = ((byte)(255));
            this.enableUPCABtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableUPCABtn.TextUseParentText = false;
            this.enableUPCABtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableUPCABtn.Click += new System.EventHandler(this.enableUPCABtn_Click);
            // 
            // enableEAN13Btn
            // 
            this.enableEAN13Btn.Checked = false;
            this.enableEAN13Btn.DatabaseKey = "Common.Radio";
            this.enableEAN13Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableEAN13Btn.Hilighted = false;
            this.enableEAN13Btn.IdentifierForControl = null;
            this.enableEAN13Btn.Location = new System.Drawing.Point(368, 224);
            this.enableEAN13Btn.Name = "enableEAN13Btn";
            this.enableEAN13Btn.Size = new System.Drawing.Size(62, 62);
            this.enableEAN13Btn.StaticContentControl = true;
            this.enableEAN13Btn.TabIndex = 0;
            this.enableEAN13Btn.Text = null;
            this.enableEAN13Btn.TextAlignLocked = false;
            this.enableEAN13Btn.TextColorKey = null;
            this.enableEAN13Btn.TextDatabaseKey = null;
            this.enableEAN13Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableEAN13Btn.TextMargin = 0;
            this.enableEAN13Btn.TextOpacity = ((byte)(255));
            this.enableEAN13Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableEAN13Btn.TextUseParentText = false;
            this.enableEAN13Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableEAN13Btn.Click += new System.EventHandler(this.enableEAN13Btn_Click);
            // 
            // enableCode128Btn
            // 
            this.enableCode128Btn.Checked = false;
            this.enableCode128Btn.DatabaseKey = "Common.Radio";
            this.enableCode128Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableCode128Btn.Hilighted = false;
            this.enableCode128Btn.IdentifierForControl = null;
            this.enableCode128Btn.Location = new System.Drawing.Point(56, 304);
            this.enableCode128Btn.Name = "enableCode128Btn";
            this.enableCode128Btn.Size = new System.Drawing.Size(62, 62);
            this.enableCode128Btn.StaticContentControl = true;
            this.enableCode128Btn.TabIndex = 0;
            this.enableCode128Btn.Text = null;
            this.enableCode128Btn.TextAlignLocked = false;
            this.enableCode128Btn.TextColorKey = null;
            this.enableCode128Btn.TextDatabaseKey = null;
            this.enableCode128Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableCode128Btn.TextMargin = 0;
            this.enableCode128Btn.TextOpacity = ((byte)(255));
            this.enableCode128Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableCode128Btn.TextUseParentText = false;
            this.enableCode128Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableCode128Btn.Click += new System.EventHandler(this.enableCode128Btn_Click);
            // 
            // enableLineItemBarcodeBtn
            // 
            this.enableLineItemBarcodeBtn.Checked = false;
            this.enableLineItemBarcodeBtn.DatabaseKey = "Common.Radio";
            this.enableLineItemBarcodeBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableLineItemBarcodeBtn.Hilighted = false;
            this.enableLineItemBarcodeBtn.IdentifierForControl = null;
            this.enableLineItemBarcodeBtn.Location = new System.Drawing.Point(64, 528);
            this.enableLineItemBarcodeBtn.Name = "enableLineItemBarcodeBtn";
            this.enableLineItemBarcodeBtn.Size = new System.Drawing.Size(62, 62);
            this.enableLineItemBarcodeBtn.StaticContentControl = true;
            this.enableLineItemBarcodeBtn.TabIndex = 0;
            this.enableLineItemBarcodeBtn.Text = null;
            this.enableLineItemBarcodeBtn.TextAlignLocked = false;
            this.enableLineItemBarcodeBtn.TextColorKey = null;
            this.enableLineItemBarcodeBtn.TextDatabaseKey = null;
            this.enableLineItemBarcodeBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableLineItemBarcodeBtn.TextMargin = 0;
            this.enableLineItemBarcodeBtn.TextOpacity = ((byte)(255));
            this.enableLineItemBarcodeBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableLineItemBarcodeBtn.TextUseParentText = false;
            this.enableLineItemBarcodeBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableLineItemBarcodeBtn.Click += new System.EventHandler(this.enableLineItemBarcodeBtn_Click);
            // 
            // enableOrderTotalBarcodeBtn
            // 
            this.enableOrderTotalBarcodeBtn.Checked = false;
            this.enableOrderTotalBarcodeBtn.DatabaseKey = "Common.Radio";
            this.enableOrderTotalBarcodeBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableOrderTotalBarcodeBtn.Hilighted = false;
            this.enableOrderTotalBarcodeBtn.IdentifierForControl = null;
            this.enableOrderTotalBarcodeBtn.Location = new System.Drawing.Point(385, 528);
            this.enableOrderTotalBarcodeBtn.Name = "enableOrderTotalBarcodeBtn";
            this.enableOrderTotalBarcodeBtn.Size = new System.Drawing.Size(62, 62);
            this.enableOrderTotalBarcodeBtn.StaticContentControl = true;
            this.enableOrderTotalBarcodeBtn.TabIndex = 0;
            this.enableOrderTotalBarcodeBtn.Text = null;
            this.enableOrderTotalBarcodeBtn.TextAlignLocked = false;
            this.enableOrderTotalBarcodeBtn.TextColorKey = null;
            this.enableOrderTotalBarcodeBtn.TextDatabaseKey = null;
            this.enableOrderTotalBarcodeBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableOrderTotalBarcodeBtn.TextMargin = 0;
            this.enableOrderTotalBarcodeBtn.TextOpacity = ((byte)(255));
            this.enableOrderTotalBarcodeBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableOrderTotalBarcodeBtn.TextUseParentText = false;
            this.enableOrderTotalBarcodeBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableOrderTotalBarcodeBtn.Click += new System.EventHandler(this.enableOrderTotalBarcodeBtn_Click);
            // 
            // enableBarcodeLabel
            // 
            this.enableBarcodeLabel.DatabaseKey = "FormReceiptBarcodeSetup.EnableBarcodeLabel";
            this.enableBarcodeLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableBarcodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableBarcodeLabel.ForeColor = System.Drawing.Color.White;
            this.enableBarcodeLabel.IdentifierForControl = null;
            this.enableBarcodeLabel.Location = new System.Drawing.Point(102, 118);
            this.enableBarcodeLabel.Name = "enableBarcodeLabel";
            this.enableBarcodeLabel.Size = new System.Drawing.Size(559, 46);
            this.enableBarcodeLabel.StaticContentControl = true;
            this.enableBarcodeLabel.TabIndex = 0;
            this.enableBarcodeLabel.Text = "enableBarcodeLabel";
            this.enableBarcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableBarcodeLabel.TextAlignLocked = false;
            this.enableBarcodeLabel.TextColorKey = null;
            this.enableBarcodeLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.EnableBarcodeLabel";
            this.enableBarcodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableBarcodeLabel.TextMargin = 0;
            this.enableBarcodeLabel.TextOpacity = ((byte)(255));
            this.enableBarcodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableBarcodeLabel.TextUseParentText = true;
            this.enableBarcodeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BarcodeFormatLabel
            // 
            this.BarcodeFormatLabel.DatabaseKey = "FormReceiptBarcodeSetup.BarcodeFormatLabel";
            this.BarcodeFormatLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.BarcodeFormatLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.BarcodeFormatLabel.ForeColor = System.Drawing.Color.White;
            this.BarcodeFormatLabel.IdentifierForControl = null;
            this.BarcodeFormatLabel.Location = new System.Drawing.Point(46, 192);
            this.BarcodeFormatLabel.Name = "BarcodeFormatLabel";
            this.BarcodeFormatLabel.Size = new System.Drawing.Size(615, 22);
            this.BarcodeFormatLabel.StaticContentControl = true;
            this.BarcodeFormatLabel.TabIndex = 0;
            this.BarcodeFormatLabel.Text = "BarcodeFormatLabel";
            this.BarcodeFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BarcodeFormatLabel.TextAlignLocked = false;
            this.BarcodeFormatLabel.TextColorKey = null;
            this.BarcodeFormatLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.BarcodeFormatLabel";
            this.BarcodeFormatLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.BarcodeFormatLabel.TextMargin = 0;
            this.BarcodeFormatLabel.TextOpacity = ((byte)(255));
            this.BarcodeFormatLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BarcodeFormatLabel.TextUseParentText = true;
            this.BarcodeFormatLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BarcodeTypeLabel
            // 
            this.BarcodeTypeLabel.DatabaseKey = "FormReceiptBarcodeSetup.BarcodeTypeLabel";
            this.BarcodeTypeLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.BarcodeTypeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.BarcodeTypeLabel.ForeColor = System.Drawing.Color.White;
            this.BarcodeTypeLabel.IdentifierForControl = null;
            this.BarcodeTypeLabel.Location = new System.Drawing.Point(48, 496);
            this.BarcodeTypeLabel.Name = "BarcodeTypeLabel";
            this.BarcodeTypeLabel.Size = new System.Drawing.Size(311, 24);
            this.BarcodeTypeLabel.StaticContentControl = true;
            this.BarcodeTypeLabel.TabIndex = 0;
            this.BarcodeTypeLabel.Text = "BarcodeTypeLabel";
            this.BarcodeTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BarcodeTypeLabel.TextAlignLocked = false;
            this.BarcodeTypeLabel.TextColorKey = null;
            this.BarcodeTypeLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.BarcodeTypeLabel";
            this.BarcodeTypeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.BarcodeTypeLabel.TextMargin = 0;
            this.BarcodeTypeLabel.TextOpacity = ((byte)(255));
            this.BarcodeTypeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BarcodeTypeLabel.TextUseParentText = true;
            this.BarcodeTypeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableUPCLabel
            // 
            this.enableUPCLabel.DatabaseKey = "FormReceiptBarcodeSetup.enableUPCLabel";
            this.enableUPCLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableUPCLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableUPCLabel.ForeColor = System.Drawing.Color.White;
            this.enableUPCLabel.IdentifierForControl = null;
            this.enableUPCLabel.Location = new System.Drawing.Point(120, 232);
            this.enableUPCLabel.Name = "enableUPCLabel";
            this.enableUPCLabel.Size = new System.Drawing.Size(222, 46);
            this.enableUPCLabel.StaticContentControl = true;
            this.enableUPCLabel.TabIndex = 0;
            this.enableUPCLabel.Text = "enableUPCLabel";
            this.enableUPCLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableUPCLabel.TextAlignLocked = false;
            this.enableUPCLabel.TextColorKey = null;
            this.enableUPCLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.enableUPCLabel";
            this.enableUPCLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableUPCLabel.TextMargin = 0;
            this.enableUPCLabel.TextOpacity = ((byte)(255));
            this.enableUPCLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableUPCLabel.TextUseParentText = true;
            this.enableUPCLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableEAN13Label
            // 
            this.enableEAN13Label.DatabaseKey = "FormReceiptBarcodeSetup.enableEAN13Label";
            this.enableEAN13Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableEAN13Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableEAN13Label.ForeColor = System.Drawing.Color.White;
            this.enableEAN13Label.IdentifierForControl = null;
            this.enableEAN13Label.Location = new System.Drawing.Point(432, 232);
            this.enableEAN13Label.Name = "enableEAN13Label";
            this.enableEAN13Label.Size = new System.Drawing.Size(222, 46);
            this.enableEAN13Label.StaticContentControl = true;
            this.enableEAN13Label.TabIndex = 0;
            this.enableEAN13Label.Text = "enableEAN13Label";
            this.enableEAN13Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableEAN13Label.TextAlignLocked = false;
            this.enableEAN13Label.TextColorKey = null;
            this.enableEAN13Label.TextDatabaseKey = "FormReceiptBarcodeSetup.enableEAN13Label";
            this.enableEAN13Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableEAN13Label.TextMargin = 0;
            this.enableEAN13Label.TextOpacity = ((byte)(255));
            this.enableEAN13Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableEAN13Label.TextUseParentText = true;
            this.enableEAN13Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableCode128Label
            // 
            this.enableCode128Label.DatabaseKey = "FormReceiptBarcodeSetup.enableCode128Label";
            this.enableCode128Label.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableCode128Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableCode128Label.ForeColor = System.Drawing.Color.White;
            this.enableCode128Label.IdentifierForControl = null;
            this.enableCode128Label.Location = new System.Drawing.Point(120, 312);
            this.enableCode128Label.Name = "enableCode128Label";
            this.enableCode128Label.Size = new System.Drawing.Size(222, 46);
            this.enableCode128Label.StaticContentControl = true;
            this.enableCode128Label.TabIndex = 0;
            this.enableCode128Label.Text = "enableCode128Label";
            this.enableCode128Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableCode128Label.TextAlignLocked = false;
            this.enableCode128Label.TextColorKey = null;
            this.enableCode128Label.TextDatabaseKey = "FormReceiptBarcodeSetup.enableCode128Label";
            this.enableCode128Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableCode128Label.TextMargin = 0;
            this.enableCode128Label.TextOpacity = ((byte)(255));
            this.enableCode128Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableCode128Label.TextUseParentText = true;
            this.enableCode128Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableLineItemBarcodeLabel
            // 
            this.enableLineItemBarcodeLabel.DatabaseKey = "FormReceiptBarcodeSetup.enableLineItemBarcodeLabel";
            this.enableLineItemBarcodeLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableLineItemBarcodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableLineItemBarcodeLabel.ForeColor = System.Drawing.Color.White;
            this.enableLineItemBarcodeLabel.IdentifierForControl = null;
            this.enableLineItemBarcodeLabel.Location = new System.Drawing.Point(132, 536);
            this.enableLineItemBarcodeLabel.Name = "enableLineItemBarcodeLabel";
            this.enableLineItemBarcodeLabel.Size = new System.Drawing.Size(242, 46);
            this.enableLineItemBarcodeLabel.StaticContentControl = true;
            this.enableLineItemBarcodeLabel.TabIndex = 0;
            this.enableLineItemBarcodeLabel.Text = "enableLineItemBarcodeLabel";
            this.enableLineItemBarcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableLineItemBarcodeLabel.TextAlignLocked = false;
            this.enableLineItemBarcodeLabel.TextColorKey = null;
            this.enableLineItemBarcodeLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.enableLineItemBarcodeLabel";
            this.enableLineItemBarcodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableLineItemBarcodeLabel.TextMargin = 0;
            this.enableLineItemBarcodeLabel.TextOpacity = ((byte)(255));
            this.enableLineItemBarcodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableLineItemBarcodeLabel.TextUseParentText = true;
            this.enableLineItemBarcodeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableOrderTotalBarcodeLabel
            // 
            this.enableOrderTotalBarcodeLabel.DatabaseKey = "FormReceiptBarcodeSetup.enableOrderTotalBarcodeLabel";
            this.enableOrderTotalBarcodeLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableOrderTotalBarcodeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableOrderTotalBarcodeLabel.ForeColor = System.Drawing.Color.White;
            this.enableOrderTotalBarcodeLabel.IdentifierForControl = null;
            this.enableOrderTotalBarcodeLabel.Location = new System.Drawing.Point(465, 536);
            this.enableOrderTotalBarcodeLabel.Name = "enableOrderTotalBarcodeLabel";
            this.enableOrderTotalBarcodeLabel.Size = new System.Drawing.Size(217, 46);
            this.enableOrderTotalBarcodeLabel.StaticContentControl = true;
            this.enableOrderTotalBarcodeLabel.TabIndex = 0;
            this.enableOrderTotalBarcodeLabel.Text = "enableOrderTotalBarcodeLabel";
            this.enableOrderTotalBarcodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableOrderTotalBarcodeLabel.TextAlignLocked = false;
            this.enableOrderTotalBarcodeLabel.TextColorKey = null;
            this.enableOrderTotalBarcodeLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.enableOrderTotalBarcodeLabel";
            this.enableOrderTotalBarcodeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableOrderTotalBarcodeLabel.TextMargin = 0;
            this.enableOrderTotalBarcodeLabel.TextOpacity = ((byte)(255));
            this.enableOrderTotalBarcodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableOrderTotalBarcodeLabel.TextUseParentText = true;
            this.enableOrderTotalBarcodeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // code128RetailerPrefixLbl
            // 
            this.code128RetailerPrefixLbl.DatabaseKey = "FormReceiptBarcodeSetup.code128RetailerPrefixLbl";
            this.code128RetailerPrefixLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.code128RetailerPrefixLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.code128RetailerPrefixLbl.ForeColor = System.Drawing.Color.White;
            this.code128RetailerPrefixLbl.IdentifierForControl = null;
            this.code128RetailerPrefixLbl.Location = new System.Drawing.Point(112, 352);
            this.code128RetailerPrefixLbl.Name = "code128RetailerPrefixLbl";
            this.code128RetailerPrefixLbl.Size = new System.Drawing.Size(222, 46);
            this.code128RetailerPrefixLbl.StaticContentControl = true;
            this.code128RetailerPrefixLbl.TabIndex = 0;
            this.code128RetailerPrefixLbl.Text = "code128RetailerPrefixLbl";
            this.code128RetailerPrefixLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.code128RetailerPrefixLbl.TextAlignLocked = false;
            this.code128RetailerPrefixLbl.TextColorKey = null;
            this.code128RetailerPrefixLbl.TextDatabaseKey = "FormReceiptBarcodeSetup.code128RetailerPrefixLbl";
            this.code128RetailerPrefixLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.code128RetailerPrefixLbl.TextMargin = 0;
            this.code128RetailerPrefixLbl.TextOpacity = ((byte)(255));
            this.code128RetailerPrefixLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.code128RetailerPrefixLbl.TextUseParentText = true;
            this.code128RetailerPrefixLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // keypadButton
            // 
            this.keypadButton.DatabaseKey = "Keypad.Button";
            this.keypadButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keypad;
            this.keypadButton.Hilighted = false;
            this.keypadButton.IdentifierForControl = null;
            this.keypadButton.Location = new System.Drawing.Point(280, 392);
            this.keypadButton.Name = "keypadButton";
            this.keypadButton.Size = new System.Drawing.Size(79, 79);
            this.keypadButton.StaticContentControl = true;
            this.keypadButton.TabIndex = 5;
            this.keypadButton.TabStop = false;
            this.keypadButton.Text = null;
            this.keypadButton.TextAlignLocked = false;
            this.keypadButton.TextColorKey = null;
            this.keypadButton.TextDatabaseKey = null;
            this.keypadButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keypad;
            this.keypadButton.TextMargin = 0;
            this.keypadButton.TextOpacity = ((byte)(255));
            this.keypadButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keypadButton.TextUseParentText = false;
            this.keypadButton.Trimming = System.Drawing.StringTrimming.Word;
            this.keypadButton.Click += new System.EventHandler(this.keypadButton_Click);
            // 
            // code128RetailerPrefixText
            // 
            this.code128RetailerPrefixText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.code128RetailerPrefixText.Location = new System.Drawing.Point(112, 400);
            this.code128RetailerPrefixText.Name = "code128RetailerPrefixText";
            this.code128RetailerPrefixText.ReadOnly = true;
            this.code128RetailerPrefixText.Size = new System.Drawing.Size(136, 27);
            this.code128RetailerPrefixText.TabIndex = 0;
            this.code128RetailerPrefixText.Text = "code128RetailerPrefixText";
            this.code128RetailerPrefixText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // horizRule1
            // 
            this.horizRule1.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule1.Location = new System.Drawing.Point(33, 180);
            this.horizRule1.Name = "horizRule1";
            this.horizRule1.Size = new System.Drawing.Size(649, 3);
            this.horizRule1.TabIndex = 0;
            this.horizRule1.TabStop = false;
            // 
            // horizRule2
            // 
            this.horizRule2.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule2.Location = new System.Drawing.Point(32, 480);
            this.horizRule2.Name = "horizRule2";
            this.horizRule2.Size = new System.Drawing.Size(649, 3);
            this.horizRule2.TabIndex = 0;
            this.horizRule2.TabStop = false;
            // 
            // keypadButtonITF
            // 
            this.keypadButtonITF.DatabaseKey = "Keypad.Button";
            this.keypadButtonITF.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keypad;
            this.keypadButtonITF.Hilighted = false;
            this.keypadButtonITF.IdentifierForControl = null;
            this.keypadButtonITF.Location = new System.Drawing.Point(592, 392);
            this.keypadButtonITF.Name = "keypadButtonITF";
            this.keypadButtonITF.Size = new System.Drawing.Size(79, 77);
            this.keypadButtonITF.StaticContentControl = true;
            this.keypadButtonITF.TabIndex = 17;
            this.keypadButtonITF.TabStop = false;
            this.keypadButtonITF.Text = null;
            this.keypadButtonITF.TextAlignLocked = false;
            this.keypadButtonITF.TextColorKey = null;
            this.keypadButtonITF.TextDatabaseKey = null;
            this.keypadButtonITF.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keypad;
            this.keypadButtonITF.TextMargin = 0;
            this.keypadButtonITF.TextOpacity = ((byte)(255));
            this.keypadButtonITF.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keypadButtonITF.TextUseParentText = false;
            this.keypadButtonITF.Trimming = System.Drawing.StringTrimming.Word;
            this.keypadButtonITF.Click += new System.EventHandler(this.keypadButtonITF_Click);
            // 
            // ITFRetailerPrefixLbl
            // 
            this.ITFRetailerPrefixLbl.DatabaseKey = "FormReceiptBarcodeSetup.ITFRetailerPrefixLbl";
            this.ITFRetailerPrefixLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ITFRetailerPrefixLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.ITFRetailerPrefixLbl.ForeColor = System.Drawing.Color.White;
            this.ITFRetailerPrefixLbl.IdentifierForControl = null;
            this.ITFRetailerPrefixLbl.Location = new System.Drawing.Point(424, 352);
            this.ITFRetailerPrefixLbl.Name = "ITFRetailerPrefixLbl";
            this.ITFRetailerPrefixLbl.Size = new System.Drawing.Size(222, 46);
            this.ITFRetailerPrefixLbl.StaticContentControl = true;
            this.ITFRetailerPrefixLbl.TabIndex = 16;
            this.ITFRetailerPrefixLbl.Text = "transparentLabel2";
            this.ITFRetailerPrefixLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ITFRetailerPrefixLbl.TextAlignLocked = false;
            this.ITFRetailerPrefixLbl.TextColorKey = null;
            this.ITFRetailerPrefixLbl.TextDatabaseKey = "FormReceiptBarcodeSetup.ITFRetailerPrefixLbl";
            this.ITFRetailerPrefixLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.ITFRetailerPrefixLbl.TextMargin = 0;
            this.ITFRetailerPrefixLbl.TextOpacity = ((byte)(255));
            this.ITFRetailerPrefixLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ITFRetailerPrefixLbl.TextUseParentText = true;
            this.ITFRetailerPrefixLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ITFRetailerPrefixText
            // 
            this.ITFRetailerPrefixText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ITFRetailerPrefixText.Location = new System.Drawing.Point(424, 400);
            this.ITFRetailerPrefixText.Name = "ITFRetailerPrefixText";
            this.ITFRetailerPrefixText.ReadOnly = true;
            this.ITFRetailerPrefixText.Size = new System.Drawing.Size(136, 27);
            this.ITFRetailerPrefixText.TabIndex = 15;
            this.ITFRetailerPrefixText.Text = "ITFRetailerPrefixText";
            this.ITFRetailerPrefixText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // enableITFBtn
            // 
            this.enableITFBtn.Checked = false;
            this.enableITFBtn.DatabaseKey = "Common.Radio";
            this.enableITFBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableITFBtn.Hilighted = false;
            this.enableITFBtn.IdentifierForControl = null;
            this.enableITFBtn.Location = new System.Drawing.Point(368, 304);
            this.enableITFBtn.Name = "enableITFBtn";
            this.enableITFBtn.Size = new System.Drawing.Size(62, 62);
            this.enableITFBtn.StaticContentControl = true;
            this.enableITFBtn.TabIndex = 14;
            this.enableITFBtn.Text = null;
            this.enableITFBtn.TextAlignLocked = false;
            this.enableITFBtn.TextColorKey = null;
            this.enableITFBtn.TextDatabaseKey = null;
            this.enableITFBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableITFBtn.TextMargin = 0;
            this.enableITFBtn.TextOpacity = ((byte)(255));
            this.enableITFBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableITFBtn.TextUseParentText = false;
            this.enableITFBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableITFBtn.Click += new System.EventHandler(this.enableITFBtn_Click);
            // 
            // enableITFLabel
            // 
            this.enableITFLabel.DatabaseKey = "FormReceiptBarcodeSetup.enableITFLabel";
            this.enableITFLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableITFLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableITFLabel.ForeColor = System.Drawing.Color.White;
            this.enableITFLabel.IdentifierForControl = null;
            this.enableITFLabel.Location = new System.Drawing.Point(432, 312);
            this.enableITFLabel.Name = "enableITFLabel";
            this.enableITFLabel.Size = new System.Drawing.Size(222, 46);
            this.enableITFLabel.StaticContentControl = true;
            this.enableITFLabel.TabIndex = 13;
            this.enableITFLabel.Text = "enableEAN13Label";
            this.enableITFLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableITFLabel.TextAlignLocked = false;
            this.enableITFLabel.TextColorKey = null;
            this.enableITFLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.enableITFLabel";
            this.enableITFLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableITFLabel.TextMargin = 0;
            this.enableITFLabel.TextOpacity = ((byte)(255));
            this.enableITFLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableITFLabel.TextUseParentText = true;
            this.enableITFLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // IncludeTaxesLabel
            // 
            this.IncludeTaxesLabel.DatabaseKey = "FormReceiptBarcodeSetup.IncludeTaxes";
            this.IncludeTaxesLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.IncludeTaxesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.IncludeTaxesLabel.ForeColor = System.Drawing.Color.White;
            this.IncludeTaxesLabel.IdentifierForControl = null;
            this.IncludeTaxesLabel.Location = new System.Drawing.Point(491, 596);
            this.IncludeTaxesLabel.Name = "IncludeTaxesLabel";
            this.IncludeTaxesLabel.Size = new System.Drawing.Size(191, 55);
            this.IncludeTaxesLabel.StaticContentControl = true;
            this.IncludeTaxesLabel.TabIndex = 19;
            this.IncludeTaxesLabel.Text = "Include Taxes In Barcode";
            this.IncludeTaxesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.IncludeTaxesLabel.TextAlignLocked = false;
            this.IncludeTaxesLabel.TextColorKey = null;
            this.IncludeTaxesLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.IncludeTaxes";
            this.IncludeTaxesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.IncludeTaxesLabel.TextMargin = 0;
            this.IncludeTaxesLabel.TextOpacity = ((byte)(255));
            this.IncludeTaxesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IncludeTaxesLabel.TextUseParentText = true;
            this.IncludeTaxesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // IncludeTaxesButton
            // 
            this.IncludeTaxesButton.Checked = false;
            this.IncludeTaxesButton.DatabaseKey = "Setup.CheckboxSmall";
            this.IncludeTaxesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.IncludeTaxesButton.Hilighted = false;
            this.IncludeTaxesButton.IdentifierForControl = null;
            this.IncludeTaxesButton.Location = new System.Drawing.Point(428, 596);
            this.IncludeTaxesButton.Name = "IncludeTaxesButton";
            this.IncludeTaxesButton.Size = new System.Drawing.Size(56, 55);
            this.IncludeTaxesButton.StaticContentControl = true;
            this.IncludeTaxesButton.TabIndex = 18;
            this.IncludeTaxesButton.Text = null;
            this.IncludeTaxesButton.TextAlignLocked = false;
            this.IncludeTaxesButton.TextColorKey = null;
            this.IncludeTaxesButton.TextDatabaseKey = null;
            this.IncludeTaxesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.IncludeTaxesButton.TextMargin = 0;
            this.IncludeTaxesButton.TextOpacity = ((byte)(255));
            this.IncludeTaxesButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IncludeTaxesButton.TextUseParentText = false;
            this.IncludeTaxesButton.Trimming = System.Drawing.StringTrimming.Word;
            this.IncludeTaxesButton.Click += new System.EventHandler(this.IncludeTaxesButton_Click);
            // 
            // BarcodeAPEXBtn
            // 
            this.BarcodeAPEXBtn.Checked = false;
            this.BarcodeAPEXBtn.DatabaseKey = "Setup.CheckboxSmall";
            this.BarcodeAPEXBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keypad;
            this.BarcodeAPEXBtn.Hilighted = false;
            this.BarcodeAPEXBtn.IdentifierForControl = null;
            this.BarcodeAPEXBtn.Location = new System.Drawing.Point(94, 596);
            this.BarcodeAPEXBtn.Name = "BarcodeAPEXBtn";
            this.BarcodeAPEXBtn.Size = new System.Drawing.Size(56, 55);
            this.BarcodeAPEXBtn.StaticContentControl = true;
            this.BarcodeAPEXBtn.TabIndex = 20;
            this.BarcodeAPEXBtn.Text = "imageToggleButton1";
            this.BarcodeAPEXBtn.TextAlignLocked = false;
            this.BarcodeAPEXBtn.TextColorKey = null;
            this.BarcodeAPEXBtn.TextDatabaseKey = null;
            this.BarcodeAPEXBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keypad;
            this.BarcodeAPEXBtn.TextMargin = 0;
            this.BarcodeAPEXBtn.TextOpacity = ((byte)(255));
            this.BarcodeAPEXBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BarcodeAPEXBtn.TextUseParentText = false;
            this.BarcodeAPEXBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.BarcodeAPEXBtn.UseVisualStyleBackColor = true;
            this.BarcodeAPEXBtn.Click += new System.EventHandler(this.BarcodeAPEXBtn_Click);
            // 
            // BarcodeAPEXLabel
            // 
            this.BarcodeAPEXLabel.DatabaseKey = "Barcode.APEXBarcode";
            this.BarcodeAPEXLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.BarcodeAPEXLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.BarcodeAPEXLabel.ForeColor = System.Drawing.Color.White;
            this.BarcodeAPEXLabel.IdentifierForControl = null;
            this.BarcodeAPEXLabel.Location = new System.Drawing.Point(168, 596);
            this.BarcodeAPEXLabel.Name = "BarcodeAPEXLabel";
            this.BarcodeAPEXLabel.Size = new System.Drawing.Size(206, 55);
            this.BarcodeAPEXLabel.StaticContentControl = true;
            this.BarcodeAPEXLabel.TabIndex = 21;
            this.BarcodeAPEXLabel.Text = "transparentLabel1";
            this.BarcodeAPEXLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BarcodeAPEXLabel.TextAlignLocked = false;
            this.BarcodeAPEXLabel.TextColorKey = null;
            this.BarcodeAPEXLabel.TextDatabaseKey = "Barcode.APEXBarcode";
            this.BarcodeAPEXLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.BarcodeAPEXLabel.TextMargin = 0;
            this.BarcodeAPEXLabel.TextOpacity = ((byte)(255));
            this.BarcodeAPEXLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BarcodeAPEXLabel.TextUseParentText = true;
            this.BarcodeAPEXLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // enableExternalOrderReleaseLabel
            // 
            this.enableExternalOrderReleaseLabel.DatabaseKey = "FormReceiptBarcodeSetup.enableExternalOrderReleaseLabel";
            this.enableExternalOrderReleaseLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.enableExternalOrderReleaseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableExternalOrderReleaseLabel.ForeColor = System.Drawing.Color.White;
            this.enableExternalOrderReleaseLabel.IdentifierForControl = null;
            this.enableExternalOrderReleaseLabel.Location = new System.Drawing.Point(465, 679);
            this.enableExternalOrderReleaseLabel.Name = "enableExternalOrderReleaseLabel";
            this.enableExternalOrderReleaseLabel.Size = new System.Drawing.Size(217, 46);
            this.enableExternalOrderReleaseLabel.StaticContentControl = true;
            this.enableExternalOrderReleaseLabel.TabIndex = 23;
            this.enableExternalOrderReleaseLabel.Text = "transparentLabel1";
            this.enableExternalOrderReleaseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enableExternalOrderReleaseLabel.TextAlignLocked = false;
            this.enableExternalOrderReleaseLabel.TextColorKey = null;
            this.enableExternalOrderReleaseLabel.TextDatabaseKey = "FormReceiptBarcodeSetup.enableExternalOrderReleaseLabel";
            this.enableExternalOrderReleaseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading3;
            this.enableExternalOrderReleaseLabel.TextMargin = 0;
            this.enableExternalOrderReleaseLabel.TextOpacity = ((byte)(255));
            this.enableExternalOrderReleaseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableExternalOrderReleaseLabel.TextUseParentText = true;
            this.enableExternalOrderReleaseLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.enableExternalOrderReleaseLabel.Visible = false;
            // 
            // enableExternalOrderReleaseBtn
            // 
            this.enableExternalOrderReleaseBtn.Checked = false;
            this.enableExternalOrderReleaseBtn.DatabaseKey = "Common.Radio";
            this.enableExternalOrderReleaseBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableExternalOrderReleaseBtn.Hilighted = false;
            this.enableExternalOrderReleaseBtn.IdentifierForControl = null;
            this.enableExternalOrderReleaseBtn.Location = new System.Drawing.Point(385, 671);
            this.enableExternalOrderReleaseBtn.Name = "enableExternalOrderReleaseBtn";
            this.enableExternalOrderReleaseBtn.Size = new System.Drawing.Size(62, 62);
            this.enableExternalOrderReleaseBtn.StaticContentControl = true;
            this.enableExternalOrderReleaseBtn.TabIndex = 22;
            this.enableExternalOrderReleaseBtn.Text = null;
            this.enableExternalOrderReleaseBtn.TextAlignLocked = false;
            this.enableExternalOrderReleaseBtn.TextColorKey = null;
            this.enableExternalOrderReleaseBtn.TextDatabaseKey = null;
            this.enableExternalOrderReleaseBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.enableExternalOrderReleaseBtn.TextMargin = 0;
            this.enableExternalOrderReleaseBtn.TextOpacity = ((byte)(255));
            this.enableExternalOrderReleaseBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enableExternalOrderReleaseBtn.TextUseParentText = false;
            this.enableExternalOrderReleaseBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.enableExternalOrderReleaseBtn.Visible = false;
            this.enableExternalOrderReleaseBtn.Click += new System.EventHandler(this.enableExternalOrderReleaseBtn_Click);
            // 
            // FormReceiptBarcodeSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.enableExternalOrderReleaseLabel);
            this.Controls.Add(this.enableExternalOrderReleaseBtn);
            this.Controls.Add(this.BarcodeAPEXLabel);
            this.Controls.Add(this.BarcodeAPEXBtn);
            this.Controls.Add(this.IncludeTaxesLabel);
            this.Controls.Add(this.IncludeTaxesButton);
            this.Controls.Add(this.enableITFBtn);
            this.Controls.Add(this.keypadButtonITF);
            this.Controls.Add(this.ITFRetailerPrefixLbl);
            this.Controls.Add(this.ITFRetailerPrefixText);
            this.Controls.Add(this.enableITFLabel);
            this.Controls.Add(this.code128RetailerPrefixText);
            this.Controls.Add(this.keypadButton);
            this.Controls.Add(this.code128RetailerPrefixLbl);
            this.Controls.Add(this.enableOrderTotalBarcodeLabel);
            this.Controls.Add(this.enableLineItemBarcodeLabel);
            this.Controls.Add(this.enableCode128Label);
            this.Controls.Add(this.enableEAN13Label);
            this.Controls.Add(this.enableUPCLabel);
            this.Controls.Add(this.BarcodeTypeLabel);
            this.Controls.Add(this.BarcodeFormatLabel);
            this.Controls.Add(this.enableBarcodeLabel);
            this.Controls.Add(this.enableOrderTotalBarcodeBtn);
            this.Controls.Add(this.enableLineItemBarcodeBtn);
            this.Controls.Add(this.enableCode128Btn);
            this.Controls.Add(this.enableEAN13Btn);
            this.Controls.Add(this.enableUPCABtn);
            this.Controls.Add(this.enableBarcodeBtn);
            this.Controls.Add(this.horizRule2);
            this.Controls.Add(this.horizRule1);
            this.Controls.Add(this.borderPanel1);
            this.MessageTextKey = "FormReceiptBarcodeSetup.Message";
            this.Name = "FormReceiptBarcodeSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptBarcodeSetup";
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.horizRule1, 0);
            this.Controls.SetChildIndex(this.horizRule2, 0);
            this.Controls.SetChildIndex(this.enableBarcodeBtn, 0);
            this.Controls.SetChildIndex(this.enableUPCABtn, 0);
            this.Controls.SetChildIndex(this.enableEAN13Btn, 0);
            this.Controls.SetChildIndex(this.enableCode128Btn, 0);
            this.Controls.SetChildIndex(this.enableLineItemBarcodeBtn, 0);
            this.Controls.SetChildIndex(this.enableOrderTotalBarcodeBtn, 0);
            this.Controls.SetChildIndex(this.enableBarcodeLabel, 0);
            this.Controls.SetChildIndex(this.BarcodeFormatLabel, 0);
            this.Controls.SetChildIndex(this.BarcodeTypeLabel, 0);
            this.Controls.SetChildIndex(this.enableUPCLabel, 0);
            this.Controls.SetChildIndex(this.enableEAN13Label, 0);
            this.Controls.SetChildIndex(this.enableCode128Label, 0);
            this.Controls.SetChildIndex(this.enableLineItemBarcodeLabel, 0);
            this.Controls.SetChildIndex(this.enableOrderTotalBarcodeLabel, 0);
            this.Controls.SetChildIndex(this.code128RetailerPrefixLbl, 0);
            this.Controls.SetChildIndex(this.keypadButton, 0);
            this.Controls.SetChildIndex(this.code128RetailerPrefixText, 0);
            this.Controls.SetChildIndex(this.enableITFLabel, 0);
            this.Controls.SetChildIndex(this.ITFRetailerPrefixText, 0);
            this.Controls.SetChildIndex(this.ITFRetailerPrefixLbl, 0);
            this.Controls.SetChildIndex(this.keypadButtonITF, 0);
            this.Controls.SetChildIndex(this.enableITFBtn, 0);
            this.Controls.SetChildIndex(this.IncludeTaxesButton, 0);
            this.Controls.SetChildIndex(this.IncludeTaxesLabel, 0);
            this.Controls.SetChildIndex(this.BarcodeAPEXBtn, 0);
            this.Controls.SetChildIndex(this.BarcodeAPEXLabel, 0);
            this.Controls.SetChildIndex(this.enableExternalOrderReleaseBtn, 0);
            this.Controls.SetChildIndex(this.enableExternalOrderReleaseLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Contract the form expects from its controller: getters and setters for each barcode
        /// setting, prefix validation, change tracking and saving.
        /// </summary>
        public interface IController
        {
            bool validateUCC128Prefix();
            bool validateITFPrefix();
            bool IsPricingEnabled();
            bool getBarcodePrintEnabled();
            BarcodeLineAttributes.BarcodeFormat getBarcodeFormat();
            bool getLineItemEnabled();
            bool getOrderTotalEnabled();
            bool getIncludeTaxes();
            string getUCC128Prefix();
            string getITFPrefix();
            bool getITFEnabled();
            bool getAPEXBarcodeEnabled();

            void setBarcodePrintEnabled(bool val);
            void setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat val);
            void setLineItemEnabled(bool val);
            void setOrderTotalEnabled(bool val);
            void setIncludeTaxes(bool val);
            void setUCC128Prefix(string val);
            void setITFPrefix(string val);
            void setAPEXBarcodeEnabled(bool val);

            void ChangesMadeVerify();
            bool SaveAllSettings();
            void EnteringForm();
            bool ChangesMade { get; }
            bool ApexEnabled();

            bool ShowExternalOrderReleaseButton { get; }
            bool ExternalOrderRelease { get; set; }
            bool ShowQRLineItemsButton { get; }
            bool QRLineItemsEnabled { get; set; }
            bool ShowCode128SummaryButton { get; }
            bool Code128SummaryEnabled { get; set; }

        }
        /// <summary>
        /// Uses an as cast, so it yields null when Controller is unset or does not implement
        /// IController; HandleAction and PromptForVerify check for that.
        /// </summary>
        private IController MyController
        {
            get{return Controller as IController;}
        }
		#region IKioskViewTransition interface
		
		/// <summary>
		/// Calls EnteringForm before any getter, then copies the prefixes and the two top-level
		/// toggles into the controls; the remaining toggles and all enabled states come from
		/// setBarcodeStateDependencies.
		/// </summary>
		public void KioskViewActivated()
		{						
			MyController.EnteringForm();
			code128RetailerPrefixText.Text = MyController.getUCC128Prefix();
			ITFRetailerPrefixText.Text = MyController.getITFPrefix();
			enableBarcodeBtn.Checked = MyController.getBarcodePrintEnabled();
			BarcodeAPEXBtn.Checked = MyController.getAPEXBarcodeEnabled();
			
			setBarcodeStateDependencies();
		}
		#endregion IKioskViewTransition interface

		#region IKioskActionSettings interface

		public bool ActionVisible
		{
			get {return true;}
		}
		
		public string ActionGraphicKey
		{
			get {return "Navigate.Action.Done";}			
		}
		
		public string ActionTextKey
		{
			get { return "Navigate.Save"; }			
		}

		/// <summary>
		/// A bad Code128 or ITF prefix logs the displayed text, shows an error and returns before
		/// base.HandleAction, so the screen stays open. The pricing checks only warn and fall
		/// through to SaveAllSettings. With no controller, only the base action runs.
		/// </summary>
		public override void HandleAction()
		{
			if(MyController != null)
			{				
				// Lets the controller refresh its change tracking before anything is validated or
				// saved.
				MyController.ChangesMadeVerify();
				
				if(!MyController.validateUCC128Prefix())
				{
					_logger.LogErr("UCC128 barcode prefix is not correct format: " + code128RetailerPrefixText.Text);
					PopUpErrorDialog("FormReceiptBarcodeSetup.InvalidCode128PrefixErrorMessage");
					return;
				}

                if (!MyController.validateITFPrefix())
                {
                    _logger.LogErr("UITF barcode prefix is not correct format: " + ITFRetailerPrefixText.Text);
                    PopUpErrorDialog("FormReceiptBarcodeSetup.InvalidITFPrefixErrorMessage");
                    return;
                }
				
				// Code128 warns whenever pricing is off. The ITF14 check below also requires line
				// item barcodes, so ITF14 with pricing off and line items off saves without a
				// warning.
				if(!MyController.IsPricingEnabled() && MyController.getBarcodeFormat() == BarcodeLineAttributes.BarcodeFormat.Code128)
				{
					_logger.LogWarn("UCC128 barcode contains pricing information.  Warn user to enable pricing.");
					PopUpErrorDialog("FormReceiptBarcodeSetup.EnablePricingWarnMessage");				
				}

                if (!MyController.IsPricingEnabled() && MyController.getBarcodeFormat() == BarcodeLineAttributes.BarcodeFormat.ITF14 && MyController.getLineItemEnabled())
                {
                    _logger.LogWarn("ITF barcode contains pricing information.  Warn user to enable pricing.");
                    PopUpErrorDialog("FormReceiptBarcodeSetup.EnablePricingWarnMessage");
                }
				
                // The returned bool is ignored; base.HandleAction runs whether or not the save
                // reports success.
                MyController.SaveAllSettings();
			}

            base.HandleAction();
        }

		/// <summary>
		/// Returns true only when a controller exists and, after ChangesMadeVerify, reports unsaved
		/// changes; otherwise returns false.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if (MyController != null)
			{
				MyController.ChangesMadeVerify();

				if (MyController.ChangesMade)
				{
					return true;
				}

				return false;
			}

			return false;
		}        

		public override void HandlePrevious()
		{
			base.HandlePrevious ();
		}


		public override bool HandleStartOver()
		{
			return base.HandleStartOver();
		}
		#endregion IKioskActionSettings interface
		
		#region private methods
		/// <summary>
		/// Reads the toggle's Checked as it stands when Click fires, stores it in the controller,
		/// then resyncs the dependent controls.
		/// </summary>
		private void enableBarcodeBtn_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("FormReceiptBarcodeSetup : enableBarcodeBtn Clicked.");
			MyController.setBarcodePrintEnabled(enableBarcodeBtn.Checked);
			setBarcodeStateDependencies();
		}
		
		private void enableUPCABtn_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("FormReceiptBarcodeSetup : enableUPCABtn clicked.");

			// Only a checked radio sets the format. Unchecking leaves the stored format as it is,
			// and the resync below re-checks whichever radio matches it.
			if(enableUPCABtn.Checked)
			{
				MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.UPCA);
			}
			
			setBarcodeStateDependencies();
		}

		private void enableEAN13Btn_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("FormReceiptBarcodeSetup : enableEAN13Btn clicked.");								

			if(enableEAN13Btn.Checked)
			{
				MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.EAN13);
			}
			
			setBarcodeStateDependencies();
		}
		
		private void enableCode128Btn_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("FormReceiptBarcodeSetup : enableCode128Btn clicked.");								

			if(enableBarcodeBtn.Checked)
			{
				MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.Code128);
			}
			
			setBarcodeStateDependencies();			
		}		

		private void enableLineItemBarcodeBtn_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("FormReceiptBarcodeSetup : enableLineItemBtn clicked.");
			// The cast relies on this handler being wired only to an ImageToggleButton, as
			// InitializeComponent does.
			MyController.setLineItemEnabled(((ImageToggleButton)sender).Checked);
			setBarcodeStateDependencies();			
		}

		private void enableOrderTotalBarcodeBtn_Click(object sender, System.EventArgs e)
		{
			_logger.LogInfo("FormReceiptBarcodeSetup : enableOrderTotalBtn clicked.");
			MyController.setOrderTotalEnabled(((ImageToggleButton)sender).Checked);
			IncludeTaxesButton.Checked = MyController.getIncludeTaxes();
			
			setBarcodeStateDependencies();
		}		
				
		private void keypadButton_Click(object sender, System.EventArgs e)
		{
			// Seeds the keypad with the current prefix. On cancel neither the text box nor the
			// controller changes; on OK both receive the same GetPlainText value. The format is
			// validated only at save time.
			BarcodePrefixKeyboard keypad = new BarcodePrefixKeyboard(code128RetailerPrefixText.Text);

			DialogResult dlgResult = keypad.ShowDialog();
			
			if(DialogResult.OK == dlgResult)
			{
				code128RetailerPrefixText.Text = keypad.GetPlainText();
				code128RetailerPrefixText.Update();
				MyController.setUCC128Prefix(keypad.GetPlainText());
			}
		}

        private void keypadButtonITF_Click(object sender, System.EventArgs e)
        {
            // Same flow as the Code128 keypad, with an extra argument of 2 passed to the keyboard.
            BarcodePrefixKeyboard keypad = new BarcodePrefixKeyboard(ITFRetailerPrefixText.Text, 2);

            DialogResult dlgResult = keypad.ShowDialog();

            if (DialogResult.OK == dlgResult)
            {
                ITFRetailerPrefixText.Text = keypad.GetPlainText();
                ITFRetailerPrefixText.Update();
                MyController.setITFPrefix(keypad.GetPlainText());
            }
        }

		private void BarcodeAPEXBtn_Click(object sender, System.EventArgs e)
		{
			// Unlike the other toggles, this handler does not call setBarcodeStateDependencies, so
			// no other control is refreshed.
			MyController.setAPEXBarcodeEnabled(((ImageToggleButton)sender).Checked);
		}

		/// <summary>
		/// Each format radio is compared with the one getBarcodeFormat value, so at most one is
		/// checked. Example: printing on with format Code128 checks Code128 and enables its prefix
		/// keypad. It disables the ITF prefix controls and the order total toggle, while the line
		/// item toggle stays enabled.
		/// </summary>
		private void setBarcodeStateDependencies()
		{
			enableLineItemBarcodeBtn.Checked = MyController.getLineItemEnabled() ;
			enableOrderTotalBarcodeBtn.Checked = MyController.getOrderTotalEnabled();        
			enableUPCABtn.Checked = (MyController.getBarcodeFormat() == BarcodeLineAttributes.BarcodeFormat.UPCA);
			enableEAN13Btn.Checked = (MyController.getBarcodeFormat() == BarcodeLineAttributes.BarcodeFormat.EAN13);
			enableITFBtn.Checked = (MyController.getBarcodeFormat() == BarcodeLineAttributes.BarcodeFormat.ITF14);
			enableCode128Btn.Checked = (MyController.getBarcodeFormat() == BarcodeLineAttributes.BarcodeFormat.Code128);
			
			//printing enabled deps
			enableUPCABtn.Enabled = MyController.getBarcodePrintEnabled();
			enableEAN13Btn.Enabled = MyController.getBarcodePrintEnabled();
			enableITFBtn.Enabled = MyController.getBarcodePrintEnabled();
			enableCode128Btn.Enabled = MyController.getBarcodePrintEnabled();			
			
						
			// format type deps
			keypadButton.Enabled = enableCode128Btn.Checked;
			code128RetailerPrefixText.Enabled = enableCode128Btn.Checked;
			keypadButtonITF.Enabled = enableITFBtn.Checked;
			ITFRetailerPrefixText.Enabled = enableITFBtn.Checked;
						
			//format deps
			enableOrderTotalBarcodeBtn.Enabled = MyController.getBarcodePrintEnabled() && (MyController.getBarcodeFormat() != BarcodeLineAttributes.BarcodeFormat.Code128);
			enableLineItemBarcodeBtn.Enabled = MyController.getBarcodePrintEnabled();			
			
			//order total deps
			IncludeTaxesButton.Enabled = enableOrderTotalBarcodeBtn.Checked;
			IncludeTaxesButton.Checked = MyController.getIncludeTaxes();

			//line item deps
			BarcodeAPEXBtn.Enabled = enableLineItemBarcodeBtn.Checked;
			BarcodeAPEXBtn.Checked = MyController.getAPEXBarcodeEnabled();

			// Button and label share one visibility, taken from the controller on every resync.
			enableExternalOrderReleaseBtn.Visible = enableExternalOrderReleaseLabel.Visible = MyController.ShowExternalOrderReleaseButton;
			enableExternalOrderReleaseBtn.Checked = MyController.ExternalOrderRelease;

		}
		
		/// <summary>
		/// Shows a modal alert for both blocking errors and pricing warnings; errMessage is a text
		/// database key, not the message text itself.
		/// </summary>
		private void PopUpErrorDialog(string errMessage)
		{
            KioskMessageBox dlg = new KioskMessageBox();
			dlg.TextColor = System.Drawing.Color.White;
            dlg.LabelDatabaseKeys = "Common.OK";
			dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
			dlg.MessageDatabaseKey = errMessage;
			dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
			dlg.ShowDialog();
		}
        #endregion private methods

        private void enableITFBtn_Click(object sender, System.EventArgs e)
        {
            _logger.LogInfo("FormReceiptBarcodeSetup : enableEAN13Btn clicked.");

            // As with the other format radios, only a checked state changes the stored format.
            if (enableITFBtn.Checked)
            {
                MyController.setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat.ITF14);
            }

            setBarcodeStateDependencies();
        }
        private void IncludeTaxesButton_Click(object sender, System.EventArgs e)
        {
            // The resync afterwards re-reads getIncludeTaxes into this button, so the controller's
            // value is what the button ends up showing.
            MyController.setIncludeTaxes(((ImageToggleButton)sender).Checked);
			setBarcodeStateDependencies();
		}
        private void enableExternalOrderReleaseBtn_Click(object sender, System.EventArgs e)
        {
            // The property setter stores the flag; the resync then re-reads ExternalOrderRelease
            // into the button.
            MyController.ExternalOrderRelease = ((ImageToggleButton)sender).Checked;
            setBarcodeStateDependencies();
        }

	}
}
