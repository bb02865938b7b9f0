using System;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A control that paints the image of what lies behind it (its parent's background) under its own content.
	/// </summary>
	public interface ITransparentControl
	{
		/// <summary>
		/// Forgets the captured background so that it is taken again at the next paint.
		/// </summary>
		void RefreshBackground();

		/// <summary>
		/// Handler to hook on the ImageChanged event of the control underneath.
		/// </summary>
		EventHandler UnderlyingImageChangedHandler { get; }
	}

	/// <summary>
	/// A transparent control that knows the peers overlapping it.
	/// </summary>
	public interface ITransparentControl2 : ITransparentControl
	{
		Control[] OverlappedPeers { get; set; }
	}

	/// <summary>
	/// A transparent control that can capture its background ahead of painting.
	/// </summary>
	public interface ITransparentControl3 : ITransparentControl2
	{
		void RenderIfNecessary();
	}
}
