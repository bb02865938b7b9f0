using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.DPS.Preview2
{
	/// <summary>
	/// Image cell showing a large image on a background that reflects its selection and acceptance state
	/// </summary>
	public class LargeImageSetImageCell : KioskUserControlBase, ILabImageCell, IAutomatedTestingSupport
	{
		#region private Components

		private ImageBox _imageBoxBackground;
		private TransparentLabel _labelIdentifier;
		private ImaCropViewer _imaViewer;
		private System.ComponentModel.Container components = null;

		#endregion
		#region private vars

		private bool _pictureVisible = true;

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

		public LargeImageSetImageCell()
		{
			InitializeComponent();

			//the crop box is neither shown nor movable in this cell
			_imaViewer.ShowCropBox = false;
			_imaViewer.AllowCropBoxMovement = false;

			//let the label follow changes of the underlying images
			((ImaViewer)this._imaViewer).ImageChanged += this._labelIdentifier.UnderlyingImageChangedHandler;
			this._imageBoxBackground.ImageChanged += this._labelIdentifier.UnderlyingImageChangedHandler;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._labelIdentifier = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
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
			this._imageBoxBackground.DoubleClick += new System.EventHandler(this.imaViewer_Click);
			// 
			// _labelIdentifier
			// 
			this._labelIdentifier.DatabaseKey = null;
			this._labelIdentifier.Font = new System.Drawing.Font("Arial", 8F);
			this._labelIdentifier.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
			this._labelIdentifier.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this._labelIdentifier.Location = new System.Drawing.Point(7, 6);
			this._labelIdentifier.Name = "_labelIdentifier";
			this._labelIdentifier.Size = new System.Drawing.Size(190, 15);
			this._labelIdentifier.TabIndex = 9;
			this._labelIdentifier.Text = "transparentLabel1isjusttoolongtodisplayornot????!";
			this._labelIdentifier.TextAlignLocked = true;
			this._labelIdentifier.TextColorKey = "Text.Value";
			this._labelIdentifier.TextDatabaseKey = null;
			this._labelIdentifier.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Value;
			this._labelIdentifier.TextMargin = 0;
			this._labelIdentifier.TextOpacity = 255;
			this._labelIdentifier.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
			this._labelIdentifier.TextUseParentText = true;
			this._labelIdentifier.Trimming = System.Drawing.StringTrimming.EllipsisPath;
			this._labelIdentifier.UseMnemonic = false;
			this._labelIdentifier.Click += new System.EventHandler(this.imaViewer_Click);
			this._labelIdentifier.DoubleClick += new System.EventHandler(this.imaViewer_Click);
			// 
			// _imaViewer
			// 
			this._imaViewer.BackColor = System.Drawing.Color.SteelBlue;
			this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._imaViewer.ForeColor = System.Drawing.Color.White;
			this._imaViewer.Location = new System.Drawing.Point(9, 20);
			((Velneto.RetailPlatform.Gui.WinForm.ImaViewer)this._imaViewer).Name = "imaViewer";
			this._imaViewer.Size = new System.Drawing.Size(190, 190);
			this._imaViewer.TabIndex = 11;
			this._imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
			this._imaViewer.DoubleClick += new System.EventHandler(this.imaViewer_Click);
			// 
			// LabImageCell
			// 
			this.Controls.Add(this._labelIdentifier);
			this.Controls.Add(this._imaViewer);
			this.Controls.Add(this._imageBoxBackground);
			this.Name = "LabImageCell";
			this.Size = new System.Drawing.Size(208, 236);
			this.Controls.SetChildIndex(this._imaViewer, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		#region support methods

		/// <summary>
		/// Provides access to the _labelIdentifier
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public TransparentLabel controlFileNameLabel 
		{
			get { return this._labelIdentifier;}
		}

		/// <summary>
		/// Sets the viewer properties
		/// </summary>
		public void SetImaViewerRegion(Point location, Size size)
		{            
			_imaViewer.Location = location;
			_imaViewer.Size = size;
		}
		/// <summary>
		/// Resets the ImaViewer control.
		/// </summary>
		public void ResetImaViewerImage()
		{
			_imaViewer.ClearImage();
		}

		/// <summary>
		/// Sets the database keys
		/// </summary>
		public string SelectedAndAcceptedBackgroundDatabaseKey
		{
			get{return _selectAndAcceptBackgroundDBKey;}
			set
			{
				_selectAndAcceptBackgroundDBKey = value;
				StateChanged();
			}
		}
		public string SelectedAndRejectedBackgroundDatabaseKey
		{
			get{return _selectAndRejectBackgroundDBKey;}
			set
			{
				_selectAndRejectBackgroundDBKey = value;
				StateChanged();
			}
		}
		public string DeselectedAndRejectedBackgroundDatabaseKey
		{
			get{return _deselectAndRejectBackgroundDBKey;}
			set
			{
				_deselectAndRejectBackgroundDBKey = value;
				StateChanged();
			}
		}
		public string DeselectedAndAcceptedBackgroundDatabaseKey
		{
			get{return _deselectAndAcceptBackgroundDBKey;}
			set
			{
				_deselectAndAcceptBackgroundDBKey = value;
				StateChanged();
			}
		}

		/// <summary>
		/// Sets/gets the images accepted state
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Accepted
		{
			get{ return _accepted;}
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
		/// Sets/gets this cells index with in a collection
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CellIndex
		{
			get{return _cellIndex;}
			set
			{
				_cellIndex = value;
			}
		}

		/// <summary>
		/// Sets/gets if the picture is visible
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PictureVisible
		{
			get{ return _pictureVisible;}
			set 
			{
				_pictureVisible = value;
				_imaViewer.Visible = _pictureVisible;
			}
		}

		/// <summary>
		/// Sets/gets if this cell is selected
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get{return _selected;}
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
		/// Sets the image directly
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image Picture
		{
			set{this._imaViewer.PreRenderedImageSource = value;}
		}

		/// <summary>
		/// Determines if this image cell can be selected or not
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selectable
		{
			get{ return this._selectable;}
			set{ this._selectable = value;}
		}

		/// <summary>
		/// Get/set the filename of the asset this cell represents
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextIdentifier
		{
			get{return this._labelIdentifier.Text;}
			set 
			{
				//Grab the just the filename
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
		#endregion
		#region events

		public event EventHandler ImageCellTouched;
		public event EventHandler ExplodedViewerTouched; 

		#endregion event
		#region interface

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextProduct
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextRed
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextGreen
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextBlue
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextDensity
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextContrast
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PleaseWaitVisible
		{
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsCMYDVisible
		{
			set{}
			get{return false;}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsProductVisible
		{
			set{}
			get{return false;}
		}

		public void SetPrintFullImageOn(string productid)
		{

		}
		public void SetPrintFullImageOff()
		{

		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowErrorIcon
		{
			get{return false;}
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowExplodedViewerIcon
		{
			get{return false;}
			set{}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelRed
		{
			get{return null;}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelGreen
		{
			get{return null;}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelBlue
		{
			get{return null;}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelDensity
		{
			get{return null;}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Label LabelContrast
		{
			get{return null;}
		}

		/// <summary>
		/// A property to allow easy access to the `member name` of the control instead of the cryptic fully qualified member name
		/// </summary>
		public string Name
		{
			get{return base.Name;}
			set {base.Name = value; this.Text = value;}
		}

		#endregion interface
		#region private methods

		/// <summary>
		/// Determines if all the images are the same size or not.
		/// </summary>
		/// <returns>true if the images are all the same size, otherwise false.</returns>
		private bool AreBackgroundsTheSameSize()
		{

			IMediaSupport mediaSupport = MediaSupport.Instance;

			Bitmap acceptSelected = GetBitmapImage(mediaSupport, _selectAndAcceptBackgroundDBKey);
			Bitmap rejectSelected = GetBitmapImage(mediaSupport, _selectAndRejectBackgroundDBKey);
			Bitmap acceptUnselected = GetBitmapImage(mediaSupport, _deselectAndAcceptBackgroundDBKey);
			Bitmap rejectUnselected = GetBitmapImage(mediaSupport, _deselectAndRejectBackgroundDBKey);


			if( acceptSelected == null || rejectSelected == null || acceptUnselected == null || rejectUnselected == null)
				return false;

			if( acceptSelected.Size == rejectSelected.Size && acceptSelected.Size == acceptUnselected.Size && acceptSelected.Size == rejectUnselected.Size )
				return true;
			else
				return false;
		}
		/// <summary>
		/// Simple helper method that returns the bitmap image from support using the db key.... &amp; checks for nulls - returns null if there is a null value found
		/// </summary>
		/// <param name="support">The media support to ask for the bitmap</param>
		/// <param name="dbKey">The db key to use to request the bitmap</param>
		/// <returns>The bitmap request if found - else null</returns>
		private Bitmap GetBitmapImage(IMediaSupport support, string dbKey)
		{
			if(dbKey == null)
				return null;

			return support.GetBitmap(dbKey);
		}
		#endregion private methods
		#region event firing methods

		/// <summary>
		/// Raises the ImageCellTouched event
		/// </summary>
		private void RaiseImageCellTouched()
		{
			if(!this.Selectable)
				return;
			if(this.ImageCellTouched != null)
				this.ImageCellTouched(this, null);
		}

		#endregion
		#region overridden updateState method

		/// <summary>
		/// Uses the state to set the background
		/// </summary>
		protected virtual void StateChanged()
		{
			if(_selected && _accepted)
			{
				//The image has been selected and accepted - use the corresponding background
				this._imageBoxBackground.DatabaseKey = _selectAndAcceptBackgroundDBKey;
			}
			else if(_selected && !_accepted)
			{
				//The image has been selected in the reject state, use the proper background
				this._imageBoxBackground.DatabaseKey = this._selectAndRejectBackgroundDBKey;
			}
			else if(!_selected && _accepted)
			{
				//The image is both not selected and accepted, use the corresponding background
				this._imageBoxBackground.DatabaseKey = this._deselectAndAcceptBackgroundDBKey;
			}
			else if(!_selected && !_accepted)
			{
				//The image is neither selected nor accepted, use the corresponding background			
				this._imageBoxBackground.DatabaseKey = this._deselectAndRejectBackgroundDBKey;
			}
			else
				throw new Exception(string.Format("StateChanged --> The cell background could not be set, the cell has an unknown state.   Selected: {0}.   Accepted: {1}   ", _selected, _accepted));

			//Update the background image of the control
			this._labelIdentifier.RefreshBackground();
		}

		/// <summary>
		/// Makes sure the db keys are correct.
		/// </summary>
		private bool AllBackgroundsSet()
		{
			if(this._deselectAndAcceptBackgroundDBKey!=null &&
				this._deselectAndRejectBackgroundDBKey!=null &&
				this._selectAndAcceptBackgroundDBKey!=null &&
				this._selectAndRejectBackgroundDBKey!=null)
				return true;
			else
				return false;
		}


		#endregion
		#region event handlers

		/// <summary>
		/// Handler for the click handler that was subscribed to the imaViewer
		/// </summary>
		private void imaViewer_Click(object sender, System.EventArgs e)
		{
			RaiseImageCellTouched();
		}

		private void _transparentLabelPleaseWait_Click(object sender, System.EventArgs e)
		{
			RaiseImageCellTouched();
		}
		#endregion event handlers
		#region overridden events
		protected override void OnSizeChanged(System.EventArgs e)
		{
			//Call base class first
			base.OnSizeChanged(e);

			//Size the image box to be the same size as the user control...
			this._imageBoxBackground.Size = this.Size;
		}

		#endregion overridden events
		#region IAutomatedSupport Interface
		/// <summary>
		/// Identifies the control by its text
		/// </summary>
		public string IdentifierForControl
		{
			get { return this.Text; }
			set { this.Text = value; }
		}
	
		/// <summary>
		/// This is not supported in this control.
		/// </summary>
		public bool StaticContentControl
		{
			get { return false; }
			set{;}
		}
		#endregion IAutomatedTestingSupport Interface
		#region ilabimagecell interface
		void ILabImageCell.Update()
		{
			base.Update();
		}

		bool ILabImageCell.Visible
		{
			get{return base.Visible;}
			set{base.Visible = value;}
		}
		#endregion
	}
}
