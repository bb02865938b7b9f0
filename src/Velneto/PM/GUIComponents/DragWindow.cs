using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A picture the customer drags across the screen: a borderless window showing Image that follows the
	/// touch from StartDragging until it is let go, telling its target where it is on the way
	/// (IDragWindowTarget.Position, screen coordinates) and that it was let go (WasLetGo).
	/// </summary>
	public class DragWindow : Form
	{
		private Image _image;
		private IDragWindowTarget _target;
		private Point _grab;

		public DragWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackgroundImageLayout = ImageLayout.Stretch;
		}

		/// <summary>
		/// The picture dragged.
		/// </summary>
		public Image Image
		{
			get { return _image; }
			set
			{
				_image = value;
				BackgroundImage = value;
			}
		}

		/// <summary>
		/// Follows the touch (held down) from here until it is released.
		/// </summary>
		public void StartDragging(IDragWindowTarget target)
		{
			_target = target;
			Point cursor = Cursor.Position;
			_grab = new Point(cursor.X - Location.X, cursor.Y - Location.Y);
			Capture = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_target != null)
			{
				Point cursor = Cursor.Position;
				Location = new Point(cursor.X - _grab.X, cursor.Y - _grab.Y);
				_target.Position = cursor;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			LetGo();
		}

		protected override void OnMouseCaptureChanged(EventArgs e)
		{
			base.OnMouseCaptureChanged(e);
			LetGo();
		}

		private void LetGo()
		{
			IDragWindowTarget target = _target;
			if (target == null) return;
			_target = null;
			Capture = false;
			target.Position = Cursor.Position;
			target.WasLetGo(this);
		}
	}
}
