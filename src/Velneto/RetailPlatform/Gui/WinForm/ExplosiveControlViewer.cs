using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>A control the explosive viewer shows, and where it stands in the exploded viewer.</summary>
	public class ExplosiveControls
	{
		public Control theControl;
		public Point location;

		public ExplosiveControls(Control control, Point location)
		{
			theControl = control;
			this.location = location;
		}
	}

	public delegate void ExplodeFinishedEventHandler();
	public delegate void ImplodeFinishedEventHandler();

	/// <summary>
	/// The "exploding" viewer of the preview and text screens: a panel that holds its ControlList's controls (each at its
	/// location) and grows, in Steps steps Speed milliseconds apart, from StartingLocation to FinalLocation and FinalSize
	/// (StartExploding), or shrinks back to StartingLocation and hides (StartImploding); each raises its event when done.
	/// </summary>
	public class ExplosiveControlViewer : Panel
	{
		private readonly Timer _timer = new Timer();
		private int _step;
		private bool _exploding;

		public List<ExplosiveControls> ControlList { get; set; }
		public Point StartingLocation { get; set; }
		public Point FinalLocation { get; set; }
		public Size FinalSize { get; set; }

		/// <summary>Milliseconds between two steps.</summary>
		public int Speed { get; set; }

		/// <summary>Number of steps of the growing or shrinking.</summary>
		public int Steps { get; set; }

		public event ExplodeFinishedEventHandler ExplodeFinishedEvent;
		public event ImplodeFinishedEventHandler ImplodeFinishedEvent;

		public ExplosiveControlViewer()
		{
			Speed = 10;
			Steps = 10;
			_timer.Tick += Timer_Tick;
		}

		/// <summary>A picture of the screen area the viewer grows to (FinalLocation, FinalSize).</summary>
		public Bitmap CreateNewScreenCapture()
		{
			Bitmap capture = new Bitmap(Math.Max(1, FinalSize.Width), Math.Max(1, FinalSize.Height));
			using (Graphics g = Graphics.FromImage(capture))
				g.CopyFromScreen(FinalLocation, Point.Empty, capture.Size);
			return capture;
		}

		public void StartExploding()
		{
			SuspendLayout();
			Controls.Clear();
			if (ControlList != null)
			{
				foreach (ExplosiveControls item in ControlList)
				{
					item.theControl.Location = item.location;
					Controls.Add(item.theControl);
				}
			}
			ResumeLayout();
			Start(true);
			Visible = true;
			BringToFront();
		}

		public void StartImploding()
		{
			Start(false);
		}

		private void Start(bool exploding)
		{
			_timer.Stop();
			_exploding = exploding;
			_step = 0;
			Timer_Tick(this, EventArgs.Empty);
			if (_step < Math.Max(1, Steps))
			{
				_timer.Interval = Math.Max(1, Speed);
				_timer.Start();
			}
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			int steps = Math.Max(1, Steps);
			_step++;
			double f = _exploding ? (double)_step / steps : 1.0 - (double)_step / steps;
			Bounds = new Rectangle(
				(int)(StartingLocation.X + (FinalLocation.X - StartingLocation.X) * f),
				(int)(StartingLocation.Y + (FinalLocation.Y - StartingLocation.Y) * f),
				Math.Max(1, (int)(FinalSize.Width * f)),
				Math.Max(1, (int)(FinalSize.Height * f)));
			if (_step < steps)
				return;
			_timer.Stop();
			if (_exploding)
			{
				if (ExplodeFinishedEvent != null)
					ExplodeFinishedEvent();
			}
			else
			{
				Visible = false;
				if (ImplodeFinishedEvent != null)
					ImplodeFinishedEvent();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
