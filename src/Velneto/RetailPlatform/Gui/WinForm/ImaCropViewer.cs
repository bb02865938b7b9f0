using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// An image viewer with a crop box: CropX, CropY, CropWidth and CropHeight are fractions (0..1) of the
	/// image. The part outside the box is shaded (ShadeColor, ShadeAlpha) and the box outlined (CropLineColor,
	/// CropLineWidth) when ShowCropBox is set. ZoomIn/ZoomOut shrink and grow the box about its centre within
	/// CropMin/CropMax (keeping its shape when MaintainAspectRatio), the Move methods and dragging (when
	/// AllowCropBoxMovement and ProcessMouseClicks) move it within the image. Each change raises ImageChanged.
	/// </summary>
	[CLSCompliant(false)]
	public class ImaCropViewer : ImaViewer
	{
		private double _cropX;
		private double _cropY;
		private double _cropWidth = 1.0;
		private double _cropHeight = 1.0;
		private double _cropMinWidth;
		private double _cropMinHeight;
		private double _cropMaxWidth = 1.0;
		private double _cropMaxHeight = 1.0;
		private bool _maintainAspectRatio = true;
		private bool _showCropBox = true;
		private bool _allowCropBoxMovement = true;
		private bool _processMouseClicks = true;
		private Color _cropLineColor = Color.Red;
		private int _cropLineWidth = 3;
		private Color _shadeColor = Color.Gray;
		private int _shadeAlpha = 150;
		private bool _printFullImage;
		private RectangleF _cropBeforeFullImage;
		private Point _dragStart;
		private RectangleF _cropAtDragStart;
		private bool _dragging;

		public ImaCropViewer()
			: base()
		{
		}

		#region Crop box

		public double CropX
		{
			get { return _cropX; }
			set { CropXNoRedraw = value; CropChanged(); }
		}

		public double CropY
		{
			get { return _cropY; }
			set { _cropY = value; CropChanged(); }
		}

		public double CropWidth
		{
			get { return _cropWidth; }
			set { CropWidthNoRedraw = value; CropChanged(); }
		}

		public double CropHeight
		{
			get { return _cropHeight; }
			set { CropHeightNoRedraw = value; CropChanged(); }
		}

		/// <summary>
		/// Sets CropX without redrawing (for a series of changes).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double CropXNoRedraw
		{
			get { return _cropX; }
			set { _cropX = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double CropWidthNoRedraw
		{
			get { return _cropWidth; }
			set { _cropWidth = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double CropHeightNoRedraw
		{
			get { return _cropHeight; }
			set { _cropHeight = value; }
		}

		public double CropMinWidth { get { return _cropMinWidth; } set { _cropMinWidth = value; } }
		public double CropMinHeight { get { return _cropMinHeight; } set { _cropMinHeight = value; } }
		public double CropMaxWidth { get { return _cropMaxWidth; } set { _cropMaxWidth = value; } }
		public double CropMaxHeight { get { return _cropMaxHeight; } set { _cropMaxHeight = value; } }

		public bool MaintainAspectRatio { get { return _maintainAspectRatio; } set { _maintainAspectRatio = value; } }

		public bool ShowCropBox
		{
			get { return _showCropBox; }
			set { _showCropBox = value; Invalidate(); }
		}

		public bool AllowCropBoxMovement { get { return _allowCropBoxMovement; } set { _allowCropBoxMovement = value; } }
		public bool ProcessMouseClicks { get { return _processMouseClicks; } set { _processMouseClicks = value; } }

		public Color CropLineColor { get { return _cropLineColor; } set { _cropLineColor = value; Invalidate(); } }
		public int CropLineWidth { get { return _cropLineWidth; } set { _cropLineWidth = value; Invalidate(); } }
		public Color ShadeColor { get { return _shadeColor; } set { _shadeColor = value; Invalidate(); } }
		public int ShadeAlpha { get { return _shadeAlpha; } set { _shadeAlpha = value; Invalidate(); } }

		private void CropChanged()
		{
			Invalidate();
			RaiseImageChanged();
		}

		/// <summary>
		/// Keeps the box inside the image.
		/// </summary>
		private void ClampCrop()
		{
			_cropWidth = Math.Min(1.0, Math.Max(0.0, _cropWidth));
			_cropHeight = Math.Min(1.0, Math.Max(0.0, _cropHeight));
			_cropX = Math.Min(1.0 - _cropWidth, Math.Max(0.0, _cropX));
			_cropY = Math.Min(1.0 - _cropHeight, Math.Max(0.0, _cropY));
		}

		/// <summary>
		/// Shrinks the box about its centre by percent of its size (not below CropMinWidth/Height).
		/// </summary>
		public void ZoomIn(double percent)
		{
			Zoom(1.0 - percent / 100.0);
		}

		/// <summary>
		/// Grows the box about its centre by percent of its size (not above CropMaxWidth/Height).
		/// </summary>
		public void ZoomOut(double percent)
		{
			Zoom(1.0 + percent / 100.0);
		}

		private void Zoom(double factor)
		{
			double centerX = _cropX + _cropWidth / 2;
			double centerY = _cropY + _cropHeight / 2;
			double width = _cropWidth * factor;
			double height = _cropHeight * factor;
			double limit = 1.0;
			if (width > _cropMaxWidth) limit = Math.Min(limit, _cropMaxWidth / width);
			if (height > _cropMaxHeight) limit = Math.Min(limit, _cropMaxHeight / height);
			if (width * limit < _cropMinWidth && width > 0) limit = Math.Max(limit, _cropMinWidth / width);
			if (height * limit < _cropMinHeight && height > 0) limit = Math.Max(limit, _cropMinHeight / height);
			if (_maintainAspectRatio)
			{
				width *= limit;
				height *= limit;
			}
			else
			{
				width = Math.Max(_cropMinWidth, Math.Min(_cropMaxWidth, width));
				height = Math.Max(_cropMinHeight, Math.Min(_cropMaxHeight, height));
			}
			_cropWidth = width;
			_cropHeight = height;
			_cropX = centerX - width / 2;
			_cropY = centerY - height / 2;
			ClampCrop();
			CropChanged();
		}

		/// <summary>Moves the box up by percent of its height.</summary>
		public void MoveUp(double percent) { Move(0, -_cropHeight * percent / 100.0); }
		/// <summary>Moves the box down by percent of its height.</summary>
		public void MoveDown(double percent) { Move(0, _cropHeight * percent / 100.0); }
		/// <summary>Moves the box left by percent of its width.</summary>
		public void MoveLeft(double percent) { Move(-_cropWidth * percent / 100.0, 0); }
		/// <summary>Moves the box right by percent of its width.</summary>
		public void MoveRight(double percent) { Move(_cropWidth * percent / 100.0, 0); }

		private void Move(double dx, double dy)
		{
			_cropX += dx;
			_cropY += dy;
			ClampCrop();
			CropChanged();
		}

		/// <summary>
		/// Turns the box between portrait and landscape about its centre.
		/// </summary>
		public void RotateCrop()
		{
			double centerX = _cropX + _cropWidth / 2;
			double centerY = _cropY + _cropHeight / 2;
			double width = _cropHeight;
			double height = _cropWidth;
			if (Width > 0 && Height > 0)
			{
				// keep the box's shape on the screen: fractions are of the image's own width and height
				width = _cropHeight * Height / Width;
				height = _cropWidth * Width / Height;
			}
			double fit = Math.Min(1.0, Math.Min(1.0 / Math.Max(width, 1e-9), 1.0 / Math.Max(height, 1e-9)));
			_cropWidth = width * fit;
			_cropHeight = height * fit;
			_cropX = centerX - _cropWidth / 2;
			_cropY = centerY - _cropHeight / 2;
			ClampCrop();
			CropChanged();
		}

		/// <summary>
		/// Shows the whole image as the print of the product (no crop) until DisablePrintFullImage.
		/// </summary>
		public void EnablePrintFullImage(object productID)
		{
			if (!_printFullImage)
			{
				_cropBeforeFullImage = new RectangleF((float)_cropX, (float)_cropY, (float)_cropWidth, (float)_cropHeight);
			}
			_printFullImage = true;
			_cropX = 0;
			_cropY = 0;
			_cropWidth = 1.0;
			_cropHeight = 1.0;
			CropChanged();
		}

		/// <summary>
		/// Returns to the crop box the image had before EnablePrintFullImage.
		/// </summary>
		public void DisablePrintFullImage()
		{
			if (!_printFullImage) return;
			_printFullImage = false;
			_cropX = _cropBeforeFullImage.X;
			_cropY = _cropBeforeFullImage.Y;
			_cropWidth = _cropBeforeFullImage.Width;
			_cropHeight = _cropBeforeFullImage.Height;
			CropChanged();
		}

		#endregion

		#region Painting and touch

		/// <summary>
		/// The crop box in the viewer's coordinates.
		/// </summary>
		protected Rectangle CropRectangle
		{
			get
			{
				return new Rectangle((int)(_cropX * Width), (int)(_cropY * Height),
					(int)(_cropWidth * Width), (int)(_cropHeight * Height));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!_showCropBox || _printFullImage) return;
			Rectangle crop = CropRectangle;
			using (Region outside = new Region(ClientRectangle))
			using (Brush shade = new SolidBrush(Color.FromArgb(Math.Max(0, Math.Min(255, _shadeAlpha)), _shadeColor)))
			{
				outside.Exclude(crop);
				e.Graphics.FillRegion(shade, outside);
			}
			if (_cropLineWidth > 0)
			{
				using (Pen pen = new Pen(_cropLineColor, _cropLineWidth))
				{
					e.Graphics.DrawRectangle(pen, crop);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!_processMouseClicks || !_allowCropBoxMovement) return;
			_dragging = true;
			_dragStart = e.Location;
			_cropAtDragStart = new RectangleF((float)_cropX, (float)_cropY, (float)_cropWidth, (float)_cropHeight);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!_dragging || Width == 0 || Height == 0) return;
			_cropX = _cropAtDragStart.X + (double)(e.X - _dragStart.X) / Width;
			_cropY = _cropAtDragStart.Y + (double)(e.Y - _dragStart.Y) / Height;
			ClampCrop();
			CropChanged();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_dragging = false;
		}

		#endregion
	}
}
