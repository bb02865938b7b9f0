/*
 * A user control that shows part of a pre-rendered image, taking the crop rectangle as fractions
 * of the image from an ImaCropViewer, and lets the user pan that part with the mouse. Dragging
 * adds the mouse movement, scaled to the crop size, to the viewer's CropXNoRedraw and CropY. A
 * short click instead shifts the crop toward the clicked point. Drawing happens on Paint, on the
 * viewer's ImageChanged event, and when the image or viewer is set. An optional cross-hair bitmap,
 * fetched by key from MediaSupport, is stretched over the whole control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Summary description for FinePanViewer.
	/// </summary>
	public class FinePanViewer : System.Windows.Forms.UserControl
	{
		//--------------------------------------------------------------
		#region Private Members

		/// <summary>
		/// Pre-rendered image source to be cropped (possibly null)
		/// </summary>
		private System.Drawing.Image _image = null;

		/// <summary>
		/// Manages the panning operations
		/// </summary>
		private ImaCropViewer _cropviewer = null;

		/// <summary>
		/// Gesture state: set in OnMouseDown, updated in OnMouseMove and read by OnMouseUp through
		/// TreatAsTouch.
		/// </summary>
		private bool _mouseButtonDown = false;
		private bool _mouseMoved = false;
		private System.Drawing.Point _lastMousePos = new System.Drawing.Point(0,0);
		private System.Drawing.Point _mouseDownPos = new System.Drawing.Point(0,0);
		private DateTime _mouseDownTimeStamp;
		/// <summary>
		/// Cached cross-hair bitmap; null means not yet loaded, and changing the key clears it.
		/// </summary>
		private System.Drawing.Image _crossHairImage = null;
		private string _crossHairDBKey = "";

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		#endregion 

		//--------------------------------------------------------------
		#region Construction and termination

		/// <summary>
		/// Class constructor
		/// </summary>
		public FinePanViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Releases the resources used by the control
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unhooks ImageChanged so the crop viewer no longer calls ReDraw on this disposed
				// control.
				if( _cropviewer != null )
					_cropviewer.ImageChanged -= new EventHandler( _cropviewer_ImageChanged );

				_cropviewer = null;

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion 

		//--------------------------------------------------------------
		#region Public Properties

		/// <summary>
		/// Image source to be cropped.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Image PreRenderedImageSource
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;

				// Without a viewer nothing is drawn here; the next Paint picks up the new image.
				if( _cropviewer != null )
					ReDraw();

			}
		}

		/// <summary>
		/// Source of cropping and rotating information.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 CLSCompliant(false)]
		public ImaCropViewer ImaCropViewer
		{
			get
			{
				return _cropviewer;
			}
			set
			{
				// Detaches from the previous viewer first so its ImageChanged events stop
				// redrawing this control.
				if( _cropviewer != null )
					_cropviewer.ImageChanged -= new EventHandler(_cropviewer_ImageChanged);

				_cropviewer = value;

				if( _cropviewer != null )
				{
					_cropviewer.ImageChanged += new EventHandler(_cropviewer_ImageChanged);
					ReDraw();
				}
			}
		}

		/// <summary>
		/// Database key for image used as cross-hair
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public string CrossHairDatabaseKey
		{
			get
			{
				return _crossHairDBKey;
			}
			set 
			{ 
				_crossHairDBKey = value;
				// Clearing the cache makes the next draw load the bitmap for the new key;
				// Invalidate is skipped while hidden.
				_crossHairImage = null;

				if( Visible )
					Invalidate();
			}
		}

		#endregion Public Properties

		//--------------------------------------------------------------
		#region Private and Protected Members

		private void InitializeComponent()
		{
			this.Name = "FinePanViewer";
			this.Size = new System.Drawing.Size(320, 200);
			this.CrossHairDatabaseKey = "";
		}

		/// <summary>
		/// ReDraw always covers the full client area, with the image or with BackColor, so the
		/// default erase is not needed.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Don't do anything, do it manually.
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			ReDraw( e.Graphics );
		}


		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown( e );

			// Resetting MouseMoved on each press means a move seen before the press doesn't count
			// against a touch.
			MouseMoved = false;
			MouseButtonDown = true;
			_mouseDownTimeStamp = DateTime.Now;
			_lastMousePos = new Point( e.X, e.Y );
			_mouseDownPos = _lastMousePos;
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove( e );

			// Pans only while the button is held; MouseMoved is set even for moves without a
			// button.
			if( this.MouseButtonDown )
				DragToMousePosition( e );

			MouseMoved = true;
			_lastMousePos = new Point( e.X, e.Y );
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp( e );

			this.MouseButtonDown = false;

			if( TreatAsTouch( e ) )
			{
				CenterOnMousePosition( e );
			}
		}

		/// <summary>
		/// A release is a touch if no move came after the press, or if it is within 5 px of the
		/// press on both axes and at most 250 ms later. Example: press (100,100), release (103,104)
		/// after 200 ms is a touch; after 300 ms it is not.
		/// </summary>
		private bool TreatAsTouch( System.Windows.Forms.MouseEventArgs e )
		{
			DateTime mouseUpTimeStamp = System.DateTime.Now;

			if( !MouseMoved )
				return true;

			if( System.Math.Abs( e.X - _mouseDownPos.X ) > 5 ||
				System.Math.Abs( e.Y - _mouseDownPos.Y ) > 5	)
			{
				return false;
			}

			long down2upTime = (long) (mouseUpTimeStamp - _mouseDownTimeStamp).TotalMilliseconds;

			if( down2upTime > 250 )
				return false;

			return true;
		}

		private bool MouseButtonDown
		{
			get
			{
				return _mouseButtonDown;
			}
			set
			{
				_mouseButtonDown = value;
			}
		}

		private bool MouseMoved
		{
			get
			{
				return _mouseMoved;
			}
			set
			{
				_mouseMoved = value;
			}
		}

		private void ReDraw( System.Drawing.Graphics g )
		{
			// The crop fractions are scaled to image pixels. Example: CropX 0.25, CropWidth 0.5 on
			// an 800 px image gives source x 200, width 400, stretched to the control's width.
			Rectangle destRect = new Rectangle( 0, 0, this.Width, this.Height );

			if( _cropviewer == null || _image == null )
			{
				Brush brush = new SolidBrush( BackColor );

				g.FillRectangle( brush, destRect );

				brush.Dispose();
				return;
			}

			Rectangle srcRect = new Rectangle(
				(int) (_cropviewer.CropX * _image.Width),
				(int) (_cropviewer.CropY * _image.Height),
				(int) (_cropviewer.CropWidth * _image.Width),
				(int) (_cropviewer.CropHeight * _image.Height)
				);

			g.DrawImage( _image, destRect, srcRect, GraphicsUnit.Pixel );

			//
			// Draw the cross-hair
			//
			LoadCrossHairImage();
			// The cross-hair is drawn last, over the image, scaled to the whole control.
			if( _crossHairImage != null )
			{
				Rectangle crossHairRect
					= new Rectangle( 0, 0, this.Width, this.Height );

				g.DrawImage( _crossHairImage, crossHairRect );
			}
		}

		private void ReDraw()
		{
			// Used for drawing outside a Paint event.
			Graphics g = this.CreateGraphics();

			ReDraw( g );

			g.Dispose();
		}

		private void _cropviewer_ImageChanged(object sender, EventArgs e)
		{
			ReDraw();
		}

		private void CenterOnMousePosition( System.Windows.Forms.MouseEventArgs e )
		{
			if( _cropviewer == null )
				return;

			double cropW = _cropviewer.CropWidth;
			double cropH = _cropviewer.CropHeight;

			int middleX = this.Width / 2;
			int middleY = this.Height / 2;

			// deltaX is the click's offset from the control's center. Example: width 320, click at
			// x 240 gives deltaX 80 and screenDeltaX 0.25.
			int deltaX = -(middleX - e.X);
			int deltaY = -(middleY - e.Y);

			double screenDeltaX = (double) deltaX / (double) this.Width;
			double screenDeltaY = (double) deltaY / (double) this.Height;

			// The three steps below add 3, 2 and 1 sixths, so the total shift is cropW times
			// screenDeltaX. With cropW 0.5 and screenDeltaX 0.25, CropX grows by 0.125.
			double cropDeltaX = cropW * screenDeltaX / 6;
			double cropDeltaY = cropH * screenDeltaY / 6;

			_cropviewer.CropXNoRedraw += cropDeltaX * 3;
			_cropviewer.CropY += cropDeltaY * 3;

			_cropviewer.CropXNoRedraw += cropDeltaX * 2;
			_cropviewer.CropY += cropDeltaY * 2;

			_cropviewer.CropXNoRedraw += cropDeltaX;
			_cropviewer.CropY += cropDeltaY;
		}

		private void DragToMousePosition( System.Windows.Forms.MouseEventArgs e )
		{
			if( _cropviewer == null )
				return;

			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
				0, 0, // Location
				Width, Height // Size
				);

			// Moves outside the control are ignored, but OnMouseMove still updates _lastMousePos,
			// so the next move inside measures from the latest point.
			if( !rect.Contains( new Point(e.X, e.Y) ) )
				return;

			// Previous mouse position minus current mouse position

			int diffX = _lastMousePos.X - e.X;
			// Old minus new: dragging right gives a negative difference and lowers CropX. Example:
			// a 32 px drag right on a 320 px control with CropWidth 0.5 lowers CropX by 0.05.
			int diffY = _lastMousePos.Y - e.Y;

			double relativeChangeX = (double) diffX / (double) Width;
			double relativeChangeY = (double) diffY / (double) Height;

			double cropWidth = _cropviewer.CropWidth * relativeChangeX;
			double cropHeight = _cropviewer.CropHeight * relativeChangeY;

			_cropviewer.CropXNoRedraw += cropWidth;
			_cropviewer.CropY += cropHeight;
		}

		/// <summary>
		/// Loads the bitmap lazily. If GetBitmap returns null, the load is tried again on each
		/// draw.
		/// </summary>
		protected void LoadCrossHairImage()
		{

			if( _crossHairImage != null )
				return;

			if( _crossHairDBKey == null || _crossHairDBKey.Length == 0 )
				return;

			_crossHairImage =
				MediaSupport.Instance.GetBitmap( _crossHairDBKey );
		}

		#endregion 

	}
}
