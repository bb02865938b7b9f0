using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
    partial class FormMyGreetingReview
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.customQuantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.productLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.quantityField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.nextViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.prevViewBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.borderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.changeViewLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // customQuantityLabel
            // 
            this.customQuantityLabel.DatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.customQuantityLabel.FontCategory = TextCategory.SmallButtonLabel;
            this.customQuantityLabel.ForeColor = System.Drawing.Color.White;
            this.customQuantityLabel.IdentifierForControl = null;
            this.customQuantityLabel.Location = new System.Drawing.Point(788, 436);
            this.customQuantityLabel.Name = "customQuantityLabel";
            this.customQuantityLabel.Size = new System.Drawing.Size(103, 45);
            this.customQuantityLabel.StaticContentControl = true;
            this.customQuantityLabel.TabIndex = 123;
            this.customQuantityLabel.Text = "transparentLabel1";
            this.customQuantityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.customQuantityLabel.TextAlignLocked = false;
            this.customQuantityLabel.TextColorKey = null;
            this.customQuantityLabel.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityLabel.TextFontCategory = TextCategory.SmallButtonLabel;
            this.customQuantityLabel.TextMargin = 0;
            this.customQuantityLabel.TextOpacity = 255;
            this.customQuantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityLabel.TextUseParentText = true;
            this.customQuantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // customQuantityButton
            // 
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = TextCategory.Button;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(800, 358);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.Size = new System.Drawing.Size(79, 79);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 122;
            this.customQuantityButton.Text = null;
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = null;
            this.customQuantityButton.TextDatabaseKey = null;
            this.customQuantityButton.TextFontCategory = TextCategory.Button;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = 255;
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = false;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this.quantityUpBtn.FontCategory = TextCategory.Button;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(803, 229);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 117;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = TextCategory.Button;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // productLabel
            // 
            this.productLabel.DatabaseKey = "FormGreetingReview.Cards";
            this.productLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productLabel.FontCategory = TextCategory.Label;
            this.productLabel.ForeColor = System.Drawing.Color.White;
            this.productLabel.IdentifierForControl = null;
            this.productLabel.Location = new System.Drawing.Point(878, 257);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(138, 69);
            this.productLabel.StaticContentControl = true;
            this.productLabel.TabIndex = 120;
            this.productLabel.Text = "quantityLabel";
            this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.productLabel.TextAlignLocked = false;
            this.productLabel.TextColorKey = null;
            this.productLabel.TextDatabaseKey = "FormGreetingReview.Cards";
            this.productLabel.TextFontCategory = TextCategory.Label;
            this.productLabel.TextMargin = 0;
            this.productLabel.TextOpacity = 255;
            this.productLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productLabel.TextUseParentText = true;
            this.productLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this.quantityDownBtn.FontCategory = TextCategory.Button;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(803, 309);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 118;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = TextCategory.Button;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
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
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 121;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // quantityField
            // 
            this.quantityField.DatabaseKey = "Setup.SingleNumberField";
            this.quantityField.ForeColor = System.Drawing.Color.White;
            this.quantityField.Location = new System.Drawing.Point(809, 274);
            this.quantityField.Name = "quantityField";
            this.quantityField.Size = new System.Drawing.Size(63, 34);
            this.quantityField.TabIndex = 124;
            this.quantityField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityField.TextAlignLocked = false;
            this.quantityField.TextColorKey = null;
            this.quantityField.TextDatabaseKey = null;
            this.quantityField.TextFontCategory = TextCategory.Field;
            this.quantityField.TextMargin = 5;
            this.quantityField.TextOpacity = 255;
            this.quantityField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityField.TextUseParentText = true;
            // 
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(46, 119);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(612, 612);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = null;
            // 
            // nextViewBtn
            // 
            this.nextViewBtn.DatabaseKey = "Common.SmallArrowNext";
            this.nextViewBtn.FontCategory = TextCategory.Button;
            this.nextViewBtn.Hilighted = false;
            this.nextViewBtn.IdentifierForControl = null;
            this.nextViewBtn.Location = new System.Drawing.Point(660, 374);
            this.nextViewBtn.Name = "nextViewBtn";
            this.nextViewBtn.Size = new System.Drawing.Size(43, 75);
            this.nextViewBtn.StaticContentControl = true;
            this.nextViewBtn.TabIndex = 126;
            this.nextViewBtn.Text = null;
            this.nextViewBtn.TextAlignLocked = false;
            this.nextViewBtn.TextColorKey = null;
            this.nextViewBtn.TextDatabaseKey = null;
            this.nextViewBtn.TextFontCategory = TextCategory.Button;
            this.nextViewBtn.TextMargin = 0;
            this.nextViewBtn.TextOpacity = 255;
            this.nextViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextViewBtn.TextUseParentText = false;
            this.nextViewBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextViewBtn.Click += new System.EventHandler(this.nextViewBtn_Click);
            // 
            // prevViewBtn
            // 
            this.prevViewBtn.DatabaseKey = "Common.SmallArrowPrev";
            this.prevViewBtn.FontCategory = TextCategory.Button;
            this.prevViewBtn.Hilighted = false;
            this.prevViewBtn.IdentifierForControl = null;
            this.prevViewBtn.Location = new System.Drawing.Point(0, 374);
            this.prevViewBtn.Name = "prevViewBtn";
            this.prevViewBtn.Size = new System.Drawing.Size(43, 75);
            this.prevViewBtn.StaticContentControl = true;
            this.prevViewBtn.TabIndex = 127;
            this.prevViewBtn.Text = null;
            this.prevViewBtn.TextAlignLocked = false;
            this.prevViewBtn.TextColorKey = null;
            this.prevViewBtn.TextDatabaseKey = null;
            this.prevViewBtn.TextFontCategory = TextCategory.Button;
            this.prevViewBtn.TextMargin = 0;
            this.prevViewBtn.TextOpacity = 255;
            this.prevViewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.prevViewBtn.TextUseParentText = false;
            this.prevViewBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.prevViewBtn.Click += new System.EventHandler(this.prevViewBtn_Click);
            // 
            // borderPanel
            // 
            this.borderPanel.DatabaseKey = "FormEditAddText.EditPreviewArea";
            this.borderPanel.Location = new System.Drawing.Point(0, 82);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(707, 686);
            this.borderPanel.TabIndex = 128;
            // 
            // changeViewLbl
            // 
            this.changeViewLbl.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.changeViewLbl.FontCategory = TextCategory.Label;
            this.changeViewLbl.ForeColor = System.Drawing.Color.White;
            this.changeViewLbl.IdentifierForControl = null;
            this.changeViewLbl.Location = new System.Drawing.Point(740, 508);
            this.changeViewLbl.Name = "changeViewLbl";
            this.changeViewLbl.Size = new System.Drawing.Size(254, 25);
            this.changeViewLbl.StaticContentControl = true;
            this.changeViewLbl.TabIndex = 132;
            this.changeViewLbl.Text = "transparentLabel1";
            this.changeViewLbl.TextAlignLocked = false;
            this.changeViewLbl.TextColorKey = null;
            this.changeViewLbl.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLbl.TextFontCategory = TextCategory.Label;
            this.changeViewLbl.TextMargin = 0;
            this.changeViewLbl.TextOpacity = 255;
            this.changeViewLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeViewLbl.TextUseParentText = true;
            this.changeViewLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(719, 534);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(297, 100);
            this.elementHost1.TabIndex = 134;
            this.elementHost1.Text = "elementHostBtns";
            this.elementHost1.Child = null;
            // 
            // FormMyGreetingReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.changeViewLbl);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.customQuantityLabel);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.prevViewBtn);
            this.Controls.Add(this.nextViewBtn);
            this.Controls.Add(this.borderPanel);
            this.Controls.Add(this.quantityField);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormMyGreetingReview";
            this.Text = "FormMyGreetingReview";
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.productLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityField, 0);
            this.Controls.SetChildIndex(this.borderPanel, 0);
            this.Controls.SetChildIndex(this.nextViewBtn, 0);
            this.Controls.SetChildIndex(this.prevViewBtn, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.customQuantityLabel, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.changeViewLbl, 0);
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customQuantityLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton customQuantityButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityUpBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton quantityDownBtn;
        protected Velneto.PM.GUIComponents.OrderInformationFields orderFields;
        private Velneto.RetailPlatform.Gui.WinForm.TextField quantityField;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextViewBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton prevViewBtn;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel changeViewLbl;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
    }
}
