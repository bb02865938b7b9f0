/*
 * A photo-gift composition kiosk view that extends the border-composition form with a product-name
 * label and an optional icon. When activated through the transition interface, it runs the form's
 * own activation, navigates on "Continue" if the controller needs no images, then binds the label
 * and icon to the controller's keys and sizes the label for the current orientation. The
 * controller comes from the base form, or from a cached dummy in debug mode when none is set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormPhotoGiftCompositionXL : Velneto.PM.Views.ImageEdit.FormBorderComposition2XL, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
    {
        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productNameLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox iconImageBox;

        private System.Drawing.Rectangle _portraitPreviewRect =
            new System.Drawing.Rectangle(147, 160, 404, 440);
        private System.Drawing.Rectangle _landscapePreviewRect =
            new System.Drawing.Rectangle(245, 117, 404, 404);

        public FormPhotoGiftCompositionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

		/// <summary>
		/// Designer components are released only on an explicit dispose, before the base form
		/// cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( this.components != null )
					this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Designer code
		private void InitializeComponent()
		{
			this.iconImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.productNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// iconImageBox
			// 
			this.iconImageBox.DatabaseKey = null;
			this.iconImageBox.IdentifierForControl = null;
			this.iconImageBox.Location = new System.Drawing.Point(49, 176);
			this.iconImageBox.Name = "iconImageBox";
			this.iconImageBox.Size = new System.Drawing.Size(132, 99);
			this.iconImageBox.StaticContentControl = false;
			this.iconImageBox.TabIndex = 62;
			// 
			// productNameLabel
			// 
			this.productNameLabel.DatabaseKey = null;
			this.productNameLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.productNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Sizes;
			this.productNameLabel.ForeColor = System.Drawing.Color.White;
			this.productNameLabel.IdentifierForControl = null;
			this.productNameLabel.Location = new System.Drawing.Point(46, 97);
			this.productNameLabel.Name = "productNameLabel";
			this.productNameLabel.Size = new System.Drawing.Size(563, 31);
			this.productNameLabel.StaticContentControl = true;
			this.productNameLabel.TabIndex = 85;
			this.productNameLabel.Text = "ProductName";
			this.productNameLabel.TextAlignLocked = false;
			this.productNameLabel.TextColorKey = null;
			this.productNameLabel.TextDatabaseKey = null;
			this.productNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Sizes;
			this.productNameLabel.TextMargin = 0;
			this.productNameLabel.TextOpacity = 255;
			this.productNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.productNameLabel.TextUseParentText = true;
			this.productNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormPhotoGiftCompositionXL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.iconImageBox);
			this.Controls.Add(this.productNameLabel);
			this.Name = "FormPhotoGiftCompositionXL";
			this.Text = "FormPhotoGiftCompositionXL";
			this.Controls.SetChildIndex(this.productNameLabel, 0);
			this.Controls.SetChildIndex(this.iconImageBox, 0);
			this.ResumeLayout(false);
		}
		#endregion

        void IKioskViewTransition.KioskViewActivated()
        {
            this.KioskViewActivated();
            // Execution continues after this Navigate call, so the label and icon are still set up
            // even when the view is being left.
            if (!this.MyPhotoGiftController.AnyImagesRequired)
                this.Navigator.Navigate("Continue");

            productNameLabel.DatabaseKey = this.MyPhotoGiftController.ProductNameKey;
            string iconKey = this.MyPhotoGiftController.IconKey;
            if (iconKey == null)
            {
                iconImageBox.Visible = false;
            }
            else
            {
                iconImageBox.Visible = true;
                iconImageBox.DatabaseKey = iconKey;
                Bitmap b = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetBitmap(iconKey);
                // The box shrinks to the bitmap only if it is strictly smaller in both dimensions:
                // a 100x80 bitmap gives a 100x80 box, while 140x80 restores the designer size of
                // 132x99.
                if (b.Height < iconImageBox.Height && b.Width < iconImageBox.Width)
                    iconImageBox.Size = b.Size;
                else
                    iconImageBox.Size = new System.Drawing.Size(132, 99);
            }
            // Landscape gets a narrow, tall label of 180x100; portrait gets a wide single-line
            // strip of 600x24.
            if (base._currentFormOrientation == OrientationEnum.LANDSCAPE)
            {
                productNameLabel.Size = new Size(180, 100);
                productNameLabel.Location = new Point(29, 101);                             
            }
            else
            {
                productNameLabel.Size = new Size(600, 24);
                productNameLabel.Location = new Point(31, 99);                
            }
        }

        #region Controller Interface
        protected FormPhotoGiftComposition.IController MyPhotoGiftController
        {
            get
            {
                // The dummy is used only when there is no controller and debug mode is on.
                // Otherwise the cast yields null if the base controller does not implement the
                // interface.
                if (base.Controller == null && base.DebugMode == true)
                {
                    if (_dummy == null)
                    {
                        // Created once with no navigator and reused on later reads.
                        _dummy = new DummyController(null as Navigator);
                    }
                    return _dummy as FormPhotoGiftComposition.IController;
                }
                else
                {
                    return base.Controller as FormPhotoGiftComposition.IController;
                }
            }
        }
        /// <summary>
        /// Null keys hide the icon, and requiring images keeps activation from navigating away.
        /// </summary>
        public class DummyController : KioskFormController, FormPhotoGiftComposition.IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members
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
            #endregion
        }

        private DummyController _dummy = null;
        #endregion

    }
}
