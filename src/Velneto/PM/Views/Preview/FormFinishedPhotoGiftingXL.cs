using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
#if !__MonoCS__
using System.Windows.Ink;
#else
using System.Windows.Controls;
#endif
using System.Windows;

namespace Velneto.PM.Views.Preview
{
	public class FormFinishedPhotoGiftingXL : FormGreetingReviewXL, IKioskViewTransition, IKioskQueueManagerButtonSettings
    {
        #region Windows Designer generated code

        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.TextField fieldProductPrice;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productTextLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox iconImageBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelProductTotal;

        private void InitializeComponent()
        {
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.fieldProductPrice = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.productTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.iconImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.labelProductTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.SuspendLayout();
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.Location = new System.Drawing.Point(1575, 360);
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.Location = new System.Drawing.Point(1575, 440);
            // 
            // quantityBkrd
            // 
            this.quantityBkrd.Location = new System.Drawing.Point(1575, 412);
            // 
            // quantityValue
            // 
            this.quantityValue.Location = new System.Drawing.Point(1575, 412);
            // 
            // quantityLabel
            // 
            this.quantityLabel.Location = new System.Drawing.Point(1659, 388);
            this.quantityLabel.Size = new System.Drawing.Size(248, 69);
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.LongArrowNext";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_QUANTITY_TEXT_L;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(1381, 541);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.SecureLogging = false;
            this.nextProductButton.Size = new System.Drawing.Size(44, 44);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 116;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_QUANTITY_TEXT_L;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = ((byte)(255));
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.LongArrowPrev";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_QUANTITY_TEXT_L;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(43, 541);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.SecureLogging = false;
            this.previousProductButton.Size = new System.Drawing.Size(44, 44);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 115;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_QUANTITY_TEXT_L;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = ((byte)(255));
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // fieldProductPrice
            // 
            this.fieldProductPrice.DatabaseKey = "Common.OrderBoxLarge";
            this.fieldProductPrice.ForeColor = System.Drawing.Color.White;
            this.fieldProductPrice.Location = new System.Drawing.Point(1561, 829);
            this.fieldProductPrice.Name = "fieldProductPrice";
            this.fieldProductPrice.Size = new System.Drawing.Size(98, 22);
            this.fieldProductPrice.TabIndex = 117;
            this.fieldProductPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldProductPrice.TextAlignLocked = false;
            this.fieldProductPrice.TextColorKey = "Common.Color.Blue";
            this.fieldProductPrice.TextDatabaseKey = null;
            this.fieldProductPrice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_TEXT_XS;
            this.fieldProductPrice.TextMargin = 5;
            this.fieldProductPrice.TextOpacity = ((byte)(255));
            this.fieldProductPrice.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldProductPrice.TextUseParentText = true;
            // 
            // productTextLabel
            // 
            this.productTextLabel.DatabaseKey = "";
            this.productTextLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_TEXT_XS;
            this.productTextLabel.ForeColor = System.Drawing.Color.White;
            this.productTextLabel.IdentifierForControl = null;
            this.productTextLabel.Location = new System.Drawing.Point(29, 106);
            this.productTextLabel.Name = "productTextLabel";
            this.productTextLabel.Size = new System.Drawing.Size(800, 51);
            this.productTextLabel.StaticContentControl = true;
            this.productTextLabel.TabIndex = 119;
            this.productTextLabel.Text = "Product Text";
            this.productTextLabel.TextAlignLocked = false;
            this.productTextLabel.TextColorKey = null;
            this.productTextLabel.TextDatabaseKey = "";
            this.productTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_TEXT_XS;
            this.productTextLabel.TextMargin = 0;
            this.productTextLabel.TextOpacity = ((byte)(255));
            this.productTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productTextLabel.TextUseParentText = true;
            this.productTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // iconImageBox
            // 
            this.iconImageBox.DatabaseKey = null;
            this.iconImageBox.IdentifierForControl = null;
            this.iconImageBox.Location = new System.Drawing.Point(96, 164);
            this.iconImageBox.Name = "iconImageBox";
            this.iconImageBox.Size = new System.Drawing.Size(132, 99);
            this.iconImageBox.StaticContentControl = false;
            this.iconImageBox.TabIndex = 120;
            // 
            // labelProductTotal
            // 
            this.labelProductTotal.DatabaseKey = "FormFinishedPhotoGifting.ProductTotal";
            this.labelProductTotal.Font = new System.Drawing.Font("Arial", 10F);
            this.labelProductTotal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_TEXT_XS;
            this.labelProductTotal.ForeColor = System.Drawing.Color.White;
            this.labelProductTotal.IdentifierForControl = null;
            this.labelProductTotal.Location = new System.Drawing.Point(1496, 791);
            this.labelProductTotal.Name = "labelProductTotal";
            this.labelProductTotal.Size = new System.Drawing.Size(219, 35);
            this.labelProductTotal.StaticContentControl = true;
            this.labelProductTotal.TabIndex = 118;
            this.labelProductTotal.Text = "transparentLabel1";
            this.labelProductTotal.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelProductTotal.TextAlignLocked = false;
            this.labelProductTotal.TextColorKey = "Dialog.ButtonText";
            this.labelProductTotal.TextDatabaseKey = "FormFinishedPhotoGifting.ProductTotal";
            this.labelProductTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ORDER_TEXT_XS;
            this.labelProductTotal.TextMargin = 0;
            this.labelProductTotal.TextOpacity = ((byte)(255));
            this.labelProductTotal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelProductTotal.TextUseParentText = true;
            this.labelProductTotal.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormFinishedPhotoGiftingXL
            // 
            ButtonPlatformVisible = true;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.labelProductTotal);
            this.Controls.Add(this.iconImageBox);
            this.Controls.Add(this.productTextLabel);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.fieldProductPrice);
            this.Controls.Add(this.previousProductButton);
            this.Name = "FormFinishedPhotoGiftingXL";
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.fieldProductPrice, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.productTextLabel, 0);
            this.Controls.SetChildIndex(this.iconImageBox, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.labelProductTotal, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            this.Controls.SetChildIndex(this.quantityBkrd, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.ResumeLayout(false);

        }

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
            base.Dispose(disposing);
        }

		#endregion

        #region Logic

        private DummyController _dummy;

        public FormFinishedPhotoGiftingXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : 
            base(viewSettings)
        {
            #region ReqXL - Item D
			InitializeComponent();
            #endregion
        }

        private FormFinishedPhotoGifting.IController MyController
        {
            get
            {
                FormFinishedPhotoGifting.IController controller = this.Controller as FormFinishedPhotoGifting.IController;
                if (this.Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    { _dummy = new DummyController(); }
                    return _dummy;
                }
                else
                { 
                    return controller as FormFinishedPhotoGifting.IController;
                }
            }
        }

        protected override string GetQuantityLabelKey( int quantity )
        {
            return MyController.ProductDatabaseKey;
        }

        #region IKioskViewTransition Members

        void IKioskViewTransition.KioskViewActivated()
        {
            // set up things here
            RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition productDefinition = RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(MyController.ProductDatabaseKey);

            // establish the maximum available area for display the product photo
            MyController.MaxDimension = (ViewerSize.Height > ViewerSize.Width) ? ViewerSize.Height : ViewerSize.Width;

            this.KioskViewActivated();

            productTextLabel.DatabaseKey = MyController.ProductDatabaseKey;
            string icon = MyController.ImageIcon;
            if (icon == null)
            {
                iconImageBox.Visible = false;
            }
            else
            {
                iconImageBox.Visible = true;
                iconImageBox.DatabaseKey = icon;
            }

            UpdateProductNavigationGUI();
        }

        #endregion

        private void previousProductButton_Click(object sender, EventArgs e)
        {
            MyController.PreviousProduct();
            this.StartRenderTimer();
            UpdateProductNavigationGUI();
        }

        private void UpdateProductNavigationGUI()
        {
            // Enable / disable navigation buttons as needed
            if (MyController.NumberOfImages == 1)
            {
                previousProductButton.Visible = false;
                nextProductButton.Visible = false;
            }
            else
            {
                previousProductButton.Visible = true;
                nextProductButton.Visible = true;
                previousProductButton.Enabled = (MyController.ActivePageIndex == 0) ? false : true;
                nextProductButton.Enabled = (MyController.ActivePageIndex == (MyController.NumberOfImages - 1)) ? false : true;
            }
        }

        private void nextProductButton_Click(object sender, EventArgs e)
        {
            MyController.NextProduct();
            this.StartRenderTimer();
            UpdateProductNavigationGUI();
        }

        protected override void UpdateControls(bool checkMaxPrints)
        {
            base.UpdateControls(false);
            UpdateProductPrice();
        }

        private void UpdateProductPrice()
        {
            ((FormGreetingReview.IController)MyController).RefreshCartTotals();
            if (MyController.ShowPrice)
            {
                fieldProductPrice.Text = MyController.ProductPrice;
                fieldProductPrice.Visible = true;
                labelProductTotal.Visible = true;
            }
            else
            {
                fieldProductPrice.Visible = false;
                labelProductTotal.Visible = false;
            }
        }
		#region IKioskQueueManagerButtonSettings Members
		bool IKioskQueueManagerButtonSettings.QueueManagerButtonVisible
		{
			get { return false; }
		}

		bool IKioskQueueManagerButtonSettings.QueueManagerButtonVisibleWhenIdle
		{
			get { return false; }
		}
		#endregion
        private class DummyController : FormFinishedPhotoGifting.IController
        {
            #region IController Members

            public System.Drawing.Size PreviewSize
            {
                get
                {
                    return new System.Drawing.Size();
                }
                set
                {
                }
            }

            public void PreviousProduct()
            {
            }

            public void NextProduct()
            {
            }

            public int MaxDimension
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int ActivePageIndex
            {
                get
                {
                    return 0;
                }
            }

            public int NumberOfImages
            {
                get
                {
                    return 1;
                }
            }

            public string ProductPrice
            {
                get
                {
                    return null;
                }
            }

            public string ProductDatabaseKey
            {
                get
                {
                    return null;
                }
            }

            public string ImageIcon
            {
                get
                {
                    return null;
                }
            }

            public bool ShowPrice
            {
                get
                {
                    return true;
                }
            }
            #endregion
        }
        #endregion
    }
}
