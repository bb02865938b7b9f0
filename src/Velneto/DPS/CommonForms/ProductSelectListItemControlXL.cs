/*
 * Draws one selectable row of a product list: a name label and a quantity label over a background
 * image that fills the row. A click on the background or on either label raises ListItemTouched
 * with the row as sender. IsSelected swaps the background and text color keys.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.CommonForms
{
    /// <summary>
    /// One row of the XL product picker (FormGenericSelectProductXL): a product's name and the quantity ordered of it;
    /// a touch anywhere on the row raises ListItemTouched, and the selected row is highlighted.
    /// </summary>
    public class ProductSelectListItemControlXL : KioskUserControlBase
    {
        private bool _isSelected;
        private ImageBox _background;
        private TransparentLabel lblProductName;
        private TransparentLabel lblProductQty;

        public ProductSelectListItemControlXL()
        {
            InitializeComponent();
            // Both labels' UnderlyingImageChangedHandler is attached to the background's
            // ImageChanged, so a new background image, as on a selection change, reaches both
            // labels.
            _background.ImageChanged += lblProductName.UnderlyingImageChangedHandler;
            _background.ImageChanged += lblProductQty.UnderlyingImageChangedHandler;
        }

        /// <summary>The product of the row (its name as the picker lists it).</summary>
        public string SelectProductName
        {
            get { return lblProductName.Text; }
            set { lblProductName.Text = value; }
        }

        /// <summary>The quantity of the product, as text.</summary>
        public string SelectProductQty
        {
            get { return lblProductQty.Text; }
            set { lblProductQty.Text = value; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Keys are reassigned on every set, even when the value is unchanged.
                _background.DatabaseKey = value ? "FormStoreSettings.TimeChartHighlight" : "FormStoreSettings.TimeChartUnselected";
                lblProductName.TextColorKey = lblProductQty.TextColorKey = value ? "AlarmItem.Selected" : "AlarmItem.Deselected";
            }
        }

        public event EventHandler ListItemTouched;

        private void _someControl_Click(object sender, EventArgs e)
        {
            // Passes null instead of EventArgs.Empty, so handlers must not read the args.
            if (ListItemTouched != null)
                ListItemTouched(this, null);
        }

        /// <summary>
        /// Left empty so the row paints no background of its own; the docked _background image
        /// covers the whole row.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        void InitializeComponent()
        {
            this._background = new ImageBox();
            this.lblProductName = new TransparentLabel();
            this.lblProductQty = new TransparentLabel();
            this.SuspendLayout();
            this._background.DatabaseKey = "FormStoreSettings.TimeChartUnselected";
            this._background.Dock = DockStyle.Fill;
            this._background.Name = "_background";
            this._background.Click += new EventHandler(this._someControl_Click);
            this.lblProductName.Font = new System.Drawing.Font("Arial", 9F);
            this.lblProductName.ForeColor = System.Drawing.Color.White;
            this.lblProductName.Location = new System.Drawing.Point(10, 0);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(480, 47);
            this.lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProductName.Click += new EventHandler(this._someControl_Click);
            this.lblProductQty.Font = new System.Drawing.Font("Arial", 9F);
            this.lblProductQty.ForeColor = System.Drawing.Color.White;
            this.lblProductQty.Location = new System.Drawing.Point(500, 0);
            this.lblProductQty.Name = "lblProductQty";
            this.lblProductQty.Size = new System.Drawing.Size(130, 47);
            this.lblProductQty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblProductQty.Click += new EventHandler(this._someControl_Click);
            this.Controls.Add(this.lblProductQty);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this._background);
            this.DoubleBuffered = true;
            this.Name = "ProductSelectListItemControlXL";
            this.Size = new System.Drawing.Size(649, 47);
            this.ResumeLayout(false);
        }
    }
}
