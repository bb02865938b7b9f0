using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// An image button the customer drags across its parent (the ID photo screens' crown, chin and center markers): while
	/// the left button is held it follows the pointer, its location kept within MinX..MaxX and MinY..MaxY (parent
	/// coordinates) and a locked axis left as it is; when it is let go after a move, Repositioned is raised.
	/// </summary>
	[CLSCompliant(false)]
	public class DragButton : ImageButton
	{
		private int _minX = int.MinValue;
		private int _maxX = int.MaxValue;
		private int _minY = int.MinValue;
		private int _maxY = int.MaxValue;
		private bool _dragging;
		private bool _moved;
		private Point _grabOffset;

		/// <summary>Raised when the customer lets go of the button after dragging it.</summary>
		public event EventHandler Repositioned;

		public int MinX { get { return _minX; } set { _minX = value; } }
		public int MaxX { get { return _maxX; } set { _maxX = value; } }
		public int MinY { get { return _minY; } set { _minY = value; } }
		public int MaxY { get { return _maxY; } set { _maxY = value; } }

		/// <summary>The button does not move left or right.</summary>
		public bool XLocked { get; set; }

		/// <summary>The button does not move up or down.</summary>
		public bool YLocked { get; set; }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_dragging = true;
				_moved = false;
				_grabOffset = e.Location;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (_dragging)
				MoveTo(Left + e.X - _grabOffset.X, Top + e.Y - _grabOffset.Y);
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool moved = _dragging && _moved;
			_dragging = false;
			_moved = false;
			base.OnMouseUp(e);
			if (moved && Repositioned != null)
				Repositioned(this, EventArgs.Empty);
		}

		/// <summary>Moves the button toward (x, y), each free axis kept within its limits.</summary>
		private void MoveTo(int x, int y)
		{
			Point target = new Point(XLocked ? Left : Math.Min(Math.Max(x, _minX), _maxX),
			                         YLocked ? Top : Math.Min(Math.Max(y, _minY), _maxY));
			if (target == Location)
				return;
			_moved = true;
			Location = target;
		}
	}
}
