using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.SimplePassports
{
	/// <summary>
	/// A control for a cell of a catalog layout with an ima viewer, label, and a cell background that
	/// changes according to the state of the cell.
	/// </summary>
	public class SimpleImageCellXL : KioskUserControlBase, IAutomatedTestingSupport, ITopLevelKioskWindow
	{
		#region Member Variables

		private LoggingHelper _log = new LoggingHelper("SimpleImageCellXL");

		private BorderPanel _imageBoxBackground;
		private TransparentLabel _labelIdentifier;
		private ImaCropViewer _imaViewer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Key for scene image when cell selected and accepted
		/// </summary>
		private string _selectAndAcceptBackgroundDBKey = null;

		/// <summary>
		/// Key for scene image when cell selected and not accepted
		/// </summary>
		private string _selectAndRejectBackgroundDBKey = null;

		/// <summary>
		/// Key for scene image when cell not selected but accepted
		/// </summary>
		private string _deselectAndAcceptBackgroundDBKey = null;

		/// <summary>
		/// Key for scene image when cell not selected and not accepted
		/// </summary>
		private string _deselectAndRejectBackgroundDBKey = null;

		/// <summary>
		/// Whether or not the picture in the image cell should be shown
		/// </summary>
		private bool _pictureVisible = true;

		/// <summary>
		/// Whether or not the user has rejected this picture
		/// </summary>
		private bool _accepted = false;

		/// <summary>
		/// Whether or not the picture in the image cell has been selected by the user
		/// </summary>
		private bool _selected = false;

		/// <summary>
		/// Index of the image cell, used to see which image was selected by the user
		/// </summary>
		private int _cellIndex;

		/// <summary>
		/// Whether the image cell can be selected
		/// </summary>
		private bool _selectable = true;

		/// <summary>
		/// Control for displaying an error indication for a bad image
		/// </summary>
		private ImageBox imgErrorIcon;

		/// <summary>
		/// Display the product quantity
		/// </summary>
		private TransparentLabel lblProductQuantity;

		#endregion Member Variables

		#region Constructors and Destructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public SimpleImageCellXL()
		{
			//Call designer crap, keep here.
			InitializeComponent();

			//Make the viewer not show the cropbox and prevent the user from moving it
			_imaViewer.ShowCropBox = false;
			_imaViewer.AllowCropBoxMovement = false;
			_imaViewer.CropLineColor = System.Drawing.Color.White;
			_imaViewer.CropLineWidth = 1;

			//Set up link between the underlying image of the viewer and the label
			_imaViewer.ImageChanged += _labelIdentifier.UnderlyingImageChangedHandler;
			_imageBoxBackground.ImageChanged += _labelIdentifier.UnderlyingImageChangedHandler;
		}

		/// <summary>
		/// Cleanup any resources being used (Required by Windows.Forms Class Composition Designer)
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				//Disconnect event handlers
				_imaViewer.ImageChanged -= _labelIdentifier.UnderlyingImageChangedHandler;
				_imageBoxBackground.ImageChanged -= _labelIdentifier.UnderlyingImageChangedHandler;
				_imageBoxBackground.Click -= new EventHandler(imaViewer_Click);
				_labelIdentifier.Click -= new EventHandler(imaViewer_Click);
				_imaViewer.Click -= new EventHandler(imaViewer_Click);

				//Dispose of the control's children
				foreach (Control control in Controls)
					if (control != null)
						control.Dispose();

				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion Constructors and Destructors

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this._labelIdentifier = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.imgErrorIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblProductQuantity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // _imageBoxBackground
            // 
            this._imageBoxBackground.DatabaseKey = "SimpleImageCell.imageCellMed";
            this._imageBoxBackground.Location = new System.Drawing.Point(0, 0);
            this._imageBoxBackground.Name = "_imageBoxBackground";
            this._imageBoxBackground.Size = new System.Drawing.Size(253, 308);
            this._imageBoxBackground.TabIndex = 0;
            this._imageBoxBackground.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // _labelIdentifier
            // 
            this._labelIdentifier.DatabaseKey = null;
            this._labelIdentifier.Font = new System.Drawing.Font("Arial", 8F);
            this._labelIdentifier.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleMode_Common_normalText;
            this._labelIdentifier.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this._labelIdentifier.IdentifierForControl = null;
            this._labelIdentifier.Location = new System.Drawing.Point(7, 6);
            this._labelIdentifier.Name = "_labelIdentifier";
            this._labelIdentifier.Size = new System.Drawing.Size(170, 15);
            this._labelIdentifier.StaticContentControl = true;
            this._labelIdentifier.TabIndex = 9;
            this._labelIdentifier.Text = "transparentLabel1isjusttoolongtodisplayornot????!";
            this._labelIdentifier.TextAlignLocked = true;
            this._labelIdentifier.TextColorKey = "Text.SimpleHeaders";
            this._labelIdentifier.TextDatabaseKey = null;
            this._labelIdentifier.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleMode_Common_normalText;
            this._labelIdentifier.TextMargin = 0;
            this._labelIdentifier.TextOpacity = 255;
            this._labelIdentifier.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this._labelIdentifier.TextUseParentText = true;
            this._labelIdentifier.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            this._labelIdentifier.UseMnemonic = false;
            this._labelIdentifier.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // _imaViewer
            // 
            this._imaViewer.AllowCropBoxMovement = true;
            this._imaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this._imaViewer.CropHeight = 1D;
            this._imaViewer.CropLineColor = System.Drawing.Color.Red;
            this._imaViewer.CropLineWidth = 3;
            this._imaViewer.CropMaxHeight = 1D;
            this._imaViewer.CropMaxWidth = 1D;
            this._imaViewer.CropMinHeight = 0D;
            this._imaViewer.CropMinWidth = 0D;
            this._imaViewer.CropWidth = 1D;
            this._imaViewer.CropX = 0D;
            this._imaViewer.CropY = 0D;
            this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._imaViewer.ForeColor = System.Drawing.Color.White;
            this._imaViewer.Location = new System.Drawing.Point(30, 57);
            this._imaViewer.MaintainAspectRatio = true;
            this._imaViewer.Name = "_imaViewer";
            this._imaViewer.ProcessMouseClicks = true;
            this._imaViewer.ShadeAlpha = 150;
            this._imaViewer.ShadeColor = System.Drawing.Color.Gray;
            this._imaViewer.ShowCropBox = true;
            this._imaViewer.Size = new System.Drawing.Size(191, 191);
            this._imaViewer.TabIndex = 11;
            this._imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // imgErrorIcon
            // 
            this.imgErrorIcon.DatabaseKey = "FormManageAlarms.FatalAlarmTabIcon";
            this.imgErrorIcon.IdentifierForControl = "FormManageAlarms.FatalAlarmTabIcon";
            this.imgErrorIcon.Location = new System.Drawing.Point(9, 20);
            this.imgErrorIcon.Name = "imgErrorIcon";
            this.imgErrorIcon.Size = new System.Drawing.Size(25, 25);
            this.imgErrorIcon.StaticContentControl = false;
            this.imgErrorIcon.TabIndex = 24;
            this.imgErrorIcon.Visible = false;
            // 
            // lblProductQuantity
            // 
            this.lblProductQuantity.DatabaseKey = null;
            this.lblProductQuantity.Font = new System.Drawing.Font("Arial", 10F);
            this.lblProductQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleMode_Common_smallText;
            this.lblProductQuantity.ForeColor = System.Drawing.Color.White;
            this.lblProductQuantity.IdentifierForControl = null;
            this.lblProductQuantity.Location = new System.Drawing.Point(238, 293);
            this.lblProductQuantity.Name = "lblProductQuantity";
            this.lblProductQuantity.Size = new System.Drawing.Size(15, 15);
            this.lblProductQuantity.StaticContentControl = true;
            this.lblProductQuantity.TabIndex = 25;
            this.lblProductQuantity.Text = "xx";
            this.lblProductQuantity.TextAlignLocked = false;
            this.lblProductQuantity.TextColorKey = "Text.SimpleHeaders";
            this.lblProductQuantity.TextDatabaseKey = null;
            this.lblProductQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleMode_Common_smallText;
            this.lblProductQuantity.TextMargin = 0;
            this.lblProductQuantity.TextOpacity = 255;
            this.lblProductQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProductQuantity.TextUseParentText = true;
            this.lblProductQuantity.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SimpleImageCellXL
            // 
            this.Controls.Add(this.lblProductQuantity);
            this.Controls.Add(this.imgErrorIcon);
            this.Controls.Add(this._imaViewer);
            this.Controls.Add(this._labelIdentifier);
            this.Controls.Add(this._imageBoxBackground);
            this.Name = "SimpleImageCellXL";
            this.Size = new System.Drawing.Size(253, 308);
            this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Allows read/write to the image cell's label
		/// </summary>
		public TransparentLabel controlFileNameLabel
		{
			get { return _labelIdentifier; }
		}

		/// <summary>
		/// Allows visibility of icon to be shown in the top left corner indicating the image is unacceptable.
		/// </summary>
		public bool ShowErrorIcon
		{
			get { return imgErrorIcon.Visible; }
			set { imgErrorIcon.Visible = value; }
		}

		/// <summary>
		/// Allows the location and size of the imaviewer to be set.
		/// </summary>
		/// <param name="location"></param>
		/// <param name="size"></param>
		public void SetImaViewerRegion(Point location, Size size)
		{
			_imaViewer.Location = location;
			_imaViewer.Size = size;
		}

		/// <summary>
		/// Resets the image in the image cell's imageviewer
		/// </summary>
		public void ResetImaViewerImage()
		{
			_imaViewer.ClearImage();
		}

		/// <summary>
		/// Allows the setting of the crop
		/// </summary>
		public Velneto.DPS.Preview2.DoubleRect SetCropROI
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

		/// <summary>
		/// Enable print full image.
		/// </summary>
		public void SetPrintFullImageOn(string productid)
		{
			this._imaViewer.EnablePrintFullImage(productid);
		}

		/// <summary>
		/// Disable print full image.
		/// </summary>
		public void SetPrintFullImageOff()
		{
			this._imaViewer.DisablePrintFullImage();
		}

		/// <summary>
		/// Gets or sets the bitmap key of the background that the image cell uses when (Selected AND Accepted)
		/// </summary>
		public string SelectedAndAcceptedBackgroundDatabaseKey
		{
			get { return _selectAndAcceptBackgroundDBKey; }
			set
			{
				_selectAndAcceptBackgroundDBKey = value;
				if (_selected && _accepted) StateChanged(true);
				else StateChanged(false);
			}
		}

		/// <summary>
		/// Gets or sets the bitmap key of the background that the image cell uses when (Selected AND Rejected)
		/// </summary>
		public string SelectedAndRejectedBackgroundDatabaseKey
		{
			get { return _selectAndRejectBackgroundDBKey; }
			set
			{
				_selectAndRejectBackgroundDBKey = value;
				if (_selected && !_accepted) StateChanged(true);
				else StateChanged(false);
			}
		}

		/// <summary>
		/// Gets or sets the bitmap key of the background that the image cell uses when (Deselected AND Rejected)
		/// </summary>
		public string DeselectedAndRejectedBackgroundDatabaseKey
		{
			get { return _deselectAndRejectBackgroundDBKey; }
			set
			{
				_deselectAndRejectBackgroundDBKey = value;
				if (!_selected && !_accepted) StateChanged(true);
				else StateChanged(false);
			}
		}

		/// <summary>
		/// Gets or sets the bitmap key of the background that the image cell uses when (Deselected AND Accepted)
		/// </summary>
		public string DeselectedAndAcceptedBackgroundDatabaseKey
		{
			get { return _deselectAndAcceptBackgroundDBKey; }
			set
			{
				_deselectAndAcceptBackgroundDBKey = value;
				if (!_selected && _accepted) StateChanged(true);
				else StateChanged(false);
			}
		}

		/// <summary>
		/// Gets or sets whether this picture has been accepted by the user
		/// </summary>
		public bool Accepted
		{
			get { return _accepted; }
			set
			{
				if (value == _accepted) return;

				_accepted = value;
				StateChanged();
			}
		}

		/// <summary>
		/// Gets or sets the index of the image cell
		/// </summary>
		public int CellIndex
		{
			get { return _cellIndex; }
			set { _cellIndex = value; }
		}

		/// <summary>
		/// Gets or sets whether or not the image should be visible
		/// </summary>
		public bool PictureVisible
		{
			get { return _pictureVisible; }
			set
			{
				_pictureVisible = value;
				_imaViewer.Visible = _pictureVisible;
			}
		}

		/// <summary>
		/// Gets or sets whether or not this scene has been selected by the user
		/// </summary>
		public bool Selected
		{
			get	{ return _selected; }
			set
			{
				if (value == _selected) return;

				_selected = value;
				StateChanged();
			}
		}

		/// <summary>
		/// Gets or sets whether or not the cropping rectangle of the internal image viewer is shown
		/// </summary>
		public bool IsCropVisible
		{
			get { return _imaViewer.ShowCropBox; }
			set { _imaViewer.ShowCropBox = value; }
		}

		/// <summary>
		/// Sets the bitmap shown in the image cell's internal viewer
		/// </summary>
		public Image Picture
		{
			set { _imaViewer.PreRenderedImageSource = value; }
		}

		/// <summary>
		/// Gets or sets whether the cell can be selected.
		/// </summary>
		public bool Selectable
		{
			get { return _selectable; }
			set { _selectable = value; }
		}

		/// <summary>
		/// Gets or sets the text shown below the image
		/// </summary>
		public string TextIdentifier
		{
			set
			{
				try
				{
					//just want the file name
					_labelIdentifier.Text = Path.GetFileName(value);
				}
				catch (Exception)
				{
					_labelIdentifier.Text = value;	//just use it as is
				}
			}
		}

		/// <summary>
		/// Sets the quantity of product at the given index
		/// </summary>
		public string ProductQuantity
		{
			set { lblProductQuantity.Text = value; }
		}

		/// <summary>
		/// Gets or sets the name of the control; setting it also sets the control's text.
		/// </summary>
		public new string Name
		{
			get { return base.Name; }
			set
			{
				base.Name = value;
				Text = value;
			}
		}
		#endregion Properties

		#region Events

		/// <summary>
		/// An event which indicates that the image cell was touched and potentially selected.
		/// </summary>
		public event EventHandler ImageCellTouched;

		#endregion Events

		#region Methods

		/// <summary>
		/// Extracts the bitmap of the specified database key from the media support.
		/// </summary>
		/// <param name="support">The media support containing bitmaps</param>
		/// <param name="dbKey">The database key of the bitmap to retrieve</param>
		/// <returns>The specified bitmap</returns>
		private Bitmap GetBitmapImage(IMediaSupport support, string dbKey)
		{
			// if the dbKey is null, return null
			if (dbKey == null) return null;

			return support.GetBitmap(dbKey);
		}

		/// <summary>
		/// Raises the image cell selected event if the image cell is selectable.
		/// </summary>
		private void RaiseImageCellTouched()
		{
			if (!Selectable) return;

			if (ImageCellTouched != null)
                ImageCellTouched(this, null);
		}
		/// <summary>
		/// Changes the background of the image cell according to its Selected and Active
		/// states.
		/// </summary>
		protected virtual void StateChanged()
		{
			StateChanged(true);
		}

		/// <summary>
		/// Changes the background of the image cell according to its Selected and Active
		/// states with the option of redrawing
		/// </summary>
		protected virtual void StateChanged(bool redraw)
		{
			//Check the selected values and set the background appropriately
			if (_selected && _accepted) _imageBoxBackground.DatabaseKey = _selectAndAcceptBackgroundDBKey;
			else if (_selected && !_accepted) _imageBoxBackground.DatabaseKey = _selectAndRejectBackgroundDBKey;
			else if (!_selected && _accepted) _imageBoxBackground.DatabaseKey = _deselectAndAcceptBackgroundDBKey;
			else if (!_selected && !_accepted) _imageBoxBackground.DatabaseKey = _deselectAndRejectBackgroundDBKey;
			else
				throw new Exception(string.Format("StateChanged --> The cell background could not be set, the cell has an unknown state.   Selected: {0}.   Accepted: {1}   ", _selected, _accepted));

			//Cause the control to repaint the label with the appropriate background.
			if (redraw)
			{
				_labelIdentifier.RefreshBackground();
				lblProductQuantity.RefreshBackground();
				Update();
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Relay the mouse click on the imaviewer (the child control) as a click on the image cell (this control)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imaViewer_Click(object sender, EventArgs e)
		{
			//Let the interested parties know as well.
			RaiseImageCellTouched();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			try
			{
				base.OnSizeChanged(e);

				// Force the contained controls to adjust their sizes as well.
				_imageBoxBackground.Size = Size;
				_labelIdentifier.Width = Size.Width - 35;
				lblProductQuantity.Location = new Point(Size.Width - lblProductQuantity.Width - 5, Size.Height - lblProductQuantity.Height);
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while resizing the control. {0}", ex.ToString());
			}
		}

		#endregion

		#region IAutomatedTestingSupport Members

		/// <summary>
		/// Allows for automated testing to identify the control.  In general, the identifier is set equal
		/// to the name of the control.
		/// </summary>
		public string IdentifierForControl
		{
			get
			{
				return Text;	//may not be name
			}
			set
			{
				Text = value;
			}
		}

		/// <summary>
		/// A marker which indicates that a control does not change state based on user input. When this value is
		/// set to true, the control will not be auto-captured for a screen capture.
		/// </summary>
		public bool StaticContentControl
		{
			get
			{
				return false;
			}
			set
			{
				return;
			}
		}

		#endregion
	}
}
