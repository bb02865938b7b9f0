/*
 * A 180 by 152 pixel tile for one product group, showing an image above a centred name and short
 * description. The image, both labels and the tile itself all send clicks to group_Click. That
 * handler raises ProductGroupClicked with the tile as sender, so a handler can read
 * ProductGroupIndex or GroupNameKey. The tile keeps no selection state of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// One product group of the photo gift group screen: its image, name and short description;
    /// touching it raises ProductGroupClicked.
    /// </summary>
    public class ProductGroup : KioskUserControlBase
    {
        #region data
        private ImageBox imageBox;
        private TransparentLabel nameLabel;
        private TransparentLabel descriptionLabel;

        private int _productGroupIndex;
        private string _groupNameKey;
        #endregion data

        public event EventHandler ProductGroupClicked;

        public ProductGroup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.imageBox = new ImageBox();
            this.nameLabel = new TransparentLabel();
            this.descriptionLabel = new TransparentLabel();
            this.SuspendLayout();
            // 
            // imageBox
            // 
            this.imageBox.Location = new Point(40, 4);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new Size(100, 90);
            this.imageBox.Click += new EventHandler(this.group_Click);
            // 
            // nameLabel
            // 
            this.nameLabel.FontCategory = TextCategory.Category3;
            this.nameLabel.Location = new Point(2, 96);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(176, 24);
            this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.nameLabel.Click += new EventHandler(this.group_Click);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.FontCategory = TextCategory.Category4;
            this.descriptionLabel.Location = new Point(2, 120);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new Size(176, 30);
            this.descriptionLabel.TextAlign = ContentAlignment.TopCenter;
            this.descriptionLabel.Click += new EventHandler(this.group_Click);
            // 
            // ProductGroup
            // 
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.imageBox);
            this.Size = new Size(180, 152);
            this.Click += new EventHandler(this.group_Click);
            this.ResumeLayout(false);
        }

        #region properties
        /// <summary>
        /// The group's place on the page.
        /// </summary>
        public int ProductGroupIndex
        {
            get { return _productGroupIndex; }
            set { _productGroupIndex = value; }
        }

        /// <summary>
        /// The group's name (its catalog name, also the text key of its label).
        /// </summary>
        public string GroupNameKey
        {
            get { return _groupNameKey; }
            set
            {
                // The key is stored and also given to nameLabel as its DatabaseKey, so the getter
                // returns the stored value rather than the label's.
                _groupNameKey = value;
                nameLabel.DatabaseKey = value;
            }
        }

        public string GroupDescriptionKey
        {
            get { return descriptionLabel.DatabaseKey; }
            set { descriptionLabel.DatabaseKey = value; }
        }

        public string GroupImageKey
        {
            get { return imageBox.DatabaseKey; }
            set { imageBox.DatabaseKey = value; }
        }

        /// <summary>
        /// A hidden part keeps its fixed place; the name and description do not move up to fill it.
        /// </summary>
        public bool ShowImage
        {
            get { return imageBox.Visible; }
            set { imageBox.Visible = value; }
        }

        public bool ShowShortDescription
        {
            get { return descriptionLabel.Visible; }
            set { descriptionLabel.Visible = value; }
        }
        #endregion properties

        private void group_Click(object sender, EventArgs e)
        {
            // EventArgs.Empty is passed instead of the click's arguments, and nothing is raised
            // when no handler is attached.
            if (ProductGroupClicked != null)
                ProductGroupClicked(this, EventArgs.Empty);
        }
    }
}
