/*
 * Shows a photo-gift composition screen built on the border composition form, with its own fixed
 * preview areas for landscape and portrait. When the kiosk activates the view, the form runs the
 * base activation and then queries its controller through the nested IController contract. It
 * navigates on "Continue" when the product needs no images, binds the product name key, and shows
 * or hides an icon. It then sizes and places the icon and the label for the current orientation.
 * In debug mode with no controller attached, a cached DummyController stands in so the form can
 * run on its own.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using System.Windows.Forms;



namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormPhotoGiftComposition.
    /// </summary>
    public class FormPhotoGiftComposition : Velneto.PM.Views.ImageEdit.FormBorderComposition2, IKioskViewTransition
    {


        public FormPhotoGiftComposition(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.iconImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.productNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();

            this.SuspendLayout();
            // 
            // iconImageBox
            // 
            this.iconImageBox.DatabaseKey = null;
            this.iconImageBox.Location = new System.Drawing.Point(723, 420);
            this.iconImageBox.Name = "iconImageBox";
            this.iconImageBox.Size = new System.Drawing.Size(132, 99);
            this.iconImageBox.TabIndex = 62;
            // 
            // productNameLabel
            // 
            this.productNameLabel.DatabaseKey = null;
            this.productNameLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.productNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ViewLabel;
            this.productNameLabel.ForeColor = System.Drawing.Color.White;
            this.productNameLabel.Location = new System.Drawing.Point(31, 99);
            this.productNameLabel.Name = "productNameLabel";
            this.productNameLabel.Size = new System.Drawing.Size(640, 24);
            this.productNameLabel.TabIndex = 85;
            this.productNameLabel.Text = "ProductName";
            this.productNameLabel.TextAlignLocked = false;
            this.productNameLabel.TextColorKey = null;
            this.productNameLabel.TextDatabaseKey = null;
            this.productNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ViewLabel;
            this.productNameLabel.TextMargin = 0;
            this.productNameLabel.TextOpacity = 255;
            this.productNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.productNameLabel.TextUseParentText = true;
            this.productNameLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPhotoGiftComposition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.iconImageBox);
            this.Controls.Add(this.productNameLabel);
            this.Name = "FormPhotoGiftComposition";
            this.Text = "FormPhotoGiftComposition";
            this.Controls.SetChildIndex(this.productNameLabel, 0);
            this.Controls.SetChildIndex(this.iconImageBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Returns the fixed landscape area from the local field below rather than a computed one;
        /// the portrait override works the same way.
        /// </summary>
        protected override Rectangle DefaultLandscapeRect
        {
            get
            {
                return _landscapePreviewRect;
            }
        }

        protected override Rectangle DefaultPortraitRect
        {
            get
            {
                return _portraitPreviewRect;
            }
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// Base activation runs first so that the product-specific layout below is applied on top
        /// of it.
        /// </summary>
        void IKioskViewTransition.KioskViewActivated()
        {
            KioskViewActivated();

            // sometimes these products don't need any images in them.
            // not surprisingly, this gets complicated.  We need to ask if
            // there are any image holes we need
            if (!this.MyPhotoGiftController.AnyImagesRequired)
            {
                // The method does not return after navigating, so the label and icon setup below
                // still runs.
                this.Navigator.Navigate("Continue");
            }

            this.productNameLabel.DatabaseKey = MyPhotoGiftController.ProductNameKey;


            string iconKey = this.MyPhotoGiftController.IconKey;
            if (iconKey == null)
            {
                this.iconImageBox.Visible = false;
            }
            else
            {
                this.iconImageBox.Visible = true;
                this.iconImageBox.DatabaseKey = iconKey;
                Bitmap bmp = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetBitmap(iconKey);
                // The comparison uses the box's current size, which an earlier activation may have
                // shrunk. A 100x80 bitmap sets the box to 100x80. A 140x80 bitmap, or any bitmap
                // at least as large in one dimension, restores the designer size of 132x99.
                if (bmp.Height < iconImageBox.Height && bmp.Width < iconImageBox.Width)
                    iconImageBox.Size = bmp.Size;
                else
                    iconImageBox.Size = new Size(132, 99);

                // Landscape keeps the designer position, and portrait moves the icon lower on the
                // form.
                if (_currentFormOrientation == OrientationEnum.Landscape)
                {
                    this.iconImageBox.Location = new Point(723, 420);
                }
                else
                {
                    this.iconImageBox.Location = new Point(528, 627);
                }
            }


            // resize the label based on the orientation
            if (_currentFormOrientation == OrientationEnum.Landscape)
            {
                // Landscape uses a narrow 180x100 label that can wrap, and portrait uses a single
                // 600x24 line.
                this.productNameLabel.Size = new Size(180, 100);
                this.productNameLabel.Location = new Point(29, 101);
            }
            else
            {
                this.productNameLabel.Size = new Size(600, 24);
                this.productNameLabel.Location = new Point(31, 99);
            }
        }
        #endregion

        /// <summary>
        /// Outside debug mode, this returns null when no controller is set or when the controller
        /// does not implement IController. Member access in KioskViewActivated would then throw.
        /// </summary>
        protected IController MyPhotoGiftController
        {
            get
            {
                if (this.Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        // The dummy is created once and reused across calls.
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else
                {
                    IController c = this.Controller as IController;
                    return c;
                }
            }
        }

        #region Local members
        private Rectangle _portraitPreviewRect = new Rectangle(147,
            160, 404, 440);

        private Rectangle _landscapePreviewRect = new Rectangle(245,
            117,
            404, 404);
        private System.ComponentModel.IContainer components;

        #endregion

        #region IController interface
        /// <summary>
        /// Supplies the keys and the image requirement that the form reads on each activation.
        /// </summary>
        public interface IController
        {
            string ProductNameKey { get; }
            string IconKey { get; }

            bool AnyImagesRequired { get; }
        }

        /// <summary>
        /// Null keys hide the icon and leave the label's key unset. AnyImagesRequired returning
        /// true keeps the form from navigating away.
        /// </summary>
        public class DummyController : KioskFormController,
            IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public string ProductNameKey
            {
                get { return null; }
            }

            public string IconKey
            {
                get { return null; }
            }

            public bool AnyImagesRequired
            {
                get { return true; }
            }
        }

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productNameLabel;
        private ImageBox iconImageBox;
        private DummyController _dummy;
        #endregion

    }
}
