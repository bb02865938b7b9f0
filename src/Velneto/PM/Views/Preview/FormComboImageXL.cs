/*
 * A kiosk screen that previews one image and lets the customer set its print quantity, open edits,
 * or finish, in one of several modes read from the view's settings. The constructor reads three
 * flags that pick the log name, and SetFormState later uses them to choose which controls, title,
 * instructions and action keys appear. On activation SetFormState runs first, then a 100 ms timer
 * renders the image into the crop viewer on its first tick. Quantity buttons and the keypad change
 * _curQuantity, pass it to the controller and refresh order totals, which can raise a print-limit
 * warning. All data comes from the controller, cast from the base Controller.
 */
using System;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Keyboards;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;

using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Supplies the action button's keys through IKioskActionSettings and starts its display work
	/// through IKioskViewTransition.KioskViewActivated.
	/// </summary>
	public class FormComboImageXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
        private System.ComponentModel.IContainer components;
        #region Local Variables
		private string _name = "";
		/// <summary>
		/// Shared media singleton used for every localized text lookup on this form.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

        private ImageBox previewBackground;
		private TransparentLabel titleLabel;
		private ImageButton doneButton;
		private TransparentLabel doneLabel;
		private ImageButton quantityUpBtn;
		private ImageButton quantityDownBtn;
		private TransparentLabel quantityLabel;
        /// <summary>
        /// Step for the up/down buttons; 1 until SetFormState replaces it with the controller's
        /// CopiesIncrement in non-combo mode.
        /// </summary>
        private int _copyInc = 1;
		/// <summary>
		/// Local quantity; it stays 0 in combo mode because only the non-combo branch of
		/// SetFormState loads it.
		/// </summary>
		private int _curQuantity;
		private string _actionText;
		private string _actionKey;
		/// <summary>
		/// Cleared on each SetFormState and set after a warning, so MaximumPrintCountCheck warns at
		/// most once per activation.
		/// </summary>
		private bool _printsExceededWarningDisplayed;
		protected OrderInformationFieldsXL orderFields;
		private LoggingHelper m_EventLogger;
		private ImageButton customQuantityButton;
		private TransparentLabel customQuantityLabel;
		protected ImaCropViewer axImxViewer1;
		private ImageButtonWithLabel zoomCrop;
		private ImageButtonWithLabel moreEdits;
		private ImageButtonWithLabel autoEnhanceButton;
		private TextField textFieldQuantity;
		private System.Windows.Forms.PictureBox panelLine1;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Created on each activation and disposed on its first tick or in Dispose, so each
		/// activation renders once.
		/// </summary>
		private System.Windows.Forms.Timer _delayRenderTimer;
		/// <summary>
		/// These defaults hold only for the parameterless constructor; the other constructor
		/// overwrites all three.
		/// </summary>
		private bool _ComboMode = true;
		private bool _AllowEdit = true;
		private bool _ShowProduct = true;

        #endregion
        #region Construct/Destruct

        public FormComboImageXL( ViewSettings viewSettings ): base( viewSettings)
        {
			// A flag is true only when the attribute text is exactly "true"; a missing attribute
			// gives "" and so false, and "True" also gives false because the comparison is
			// case-sensitive.
			_ComboMode = viewSettings.Navigator.GetAttribute("ComboMode", "").CompareTo("true") == 0;
			_AllowEdit = viewSettings.Navigator.GetAttribute("AllowEdit", "").CompareTo("true") == 0;
			_ShowProduct = viewSettings.Navigator.GetAttribute("ShowProduct", "").CompareTo("true") == 0;

			// Example: ComboMode=false, AllowEdit=true, ShowProduct=false matches no branch, so
			// _name stays "" for the logger.
			if(_ComboMode)
			{
				_name = "FormComboImage";
			}
			else
			{
				if(!_AllowEdit)
				{
					_name = "FormProductPreview";
				}
				else
				{
					if(_ShowProduct)
					{
						_name = "FormPreview";
					}			
				}
			}

			// The logger needs _name, so it is created only after the mode flags choose it.
			m_EventLogger = new LoggingHelper(_name);

			InitializeComponent();
        }

		/// <summary>
		/// Leaves the controls and the logger null because InitializeComponent and the logger setup
		/// are not run.
		/// </summary>
		public FormComboImageXL()
		{
		}
        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // Stops the render timer too, so a pending tick cannot fire on a disposed form.
                DisposeTimer();
            }
            base.Dispose( disposing );
        }
        #endregion
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.titleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.doneButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.doneLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
			this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.customQuantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.axImxViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
			this.zoomCrop = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.moreEdits = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.autoEnhanceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.textFieldQuantity = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.panelLine1 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// previewBackground
			// 
			this.previewBackground.DatabaseKey = "Common.LargeBackground";
			this.previewBackground.IdentifierForControl = "Common.LargeBackground";
			this.previewBackground.Location = new System.Drawing.Point(129, 108);
			this.previewBackground.Name = "previewBackground";
			this.previewBackground.Size = new System.Drawing.Size(1225, 950);
			this.previewBackground.StaticContentControl = false;
			this.previewBackground.TabIndex = 6;
			// 
			// titleLabel
			// 
			this.titleLabel.DatabaseKey = "";
			this.titleLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.titleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.IdentifierForControl = null;
			this.titleLabel.Location = new System.Drawing.Point(316, 114);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(854, 37);
			this.titleLabel.StaticContentControl = true;
			this.titleLabel.TabIndex = 14;
			this.titleLabel.Text = "titleLabel";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.titleLabel.TextAlignLocked = false;
			this.titleLabel.TextColorKey = null;
			this.titleLabel.TextDatabaseKey = "";
			this.titleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.titleLabel.TextMargin = 0;
			this.titleLabel.TextOpacity = 255;
			this.titleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.titleLabel.TextUseParentText = true;
			this.titleLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// doneButton
			// 
			this.doneButton.DatabaseKey = null;
			this.doneButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.doneButton.Hilighted = false;
			this.doneButton.IdentifierForControl = null;
			this.doneButton.Location = new System.Drawing.Point(1376, 534);
			this.doneButton.Name = "doneButton";
			this.doneButton.SecureLogging = false;
			this.doneButton.Size = new System.Drawing.Size(77, 77);
			this.doneButton.StaticContentControl = true;
			this.doneButton.TabIndex = 12;
			this.doneButton.Text = null;
			this.doneButton.TextAlignLocked = false;
			this.doneButton.TextColorKey = null;
			this.doneButton.TextDatabaseKey = null;
			this.doneButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.doneButton.TextMargin = 0;
			this.doneButton.TextOpacity = 255;
			this.doneButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.doneButton.TextUseParentText = false;
			this.doneButton.Trimming = System.Drawing.StringTrimming.Word;
			this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
			// 
			// doneLabel
			// 
			this.doneLabel.DatabaseKey = null;
			this.doneLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.doneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
			this.doneLabel.ForeColor = System.Drawing.Color.White;
			this.doneLabel.IdentifierForControl = null;
			this.doneLabel.Location = new System.Drawing.Point(1368, 614);
			this.doneLabel.Name = "doneLabel";
			this.doneLabel.Size = new System.Drawing.Size(90, 36);
			this.doneLabel.StaticContentControl = true;
			this.doneLabel.TabIndex = 13;
			this.doneLabel.Text = "doneLabel";
			this.doneLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.doneLabel.TextAlignLocked = false;
			this.doneLabel.TextColorKey = null;
			this.doneLabel.TextDatabaseKey = null;
			this.doneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
			this.doneLabel.TextMargin = 0;
			this.doneLabel.TextOpacity = 255;
			this.doneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.doneLabel.TextUseParentText = true;
			this.doneLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantityUpBtn
			// 
			this.quantityUpBtn.DatabaseKey = "TN8ImageCellXL.QuantityUp";
			this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.quantityUpBtn.Hilighted = false;
			this.quantityUpBtn.IdentifierForControl = null;
			this.quantityUpBtn.Location = new System.Drawing.Point(1564, 624);
			this.quantityUpBtn.Name = "quantityUpBtn";
			this.quantityUpBtn.SecureLogging = false;
			this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
			this.quantityUpBtn.StaticContentControl = true;
			this.quantityUpBtn.TabIndex = 17;
			this.quantityUpBtn.Text = null;
			this.quantityUpBtn.TextAlignLocked = false;
			this.quantityUpBtn.TextColorKey = null;
			this.quantityUpBtn.TextDatabaseKey = null;
			this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.quantityUpBtn.TextMargin = 0;
			this.quantityUpBtn.TextOpacity = 255;
			this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.TextUseParentText = false;
			this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
			// 
			// quantityDownBtn
			// 
			this.quantityDownBtn.DatabaseKey = "TN8ImageCellXL.QuantityDown";
			this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.quantityDownBtn.Hilighted = false;
			this.quantityDownBtn.IdentifierForControl = null;
			this.quantityDownBtn.Location = new System.Drawing.Point(1564, 702);
			this.quantityDownBtn.Name = "quantityDownBtn";
			this.quantityDownBtn.SecureLogging = false;
			this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
			this.quantityDownBtn.StaticContentControl = true;
			this.quantityDownBtn.TabIndex = 18;
			this.quantityDownBtn.Text = null;
			this.quantityDownBtn.TextAlignLocked = false;
			this.quantityDownBtn.TextColorKey = null;
			this.quantityDownBtn.TextDatabaseKey = null;
			this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.quantityDownBtn.TextMargin = 0;
			this.quantityDownBtn.TextOpacity = 255;
			this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.TextUseParentText = false;
			this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
			// 
			// quantityLabel
			// 
			this.quantityLabel.DatabaseKey = "";
			this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.quantityLabel.ForeColor = System.Drawing.Color.White;
			this.quantityLabel.IdentifierForControl = null;
			this.quantityLabel.Location = new System.Drawing.Point(1646, 671);
			this.quantityLabel.Name = "quantityLabel";
			this.quantityLabel.Size = new System.Drawing.Size(248, 25);
			this.quantityLabel.StaticContentControl = true;
			this.quantityLabel.TabIndex = 49;
			this.quantityLabel.Text = "quantityLabel";
			this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.quantityLabel.TextAlignLocked = false;
			this.quantityLabel.TextColorKey = null;
			this.quantityLabel.TextDatabaseKey = "";
			this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.quantityLabel.TextMargin = 0;
			this.quantityLabel.TextOpacity = 255;
			this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityLabel.TextUseParentText = true;
			this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// orderFields
			// 
			this.orderFields.IdentifierForControl = null;
			this.orderFields.LocalizedCoordsLanguage = "";
			this.orderFields.Location = new System.Drawing.Point(1484, 871);
			this.orderFields.MaxSelectable = "";
			this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
			this.orderFields.MaxSelectableVisible = false;
			this.orderFields.Name = "orderFields";
			this.orderFields.OrderTotal = "";
			this.orderFields.OrderTotalVisible = true;
			this.orderFields.PrintsOrdered = "";
			this.orderFields.PrintsOrderedVisible = true;
			this.orderFields.PrintsRemaining = "";
			this.orderFields.PrintsRemainingVisible = false;
			this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
			this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
			this.orderFields.Size = new System.Drawing.Size(429, 197);
			this.orderFields.StaticContentControl = true;
			this.orderFields.TabIndex = 50;
			this.orderFields.TotalPictures = "";
			this.orderFields.TotalPicturesVisible = true;
			// 
			// customQuantityButton
			// 
			this.customQuantityButton.DatabaseKey = "Keypad.Button";
			this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.customQuantityButton.Hilighted = false;
			this.customQuantityButton.IdentifierForControl = null;
			this.customQuantityButton.Location = new System.Drawing.Point(1376, 388);
			this.customQuantityButton.Name = "customQuantityButton";
			this.customQuantityButton.SecureLogging = false;
			this.customQuantityButton.Size = new System.Drawing.Size(75, 23);
			this.customQuantityButton.StaticContentControl = true;
			this.customQuantityButton.TabIndex = 51;
			this.customQuantityButton.Text = null;
			this.customQuantityButton.TextAlignLocked = false;
			this.customQuantityButton.TextColorKey = null;
			this.customQuantityButton.TextDatabaseKey = null;
			this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.customQuantityButton.TextMargin = 0;
			this.customQuantityButton.TextOpacity = 255;
			this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customQuantityButton.TextUseParentText = false;
			this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
			this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
			// 
			// customQuantityLabel
			// 
			this.customQuantityLabel.DatabaseKey = "FormBatchCustomSelect2.QuantityButton";
			this.customQuantityLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.customQuantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
			this.customQuantityLabel.ForeColor = System.Drawing.Color.White;
			this.customQuantityLabel.IdentifierForControl = null;
			this.customQuantityLabel.Location = new System.Drawing.Point(1367, 414);
			this.customQuantityLabel.Name = "customQuantityLabel";
			this.customQuantityLabel.Size = new System.Drawing.Size(96, 36);
			this.customQuantityLabel.StaticContentControl = true;
			this.customQuantityLabel.TabIndex = 52;
			this.customQuantityLabel.Text = "transparentLabel1";
			this.customQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.customQuantityLabel.TextAlignLocked = false;
			this.customQuantityLabel.TextColorKey = null;
			this.customQuantityLabel.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
			this.customQuantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
			this.customQuantityLabel.TextMargin = 0;
			this.customQuantityLabel.TextOpacity = 255;
			this.customQuantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customQuantityLabel.TextUseParentText = true;
			this.customQuantityLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// axImxViewer1
			// 
			this.axImxViewer1.AllowCropBoxMovement = true;
			this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
			this.axImxViewer1.CropHeight = 1;
			this.axImxViewer1.CropLineColor = System.Drawing.Color.Red;
			this.axImxViewer1.CropLineWidth = 3;
			this.axImxViewer1.CropMaxHeight = 1;
			this.axImxViewer1.CropMaxWidth = 1;
			this.axImxViewer1.CropMinHeight = 0;
			this.axImxViewer1.CropMinWidth = 0;
			this.axImxViewer1.CropWidth = 1;
			this.axImxViewer1.CropX = 0;
			this.axImxViewer1.CropY = 0;
			this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.axImxViewer1.ForeColor = System.Drawing.Color.Red;
			this.axImxViewer1.Location = new System.Drawing.Point(316, 158);
			this.axImxViewer1.MaintainAspectRatio = true;
			this.axImxViewer1.Name = "axImxViewer1";
			this.axImxViewer1.ProcessMouseClicks = false;
			this.axImxViewer1.ShadeAlpha = 150;
			this.axImxViewer1.ShadeColor = System.Drawing.Color.Gray;
			this.axImxViewer1.ShowCropBox = false;
			this.axImxViewer1.Size = new System.Drawing.Size(854, 854);
			this.axImxViewer1.TabIndex = 53;
			this.axImxViewer1.Visible = false;
			// 
			// zoomCrop
			// 
			this.zoomCrop.ButtonSize = new System.Drawing.Size(111, 91);
			this.zoomCrop.Checked = false;
			this.zoomCrop.DatabaseKey = "Edit.ZoomCrop";
			this.zoomCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.zoomCrop.Hilighted = false;
			this.zoomCrop.IdentifierForControl = null;
			this.zoomCrop.Location = new System.Drawing.Point(1498, 258);
			this.zoomCrop.Name = "zoomCrop";
			this.zoomCrop.SecureLogging = false;
			this.zoomCrop.Size = new System.Drawing.Size(191, 153);
			this.zoomCrop.StaticContentControl = true;
			this.zoomCrop.TabIndex = 54;
			this.zoomCrop.Text = "zoomCrop";
			this.zoomCrop.TextAlignLocked = false;
			this.zoomCrop.TextColorKey = "Dialog.ButtonText";
			this.zoomCrop.TextDatabaseKey = "FormBatchCustomSelect2.ZoomCropButton";
			this.zoomCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.zoomCrop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.zoomCrop.TextMargin = 0;
			this.zoomCrop.TextOpacity = 255;
			this.zoomCrop.TextTrimming = System.Drawing.StringTrimming.Word;
			this.zoomCrop.TextUseParentText = false;
			this.zoomCrop.Trimming = System.Drawing.StringTrimming.Word;
			this.zoomCrop.UseVisualStyleBackColor = true;
			this.zoomCrop.Click += new System.EventHandler(this.zoomCrop_Click);
			// 
			// moreEdits
			// 
			this.moreEdits.ButtonSize = new System.Drawing.Size(111, 91);
			this.moreEdits.Checked = false;
			this.moreEdits.DatabaseKey = "Edit.MoreEdits";
			this.moreEdits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.moreEdits.Hilighted = false;
			this.moreEdits.IdentifierForControl = null;
			this.moreEdits.Location = new System.Drawing.Point(1720, 258);
			this.moreEdits.Name = "moreEdits";
			this.moreEdits.SecureLogging = false;
			this.moreEdits.Size = new System.Drawing.Size(191, 153);
			this.moreEdits.StaticContentControl = true;
			this.moreEdits.TabIndex = 55;
			this.moreEdits.Text = "moreEdits";
			this.moreEdits.TextAlignLocked = false;
			this.moreEdits.TextColorKey = "Dialog.ButtonText";
			this.moreEdits.TextDatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
			this.moreEdits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.moreEdits.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.moreEdits.TextMargin = 0;
			this.moreEdits.TextOpacity = 255;
			this.moreEdits.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreEdits.TextUseParentText = false;
			this.moreEdits.Trimming = System.Drawing.StringTrimming.Word;
			this.moreEdits.UseVisualStyleBackColor = true;
			this.moreEdits.Click += new System.EventHandler(this.moreEdits_Click);
			// 
			// autoEnhanceButton
			// 
			this.autoEnhanceButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.autoEnhanceButton.Checked = false;
			this.autoEnhanceButton.DatabaseKey = "Edit.Enhancement";
			this.autoEnhanceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.autoEnhanceButton.Hilighted = false;
			this.autoEnhanceButton.IdentifierForControl = null;
			this.autoEnhanceButton.Location = new System.Drawing.Point(1498, 418);
			this.autoEnhanceButton.Name = "autoEnhanceButton";
			this.autoEnhanceButton.SecureLogging = false;
			this.autoEnhanceButton.Size = new System.Drawing.Size(191, 153);
			this.autoEnhanceButton.StaticContentControl = true;
			this.autoEnhanceButton.TabIndex = 56;
			this.autoEnhanceButton.Text = "autoEnhanceButton";
			this.autoEnhanceButton.TextAlignLocked = false;
			this.autoEnhanceButton.TextColorKey = "Dialog.ButtonText";
			this.autoEnhanceButton.TextDatabaseKey = "FormBatchCustomSelect2.EnhancementButton";
			this.autoEnhanceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.autoEnhanceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.autoEnhanceButton.TextMargin = 0;
			this.autoEnhanceButton.TextOpacity = 255;
			this.autoEnhanceButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.autoEnhanceButton.TextUseParentText = false;
			this.autoEnhanceButton.Trimming = System.Drawing.StringTrimming.Word;
			this.autoEnhanceButton.UseVisualStyleBackColor = true;
			this.autoEnhanceButton.Click += new System.EventHandler(this.autoEnhanceButton_Click);
			// 
			// textFieldQuantity
			// 
			this.textFieldQuantity.BackColor = System.Drawing.Color.Transparent;
			this.textFieldQuantity.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
			this.textFieldQuantity.ForeColor = System.Drawing.Color.White;
			this.textFieldQuantity.Location = new System.Drawing.Point(1564, 672);
			this.textFieldQuantity.Name = "textFieldQuantity";
			this.textFieldQuantity.Size = new System.Drawing.Size(53, 26);
			this.textFieldQuantity.TabIndex = 57;
			this.textFieldQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldQuantity.TextAlignLocked = false;
			this.textFieldQuantity.TextColorKey = "ImageCell.Quantity";
			this.textFieldQuantity.TextDatabaseKey = "";
			this.textFieldQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenContent;
			this.textFieldQuantity.TextMargin = 5;
			this.textFieldQuantity.TextOpacity = 255;
			this.textFieldQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
			this.textFieldQuantity.TextUseParentText = true;
			// 
			// panelLine1
			// 
			this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.panelLine1.Location = new System.Drawing.Point(1492, 577);
			this.panelLine1.Name = "panelLine1";
			this.panelLine1.Size = new System.Drawing.Size(421, 1);
			this.panelLine1.TabIndex = 58;
			this.panelLine1.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.pictureBox1.Location = new System.Drawing.Point(1492, 804);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(421, 1);
			this.pictureBox1.TabIndex = 59;
			this.pictureBox1.TabStop = false;
			// 
			// FormComboImageXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panelLine1);
			this.Controls.Add(this.textFieldQuantity);
			this.Controls.Add(this.autoEnhanceButton);
			this.Controls.Add(this.moreEdits);
			this.Controls.Add(this.zoomCrop);
			this.Controls.Add(this.axImxViewer1);
			this.Controls.Add(this.customQuantityLabel);
			this.Controls.Add(this.customQuantityButton);
			this.Controls.Add(this.orderFields);
			this.Controls.Add(this.doneLabel);
			this.Controls.Add(this.doneButton);
			this.Controls.Add(this.quantityLabel);
			this.Controls.Add(this.quantityDownBtn);
			this.Controls.Add(this.quantityUpBtn);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.previewBackground);
			this.Name = "FormComboImageXL";
			this.Controls.SetChildIndex(this.previewBackground, 0);
			this.Controls.SetChildIndex(this.titleLabel, 0);
			this.Controls.SetChildIndex(this.quantityUpBtn, 0);
			this.Controls.SetChildIndex(this.quantityDownBtn, 0);
			this.Controls.SetChildIndex(this.quantityLabel, 0);
			this.Controls.SetChildIndex(this.doneButton, 0);
			this.Controls.SetChildIndex(this.doneLabel, 0);
			this.Controls.SetChildIndex(this.orderFields, 0);
			this.Controls.SetChildIndex(this.customQuantityButton, 0);
			this.Controls.SetChildIndex(this.customQuantityLabel, 0);
			this.Controls.SetChildIndex(this.axImxViewer1, 0);
			this.Controls.SetChildIndex(this.zoomCrop, 0);
			this.Controls.SetChildIndex(this.moreEdits, 0);
			this.Controls.SetChildIndex(this.autoEnhanceButton, 0);
			this.Controls.SetChildIndex(this.textFieldQuantity, 0);
			this.Controls.SetChildIndex(this.panelLine1, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskActionSettings Members
		public bool ActionVisible 
		{
            // The action button is always shown; only its graphic and text keys change with the
            // mode.
            get { return true; }
		}
		public string ActionGraphicKey 
		{
			get { return _actionKey; }
		}
		public string ActionTextKey 
		{
			get { return _actionText;  }
		}
		#endregion

        #region IKioskViewTransition Members
        public virtual void KioskViewActivated()
        {
			// The viewer stays hidden until the timer tick finishes rendering, so the previous
			// image is not shown in the meantime.
			axImxViewer1.Visible = false;

            MyController.EnteringForm();
            SetFormState();

			_delayRenderTimer = new System.Windows.Forms.Timer();
			_delayRenderTimer.Tick += new System.EventHandler(this._delayRenderTimer_Tick);
			_delayRenderTimer.Interval = 100;
			_delayRenderTimer.Start();

			string s = MyController.AudioKey;
			// AudioKey is replaced only when the controller supplies one; otherwise the current
			// value stays.
			if(s != null)
			{
				AudioKey = s;
			}	
        }
        #endregion    

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        private void _delayRenderTimer_Tick(object sender, EventArgs e)
        {
            // Returns if the timer was already disposed, for a tick that arrives after
            // DisposeTimer.
            if (_delayRenderTimer == null)
                return;

            // The timer is disposed before rendering, so a render that throws is not retried on
            // the next tick.
            DisposeTimer();
            try
            {
				createCanvasProduct();

                IRenderable observable = MyController.AccessCurrentImage();
                axImxViewer1.Render("FormComboImage", observable, ImageSize.SizeScreenNative, null);

				// Only when the product is not shown and fit mode is on does the crop box take the
				// controller's region of interest.
				if(!_ShowProduct && MyController.FitMode)
				{
					Roi roi = MyController.RegionOfInterest;
					axImxViewer1.CropHeight = roi.Height;
					axImxViewer1.CropWidth = roi.Width;
					axImxViewer1.CropX = roi.XLoc;
					axImxViewer1.CropY = roi.YLoc;

					axImxViewer1.EnablePrintFullImage(MyController.ProductID);
				}

				axImxViewer1.Visible = true;				
            }
            catch(Exception ex)
            {
                // Only the message is logged; the viewer then stays hidden for this activation.
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined,  ex.Message);
            }
        }

		/// <summary>
		/// Empty hooks for subclasses; only createCanvasProduct is called in this class, before
		/// each render.
		/// </summary>
		protected virtual void createCanvasProduct()
		{}

        protected virtual void SetupCanvas() 
		{}

        protected virtual void SetupViewer() 
		{}

		public override void HandleAction()
		{
			if(_ComboMode)
			{
				base.HandleAction();
			}
			else
			{
				int printsOrdered = MyController.PrintsOrdered;
				int max = MyController.MaximumPrintCount;
				// A maximum of -1 means no limit. Example: max 10 and 12 prints ordered shows the
				// warning and does not proceed; 10 ordered proceeds.
				if(max == -1 || printsOrdered <= max) 
				{
					base.HandleAction();
				}
				else
				{
					ShowPrintsExceededWarning(max);
				}
			}
		}

		private void moreEdits_Click(object sender, EventArgs e)
		{
			MyController.EditButtonClicked();
		}

		private void zoomCrop_Click(object sender, System.EventArgs e)
		{
			// Hides the viewer before the controller handles the crop request.
			axImxViewer1.Visible = false;
			MyController.CropButtonClicked();
		}

		private void autoEnhanceButton_Click(object sender, EventArgs e)
		{
			MyController.EnhanceButtonClicked();
		}

		private void customQuantityButton_Click(object sender, EventArgs e)
		{
			NumericKeyboardXL kb = new NumericKeyboardXL();
			kb.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
			kb.ShowDialog();
			// Cancel or text that is not an integer leaves the quantity and the controller
			// unchanged.
			if(kb.DialogResult == DialogResult.Cancel)
			{
				return;
			}

			string tmp = kb.GetPlainText();
			int newPrintCount;
			if(!Int32.TryParse(tmp, out newPrintCount))
			{
				return;
			}

			int max = MyController.MaximumPrintCount;
			// Example: max 20 and an entry of 25 shows the message with 20 and 25, then sets the
			// quantity to 20.
			if(max != -1 && newPrintCount > max)
			{
				KioskMessageBoxXL mb = new KioskMessageBoxXL();
				mb.ButtonDatabaseKeys = "Dialog.Button.OK";
				mb.LabelDatabaseKeys = "Common.OK";
				mb.AutoDismissButtonIndex = 0; 	
				mb.AutoDismissSeconds = 0;	
				string message = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] {max.ToString(), newPrintCount.ToString()});
				mb.MessageDatabaseKey = message;
				mb.Owner = this;
					
				mb.BackgroundDatabaseKey = "Dialog.Background.Info";
				mb.ShowDialog();

				_curQuantity = max;
			}
			else
			{
				_curQuantity = newPrintCount;
			}

			MyController.SetProductQuantity(_curQuantity);
			UpdateControls(true);
		}

		private void doneButton_Click(object sender, System.EventArgs e)
		{
            MyController.DoneButtonClicked();
		}

		private void quantityUpBtn_Click(object sender, System.EventArgs e)
		{
			// No bound check here; UpdateQuantityControl disables this button when the next step
			// would pass the maximum.
			_curQuantity += _copyInc;
			MyController.SetProductQuantity(_curQuantity);
			UpdateControls(true);
		}

		private void quantityDownBtn_Click(object sender, System.EventArgs e)
		{
			// No bound check here; UpdateQuantityControl disables this button when the next step
			// would go under the minimum.
			_curQuantity -= _copyInc;
			MyController.SetProductQuantity(_curQuantity);
			UpdateControls(true);
		}

		private void UpdateControls(bool checkMaxPrints)
		{
			// Totals are refreshed before the quantity field; passing true lets the refresh show
			// the print-limit warning.
			UpdateOrderTotals(checkMaxPrints);
            UpdateQuantityControl();
        }

		private void UpdateQuantityControl()
		{
            textFieldQuantity.Text = _curQuantity.ToString();

			// Only a quantity of exactly 1 uses the singular label key.
			if (_curQuantity == 1)
				quantityLabel.DatabaseKey = "FormPreview.Sheet";
			else
				quantityLabel.DatabaseKey = "FormPreview.Sheets";

			// Example: minimum 1, step 1: quantity 2 keeps down enabled (2-1=1), quantity 1
			// disables it (0<1).
			if ( _curQuantity - _copyInc < MyController.MinimumPrintCount )
				quantityDownBtn.Enabled = false;
			else
				quantityDownBtn.Enabled = true;
					
			// Example: maximum 10, step 5, quantity 6 gives 11 > 10, so up is disabled; -1 keeps
			// up enabled.
			if ( MyController.MaximumPrintCount != -1 && _curQuantity + _copyInc > MyController.MaximumPrintCount )
				quantityUpBtn.Enabled = false;
			else
				quantityUpBtn.Enabled = true;
		}

		#region SetViewState
		private FormComboImageController MyController 
		{
			// Throws InvalidCastException if the view was given a controller of another type.
			get { return (FormComboImageController)Controller;}
		}

		private void SetFormState()
		{
			// An exception midway is logged and leaves the later controls in their previous state.
			try
			{
				_printsExceededWarningDisplayed = false;

				this.orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
				this.orderFields.TotalPicturesVisible = false;
				this.orderFields.PrintsOrderedVisible = true;
					
				// The mode flags are copied to the controller before it is queried for button and
				// quantity settings.
				MyController.AllowEdit = _AllowEdit;
				MyController.ShowProduct = _ShowProduct;
				MyController.ComboMode = _ComboMode;
					
				int totalNumberOfPictures = 1;
				int picturesUsed = 1;
				bool moreImagesCanBePrinted = MyController.ShowAddMoreImagesButton(out totalNumberOfPictures, out picturesUsed);

				// The done button and the "more" action appear only in combo mode while more
				// images can be added.
				if(_ComboMode && moreImagesCanBePrinted)
				{
					// Combo
					_actionKey = "FormCombo.Action.More";
					_actionText = "FormComboImageXL.Accept";
					doneLabel.DatabaseKey = "Common.Done";
					doneButton.DatabaseKey = "Common.SmallDone";
					doneLabel.Visible = true;
					doneButton.Visible = true;
					MessageText = _mm.GetTextString("FormCombo.Instructions1");
				}
				else
				{
					_actionKey = "Navigate.Action.Done";
					_actionText = "Common.Done";
					doneLabel.Visible = false;
					doneButton.Visible = false;
					if(_ComboMode)
					{
						MessageText = _mm.GetTextString("FormCombo.Instructions2");
					}
					else
					{
						MessageText = _mm.GetTextString("FormPreview.Instructions");
					}
				}
				
				string productKey;
				if(_ComboMode)
				{	
					productKey = _mm.GetTextStringSubst("FormCombo.Title", new string[] {totalNumberOfPictures.ToString(), picturesUsed.ToString()});
					// Newlines from the localized text are replaced with spaces so the title stays
					// on one line.
					productKey = productKey.Replace("\n"," ");

					titleLabel.Text = productKey;
					// Combo mode hides every quantity control and the prints-ordered field.
					quantityDownBtn.Visible = false;
					quantityLabel.Visible = false;
					quantityUpBtn.Visible = false;
                    textFieldQuantity.Visible = false;
					this.orderFields.PrintsOrderedVisible = false;
				}
				else
				{
					productKey = _mm.GetTextString(_mm.GetMetricOrEnglishKey(MyController.GetProductInfo()));
					productKey = productKey.Replace("\n"," ");

					titleLabel.Text = productKey;

					// Quantity and step come from the controller only in non-combo mode.
					_curQuantity = MyController.GetProductQuantity();
					_copyInc = MyController.CopiesIncrement;
					
					textFieldQuantity.Text = _curQuantity.ToString();
				}
				

				// With editing off, all edit buttons and the custom quantity controls are hidden
				// whatever the controller reports.
				if(!_AllowEdit)
				{
					zoomCrop.Visible = false;
					autoEnhanceButton.Visible = false;
					moreEdits.Visible = false;
					customQuantityButton.Visible = false;
					customQuantityLabel.Visible = false;
				}
				else
				{	
					
					bool showZoomCrop = MyController.ShowZoomCropButton;
					zoomCrop.Visible = showZoomCrop;
		
					bool showEnhancement = MyController.ShowEnhancementButton;
					autoEnhanceButton.TextDatabaseKey = MyController.GetEnhancementText;
					autoEnhanceButton.Visible = showEnhancement;					
					
					bool showMoreEditsButton = MyController.ShowMoreEditsButton;
					moreEdits.Visible = showMoreEditsButton;


					// only if quantity selection is turned on
					// otherwise hide custom quantity button
					bool showCustomQuantityButtons = MyController.ShowCustomQuantityButton;
					customQuantityButton.Visible = showCustomQuantityButtons;
					customQuantityLabel.Visible = showCustomQuantityButtons;
				}


				// Passing false refreshes the totals without the print-limit warning when the
				// screen opens.
				UpdateControls(false);
			}
			catch(Exception ex)
			{
				m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined,  ex.Message);
			}
		}
		#endregion

		#region Print Maximum Check
		private void ShowPrintsExceededWarning(int maximum)
		{
			KioskMessageBoxXL mb = new KioskMessageBoxXL();

			mb.ButtonDatabaseKeys = "Dialog.Button.OK";
			mb.LabelDatabaseKeys = "Common.OK";
			mb.AutoDismissButtonIndex = 0; 	
			mb.AutoDismissSeconds = 0;			

			string message = null;
			// Wide products use the poster message; others use the picture message, each filled
			// with the maximum and the prints ordered.
			if(MyController.IsWide())
			{
				message = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPosters", new string[] {maximum.ToString(), MyController.PrintsOrdered.ToString()});
			}
			else
			{
				message = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] {maximum.ToString(), MyController.PrintsOrdered.ToString()});
			}
			mb.MessageDatabaseKey = message;
			mb.Owner = this;
			mb.BackgroundDatabaseKey = "Dialog.Background.Info";
			mb.ShowDialog();
			// Set after the dialog closes, which keeps MaximumPrintCountCheck silent for the rest
			// of this activation.
			_printsExceededWarningDisplayed = true;
		}

		#endregion

		#region Order Information
		protected void UpdateOrderTotals(bool checkMaxPrints)
		{
			// The cart totals are refreshed only when at least one total field is visible.
			if(orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
			{
				MyController.RefreshCartTotals();
			}

			if(orderFields.OrderTotalVisible)
			{
				orderFields.OrderTotal = MyController.OrderTotal;
			}

			if(orderFields.PrintsOrderedVisible)
			{
				orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
			}

			if(checkMaxPrints)
			{
				MaximumPrintCountCheck();
			}
		}
	
		private void MaximumPrintCountCheck()
		{
			// did the last picture cause us to exceed the maximum?
			int max = MyController.MaximumPrintCount;
			// Returns early for no limit (-1), for a count within the limit, or once the warning
			// has been shown.
			if(max == -1) 
				return;
	
			if(MyController.PrintsOrdered <= max) 
				return;
	
			if(_printsExceededWarningDisplayed) 
				return;
	
			ShowPrintsExceededWarning(max);
		}
		#endregion

		#region Handle renderer updates
        private void DisposeTimer()
        {
            // Safe to call twice: the second call finds null and returns.
            if (_delayRenderTimer == null)
                return;
            _delayRenderTimer.Stop();
			_delayRenderTimer.Tick -= new System.EventHandler(this._delayRenderTimer_Tick);
			_delayRenderTimer.Dispose();
            // Cleared so that a late tick and later DisposeTimer calls see the timer is gone.
            _delayRenderTimer = null;
        }
        #endregion
	}
}
