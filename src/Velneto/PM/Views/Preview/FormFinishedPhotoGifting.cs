/*
 * A kiosk preview screen, built on the greeting review form, lets the customer page through the
 * images of a finished gifting product and see its price. On activation it sizes the preview
 * viewer from the product definition's page shape and passes the larger side to the controller. It
 * then sets the product caption and optional icon and refreshes the arrow buttons. The previous
 * and next buttons ask the controller to change page, restart the base render timer and re-check
 * arrow state. Each control update refreshes cart totals and shows or hides the price according to
 * the controller.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Summary description for FormFinishedPhotoGifting.
    /// </summary>
    public class FormFinishedPhotoGifting : FormGreetingReview, IKioskViewTransition, IKioskQueueManagerButtonSettings
    {
        private System.ComponentModel.IContainer components;
        private ImageButton nextProductButton;
        private ImageButton previousProductButton;
        private TransparentLabel labelProductTotal;
        private TextField fieldProductPrice;
        private TransparentLabel productTextLabel;
        private ImageBox iconImageBox;

        public FormFinishedPhotoGifting(ViewSettings viewSettings) : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


            // These are the defaults; activation replaces the size with 404x404 or 404x440 when
            // the product has a preview file name.
            ViewerSize = new Size(500, 450);
            ViewerLocation = new Point(80, 135);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelProductTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fieldProductPrice = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.productTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.iconImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.nextProductButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.Button));
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(631, 380);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.Size = new System.Drawing.Size(53, 76);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 116;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.Button));
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = ((byte)(255));
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.previousProductButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.Button));
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(30, 380);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.Size = new System.Drawing.Size(53, 76);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 115;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.Button));
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = ((byte)(255));
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // labelProductTotal
            // 
            this.labelProductTotal.DatabaseKey = "FormFinishedPhotoGifting.ProductTotal";
            this.labelProductTotal.Font = new System.Drawing.Font("Arial", 10F);
            this.labelProductTotal.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.FieldLabel));
            this.labelProductTotal.ForeColor = System.Drawing.Color.White;
            this.labelProductTotal.IdentifierForControl = null;
            this.labelProductTotal.Location = new System.Drawing.Point(883, 698);
            this.labelProductTotal.Name = "labelProductTotal";
            this.labelProductTotal.Size = new System.Drawing.Size(138, 35);
            this.labelProductTotal.StaticContentControl = true;
            this.labelProductTotal.TabIndex = 118;
            this.labelProductTotal.Text = "transparentLabel1";
            this.labelProductTotal.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelProductTotal.TextAlignLocked = false;
            this.labelProductTotal.TextColorKey = null;
            this.labelProductTotal.TextDatabaseKey = "FormFinishedPhotoGifting.ProductTotal";
            this.labelProductTotal.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.FieldLabel));
            this.labelProductTotal.TextMargin = 0;
            this.labelProductTotal.TextOpacity = ((byte)(255));
            this.labelProductTotal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelProductTotal.TextUseParentText = true;
            this.labelProductTotal.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // fieldProductPrice
            // 
            this.fieldProductPrice.DatabaseKey = "OrderInformation.Fieldbackground";
            this.fieldProductPrice.ForeColor = System.Drawing.Color.White;
            this.fieldProductPrice.Location = new System.Drawing.Point(903, 734);
            this.fieldProductPrice.Name = "fieldProductPrice";
            this.fieldProductPrice.Size = new System.Drawing.Size(98, 22);
            this.fieldProductPrice.TabIndex = 117;
            this.fieldProductPrice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fieldProductPrice.TextAlignLocked = false;
            this.fieldProductPrice.TextColorKey = null;
            this.fieldProductPrice.TextDatabaseKey = null;
            this.fieldProductPrice.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.FieldLabel));
            this.fieldProductPrice.TextMargin = 5;
            this.fieldProductPrice.TextOpacity = ((byte)(255));
            this.fieldProductPrice.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fieldProductPrice.TextUseParentText = true;
            // 
            // productTextLabel
            // 
            this.productTextLabel.DatabaseKey = "";
            this.productTextLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.productTextLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.Prompt));
            this.productTextLabel.ForeColor = System.Drawing.Color.White;
            this.productTextLabel.IdentifierForControl = null;
            this.productTextLabel.Location = new System.Drawing.Point(31, 99);
            this.productTextLabel.Name = "productTextLabel";
            this.productTextLabel.Size = new System.Drawing.Size(650, 24);
            this.productTextLabel.StaticContentControl = true;
            this.productTextLabel.TabIndex = 119;
            this.productTextLabel.Text = "Product Text";
            this.productTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.productTextLabel.TextAlignLocked = false;
            this.productTextLabel.TextColorKey = null;
            this.productTextLabel.TextDatabaseKey = "";
            this.productTextLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(Velneto.RetailPlatform.Media.TextCategory.Prompt));
            this.productTextLabel.TextMargin = 0;
            this.productTextLabel.TextOpacity = ((byte)(255));
            this.productTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productTextLabel.TextUseParentText = true;
            this.productTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // iconImageBox
            // 
            this.iconImageBox.DatabaseKey = null;
            this.iconImageBox.Location = new System.Drawing.Point(528, 627);
            this.iconImageBox.Name = "iconImageBox";
            this.iconImageBox.Size = new System.Drawing.Size(132, 99);
            this.iconImageBox.TabIndex = 120;
            // 
            // FormFinishedPhotoGifting
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.iconImageBox);
            this.Controls.Add(this.productTextLabel);
            this.Controls.Add(this.labelProductTotal);
            this.Controls.Add(this.fieldProductPrice);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Name = "FormFinishedPhotoGifting";
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.fieldProductPrice, 0);
            this.Controls.SetChildIndex(this.labelProductTotal, 0);
            this.Controls.SetChildIndex(this.productTextLabel, 0);
            this.Controls.SetChildIndex(this.iconImageBox, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stub controller reporting one image at page 0, null strings and ShowPrice true, so the
        /// arrows and icon stay hidden; its setters discard values.
        /// </summary>
        class DummyController : FormFinishedPhotoGifting.IController
        {
            #region IController Members

            public System.Drawing.Size PreviewSize
            {
                get
                {
                    return new Size();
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
        };

        private DummyController _dummy;
        /// <summary>
        /// The stub is returned only when no controller is attached and DebugMode is on; it is
        /// created once and reused. Otherwise the attached controller is cast with "as", which
        /// yields null if it does not implement this IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController();
                    }
                    return _dummy;
                }
                return Controller as IController;
            }
        }

        //
        // Had to override the method here to get product title from the cart
        //
        protected override string GetQuantityLabelKey(int quantity)
        {
            // The quantity is ignored, so the caption key is always the current product's database
            // key.
            return MyController.ProductDatabaseKey;
        }

        /// <summary>
        /// ActivePageIndex is read as zero-based within NumberOfImages, and a null ImageIcon means
        /// no icon is shown.
        /// </summary>
        public interface IController
        {
            Size PreviewSize { get; set; }
            void PreviousProduct();
            void NextProduct();
            int MaxDimension { get; set; }
            int ActivePageIndex { get; }
            int NumberOfImages { get; }
            string ProductPrice { get; }
            string ProductDatabaseKey { get; }
            string ImageIcon { get; }
            bool ShowPrice { get; }
        }

        void IKioskViewTransition.KioskViewActivated()
        {
            ProductInfo.ProductDefinition info = ProductInfo.GetDefinition(MyController.ProductDatabaseKey);
            // A null or empty preview file name leaves the viewer size as it was.
            if (info.PreviewCtsFileName != null && 0 < info.PreviewCtsFileName.Length)
            {
                // Square or landscape pages get a square viewer; portrait pages get a taller one.
                if (info.PageWidth >= info.PageHeight)
                {
                    ViewerSize = new Size(404, 404);
                }
                else
                {
                    ViewerSize = new Size(404, 440);
                }
            }

            // This sends the larger side, e.g. 440 for 404x440 or 500 for the default 500x450, and
            // it is set before the base activation runs.
            MyController.MaxDimension = ViewerSize.Height > ViewerSize.Width ? ViewerSize.Height : ViewerSize.Width;

            // An explicit interface implementation cannot be called by simple name, so this call
            // goes to an inherited member rather than recursing.
            KioskViewActivated();

            this.productTextLabel.DatabaseKey = MyController.ProductDatabaseKey;
            string icon = MyController.ImageIcon;
            // With a null icon the box is hidden; any other string becomes the image box's
            // database key.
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
            previewBackground.Visible = false;
        }

        private void previousProductButton_Click(object sender, EventArgs e)
        {
            MyController.PreviousProduct();
            // The page has already changed here, so the timer restarts for the new page before the
            // arrows are re-checked.
            StartRenderTimer();
            UpdateProductNavigationGUI();
        }

        private void UpdateProductNavigationGUI()
        {
            // With one image both arrows are hidden. Otherwise, with 3 images, index 0 disables
            // previous, index 2 disables next, and index 1 enables both.
            if (MyController.NumberOfImages == 1)
            {
                previousProductButton.Visible = false;
                nextProductButton.Visible = false;
            }
            else
            {
                previousProductButton.Visible = true;
                nextProductButton.Visible = true;
                previousProductButton.Enabled = (MyController.ActivePageIndex != 0);
                nextProductButton.Enabled = (MyController.ActivePageIndex != (MyController.NumberOfImages-1));
            }
        }

        private void nextProductButton_Click(object sender, EventArgs e)
        {
            MyController.NextProduct();
            StartRenderTimer();
            UpdateProductNavigationGUI();
        }

        protected override void UpdateControls(bool checkMaxPrints)
        {
            // The base always receives false, whatever the caller passed, and the price is
            // refreshed afterwards.
            base.UpdateControls(false);
            UpdateProductPrice();
        }

        /// <summary>
        /// Cart totals are refreshed through the greeting review controller interface before the
        /// price is read. The explicit cast throws if the controller does not implement that
        /// interface.
        /// </summary>
        private void UpdateProductPrice()
        {
            ((FormGreetingReview.IController)MyController).RefreshCartTotals();
            // When the price is hidden, its label is hidden too, so neither shows alone.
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

        /// <summary>
        /// The queue manager button stays hidden on this screen, both normally and when idle.
        /// </summary>
        bool IKioskQueueManagerButtonSettings.QueueManagerButtonVisible
        {
            get { return false; }
        }

        bool IKioskQueueManagerButtonSettings.QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        #endregion
    }
}
