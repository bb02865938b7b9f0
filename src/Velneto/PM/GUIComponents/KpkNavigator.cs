using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Navigator of the kiosk's graphs that can close a shutter over the frontmost task container while
	/// a new task starts, so that the screen does not show the old task's views half-removed.
	/// </summary>
	public class KpkNavigator : Navigator
	{
		private Form _shutter;

		public KpkNavigator(string navigationGraphName)
			: base(navigationGraphName)
		{
		}

		/// <summary>
		/// Covers the frontmost container with a plain window of its background colour.
		/// </summary>
		public void ShowContainerShutter()
		{
			Form container = KioskFormViewManager.FrontmostContainer;
			if (container == null || _shutter != null)
			{
				return;
			}
			_shutter = new Form();
			_shutter.FormBorderStyle = FormBorderStyle.None;
			_shutter.ShowInTaskbar = false;
			_shutter.StartPosition = FormStartPosition.Manual;
			_shutter.Bounds = container.Bounds;
			_shutter.BackColor = container.BackColor;
			_shutter.BackgroundImage = container.BackgroundImage;
			_shutter.TopMost = true;
			_shutter.Show();
			_shutter.Update();
		}

		/// <summary>
		/// Opens the shutter again.
		/// </summary>
		public void HideContainerShutter()
		{
			if (_shutter != null)
			{
				_shutter.Close();
				_shutter.Dispose();
				_shutter = null;
			}
		}
	}

	/// <summary>
	/// The Bralaren main menu's navigator (a KpkNavigator).
	/// </summary>
	public class BralarenNavigator : KpkNavigator
	{
		public BralarenNavigator(string navigationGraphName)
			: base(navigationGraphName)
		{
		}
	}
}
