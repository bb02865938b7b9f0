using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// How a scrolling control shows its scroll bar.
	/// </summary>
	public enum ScrollBarType
	{
		None,
		Standard,
		// other names the screens use
		Alway, Always, AlwaysHidden, AlwaysShown, Auto, AutomaticScrollBar, Buttons, Conditional, DoesntExist, Dynamic, Generic, Graphic, Hidden, Hover, IfNeeded, Invisible, InvisibleWhenNotScrolling, LargeArrowsOnly, NONE, Never, NeverVisibleWithSlideScroller, NoArrows, NoBackground, NoButtons, NoScrolling, Normal, Overlay, PreferredSize, Regular, RequiredOnMouseOver, ScrollBarAlwaysVisible, ScrollBarNotExisting, ScrollBox, ScrollButtonsOnly, Show, Slider, Style2, Up_Down_Buttons, Vertical, VerticalRight
	}
}
