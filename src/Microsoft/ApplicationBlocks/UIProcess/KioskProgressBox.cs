using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A kiosk message box with a progress bar under its message: the caller shows the bar and sets its progress while the
	/// work goes on; the buttons work as in the message box.
	/// </summary>
	public class KioskProgressBox : KioskMessageBox
	{
		private ProgressBar _progress;

		public KioskProgressBox()
		{
			_progress = new ProgressBar();
			_progress.Name = "_progress";
			_progress.Minimum = 0;
			_progress.Maximum = 100;
			_progress.Size = new Size(400, 24);
			_progress.Location = new Point((Width - _progress.Width) / 2, Height - 150);
			_progress.Visible = false;
			Controls.Add(_progress);
			CoordHelper.LocalizeCoords("KioskProgressBox", "ProgressBar", _progress);
		}

		public void ShowProgressBar()
		{
			_progress.Visible = true;
			_progress.BringToFront();
		}

		public void SetProgress(int value, int maxValue)
		{
			if (maxValue <= 0)
			{
				return;
			}
			_progress.Maximum = maxValue;
			_progress.Value = Math.Max(0, Math.Min(value, maxValue));
		}
	}
}
