using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Preview2
{
	/// <summary>
	/// A thumbnail cell of the DPS preview panes (TN1/TN6/TN20) and of the scan screens: the picture of an order's
	/// image on a background that shows its selection and acceptance state, its file name, product name, the
	/// color corrections (red, green, blue, density, contrast), an error icon and the icon that explodes a
	/// product into its pages.
	/// </summary>
	public class LabImageCell : KioskUserControlBase, ILabImageCell
	{
		#region private Components

		private ImageBox _imageBoxBackground;
		private TransparentLabel _labelIdentifier;
		private TransparentLabel _labelProduct;
		private TransparentLabel _labelRed;
		private TransparentLabel _labelGreen;
		private TransparentLabel _labelBlue;
		private TransparentLabel _labelDensity;
		private TransparentLabel _labelContrast;
		private ImageBox _imageBoxError;
		private ImageBox _imageBoxExploded;
		private ImaCropViewer _imaViewer;
		private System.ComponentModel.Container components = null;

		#endregion
		#region private vars

		private bool _pictureVisible = true;
		private bool _productVisible = true;
		private bool _cmydVisible = false;

		private string _selectAndAcceptBackgroundDBKey = null;
		private string _selectAndRejectBackgroundDBKey = null;
		private string _deselectAndAcceptBackgroundDBKey = null;
		private string _deselectAndRejectBackgroundDBKey = null;

		private bool _accepted = false;
		private bool _selected = false;
		private int _cellIndex = 0;
		private bool _selectable = true;
		#endregion
		#region constructor

		public LabImageCell()
		{
			InitializeComponent();

			//the crop box shows only where a pane asks for it
			_imaViewer.ShowCropBox = false;
			_imaViewer.AllowCropBoxMovement = false;

			//let the labels follow changes of the underlying images
			((ImaViewer)this._imaViewer).ImageChanged += this._labelIdentifier.UnderlyingImageChangedHandler;
			this._imageBoxBackground.ImageChanged += this._labelIdentifier.UnderlyingImageChangedHandler;
			this._imageBoxBackground.ImageChanged += this._labelProduct.UnderlyingImageChangedHandler;

			IsCMYDVisible = false;
		}

		#endregion
		#region component class methods

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				foreach(Control c in this.Controls)
					if(c!=null)
						c.Dispose();

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._labelIdentifier = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._labelProduct = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._labelRed = NewColorLabel("_labelRed", 26);
			this._labelGreen = NewColorLabel("_labelGreen", 38);
			this._labelBlue = NewColorLabel("_labelBlue", 50);
			this._labelDensity = NewColorLabel("_labelDensity", 62);
			this._labelContrast = NewColorLabel("_labelContrast", 74);
			this._imageBoxError = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._imageBoxExploded = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
			this.SuspendLayout();
			// 
			// _imageBoxBackground
			// 
			this._imageBoxBackground.DatabaseKey = "ImageCell6.DeselectedAcceptedBackground";
			this._imageBoxBackground.Location = new System.Drawing.Point(0, 0);
			this._imageBoxBackground.Name = "_imageBoxBackground";
			this._imageBoxBackground.Size = new System.Drawing.Size(208, 236);
			this._imageBoxBackground.TabIndex = 0;
			this._imageBoxBackground.Click += new System.EventHandler(this.imaViewer_Click);
			// 
			// _labelIdentifier
			// 
			this._labelIdentifier.Font = new System.Drawing.Font("Arial", 8F);
			this._labelIdentifier.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
			this._labelIdentifier.Location = new System.Drawing.Point(7, 6);
			this._labelIdentifier.Name = "_labelIdentifier";
			this._labelIdentifier.Size = new System.Drawing.Size(190, 15);
			this._labelIdentifier.TabIndex = 1;
			this._labelIdentifier.TextAlignLocked = true;
			this._labelIdentifier.TextColorKey = "Text.Value";
			this._labelIdentifier.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
			this._labelIdentifier.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
			this._labelIdentifier.TextUseParentText = true;
			this._labelIdentifier.Trimming = System.Drawing.StringTrimming.EllipsisPath;
			this._labelIdentifier.UseMnemonic = false;
			this._labelIdentifier.Click += new System.EventHandler(this.imaViewer_Click);
			// 
			// _labelProduct
			// 
			this._labelProduct.Font = new System.Drawing.Font("Arial", 8F);
			this._labelProduct.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cpcProduct;
			this._labelProduct.Location = new System.Drawing.Point(7, 214);
			this._labelProduct.Name = "_labelProduct";
			this._labelProduct.Size = new System.Drawing.Size(190, 18);
			this._labelProduct.TabIndex = 2;
			this._labelProduct.TextAlignLocked = true;
			this._labelProduct.TextColorKey = "Text.Value";
			this._labelProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cpcProduct;
			this._labelProduct.TextUseParentText = true;
			this._labelProduct.UseMnemonic = false;
			this._labelProduct.Click += new System.EventHandler(this.imaViewer_Click);
			// 
			// _imageBoxError
			// 
			this._imageBoxError.DatabaseKey = "FormManageAlarms.FatalAlarmTabIcon";
			this._imageBoxError.Location = new System.Drawing.Point(9, 20);
			this._imageBoxError.Name = "_imageBoxError";
			this._imageBoxError.Size = new System.Drawing.Size(25, 25);
			this._imageBoxError.TabIndex = 3;
			this._imageBoxError.Visible = false;
			// 
			// _imageBoxExploded
			// 
			this._imageBoxExploded.DatabaseKey = "FormPreview.ExplodedViewerIcon";
			this._imageBoxExploded.Location = new System.Drawing.Point(174, 20);
			this._imageBoxExploded.Name = "_imageBoxExploded";
			this._imageBoxExploded.Size = new System.Drawing.Size(25, 25);
			this._imageBoxExploded.TabIndex = 4;
			this._imageBoxExploded.Visible = false;
			this._imageBoxExploded.Click += new System.EventHandler(this.explodedViewer_Click);
			// 
			// _imaViewer
			// 
			this._imaViewer.BackColor = System.Drawing.Color.SteelBlue;
			this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imaViewer.ForeColor = System.Drawing.Color.White;
			this._imaViewer.Location = new System.Drawing.Point(9, 20);
			((Velneto.RetailPlatform.Gui.WinForm.ImaViewer)this._imaViewer).Name = "imaViewer";
			this._imaViewer.Size = new System.Drawing.Size(190, 190);
			this._imaViewer.TabIndex = 5;
			this._imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
			// 
			// LabImageCell
			// 
			this.Controls.Add(this._imageBoxError);
			this.Controls.Add(this._imageBoxExploded);
			this.Controls.Add(this._labelRed);
			this.Controls.Add(this._labelGreen);
			this.Controls.Add(this._labelBlue);
			this.Controls.Add(this._labelDensity);
			this.Controls.Add(this._labelContrast);
			this.Controls.Add(this._labelIdentifier);
			this.Controls.Add(this._labelProduct);
			this.Controls.Add(this._imaViewer);
			this.Controls.Add(this._imageBoxBackground);
			this.Name = "LabImageCell";
			this.Size = new System.Drawing.Size(208, 236);
			this.ResumeLayout(false);
		}

		#endregion
		#region support methods

		/// <summary>
		/// The label of the cell's file name
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public TransparentLabel controlFileNameLabel
		{
			get { return this._labelIdentifier; }
		}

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
		/// Places the picture inside the cell
		/// </summary>
		public void SetImaViewerRegion(Point location, Size size)
		{
			_imaViewer.Location = location;
			_imaViewer.Size = size;
		}

		/// <summary>
		/// Clears the picture, so that no other image shows while the cell's picture is made
		/// </summary>
		public void ResetImaViewerImage()
		{
			_imaViewer.ClearImage();
		}

		/// <summary>
		/// The background keys of the four states of the cell
		/// </summary>
		public string SelectedAndAcceptedBackgroundDatabaseKey
		{
			get { return _selectAndAcceptBackgroundDBKey; }
			set { _selectAndAcceptBackgroundDBKey = value; StateChanged(); }
		}
		public string SelectedAndRejectedBackgroundDatabaseKey
		{
			get { return _selectAndRejectBackgroundDBKey; }
			set { _selectAndRejectBackgroundDBKey = value; StateChanged(); }
		}
		public string DeselectedAndRejectedBackgroundDatabaseKey
		{
			get { return _deselectAndRejectBackgroundDBKey; }
			set { _deselectAndRejectBackgroundDBKey = value; StateChanged(); }
		}
		public string DeselectedAndAcceptedBackgroundDatabaseKey
		{
			get { return _deselectAndAcceptBackgroundDBKey; }
			set { _deselectAndAcceptBackgroundDBKey = value; StateChanged(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Accepted
		{
			get { return _accepted; }
			set
			{
				if(_accepted != value)
				{
					_accepted = value;
					StateChanged();
				}
			}
		}

		/// <summary>
		/// The cell's index in the order's images (the panes number their cells by page)
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CellIndex
		{
			get { return _cellIndex; }
			set { _cellIndex = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PictureVisible
		{
			get { return _pictureVisible; }
			set
			{
				_pictureVisible = value;
				_imaViewer.Visible = _pictureVisible;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get { return _selected; }
			set
			{
				if(_selected != value)
				{
					_selected = value;
					StateChanged();
				}
			}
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
		public Image Picture
		{
			set { this._imaViewer.PreRenderedImageSource = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selectable
		{
			get { return this._selectable; }
			set { this._selectable = value; }
		}

		/// <summary>
		/// The file name of the image the cell shows
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextIdentifier
		{
			get { return this._labelIdentifier.Text; }
			set
			{
				try
				{
					this._labelIdentifier.Text = System.IO.Path.GetFileName(value);
				}
				catch(Exception)
				{
					this._labelIdentifier.Text = value;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextProduct
		{
			set { this._labelProduct.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextRed
		{
			set { this._labelRed.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextGreen
		{
			set { this._labelGreen.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextBlue
		{
			set { this._labelBlue.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextDensity
		{
			set { this._labelDensity.Text = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextContrast
		{
			set { this._labelContrast.Text = value; }
		}

		/// <summary>
		/// Shows or hides the color correction labels
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsCMYDVisible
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
		public bool IsProductVisible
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
		public void SetPrintFullImageOn(string productid)
		{
			_imaViewer.EnablePrintFullImage(productid);
		}
		public void SetPrintFullImageOff()
		{
			_imaViewer.DisablePrintFullImage();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowErrorIcon
		{
			get { return _imageBoxError.Visible; }
			set { _imageBoxError.Visible = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowExplodedViewerIcon
		{
			get { return _imageBoxExploded.Visible; }
			set { _imageBoxExploded.Visible = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelRed
		{
			get { return _labelRed; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelGreen
		{
			get { return _labelGreen; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelBlue
		{
			get { return _labelBlue; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelDensity
		{
			get { return _labelDensity; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelContrast
		{
			get { return _labelContrast; }
		}

		/// <summary>
		/// The control's name, also its text
		/// </summary>
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; this.Text = value; }
		}

		#endregion
		#region events

		public event EventHandler ImageCellTouched;
		public event EventHandler ExplodedViewerTouched;

		#endregion
		#region private methods

		/// <summary>
		/// Uses the state to set the background
		/// </summary>
		protected virtual void StateChanged()
		{
			if(_selected && _accepted)
				this._imageBoxBackground.DatabaseKey = _selectAndAcceptBackgroundDBKey;
			else if(_selected && !_accepted)
				this._imageBoxBackground.DatabaseKey = _selectAndRejectBackgroundDBKey;
			else if(!_selected && _accepted)
				this._imageBoxBackground.DatabaseKey = _deselectAndAcceptBackgroundDBKey;
			else
				this._imageBoxBackground.DatabaseKey = _deselectAndRejectBackgroundDBKey;

			//Update the background image of the labels
			this._labelIdentifier.RefreshBackground();
			this._labelProduct.RefreshBackground();
		}

		private void imaViewer_Click(object sender, System.EventArgs e)
		{
			if(!this.Selectable)
				return;
			if(this.ImageCellTouched != null)
				this.ImageCellTouched(this, EventArgs.Empty);
		}

		private void explodedViewer_Click(object sender, System.EventArgs e)
		{
			if(this.ExplodedViewerTouched != null)
				this.ExplodedViewerTouched(this, EventArgs.Empty);
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);

			//the background fills the cell
			this._imageBoxBackground.Size = this.Size;
		}

		#endregion
		#region ILabImageCell

		void ILabImageCell.Update()
		{
			base.Update();
		}

		bool ILabImageCell.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		#endregion
	}
}
