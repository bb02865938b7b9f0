using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// The direction a scrolling control scrolls in.
	/// </summary>
	public enum ScrollDirection
	{
		Vertical,
		Horizontal,
		// other names the screens use
		Both, Column, Forward, Left, ScrollingVertical, TopToBottom, Up, VERTICAL, VerticalOnly
	}
}
