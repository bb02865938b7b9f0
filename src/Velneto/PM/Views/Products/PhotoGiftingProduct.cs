/*
 * A selectable row for one product, with a check graphic, icon, name, description and price laid
 * out at 568 by 147 pixels. Every child and the row itself send clicks to product_Click, which
 * checks the row and raises ProductClicked. The row never sets Checked back to false itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// One product of the photo gift product screen: its icon, name, description and price;
    /// touching it checks it and raises ProductClicked.
    /// </summary>
    public class PhotoGiftingProduct : KioskUserControlBase
    {
        #region data
        private ImageBox selectBox;
        private ImageBox iconBox;
        private TransparentLabel nameLabel;
        private TransparentLabel descriptionLabel;
        private TransparentLabel priceLabel;

        private bool _checked;
        private int _id;
        private string _productNameKey;
        #endregion data

        public event EventHandler ProductClicked;

        public PhotoGiftingProduct()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each child's Click is wired to product_Click because in Windows Forms a click on a child
        /// control does not raise the parent's Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.selectBox = new ImageBox();
            this.iconBox = new ImageBox();
            this.nameLabel = new TransparentLabel();
            this.descriptionLabel = new TransparentLabel();
            this.priceLabel = new TransparentLabel();
            this.SuspendLayout();
            // 
            // selectBox
            // 
            this.selectBox.DatabaseKey = "PhotoGiftingProduct.Unselected";
            this.selectBox.Location = new Point(4, 52);
            this.selectBox.Name = "selectBox";
            this.selectBox.Size = new Size(44, 44);
            this.selectBox.Click += new EventHandler(this.product_Click);
            // 
            // iconBox
            // 
            this.iconBox.Location = new Point(52, 8);
            this.iconBox.Name = "iconBox";
            this.iconBox.Size = new Size(130, 130);
            this.iconBox.Click += new EventHandler(this.product_Click);
            // 
            // nameLabel
            // 
            this.nameLabel.FontCategory = TextCategory.Category2;
            this.nameLabel.Location = new Point(190, 8);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(250, 40);
            this.nameLabel.Click += new EventHandler(this.product_Click);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.FontCategory = TextCategory.Category4;
            this.descriptionLabel.Location = new Point(190, 50);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new Size(370, 90);
            this.descriptionLabel.Click += new EventHandler(this.product_Click);
            // 
            // priceLabel
            // 
            this.priceLabel.FontCategory = TextCategory.Category2;
            this.priceLabel.Location = new Point(450, 8);
            this.priceLabel.Name = "priceLabel";
            this.priceLabel.Size = new Size(110, 40);
            this.priceLabel.TextAlign = ContentAlignment.TopRight;
            this.priceLabel.Click += new EventHandler(this.product_Click);
            // 
            // PhotoGiftingProduct
            // 
            this.Controls.Add(this.priceLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.iconBox);
            this.Controls.Add(this.selectBox);
            this.Size = new Size(568, 147);
            this.Click += new EventHandler(this.product_Click);
            this.ResumeLayout(false);
        }

        #region properties
        /// <summary>
        /// The product's place on the page.
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                selectBox.DatabaseKey = _checked ? "PhotoGiftingProduct.Selected" : "PhotoGiftingProduct.Unselected";
            }
        }

        public string ProductNameKey
        {
            get { return _productNameKey; }
            set
            {
                // The key is kept in _productNameKey and also given to nameLabel, so the getter
                // returns the stored value instead of reading the label.
                _productNameKey = value;
                nameLabel.DatabaseKey = value;
            }
        }

        public string ProductDescriptionKey
        {
            get { return descriptionLabel.DatabaseKey; }
            set { descriptionLabel.DatabaseKey = value; }
        }

        public string ProductIconKey
        {
            get { return iconBox.DatabaseKey; }
            set { iconBox.DatabaseKey = value; }
        }

        /// <summary>
        /// The formatted price.
        /// </summary>
        public string Price
        {
            get { return priceLabel.Text; }
            set { priceLabel.Text = value; }
        }

        /// <summary>
        /// Hiding a part keeps its fixed Location for the others; nothing moves into the freed
        /// space.
        /// </summary>
        public bool ShowPrice
        {
            get { return priceLabel.Visible; }
            set { priceLabel.Visible = value; }
        }

        public bool ShowIcon
        {
            get { return iconBox.Visible; }
            set { iconBox.Visible = value; }
        }

        public bool ShowDescription
        {
            get { return descriptionLabel.Visible; }
            set { descriptionLabel.Visible = value; }
        }
        #endregion properties

        /// <summary>
        /// Checked is set before the event is raised, so handlers already see the row checked;
        /// EventArgs.Empty is sent instead of the click's arguments.
        /// </summary>
        private void product_Click(object sender, EventArgs e)
        {
            Checked = true;
            if (ProductClicked != null)
                ProductClicked(this, EventArgs.Empty);
        }
    }
}
