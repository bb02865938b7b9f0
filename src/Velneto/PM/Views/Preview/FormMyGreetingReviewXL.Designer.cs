namespace Velneto.PM.Views.Preview {
	partial class FormMyGreetingReviewXL {

		private Velneto.RetailPlatform.Gui.WPF.FlatCardPreviewer3D flat_previewer;
		private Velneto.RetailPlatform.Gui.WPF.FlatCardFaceSelector flat_selector;
		private Velneto.RetailPlatform.Gui.WPF.FoldedCardPreviewer3D folded_previewer;
		private Velneto.RetailPlatform.Gui.WPF.CardFaceSelector folded_selector;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.productLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
			this.quantityField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.elementHost = new System.Windows.Forms.Integration.ElementHost();
			this.nextViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.prevViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.changeViewLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
			this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.panelLine1 = new System.Windows.Forms.PictureBox();
			this.imageBoxBorderLessCardBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
			this.SuspendLayout();
			// 
			// quantityUpBtn
			// 
			this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
			this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.quantityUpBtn.Hilighted = false;
			this.quantityUpBtn.IdentifierForControl = null;
			this.quantityUpBtn.Location = new System.Drawing.Point(1677, 360);
			this.quantityUpBtn.Name = "quantityUpBtn";
			this.quantityUpBtn.SecureLogging = false;
			this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
			this.quantityUpBtn.StaticContentControl = true;
			this.quantityUpBtn.TabIndex = 117;
			this.quantityUpBtn.Text = null;
			this.quantityUpBtn.TextAlignLocked = false;
			this.quantityUpBtn.TextColorKey = null;
			this.quantityUpBtn.TextDatabaseKey = null;
			this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.quantityUpBtn.TextMargin = 0;
			this.quantityUpBtn.TextOpacity = 255;
			this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.TextUseParentText = false;
			this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
			// 
			// productLabel
			// 
			this.productLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
			this.productLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.productLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.productLabel.ForeColor = System.Drawing.Color.White;
			this.productLabel.IdentifierForControl = null;
			this.productLabel.Location = new System.Drawing.Point(1752, 388);
			this.productLabel.Name = "productLabel";
			this.productLabel.Size = new System.Drawing.Size(138, 69);
			this.productLabel.StaticContentControl = true;
			this.productLabel.TabIndex = 120;
			this.productLabel.Text = "quantityLabel";
			this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.productLabel.TextAlignLocked = false;
			this.productLabel.TextColorKey = "Dialog.ButtonText";
			this.productLabel.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
			this.productLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.productLabel.TextMargin = 0;
			this.productLabel.TextOpacity = 255;
			this.productLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.productLabel.TextUseParentText = true;
			this.productLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantityDownBtn
			// 
			this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
			this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.quantityDownBtn.Hilighted = false;
			this.quantityDownBtn.IdentifierForControl = null;
			this.quantityDownBtn.Location = new System.Drawing.Point(1677, 440);
			this.quantityDownBtn.Name = "quantityDownBtn";
			this.quantityDownBtn.SecureLogging = false;
			this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
			this.quantityDownBtn.StaticContentControl = true;
			this.quantityDownBtn.TabIndex = 118;
			this.quantityDownBtn.Text = null;
			this.quantityDownBtn.TextAlignLocked = false;
			this.quantityDownBtn.TextColorKey = null;
			this.quantityDownBtn.TextDatabaseKey = null;
			this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.quantityDownBtn.TextMargin = 0;
			this.quantityDownBtn.TextOpacity = 255;
			this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.TextUseParentText = false;
			this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
			// 
			// orderFields
			// 
			this.orderFields.IdentifierForControl = null;
			this.orderFields.LocalizedCoordsLanguage = "";
			this.orderFields.Location = new System.Drawing.Point(1491, 890);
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
			this.orderFields.Size = new System.Drawing.Size(421, 175);
			this.orderFields.StaticContentControl = true;
			this.orderFields.TabIndex = 121;
			this.orderFields.TotalPictures = "";
			this.orderFields.TotalPicturesVisible = true;
			// 
			// quantityField
			// 
			this.quantityField.CaretBackgroundColor = System.Drawing.Color.White;
			this.quantityField.CaretColor = System.Drawing.Color.Black;
			this.quantityField.CaretHeight = 20;
			this.quantityField.CaretPosition = 0;
			this.quantityField.CaretWidth = 2;
			this.quantityField.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
			this.quantityField.ForeColor = System.Drawing.Color.White;
			this.quantityField.Location = new System.Drawing.Point(1679, 412);
			this.quantityField.Name = "quantityField";
			this.quantityField.Size = new System.Drawing.Size(53, 26);
			this.quantityField.SpaceWidth = 6;
			this.quantityField.TabIndex = 124;
			this.quantityField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.quantityField.TextAlignLocked = false;
			this.quantityField.TextColorKey = "Common.Color.Blue";
			this.quantityField.TextDatabaseKey = null;
			this.quantityField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.quantityField.TextMargin = 5;
			this.quantityField.TextOpacity = 255;
			this.quantityField.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityField.TextUseParentText = true;
			// 
			// elementHost
			// 
			this.elementHost.BackColor = System.Drawing.SystemColors.Control;
			this.elementHost.Location = new System.Drawing.Point(388, 142);
			this.elementHost.Name = "elementHost";
			this.elementHost.Size = new System.Drawing.Size(707, 707);
			this.elementHost.TabIndex = 125;
			this.elementHost.Text = "elementHost1";
			this.elementHost.Child = null;
			// 
			// nextViewBtn
			// 
			this.nextViewBtn.DatabaseKey = "Common.LongArrowNext";
			this.nextViewBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.nextViewBtn.Hilighted = false;
			this.nextViewBtn.IdentifierForControl = null;
			this.nextViewBtn.Location = new System.Drawing.Point(1112, 454);
			this.nextViewBtn.Name = "nextViewBtn";
			this.nextViewBtn.SecureLogging = false;
			this.nextViewBtn.Size = new System.Drawing.Size(44, 44);
			this.nextViewBtn.StaticContentControl = true;
			this.nextViewBtn.TabIndex = 126;
			this.nextViewBtn.Text = null;
			this.nextViewBtn.TextAlignLocked = false;
			this.nextViewBtn.TextColorKey = null;
			this.nextViewBtn.TextDatabaseKey = null;
			this.nextViewBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.nextViewBtn.TextMargin = 0;
			this.nextViewBtn.TextOpacity = 255;
			this.nextViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextViewBtn.TextUseParentText = false;
			this.nextViewBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.nextViewBtn.Click += new System.EventHandler(this.nextViewBtn_Click);
			// 
			// prevViewBtn
			// 
			this.prevViewBtn.DatabaseKey = "Common.LongArrowPrev";
			this.prevViewBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.prevViewBtn.Hilighted = false;
			this.prevViewBtn.IdentifierForControl = null;
			this.prevViewBtn.Location = new System.Drawing.Point(321, 454);
			this.prevViewBtn.Name = "prevViewBtn";
			this.prevViewBtn.SecureLogging = false;
			this.prevViewBtn.Size = new System.Drawing.Size(44, 44);
			this.prevViewBtn.StaticContentControl = true;
			this.prevViewBtn.TabIndex = 127;
			this.prevViewBtn.Text = null;
			this.prevViewBtn.TextAlignLocked = false;
			this.prevViewBtn.TextColorKey = null;
			this.prevViewBtn.TextDatabaseKey = null;
			this.prevViewBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.prevViewBtn.TextMargin = 0;
			this.prevViewBtn.TextOpacity = 255;
			this.prevViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prevViewBtn.TextUseParentText = false;
			this.prevViewBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.prevViewBtn.Click += new System.EventHandler(this.prevViewBtn_Click);
			// 
			// borderPanel
			// 
			this.borderPanel.DatabaseKey = "FormFileInputDeviceInstructionsXL.AnimationBckgnd";
			this.borderPanel.Location = new System.Drawing.Point(388, 163);
			this.borderPanel.Name = "borderPanel";
			this.borderPanel.Size = new System.Drawing.Size(707, 686);
			this.borderPanel.TabIndex = 128;
			this.borderPanel.Visible = false;
			// 
			// changeViewLbl
			// 
			this.changeViewLbl.DatabaseKey = "FormBatchSelectTN.ChangeView";
			this.changeViewLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.changeViewLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.changeViewLbl.ForeColor = System.Drawing.Color.White;
			this.changeViewLbl.IdentifierForControl = null;
			this.changeViewLbl.Location = new System.Drawing.Point(554, 895);
			this.changeViewLbl.Name = "changeViewLbl";
			this.changeViewLbl.Size = new System.Drawing.Size(297, 25);
			this.changeViewLbl.StaticContentControl = true;
			this.changeViewLbl.TabIndex = 132;
			this.changeViewLbl.Text = "transparentLabel1";
			this.changeViewLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.changeViewLbl.TextAlignLocked = false;
			this.changeViewLbl.TextColorKey = "Dialog.ButtonText";
			this.changeViewLbl.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
			this.changeViewLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.changeViewLbl.TextMargin = 0;
			this.changeViewLbl.TextOpacity = 255;
			this.changeViewLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeViewLbl.TextUseParentText = true;
			this.changeViewLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// elementHost1
			// 
			this.elementHost1.Location = new System.Drawing.Point(554, 927);
			this.elementHost1.Name = "elementHost1";
			this.elementHost1.Size = new System.Drawing.Size(297, 100);
			this.elementHost1.TabIndex = 134;
			this.elementHost1.Text = "elementHostBtns";
			this.elementHost1.Child = null;
			// 
			// customQuantityButton
			// 
			this.customQuantityButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.customQuantityButton.Checked = false;
			this.customQuantityButton.DatabaseKey = "Keypad.Button";
			this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.customQuantityButton.Hilighted = false;
			this.customQuantityButton.IdentifierForControl = null;
			this.customQuantityButton.Location = new System.Drawing.Point(1611, 527);
			this.customQuantityButton.Name = "customQuantityButton";
			this.customQuantityButton.SecureLogging = false;
			this.customQuantityButton.Size = new System.Drawing.Size(191, 153);
			this.customQuantityButton.StaticContentControl = true;
			this.customQuantityButton.TabIndex = 135;
			this.customQuantityButton.Text = "customQuantityButton";
			this.customQuantityButton.TextAlignLocked = false;
			this.customQuantityButton.TextColorKey = "Dialog.ButtonText";
			this.customQuantityButton.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
			this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrintSmall;
			this.customQuantityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.customQuantityButton.TextMargin = 0;
			this.customQuantityButton.TextOpacity = 255;
			this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customQuantityButton.TextUseParentText = true;
			this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
			this.customQuantityButton.UseVisualStyleBackColor = true;
			this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
			// 
			// panelLine1
			// 
			this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
			this.panelLine1.Location = new System.Drawing.Point(1489, 770);
			this.panelLine1.Name = "panelLine1";
			this.panelLine1.Size = new System.Drawing.Size(421, 1);
			this.panelLine1.TabIndex = 136;
			this.panelLine1.TabStop = false;
			// 
			// imageBoxBorderLessCardBackground
			// 
			this.imageBoxBorderLessCardBackground.DatabaseKey = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
			this.imageBoxBorderLessCardBackground.IdentifierForControl = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
			this.imageBoxBorderLessCardBackground.Location = new System.Drawing.Point(263, 118);
			this.imageBoxBorderLessCardBackground.Name = "imageBoxBorderLessCardBackground";
			this.imageBoxBorderLessCardBackground.Size = new System.Drawing.Size(950, 950);
			this.imageBoxBorderLessCardBackground.StaticContentControl = false;
			this.imageBoxBorderLessCardBackground.TabIndex = 140;
			// 
			// FormMyGreetingReviewXL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.panelLine1);
			this.Controls.Add(this.customQuantityButton);
			this.Controls.Add(this.elementHost1);
			this.Controls.Add(this.elementHost);
			this.Controls.Add(this.changeViewLbl);
			this.Controls.Add(this.orderFields);
			this.Controls.Add(this.prevViewBtn);
			this.Controls.Add(this.nextViewBtn);
			this.Controls.Add(this.borderPanel);
			this.Controls.Add(this.quantityField);
			this.Controls.Add(this.quantityUpBtn);
			this.Controls.Add(this.productLabel);
			this.Controls.Add(this.quantityDownBtn);
			this.Controls.Add(this.imageBoxBorderLessCardBackground);
			this.MessageTextKey = "FormGreetingReview.Message";
			this.Name = "FormMyGreetingReviewXL";
			this.Text = "FormMyGreetingReview";
			this.Controls.SetChildIndex(this.imageBoxBorderLessCardBackground, 0);
			this.Controls.SetChildIndex(this.quantityDownBtn, 0);
			this.Controls.SetChildIndex(this.productLabel, 0);
			this.Controls.SetChildIndex(this.quantityUpBtn, 0);
			this.Controls.SetChildIndex(this.quantityField, 0);
			this.Controls.SetChildIndex(this.borderPanel, 0);
			this.Controls.SetChildIndex(this.nextViewBtn, 0);
			this.Controls.SetChildIndex(this.prevViewBtn, 0);
			this.Controls.SetChildIndex(this.orderFields, 0);
			this.Controls.SetChildIndex(this.changeViewLbl, 0);
			this.Controls.SetChildIndex(this.elementHost, 0);
			this.Controls.SetChildIndex(this.elementHost1, 0);
			this.Controls.SetChildIndex(this.customQuantityButton, 0);
			this.Controls.SetChildIndex(this.panelLine1, 0);
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
		protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
		private Velneto.RetailPlatform.Gui.WinForm.TextField quantityField;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextViewBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton prevViewBtn;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel changeViewLbl;
		private System.Windows.Forms.Integration.ElementHost elementHost1;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel customQuantityButton;
		protected System.Windows.Forms.PictureBox panelLine1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxBorderLessCardBackground;
	}
}
