/*
 * A kiosk screen for previewing a canvas-wrap print. It places a WPF crop editor and a WPF
 * wrap-style choice list inside WinForms ElementHosts and binds both to the view's controller;
 * beside them sit edit buttons and a quantity spinner. On activation it tells the controller it is
 * entering, builds the WPF children once, loads the form state from the controller, and reveals
 * the hosts only after binding has run. Quantity changes go to the controller first, and then the
 * totals and button states are refreshed. The controller's maximum print count uses -1 for "no
 * limit"; going past a real maximum brings up a warning and blocks HandleAction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Interop;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using System.Windows.Controls;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Windows;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Besides the base form, it implements the action-settings and view-transition interfaces, so
	/// the hosting navigator reads its action keys and calls KioskViewActivated and
	/// KioskViewRemoved.
	/// </summary>
	public class FormCanvasPreviewWrapChoiceXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
	{
		private System.ComponentModel.IContainer components = null;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel quantityLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel zoomCrop;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel moreEdits;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel autoEnhanceButton;
		private Velneto.RetailPlatform.Gui.WinForm.TextField textFieldQuantity;
		private System.Windows.Forms.PictureBox panelLine1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel cropEditorPanel;
		private System.Windows.Forms.Label shadingHintLabel;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private System.Windows.Forms.Integration.ElementHost elementHostChoices;
		private Velneto.RetailPlatform.Gui.WPF.CanvasWrapCropEditor cropEditor;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel textEditButton;
		private System.Windows.Forms.Label titleLabel;
		private Velneto.PM.GUIComponents.DescribedChoiceSelector wrapStyleSelector;
		private IMediaSupport _mm = MediaSupport.Instance;
		/// <summary>
		/// The quantity shown in textFieldQuantity. It is loaded from the controller in
		/// SetFormState, and every change is pushed back through SetProductQuantity.
		/// </summary>
		private int _curQuantity;
		/// <summary>
		/// Step used by the +/- buttons. It defaults to 1 and is replaced by the controller's
		/// CopiesIncrement on each activation.
		/// </summary>
		private int _copyInc = 1;
		private string _actionText;
		private string _actionKey;
		/// <summary>
		/// Keeps MaximumPrintCountCheck from showing the over-limit warning more than once per
		/// activation. SetFormState clears it and ShowPrintsExceededWarning sets it.
		/// </summary>
		private bool _printsExceededWarningDisplayed;
		/// <summary>
		/// Null means the view setting was absent or could not be parsed, and SetupCropViewer then
		/// leaves the crop editor's own default alone.
		/// </summary>
		private bool? _adjustRoiForWrapStyleChange = null;
		protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
		private LoggingHelper m_EventLogger = null;

		#region Constructors
		/// <summary>
		/// Builds the controls, then hides the WPF hosts and labels at once, so nothing shows until
		/// KioskViewActivated reveals them.
		/// </summary>
		public FormCanvasPreviewWrapChoiceXL(ViewSettings viewSettings) : base(viewSettings)
		{
			m_EventLogger = new LoggingHelper("FormCanvasPreviewWrapChoiceXL");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			HideCropViewer();

			// bool.TryParse ignores case, so "true" or "False" is stored. A value such as "yes"
			// fails to parse and leaves the field null.
			string adjustRoiForWrapStyleChangeString = viewSettings.Navigator.GetAttribute("AdjustRoiForWrapStyleChange", "");
			if (!string.IsNullOrWhiteSpace(adjustRoiForWrapStyleChangeString))
			{
				bool adjustRoiForWrapStyleChange;
				if (bool.TryParse(adjustRoiForWrapStyleChangeString, out adjustRoiForWrapStyleChange))
					_adjustRoiForWrapStyleChange = adjustRoiForWrapStyleChange;
			}

			IMediaSupport mediaSupport = MediaSupport.Instance;
			shadingHintLabel.Font = mediaSupport.GetFontForCategory(TextCategory.OpenSansLarge);
			shadingHintLabel.ForeColor = mediaSupport.GetColor("Common.DialogText");
			shadingHintLabel.Text = mediaSupport.GetTextString("CanvasWrapOption.ShadingMessage");
			titleLabel.Font = mediaSupport.GetFontForCategory(TextCategory.OpenSansSmall);
			titleLabel.ForeColor = mediaSupport.GetColor("default");
		}

		/// <summary>
		/// This constructor skips InitializeComponent and the settings parsing, so every control
		/// field stays null.
		/// </summary>
		public FormCanvasPreviewWrapChoiceXL() { }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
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
			this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
			this.zoomCrop = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.moreEdits = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.textEditButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.autoEnhanceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.textFieldQuantity = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.panelLine1 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.cropEditorPanel = new System.Windows.Forms.Panel();
			this.shadingHintLabel = new System.Windows.Forms.Label();
			this.elementHost = new System.Windows.Forms.Integration.ElementHost();
			this.elementHostChoices = new System.Windows.Forms.Integration.ElementHost();
			this.titleLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.cropEditorPanel.SuspendLayout();
			this.SuspendLayout();
			this.quantityUpBtn.DatabaseKey = "TN8ImageCellXL.QuantityUp";
			this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmallBold;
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
			this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmallBold;
			this.quantityUpBtn.TextMargin = 0;
			this.quantityUpBtn.TextOpacity = ((byte)(255));
			this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.TextUseParentText = false;
			this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
			this.quantityDownBtn.DatabaseKey = "TN8ImageCellXL.QuantityDown";
			this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmallBold;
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
			this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmallBold;
			this.quantityDownBtn.TextMargin = 0;
			this.quantityDownBtn.TextOpacity = ((byte)(255));
			this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.TextUseParentText = false;
			this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
			this.quantityLabel.DatabaseKey = "";
			this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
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
			this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.quantityLabel.TextMargin = 0;
			this.quantityLabel.TextOpacity = ((byte)(255));
			this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityLabel.TextUseParentText = true;
			this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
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
			this.zoomCrop.ButtonSize = new System.Drawing.Size(111, 91);
			this.zoomCrop.Checked = false;
			this.zoomCrop.DatabaseKey = "Edit.ZoomCrop";
			this.zoomCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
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
			this.zoomCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.zoomCrop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.zoomCrop.TextMargin = 0;
			this.zoomCrop.TextOpacity = ((byte)(255));
			this.zoomCrop.TextTrimming = System.Drawing.StringTrimming.Word;
			this.zoomCrop.TextUseParentText = false;
			this.zoomCrop.Trimming = System.Drawing.StringTrimming.Word;
			this.zoomCrop.UseVisualStyleBackColor = true;
			this.zoomCrop.Click += new System.EventHandler(this.zoomCrop_Click);
			this.moreEdits.ButtonSize = new System.Drawing.Size(111, 91);
			this.moreEdits.Checked = false;
			this.moreEdits.DatabaseKey = "Edit.MoreEdits";
			this.moreEdits.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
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
			this.moreEdits.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.moreEdits.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.moreEdits.TextMargin = 0;
			this.moreEdits.TextOpacity = ((byte)(255));
			this.moreEdits.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreEdits.TextUseParentText = false;
			this.moreEdits.Trimming = System.Drawing.StringTrimming.Word;
			this.moreEdits.UseVisualStyleBackColor = true;
			this.moreEdits.Click += new System.EventHandler(this.moreEdits_Click);
			this.textEditButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.textEditButton.Checked = false;
			this.textEditButton.DatabaseKey = "Edit.AddText";
			this.textEditButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.textEditButton.Hilighted = false;
			this.textEditButton.IdentifierForControl = null;
			this.textEditButton.Location = new System.Drawing.Point(1720, 418);
			this.textEditButton.Name = "textEditButton";
			this.textEditButton.SecureLogging = false;
			this.textEditButton.Size = new System.Drawing.Size(191, 153);
			this.textEditButton.StaticContentControl = true;
			this.textEditButton.TabIndex = 90;
			this.textEditButton.Text = "imageButtonWithLabel1";
			this.textEditButton.TextAlignLocked = false;
			this.textEditButton.TextColorKey = "Dialog.ButtonText";
			this.textEditButton.TextDatabaseKey = "Edit.AddText";
			this.textEditButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.textEditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.textEditButton.TextMargin = 0;
			this.textEditButton.TextOpacity = ((byte)(255));
			this.textEditButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.textEditButton.TextUseParentText = false;
			this.textEditButton.Trimming = System.Drawing.StringTrimming.Word;
			this.textEditButton.UseVisualStyleBackColor = true;
			this.textEditButton.Click += new System.EventHandler(this.textEditButton_Click);
			this.autoEnhanceButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.autoEnhanceButton.Checked = false;
			this.autoEnhanceButton.DatabaseKey = "Edit.Enhancement";
			this.autoEnhanceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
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
			this.autoEnhanceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.autoEnhanceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.autoEnhanceButton.TextMargin = 0;
			this.autoEnhanceButton.TextOpacity = ((byte)(255));
			this.autoEnhanceButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.autoEnhanceButton.TextUseParentText = false;
			this.autoEnhanceButton.Trimming = System.Drawing.StringTrimming.Word;
			this.autoEnhanceButton.UseVisualStyleBackColor = true;
			this.autoEnhanceButton.Click += new System.EventHandler(this.autoEnhanceButton_Click);
			this.textFieldQuantity.BackColor = System.Drawing.Color.Transparent;
			this.textFieldQuantity.CaretBackgroundColor = System.Drawing.Color.White;
			this.textFieldQuantity.CaretColor = System.Drawing.Color.Black;
			this.textFieldQuantity.CaretHeight = 20;
			this.textFieldQuantity.CaretPosition = 0;
			this.textFieldQuantity.CaretWidth = 2;
			this.textFieldQuantity.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
			this.textFieldQuantity.ForeColor = System.Drawing.Color.White;
			this.textFieldQuantity.Location = new System.Drawing.Point(1564, 672);
			this.textFieldQuantity.Name = "textFieldQuantity";
			this.textFieldQuantity.Size = new System.Drawing.Size(53, 26);
			this.textFieldQuantity.SpaceWidth = 6;
			this.textFieldQuantity.TabIndex = 57;
			this.textFieldQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.textFieldQuantity.TextAlignLocked = false;
			this.textFieldQuantity.TextColorKey = "ImageCell.Quantity";
			this.textFieldQuantity.TextDatabaseKey = "";
			this.textFieldQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OpenSansSmall;
			this.textFieldQuantity.TextMargin = 5;
			this.textFieldQuantity.TextOpacity = ((byte)(255));
			this.textFieldQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
			this.textFieldQuantity.TextUseParentText = true;
			this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.panelLine1.Location = new System.Drawing.Point(1492, 577);
			this.panelLine1.Name = "panelLine1";
			this.panelLine1.Size = new System.Drawing.Size(421, 1);
			this.panelLine1.TabIndex = 58;
			this.panelLine1.TabStop = false;
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.pictureBox1.Location = new System.Drawing.Point(1492, 804);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(421, 1);
			this.pictureBox1.TabIndex = 59;
			this.pictureBox1.TabStop = false;
			this.cropEditorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.cropEditorPanel.Controls.Add(this.titleLabel);
			this.cropEditorPanel.Controls.Add(this.shadingHintLabel);
			this.cropEditorPanel.Controls.Add(this.elementHost);
			this.cropEditorPanel.Location = new System.Drawing.Point(455, 89);
			this.cropEditorPanel.Name = "cropEditorPanel";
			this.cropEditorPanel.Size = new System.Drawing.Size(981, 991);
			this.cropEditorPanel.TabIndex = 88;
			this.shadingHintLabel.Location = new System.Drawing.Point(43, 932);
			this.shadingHintLabel.Name = "shadingHintLabel";
			this.shadingHintLabel.Size = new System.Drawing.Size(890, 50);
			this.shadingHintLabel.TabIndex = 87;
			this.shadingHintLabel.Text = "label1";
			this.shadingHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.elementHost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.elementHost.Location = new System.Drawing.Point(43, 28);
			this.elementHost.Name = "elementHost";
			this.elementHost.Size = new System.Drawing.Size(890, 890);
			this.elementHost.TabIndex = 86;
			this.elementHost.Text = "elementHost1";
			this.elementHost.Child = null;
			this.elementHostChoices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
			this.elementHostChoices.BackColorTransparent = true;
			this.elementHostChoices.Location = new System.Drawing.Point(0, 89);
			this.elementHostChoices.Name = "elementHostChoices";
			this.elementHostChoices.Size = new System.Drawing.Size(455, 991);
			this.elementHostChoices.TabIndex = 89;
			this.elementHostChoices.Child = null;
			this.titleLabel.Location = new System.Drawing.Point(60, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(854, 25);
			this.titleLabel.TabIndex = 89;
			this.titleLabel.Text = "label2";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.elementHostChoices);
			this.Controls.Add(this.cropEditorPanel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panelLine1);
			this.Controls.Add(this.textFieldQuantity);
			this.Controls.Add(this.autoEnhanceButton);
			this.Controls.Add(this.textEditButton);
			this.Controls.Add(this.moreEdits);
			this.Controls.Add(this.zoomCrop);
			this.Controls.Add(this.orderFields);
			this.Controls.Add(this.quantityLabel);
			this.Controls.Add(this.quantityDownBtn);
			this.Controls.Add(this.quantityUpBtn);
			this.Name = "FormCanvasPreviewWrapChoiceXL";
			this.Controls.SetChildIndex(this.quantityUpBtn, 0);
			this.Controls.SetChildIndex(this.quantityDownBtn, 0);
			this.Controls.SetChildIndex(this.quantityLabel, 0);
			this.Controls.SetChildIndex(this.orderFields, 0);
			this.Controls.SetChildIndex(this.zoomCrop, 0);
			this.Controls.SetChildIndex(this.moreEdits, 0);
			this.Controls.SetChildIndex(this.textEditButton, 0);
			this.Controls.SetChildIndex(this.autoEnhanceButton, 0);
			this.Controls.SetChildIndex(this.textFieldQuantity, 0);
			this.Controls.SetChildIndex(this.panelLine1, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.cropEditorPanel, 0);
			this.Controls.SetChildIndex(this.elementHostChoices, 0);
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.cropEditorPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region IKioskActionSettings Members
		/// <summary>
		/// Always true, so the action button is offered in every state of this view.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return (true);
			}	// end get
		}	// end property ActionVisible

		/// <summary>
		/// Holds the key set in SetFormState. It stays null until the view has been activated once.
		/// </summary>
		public string ActionGraphicKey
		{
			get
			{
				return (_actionKey);
			}	// end get
		}	// end property ActionGraphicKey

		public string ActionTextKey
		{
			get
			{
				return (_actionText);
			}	// end get
		}	// end property ActionTextKey
		#endregion

		#region IKioskViewTransition Members
		// this method event called when the form is presented to the screen 
		public virtual void KioskViewActivated()
		{
			// EnteringForm runs before anything reads the controller. The two setup calls create
			// the WPF children only on the first activation, and SetFormState then loads
			// quantities and totals.
			MyController.EnteringForm();
			SetupCropViewer();
			SetupWrapStyleSelector();
			SetFormState();
			// defer initializing the viewer until after data binding takes place
			this.BeginInvoke(new Action(() => ShowCropViewer()));
		}	// end method KioskViewActivated

		// this method event called when the form is removed from the screen 
		public void KioskViewRemoved()
		{
			// The hosts are hidden before the controller is told the form is leaving, so the WPF
			// content is not visible while the controller winds down.
			HideCropViewer();
			MyController.LeavingForm();
		}	// end method KioskViewRemoved
		#endregion

		public override void HandlePrevious()
		{
			base.HandlePrevious();
		}	// end method HandlePrevious

		/// <summary>
		/// Empty virtual hooks for subclasses; nothing in this class calls them.
		/// </summary>
		protected virtual void createCanvasProduct() {}

		protected virtual void SetupCanvas() {}

		protected virtual void SetupViewer() {}

		/// <summary>
		/// A maximum of -1 means there is no limit. For example, with a maximum of 10 and 12 prints
		/// ordered, the warning is shown and base.HandleAction is not called, so the view does not
		/// advance.
		/// </summary>
		public override void HandleAction()
		{
			int ordered = MyController.PrintsOrdered;
			int maximum = MyController.MaximumPrintCount;

			if (maximum == -1 || ordered <= maximum)
				base.HandleAction();
			else
				ShowPrintsExceededWarning(maximum);
		}	// end method HandleAction

		private void moreEdits_Click(object sender, EventArgs e)
		{
			MyController.EditButtonClicked();
		}	// end method moreEdits_Click

		private void zoomCrop_Click(object sender, EventArgs e)
		{
			MyController.CropButtonClicked();
		}	// end method zoomCrop_Click

		private void autoEnhanceButton_Click(object sender, EventArgs e)
		{
			MyController.EnhanceButtonClicked();
		}	// end method autoEnhanceButton_Click

		private void textEditButton_Click(object sender, EventArgs e)
		{
			MyController.TextButtonClicked();
		}	// end method textEditButton_Click

		#region Quantity
		/// <summary>
		/// Cancelling the keyboard or entering text that is not an integer leaves the quantity
		/// unchanged. A value above a real maximum is clamped: with a maximum of 20 and 25 entered,
		/// the message gets "20" and "25" and the quantity becomes 20.
		/// </summary>
		private void customQuantityButton_Click(object sender, EventArgs e)
		{
			Velneto.PM.Views.Keyboards.NumericKeyboardXL numericKeyboard =
				new Velneto.PM.Views.Keyboards.NumericKeyboardXL();

			numericKeyboard.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
			numericKeyboard.ShowDialog();
			if (numericKeyboard.DialogResult == DialogResult.Cancel)
			{
				return;
			}
			else
			{
				string strResult = numericKeyboard.GetPlainText();
				int number;
				if (!int.TryParse(strResult, out number))
					return;
				int maximum = MyController.MaximumPrintCount;
				if (maximum != -1 && number > maximum)
				{
					KioskMessageBoxXL kioskmessageboxxl = new KioskMessageBoxXL();
					kioskmessageboxxl.ButtonDatabaseKeys = "Dialog.Button.OK";
					kioskmessageboxxl.LabelDatabaseKeys = "Common.OK";
					kioskmessageboxxl.AutoDismissButtonIndex = 0;
					kioskmessageboxxl.AutoDismissSeconds = 0;
					// The substituted string is passed as the message database key, so the dialog
					// gets text that already contains the two numbers.
					string strMsgName = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures",
						new String[] { maximum.ToString(), number.ToString() });
					kioskmessageboxxl.MessageDatabaseKey = strMsgName;
					kioskmessageboxxl.Owner = this; //Set the owner
					kioskmessageboxxl.BackgroundDatabaseKey = "Dialog.Background.Info";
					kioskmessageboxxl.ShowDialog();
					_curQuantity = maximum;
				}
				else
					_curQuantity = number;

				// Tell the controller what the new quantity is
				MyController.SetProductQuantity(_curQuantity);

				// Update display based on new customQuantity
				UpdateControls(true);
			}
		}	// end method customQuantityButton_Click

		private void quantityUpBtn_Click(object sender, System.EventArgs e)
		{
			// No bounds check is done here. UpdateQuantityControl disables this button when the
			// next step would pass the maximum.
			_curQuantity += _copyInc;

			// Tell the controller what the new quantity is
			MyController.SetProductQuantity(_curQuantity);

			// Update display based on new customQuantity
			UpdateControls(true);
		}	// end method quantityUpBtn_Click

		private void quantityDownBtn_Click(object sender, System.EventArgs e)
		{
			// UpdateQuantityControl disables this button when the next step would go below the
			// controller's minimum.
			_curQuantity -= _copyInc;

			// Tell the controller what the new quantity is
			MyController.SetProductQuantity(_curQuantity);

			// Update display based on new customQuantity
			UpdateControls(true);
		}	// end method quantityDownBtn_Click

		/// <summary>
		/// Totals are refreshed first so that the maximum check sees the controller's updated
		/// PrintsOrdered. SetFormState passes false, so activating the view never pops up the
		/// warning.
		/// </summary>
		private void UpdateControls(bool checkMaxPrints)
		{
			UpdateOrderTotals(checkMaxPrints);
			UpdateQuantityControl();
		}	// end method UpdateControls

		/// <summary>
		/// Each button is judged by the value one step away. With a step of 2 and a minimum of 1, a
		/// quantity of 2 gives 0 &lt; 1, which disables the minus button. With a maximum of 10, a
		/// quantity of 9 gives 11 &gt; 10, which disables the plus button.
		/// </summary>
		private void UpdateQuantityControl()
		{
			textFieldQuantity.Text = _curQuantity.ToString();

			// Update singular/plural label
			if (_curQuantity == 1)
				quantityLabel.DatabaseKey = "FormPreview.Sheet";
			else
				quantityLabel.DatabaseKey = "FormPreview.Sheets";

			// Update Enabled state of - button
			if (_curQuantity - _copyInc < MyController.MinimumPrintCount)
				quantityDownBtn.Enabled = false;
			else
				quantityDownBtn.Enabled = true;

			// Update Enabled state of + button
			if (MyController.MaximumPrintCount != -1 && _curQuantity + _copyInc > MyController.MaximumPrintCount)
				quantityUpBtn.Enabled = false;
			else
				quantityUpBtn.Enabled = true;
		}	// end method UpdateQuantityControl
		#endregion

		/// <summary>
		/// Casts base.Controller on every access. A controller of any other type throws
		/// InvalidCastException here.
		/// </summary>
		private FormCanvasPreviewWrapChoice.IController MyController
		{
			get
			{
				return ((FormCanvasPreviewWrapChoice.IController)base.Controller);
			}	// end get
		}	// end property MyController

		#region ElementHost Wrapper
		protected void HideCropViewer()
		{
			elementHost.Visible = false;
			elementHostChoices.Visible = false;
			shadingHintLabel.Visible = false;
			titleLabel.Visible = false;
			// Update forces an immediate repaint, so the visibility change shows before any longer
			// work that follows.
			Update();
		}

		protected void ShowCropViewer()
		{
			elementHost.Visible = true;
			elementHostChoices.Visible = true;
			shadingHintLabel.Visible = true;
			titleLabel.Visible = true;
			Update();
		}

		/// <summary>
		/// It is built only once and reused on later activations. AdjustRoiForWrapStyleChange is
		/// set before the editor is hosted and bound. Print size, frame size, ROI and wrap style
		/// are two-way so that edits in the editor write back to the controller, while the three
		/// bitmaps flow only from the controller.
		/// </summary>
		private void SetupCropViewer()
		{
			if (cropEditor == null)
			{
				cropEditor = new CanvasWrapCropEditor();
				cropEditor.DataContext = MyController;
				if (_adjustRoiForWrapStyleChange.HasValue)
					cropEditor.AdjustRoiForWrapStyleChange = _adjustRoiForWrapStyleChange.Value;
				elementHost.Child = cropEditor;
				cropEditor.SetBinding(CanvasWrapCropEditor.PrintSizeProperty, CreateControllerBinding("PrintSize", System.Windows.Data.BindingMode.TwoWay));
				cropEditor.SetBinding(CanvasWrapCropEditor.FrameSizeProperty, CreateControllerBinding("FrameSize", System.Windows.Data.BindingMode.TwoWay));
				cropEditor.SetBinding(CanvasWrapCropEditor.SubjectBitmapProperty, CreateControllerBinding("SubjectBitmap", System.Windows.Data.BindingMode.OneWay));
				cropEditor.SetBinding(CanvasWrapCropEditor.OverlayBitmapProperty, CreateControllerBinding("OverlayBitmap", System.Windows.Data.BindingMode.OneWay));
				cropEditor.SetBinding(CanvasWrapCropEditor.ProductOverlayBitmapProperty, CreateControllerBinding("ProductOverlayBitmap", System.Windows.Data.BindingMode.OneWay));
				cropEditor.SetBinding(CanvasWrapCropEditor.RoiProperty, CreateControllerBinding("Roi", System.Windows.Data.BindingMode.TwoWay));
				cropEditor.SetBinding(CanvasWrapCropEditor.WrapStyleProperty, CreateControllerBinding("WrapStyle", System.Windows.Data.BindingMode.TwoWay));
			}	// end if
		}	// end method SetupCropViewer

		/// <summary>
		/// A Grid hosts the selector so that its margin is applied inside the ElementHost. Both
		/// bindings are two-way, so a choice made in the selector sets SelectedWrapStyleId on the
		/// controller.
		/// </summary>
		private void SetupWrapStyleSelector()
		{
			if (wrapStyleSelector == null)
			{
				Grid grid = new Grid();
				elementHostChoices.Child = grid;

				wrapStyleSelector = new DescribedChoiceSelector();
				wrapStyleSelector.DataContext = MyController;
				wrapStyleSelector.TitleTextKey = "CanvasWrapOptions.Title";
				wrapStyleSelector.Margin = new System.Windows.Thickness(20, 40, 80, 0);
				grid.Children.Add(wrapStyleSelector);
				wrapStyleSelector.SetBinding(DescribedChoiceSelector.DescribedChoicesProperty, CreateControllerBinding("WrapStyleChoices", System.Windows.Data.BindingMode.TwoWay));
				wrapStyleSelector.SetBinding(DescribedChoiceSelector.SelectedChoiceIdProperty, CreateControllerBinding("SelectedWrapStyleId", System.Windows.Data.BindingMode.TwoWay));
			}	// end if
		}	// end method SetupWrapStyleSelector

		/// <summary>
		/// Source is set explicitly, so the binding reads the controller even where the target's
		/// DataContext is not set.
		/// </summary>
		private System.Windows.Data.Binding CreateControllerBinding(string propertyName, System.Windows.Data.BindingMode bindingMode = System.Windows.Data.BindingMode.TwoWay)
		{
			return new System.Windows.Data.Binding(propertyName)
			{
				Mode = bindingMode,
				Source = MyController
			};
		}	// end method CreateControllerBinding
		#endregion

		#region Private methods
		/// <summary>
		/// Any exception is logged and swallowed, so a failure part-way leaves the later steps
		/// (button visibility, UpdateControls) undone for this activation.
		/// </summary>
		private void SetFormState()
		{
			try
			{
				_printsExceededWarningDisplayed = false;

				// Order totals
				orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
				orderFields.TotalPicturesVisible = false;
				orderFields.PrintsOrderedVisible = true;

				// Next button
				_actionKey = "Navigate.Action.Done";
				_actionText = "Common.Done";
				MessageText = _mm.GetTextString("FormPreview.Instructions");

				// Product type title
				string dbKey = _mm.GetMetricOrEnglishKey(MyController.GetProductInfo());
				String graphicKey = _mm.GetTextString(dbKey);
				// Line breaks in the localized product name become spaces so the title fits on one
				// line; for example "A\nB" becomes "A B".
				graphicKey = graphicKey.Replace("\n", " ");
				this.titleLabel.Text = graphicKey;

				// Product quantity
				_curQuantity = MyController.GetProductQuantity();
				_copyInc = MyController.CopiesIncrement;
				textFieldQuantity.Text = _curQuantity.ToString();

				bool showControl = MyController.ShowZoomCropButton;
				zoomCrop.Visible = showControl;

				showControl = MyController.ShowEnhancementButton;
				autoEnhanceButton.TextDatabaseKey = MyController.GetEnhancementText;
				autoEnhanceButton.Visible = showControl;

				showControl = MyController.ShowMoreEditsButton;
				moreEdits.Visible = showControl;

				UpdateControls(false);
			}
			catch (Exception e)
			{
				m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, e.Message);
			}
		}	// end method SetFormState

		/// <summary>
		/// This is a modal dialog that substitutes the maximum and the current PrintsOrdered into
		/// the message. Setting the flag afterwards stops MaximumPrintCountCheck from repeating it;
		/// HandleAction calls this method directly and so warns on every attempt.
		/// </summary>
		private void ShowPrintsExceededWarning(int maximum)
		{
			KioskMessageBoxXL kmb = new KioskMessageBoxXL();
			kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
			kmb.LabelDatabaseKeys = "Common.OK";
			kmb.AutoDismissButtonIndex = 0;
			kmb.AutoDismissSeconds = 0;
			string msgName = null;
			msgName = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPosters", new String[] { maximum.ToString(), MyController.PrintsOrdered.ToString() });
			kmb.MessageDatabaseKey = msgName;
			kmb.Owner = this;
			kmb.BackgroundDatabaseKey = "Dialog.Background.Info";
			kmb.ShowDialog();
			_printsExceededWarningDisplayed = true;
		}	// end method ShowPrintsExceededWarning

		protected void UpdateOrderTotals(bool checkMaxPrints)
		{
			// The cart totals are recomputed only when at least one of the two fields that show
			// them is visible.
			if ((orderFields.OrderTotalVisible) || (orderFields.PrintsOrderedVisible))
				MyController.RefreshCartTotals();

			if (orderFields.OrderTotalVisible)
				orderFields.OrderTotal = MyController.OrderTotal;

			if (orderFields.PrintsOrderedVisible)
				orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();

			if (checkMaxPrints)
				MaximumPrintCountCheck();
		}	// end method UpdateOrderTotals

		/// <summary>
		/// With a maximum of 5 and 6 prints ordered, the warning appears the first time only; later
		/// quantity changes in the same activation stay silent until SetFormState resets the flag.
		/// </summary>
		private void MaximumPrintCountCheck()
		{
			int maxCount = MyController.MaximumPrintCount;
			if (maxCount != -1)
			{
				if (MyController.PrintsOrdered > maxCount)
				{
					if (!_printsExceededWarningDisplayed)
						ShowPrintsExceededWarning(maxCount);
				}	// end if
			}	// end if
		}	// end method MaximumPrintCountCheck
		#endregion
	}	// end class FormCanvasPreviewWrapChoiceXL
}	// end namespace Velneto.PM.Views.Preview
