/*
 * Shows a product group four products at a time on a kiosk screen, lets the user check one, and
 * steps through further attribute levels of that choice. All product data comes from the form's
 * controller through IController: the page slice, each product's price, icon and description keys,
 * and a stack of saved selections. KioskViewActivated loads the first view. ChangePage repaints
 * the four reused slots whenever the page changes, from the track bar, the arrow buttons or a
 * level change. Two fields carry the state: _selectProductIndex is the chosen product's absolute
 * position in the whole group, and _productPageIndex is the page; a slot is found as index % 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;



namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// The Done action is always offered, and the queue manager button is always hidden on this
    /// screen.
    /// </summary>
    public class FormSelectPhotoGiftProduct : KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskQueueManagerButtonSettings
    {
        private LoggingHelper _logger = new LoggingHelper("FormSelectPhotoGiftProduct");

        #region Form Elements
        private BorderPanel borderPanel1;
        private BorderPanel borderPanel2;
        private BorderPanel borderPanel3;
        private TransparentLabel productGroupDescLabel;
        private ImageButton buttonPageNext;
        private ImageButton buttonPagePrevious;
        private KioskTrackBarEx _trackBar;
        #endregion

        #region Designer Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PhotoGiftingProduct photoGiftingProduct1;
        private PhotoGiftingProduct photoGiftingProduct2;
        private PhotoGiftingProduct photoGiftingProduct3;
        private PhotoGiftingProduct photoGiftingProduct4;
        /// <summary>
        /// The four slots in top-to-bottom order. A slot's array position is also its ID, so IDs
        /// are page-relative positions 0 to 3.
        /// </summary>
        private PhotoGiftingProduct[] _products;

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

        #region Windows Form Designer generated code   
        private ImageBox imageBox1;
        /// <summary>
        /// Absolute position across all pages, not within the page; for example 6 means page 1,
        /// slot 2. It starts at 0, so the first product is checked on the first visit.
        /// </summary>
        private int _selectProductIndex = 0;
        private int _productPageIndex = 0;
        /// <summary>
        /// Product names for the current page; ChangePage fills one slot per entry and hides the
        /// rest.
        /// </summary>
        private List<string> _productList;
        private ImageBox imageBox2;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.productGroupDescLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonPageNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPagePrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.photoGiftingProduct4 = new Velneto.PM.Views.Products.PhotoGiftingProduct();
            this.photoGiftingProduct3 = new Velneto.PM.Views.Products.PhotoGiftingProduct();
            this.photoGiftingProduct2 = new Velneto.PM.Views.Products.PhotoGiftingProduct();
            this.photoGiftingProduct1 = new Velneto.PM.Views.Products.PhotoGiftingProduct();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(31, 262);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(560, 3);
            this.borderPanel1.TabIndex = 47;
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel2.Location = new System.Drawing.Point(31, 415);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(560, 3);
            this.borderPanel2.TabIndex = 48;
            // 
            // borderPanel3
            // 
            this.borderPanel3.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel3.Location = new System.Drawing.Point(31, 568);
            this.borderPanel3.Name = "borderPanel3";
            this.borderPanel3.Size = new System.Drawing.Size(560, 3);
            this.borderPanel3.TabIndex = 49;
            // 
            // productGroupDescLabel
            // 
            this.productGroupDescLabel.DatabaseKey = "XXXxxx";
            this.productGroupDescLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.productGroupDescLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CONTENT_DESCRIPTION2;
            this.productGroupDescLabel.ForeColor = System.Drawing.Color.White;
            this.productGroupDescLabel.IdentifierForControl = null;
            this.productGroupDescLabel.Location = new System.Drawing.Point(734, 253);
            this.productGroupDescLabel.Name = "productGroupDescLabel";
            this.productGroupDescLabel.Size = new System.Drawing.Size(264, 275);
            this.productGroupDescLabel.StaticContentControl = true;
            this.productGroupDescLabel.TabIndex = 66;
            this.productGroupDescLabel.Text = "transparentLabel3";
            this.productGroupDescLabel.TextAlignLocked = false;
            this.productGroupDescLabel.TextColorKey = null;
            this.productGroupDescLabel.TextDatabaseKey = "XXXxxx";
            this.productGroupDescLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CONTENT_DESCRIPTION2;
            this.productGroupDescLabel.TextMargin = 0;
            this.productGroupDescLabel.TextOpacity = 255;
            this.productGroupDescLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productGroupDescLabel.TextUseParentText = true;
            this.productGroupDescLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.AutoClickEnabled = true;
            this.buttonPageNext.AutoClicksPerSecond = 10F;
            this.buttonPageNext.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RECEIPT;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = "buttonPageNext";
            this.buttonPageNext.Location = new System.Drawing.Point(610, 688);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.Size = new System.Drawing.Size(76, 53);
            this.buttonPageNext.StaticContentControl = true;
            this.buttonPageNext.TabIndex = 78;
            this.buttonPageNext.Text = null;
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RECEIPT;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = 255;
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.Click += new System.EventHandler(this.buttonPageNext_Click);
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.AutoClickEnabled = true;
            this.buttonPagePrevious.AutoClicksPerSecond = 10F;
            this.buttonPagePrevious.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.RECEIPT;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = "buttonPagePrevious";
            this.buttonPagePrevious.Location = new System.Drawing.Point(610, 101);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.Size = new System.Drawing.Size(76, 48);
            this.buttonPagePrevious.StaticContentControl = true;
            this.buttonPagePrevious.TabIndex = 77;
            this.buttonPagePrevious.Text = null;
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.RECEIPT;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = 255;
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.Click += new System.EventHandler(this.buttonPagePrevious_Click);
            // 
            // _trackBar
            // 
            this._trackBar.BarKey = "FormBorderComposition.PortraitTrackbar";
            this._trackBar.DrawBarToLength = true;
            this._trackBar.FireMouseEvents = false;
            this._trackBar.HideKnob = false;
            this._trackBar.KnobKey = "FormBorderComposition.VertTrackKnob";
            this._trackBar.LocalizedCoordsLanguage = "";
            this._trackBar.Location = new System.Drawing.Point(609, 149);
            this._trackBar.Maximum = 100;
            this._trackBar.Minimum = 0;
            this._trackBar.Name = "_trackBar";
            this._trackBar.OverlapsPeers = true;
            this._trackBar.PositionTextBackgroundVisible = true;
            this._trackBar.PositionTextBorderVisible = true;
            this._trackBar.Size = new System.Drawing.Size(67, 538);
            this._trackBar.TabIndex = 76;
            this._trackBar.Value = 50;
            this._trackBar.ValueModified += new System.EventHandler(this._trackBar_ValueModified);
            this._trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this._trackBar_PositionTextNeeded);
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Setup.Panel";
            this.imageBox1.Location = new System.Drawing.Point(0, 81);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(704, 679);
            this.imageBox1.TabIndex = 83;
            // 
            // photoGiftingProduct4
            // 
            this.photoGiftingProduct4.BackColor = System.Drawing.Color.Transparent;
            this.photoGiftingProduct4.Checked = false;
            this.photoGiftingProduct4.ID = 0;
            this.photoGiftingProduct4.IdentifierForControl = "XXXxxx,XXXxxx";
            this.photoGiftingProduct4.LocalizedCoordsLanguage = "";
            this.photoGiftingProduct4.Location = new System.Drawing.Point(24, 572);
            this.photoGiftingProduct4.Name = "photoGiftingProduct4";
            this.photoGiftingProduct4.Price = "transparentLabel1";
            this.photoGiftingProduct4.ProductDescriptionKey = "XXXxxx";
            this.photoGiftingProduct4.ProductIconKey = "MainMenu.2UpPanel";
            this.photoGiftingProduct4.ProductNameKey = "XXXxxx";
            this.photoGiftingProduct4.ShowDescription = true;
            this.photoGiftingProduct4.ShowIcon = true;
            this.photoGiftingProduct4.ShowPrice = true;
            this.photoGiftingProduct4.Size = new System.Drawing.Size(568, 147);
            this.photoGiftingProduct4.StaticContentControl = true;
            this.photoGiftingProduct4.TabIndex = 82;
            this.photoGiftingProduct4.ProductClicked += new System.EventHandler(this.photoGiftingProduct_Click);
            // 
            // photoGiftingProduct3
            // 
            this.photoGiftingProduct3.BackColor = System.Drawing.Color.Transparent;
            this.photoGiftingProduct3.Checked = false;
            this.photoGiftingProduct3.ID = 0;
            this.photoGiftingProduct3.IdentifierForControl = "XXXxxx,XXXxxx";
            this.photoGiftingProduct3.LocalizedCoordsLanguage = "";
            this.photoGiftingProduct3.Location = new System.Drawing.Point(24, 419);
            this.photoGiftingProduct3.Name = "photoGiftingProduct3";
            this.photoGiftingProduct3.Price = "transparentLabel1";
            this.photoGiftingProduct3.ProductDescriptionKey = "XXXxxx";
            this.photoGiftingProduct3.ProductIconKey = "MainMenu.2UpPanel";
            this.photoGiftingProduct3.ProductNameKey = "XXXxxx";
            this.photoGiftingProduct3.ShowDescription = true;
            this.photoGiftingProduct3.ShowIcon = true;
            this.photoGiftingProduct3.ShowPrice = true;
            this.photoGiftingProduct3.Size = new System.Drawing.Size(568, 147);
            this.photoGiftingProduct3.StaticContentControl = true;
            this.photoGiftingProduct3.TabIndex = 81;
            this.photoGiftingProduct3.ProductClicked += new System.EventHandler(this.photoGiftingProduct_Click);
            // 
            // photoGiftingProduct2
            // 
            this.photoGiftingProduct2.BackColor = System.Drawing.Color.Transparent;
            this.photoGiftingProduct2.Checked = false;
            this.photoGiftingProduct2.ID = 0;
            this.photoGiftingProduct2.IdentifierForControl = "XXXxxx,XXXxxx";
            this.photoGiftingProduct2.LocalizedCoordsLanguage = "";
            this.photoGiftingProduct2.Location = new System.Drawing.Point(24, 267);
            this.photoGiftingProduct2.Name = "photoGiftingProduct2";
            this.photoGiftingProduct2.Price = "transparentLabel1";
            this.photoGiftingProduct2.ProductDescriptionKey = "XXXxxx";
            this.photoGiftingProduct2.ProductIconKey = "MainMenu.2UpPanel";
            this.photoGiftingProduct2.ProductNameKey = "XXXxxx";
            this.photoGiftingProduct2.ShowDescription = true;
            this.photoGiftingProduct2.ShowIcon = true;
            this.photoGiftingProduct2.ShowPrice = true;
            this.photoGiftingProduct2.Size = new System.Drawing.Size(568, 147);
            this.photoGiftingProduct2.StaticContentControl = true;
            this.photoGiftingProduct2.TabIndex = 80;
            this.photoGiftingProduct2.ProductClicked += new System.EventHandler(this.photoGiftingProduct_Click);
            // 
            // photoGiftingProduct1
            // 
            this.photoGiftingProduct1.BackColor = System.Drawing.Color.Transparent;
            this.photoGiftingProduct1.Checked = false;
            this.photoGiftingProduct1.ID = 0;
            this.photoGiftingProduct1.IdentifierForControl = "XXXxxx,XXXxxx";
            this.photoGiftingProduct1.LocalizedCoordsLanguage = "";
            this.photoGiftingProduct1.Location = new System.Drawing.Point(23, 102);
            this.photoGiftingProduct1.Name = "photoGiftingProduct1";
            this.photoGiftingProduct1.Price = "transparentLabel1";
            this.photoGiftingProduct1.ProductDescriptionKey = "XXXxxx";
            this.photoGiftingProduct1.ProductIconKey = "MainMenu.2UpPanel";
            this.photoGiftingProduct1.ProductNameKey = "XXXxxx";
            this.photoGiftingProduct1.ShowDescription = true;
            this.photoGiftingProduct1.ShowIcon = true;
            this.photoGiftingProduct1.ShowPrice = true;
            this.photoGiftingProduct1.Size = new System.Drawing.Size(568, 147);
            this.photoGiftingProduct1.StaticContentControl = true;
            this.photoGiftingProduct1.TabIndex = 79;
            this.photoGiftingProduct1.ProductClicked += new System.EventHandler(this.photoGiftingProduct_Click);
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "Setup.OneButtonPlatform2";
            this.imageBox2.Location = new System.Drawing.Point(704, 241);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(320, 310);
            this.imageBox2.TabIndex = 84;
            // 
            // FormSelectPhotoGiftProduct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.productGroupDescLabel);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.buttonPagePrevious);
            this.Controls.Add(this.buttonPageNext);
            this.Controls.Add(this._trackBar);
            this.Controls.Add(this.borderPanel3);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.photoGiftingProduct4);
            this.Controls.Add(this.photoGiftingProduct3);
            this.Controls.Add(this.photoGiftingProduct2);
            this.Controls.Add(this.photoGiftingProduct1);
            this.Controls.Add(this.imageBox1);
            this.Name = "FormSelectPhotoGiftProduct";
            this.Text = "FormSelectPhotoGiftProduct";
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.photoGiftingProduct1, 0);
            this.Controls.SetChildIndex(this.photoGiftingProduct2, 0);
            this.Controls.SetChildIndex(this.photoGiftingProduct3, 0);
            this.Controls.SetChildIndex(this.photoGiftingProduct4, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.borderPanel3, 0);
            this.Controls.SetChildIndex(this._trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPageNext, 0);
            this.Controls.SetChildIndex(this.buttonPagePrevious, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.productGroupDescLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion


        #region Constructor

        public FormSelectPhotoGiftProduct(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            // The designer sets every slot's ID to 0, so IDs are assigned here from array order.
            // photoGiftingProduct_Click depends on them to map the sender back to a slot.
            _products = new PhotoGiftingProduct[] { photoGiftingProduct1, photoGiftingProduct2, photoGiftingProduct3, photoGiftingProduct4 };
            for (int i = 0; i < _products.Length; i++)
            {
                _products[i].ID = i;
            }

            
            ButtonPlatformVisible = false;

        }

        #endregion


        #region Properties and Methods

       /// <summary>
       /// The as-cast yields null if the controller does not implement IController. Every method
       /// below dereferences it, so the controller must implement this interface.
       /// </summary>
       private FormSelectPhotoGiftProduct.IController MyController
        {
            get
            {
                return base.Controller as FormSelectPhotoGiftProduct.IController;
            }
        }

        /// <summary>
        /// ProductIndex and the values passed to ProductListName are absolute positions in the
        /// group. SaveSelectedProductOnStack and RemoveSelectedProductOnStack push and pop one
        /// attribute level.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            int NumProductsInProductGroup 
            { get; } 

            List<string> ProductsOnPage(int pageIndex, int pageCount);

            void GetProductInfo(string productName, ref string price, ref string iconKey, ref string descKey);

            string ProductGroupDescriptionKey { get; }

            int ProductIndex { get; set; }

            void SaveSelectedProductOnStack();

            void RemoveSelectedProductOnStack();

            bool MoreAttributesOnStack { get; }

            bool MoreAttributes(string productName);

            string ProductListName(int productListIndex);

        }

        void IKioskViewTransition.KioskViewActivated()
        {
            // EnteringForm runs first so the controller's state is ready before the description
            // key, page slice and product count are read.
            MyController.EnteringForm();
            if (MyController.ProductGroupDescriptionKey == null)
            {
                productGroupDescLabel.Visible = false;
            }
            else
            {
                productGroupDescLabel.Visible = true;
                productGroupDescLabel.DatabaseKey = MyController.ProductGroupDescriptionKey;
            }

            _productList = MyController.ProductsOnPage(_productPageIndex, _products.Length);
            // The page index kept from the previous visit decides whether the remembered selection
            // is visible; ChangePage below repeats this check after clearing all checks.
            if (SelectedProductOnPage())
            {
                _products[_selectProductIndex % _products.Length].Checked = true;
            }

            // The track bar has one position per page. For example, 9 products give 3 pages, so
            // the range is 0 to 2.
            if (NumberOfPages > 1)
            {
                _trackBar.Minimum = 0;
                _trackBar.Maximum = NumberOfPages - 1;
                _trackBar.Value = _productPageIndex;
                _trackBar.Visible = true;
                buttonPageNext.Visible = true;
                buttonPagePrevious.Visible = true;
            }
            else
            {
                _trackBar.Visible = false;
                buttonPageNext.Visible = false;
                buttonPagePrevious.Visible = false;
            }

            ChangePage(_productPageIndex); 
            PlayAudio();
        }

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Navigate.Done";
            }
        }

        /// <summary>
        /// ProductIndex is set first so the controller holds the current choice when it is asked
        /// about attributes and saves the selection. If the chosen product has further attributes,
        /// the form stays open and restarts at page 0, index 0 for the next level. Otherwise the
        /// base class handles the action.
        /// </summary>
        public override void HandleAction()
        {
            MyController.ProductIndex = _selectProductIndex;
            if (MyController.MoreAttributes(MyController.ProductListName(_selectProductIndex)))
            {
                MyController.SaveSelectedProductOnStack();
                _selectProductIndex = 0;
                _productPageIndex = 0;
                UpdatePageControls();
                ChangePage(0);
            }
            else
            {
                base.HandleAction();
            }
        }

        /// <summary>
        /// Going back within attribute levels restores the earlier choice and derives its page by
        /// integer division: index 6 / 4 gives page 1. Leaving the form resets both indexes so the
        /// next entry starts at the top.
        /// </summary>
        public override void HandlePrevious()
        {
            if (MyController.MoreAttributesOnStack)
            {
                MyController.RemoveSelectedProductOnStack();
                _selectProductIndex = MyController.ProductIndex;
                _productPageIndex = _selectProductIndex / _products.Length;
                UpdatePageControls();
                ChangePage(_productPageIndex);
            }
            else
            {
                _selectProductIndex = 0;
                _productPageIndex = 0;
                base.HandlePrevious();
            }
        }

        /// <summary>
        /// The old slot is unchecked only when it differs from the clicked one. The new absolute
        /// index combines page and slot ID: page 2, slot 1 gives 2*4+1 = 9.
        /// </summary>
        private void photoGiftingProduct_Click(object sender, EventArgs e)
        {
            if (_selectProductIndex % _products.Length != ((PhotoGiftingProduct)sender).ID)
            {
                _products[_selectProductIndex % _products.Length].Checked = false;
            }
            _selectProductIndex = (_productPageIndex * _products.Length) + ((PhotoGiftingProduct)sender).ID;
        }

        /// <summary>
        /// The range is built from the bar's current Value, not the position argument. With 10
        /// products (3 pages), value 1 gives 5 to 8, and value 2 gives 9 to 9+(10-8)-1 = 10. A last
        /// page holding one product yields a single number instead of the formatted range.
        /// </summary>
        string _trackBar_PositionTextNeeded(object sender, int position)
        {
            int trackBarValue = _trackBar.Value;
            int maxValue = NumberOfPages - 1;
            int firstScrollPosition = (trackBarValue * _products.Length) + 1;
            int lastScrollPosition;
            if (trackBarValue < maxValue)
            {
                lastScrollPosition = firstScrollPosition + _products.Length - 1;
            }
            else
            {
                lastScrollPosition = firstScrollPosition + (MyController.NumProductsInProductGroup - trackBarValue * _products.Length) - 1;
            }
            if (lastScrollPosition == firstScrollPosition)
            {
                return lastScrollPosition.ToString();
            }
            else
            {
                string fs = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
                return (String.Format(fs, firstScrollPosition.ToString(), lastScrollPosition.ToString()));
            }
        }

        private void _trackBar_ValueModified(object sender, EventArgs e)
        {
            ChangePage(_trackBar.Value);
        }

        /// <summary>
        /// ChangePage does not clamp the page. Disabling the arrows at the first and last page
        /// keeps the index in range.
        /// </summary>
        private void buttonPagePrevious_Click(object sender, EventArgs e)
        {
            ChangePage(_productPageIndex - 1);
        }

        private void buttonPageNext_Click(object sender, EventArgs e)
        {
            ChangePage(_productPageIndex + 1);
        }

        /// <summary>
        /// Fills one slot per listed product and hides the unused slots. All checks are cleared and
        /// the selection is re-checked only if it falls on this page. The track bar and arrows are
        /// then synced; on a single page both arrows end up disabled.
        /// </summary>
        private void ChangePage(int pageIndex)
        {
            _productPageIndex = pageIndex;
            _productList = MyController.ProductsOnPage(pageIndex, _products.Length);
            for (int i = 0; i < _productList.Count; i++)
            {
                _products[i].Visible = true;
                _products[i].ProductNameKey = _productList[i];
                // These are reset for each product, so a value the controller leaves unset hides
                // that part instead of carrying over the previous product's value.
                string price = null;
                string icon = null;
                string desc = null;
                MyController.GetProductInfo(_productList[i], ref price, ref icon, ref desc);
                // A null value from the controller hides that part of the slot rather than showing
                // an empty one.
                if (price == null)
                {
                    _products[i].ShowPrice = false;
                }
                else
                {
                    _products[i].ShowPrice = true;
                    _products[i].Price = price;
                }
                if (icon == null)
                {
                    _products[i].ShowIcon = false;
                }
                else
                {
                    _products[i].ShowIcon = true;
                    _products[i].ProductIconKey = icon;
                }
                if (desc == null)
                {
                    _products[i].ShowDescription = false;
                }
                else
                {
                    _products[i].ShowDescription = true;
                    _products[i].ProductDescriptionKey = desc;
                }
            }
            for (int i = _productList.Count; i < _products.Length; i++)
            {
                _products[i].Visible = false;
            }
            // Slots are reused across pages, so a check left from another page must be cleared.
            foreach (PhotoGiftingProduct product in _products)
            {
                product.Checked = false;
            }
            if (SelectedProductOnPage())
            {
                _products[_selectProductIndex % _products.Length].Checked = true;
            }
            _trackBar.Value = _productPageIndex;
            buttonPageNext.Enabled = true;
            buttonPagePrevious.Enabled = true;
            if (_productPageIndex == 0)
            {
                buttonPagePrevious.Enabled = false;
            }
            if (_productPageIndex ==  NumberOfPages - 1)
            {
                buttonPageNext.Enabled = false;
            }
        }

        /// <summary>
        /// Rounds the page count up: 9 products give 9/4 = 2 with remainder 1, so 3 pages. 8
        /// products give 2 pages, and 0 products give 0 pages.
        /// </summary>
        private int NumberOfPages  
        {
            get
            {
                int numOfPages = MyController.NumProductsInProductGroup / _products.Length;
                if (MyController.NumProductsInProductGroup % _products.Length > 0)
                {
                    numOfPages++;
                }
                return numOfPages;
            }
        }

        /// <summary>
        /// Called after a level change because the new level can have a different product count,
        /// and so a different page range.
        /// </summary>
        private void UpdatePageControls()
        {
            bool multiplePages = NumberOfPages > 1;
            if (multiplePages)
            {
                _trackBar.Minimum = 0;
                _trackBar.Maximum = NumberOfPages - 1;
                _trackBar.Value = _productPageIndex;
            }
            _trackBar.Visible = multiplePages;
            buttonPageNext.Visible = multiplePages;
            buttonPagePrevious.Visible = multiplePages;
        }

        /// <summary>
        /// Page 1 covers absolute positions 4 to 7, so an index of 6 is on it and an index of 8 is
        /// not.
        /// </summary>
        private bool SelectedProductOnPage()
        {  
            int pageStartIndex = _productPageIndex * _products.Length;
            int lastProductIndex = pageStartIndex + _products.Length - 1;
            if ((_selectProductIndex >= pageStartIndex) && (_selectProductIndex <= lastProductIndex))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region IKioskQueueManagerButtonSettings Members

        /// <summary>
        /// The queue manager button is hidden both during use and when idle.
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
