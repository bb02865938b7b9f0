using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Preview2
{
	/// <summary>
	/// A thumbnail cell of the DPS preview panes (TN1/TN6/TN20) and of the scan screens: the large image set's cell
	/// (picture on a background that shows its selection and acceptance state, file name) with the product name,
	/// the color corrections (red, green, blue, density, contrast), an error icon, the icon that explodes a product
	/// into its pages, and the picture's crop.
	/// </summary>
	public class LabImageCell : LargeImageSetImageCell, ILabImageCell
	{
		#region private Components

		private readonly ImaCropViewer _imaViewer;
		private readonly ImageBox _imageBoxBackground;
		private TransparentLabel _labelProduct;
		private TransparentLabel _labelRed;
		private TransparentLabel _labelGreen;
		private TransparentLabel _labelBlue;
		private TransparentLabel _labelDensity;
		private TransparentLabel _labelContrast;
		private ImageBox _imageBoxError;
		private ImageBox _imageBoxExploded;

		#endregion
		#region private vars

		private bool _productVisible = true;
		private bool _cmydVisible = false;

		#endregion
		#region constructor

		public LabImageCell()
		{
			_imaViewer = this.Controls.OfType<ImaCropViewer>().First();
			_imageBoxBackground = this.Controls.OfType<ImageBox>().First();
			InitializeComponent();

			//the label follows changes of the underlying images
			this._imageBoxBackground.ImageChanged += this._labelProduct.UnderlyingImageChangedHandler;

			IsCMYDVisible = false;
		}

		#endregion
		#region component class methods

		private static TransparentLabel NewColorLabel(string name, int top)
		{
			TransparentLabel label = new TransparentLabel();
			label.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Bold);
			label.FontCategory = TextCategory.Value;
			label.TextFontCategory = TextCategory.Value;
			label.TextColorKey = "Text.Value";
			label.Location = new System.Drawing.Point(1, top);
			label.Name = name;
			label.Size = new System.Drawing.Size(23, 12);
			label.TextAlignLocked = true;
			label.TextUseParentText = true;
			label.UseMnemonic = false;
			return label;
		}

		/// <summary>
		/// Adds this cell's labels and icons to the large image set's cell: the product label just in front of the
		/// background, the color labels and icons in front of all.
		/// </summary>
		private void InitializeComponent()
		{
			this._labelProduct = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._labelRed = NewColorLabel("_labelRed", 26);
			this._labelGreen = NewColorLabel("_labelGreen", 38);
			this._labelBlue = NewColorLabel("_labelBlue", 50);
			this._labelDensity = NewColorLabel("_labelDensity", 62);
			this._labelContrast = NewColorLabel("_labelContrast", 74);
			this._imageBoxError = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._imageBoxExploded = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// _labelProduct
			// 
			this._labelProduct.Font = new System.Drawing.Font("Arial", 8F);
			this._labelProduct.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cpcProduct;
			this._labelProduct.Location = new System.Drawing.Point(7, 214);
			this._labelProduct.Name = "_labelProduct";
			this._labelProduct.Size = new System.Drawing.Size(190, 18);
			this._labelProduct.TextAlignLocked = true;
			this._labelProduct.TextColorKey = "Text.Value";
			this._labelProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cpcProduct;
			this._labelProduct.TextUseParentText = true;
			this._labelProduct.UseMnemonic = false;
			this._labelProduct.Click += delegate { InvokeOnClick(_imageBoxBackground, EventArgs.Empty); };
			// 
			// _imageBoxError
			// 
			this._imageBoxError.DatabaseKey = "FormManageAlarms.FatalAlarmTabIcon";
			this._imageBoxError.Location = new System.Drawing.Point(9, 20);
			this._imageBoxError.Name = "_imageBoxError";
			this._imageBoxError.Size = new System.Drawing.Size(25, 25);
			this._imageBoxError.Visible = false;
			// 
			// _imageBoxExploded
			// 
			this._imageBoxExploded.DatabaseKey = "FormPreview.ExplodedViewerIcon";
			this._imageBoxExploded.Location = new System.Drawing.Point(174, 20);
			this._imageBoxExploded.Name = "_imageBoxExploded";
			this._imageBoxExploded.Size = new System.Drawing.Size(25, 25);
			this._imageBoxExploded.Visible = false;
			this._imageBoxExploded.Click += new System.EventHandler(this.explodedViewer_Click);
			// 
			// LabImageCell
			// 
			this.Controls.Add(this._labelProduct);
			this.Controls.SetChildIndex(this._labelProduct, this.Controls.GetChildIndex(this._imageBoxBackground));
			foreach (Control front in new Control[] { _labelContrast, _labelDensity, _labelBlue, _labelGreen, _labelRed, _imageBoxExploded, _imageBoxError })
			{
				this.Controls.Add(front);
				this.Controls.SetChildIndex(front, 0);
			}
			this.Name = "LabImageCell";
			this.ResumeLayout(false);
		}

		#endregion
		#region support methods

		/// <summary>
		/// The label of the cell's product name
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public TransparentLabel controlProductLabel
		{
			get { return this._labelProduct; }
		}

		/// <summary>
		/// Shows or hides the crop box on the picture
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsCropVisible
		{
			get { return _imaViewer.ShowCropBox; }
			set { _imaViewer.ShowCropBox = value; }
		}

		/// <summary>
		/// The crop of the picture (a rectangle with no width or height is ignored)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DoubleRect SetCropROI
		{
			set
			{
				if(value.height != 0 && value.width != 0)
				{
					_imaViewer.CropHeightNoRedraw = value.height;
					_imaViewer.CropWidthNoRedraw = value.width;
					_imaViewer.CropXNoRedraw = value.x;
					_imaViewer.CropY = value.y;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TextProduct
		{
			set { this._labelProduct.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TextRed
		{
			set { this._labelRed.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TextGreen
		{
			set { this._labelGreen.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TextBlue
		{
			set { this._labelBlue.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TextDensity
		{
			set { this._labelDensity.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string TextContrast
		{
			set { this._labelContrast.Text = value; }
		}

		/// <summary>
		/// Shows or hides the color correction labels
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool IsCMYDVisible
		{
			get { return _cmydVisible; }
			set
			{
				_cmydVisible = value;
				_labelRed.Visible = value;
				_labelGreen.Visible = value;
				_labelBlue.Visible = value;
				_labelDensity.Visible = value;
				_labelContrast.Visible = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool IsProductVisible
		{
			get { return _productVisible; }
			set
			{
				_productVisible = value;
				_labelProduct.Visible = value;
			}
		}

		/// <summary>
		/// Shows the whole image with the print area of the product marked (the product prints the full image)
		/// </summary>
		public new void SetPrintFullImageOn(string productid)
		{
			_imaViewer.EnablePrintFullImage(productid);
		}
		public new void SetPrintFullImageOff()
		{
			_imaViewer.DisablePrintFullImage();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool ShowErrorIcon
		{
			get { return _imageBoxError.Visible; }
			set { _imageBoxError.Visible = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool ShowExplodedViewerIcon
		{
			get { return _imageBoxExploded.Visible; }
			set { _imageBoxExploded.Visible = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.Label LabelRed
		{
			get { return _labelRed; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.Label LabelGreen
		{
			get { return _labelGreen; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.Label LabelBlue
		{
			get { return _labelBlue; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.Label LabelDensity
		{
			get { return _labelDensity; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.Label LabelContrast
		{
			get { return _labelContrast; }
		}

		#endregion
		#region events

		public new event EventHandler ExplodedViewerTouched;

		#endregion
		#region private methods

		/// <summary>
		/// Uses the state to set the background, then updates the product label's background too
		/// </summary>
		protected override void StateChanged()
		{
			base.StateChanged();
			this._labelProduct.RefreshBackground();
		}

		private void explodedViewer_Click(object sender, System.EventArgs e)
		{
			if(this.ExplodedViewerTouched != null)
				this.ExplodedViewerTouched(this, EventArgs.Empty);
		}

		#endregion
	}
}
