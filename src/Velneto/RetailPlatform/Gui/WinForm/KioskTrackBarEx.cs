using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// The touch slider with a knob that can be hidden and mouse events that can be kept from the
	/// handlers hooked on it (used as the scroll bar of scrolling lists).
	/// </summary>
	[CLSCompliant(false)]
	public class KioskTrackBarEx : KioskTrackBar
	{
		private bool _hideKnob;
		private bool _fireMouseEvents = true;
		private bool _overlapsPeers;

		public KioskTrackBarEx()
			: base()
		{
		}

		public bool HideKnob
		{
			get { return _hideKnob; }
			set { _hideKnob = value; RefreshBackground(); }
		}

		/// <summary>
		/// When set the bar graphic is stretched along the whole slider.
		/// </summary>
		public bool DrawBarToLength
		{
			get { return DrawBarToWidth; }
			set { DrawBarToWidth = value; }
		}

		public bool FireMouseEvents
		{
			get { return _fireMouseEvents; }
			set { _fireMouseEvents = value; }
		}

		/// <summary>
		/// Whether the slider lies over other controls (its background is taken from them).
		/// </summary>
		public bool OverlapsPeers
		{
			get { return _overlapsPeers; }
			set { _overlapsPeers = value; }
		}

		protected override bool KnobVisible
		{
			get { return !_hideKnob; }
		}

		protected override bool RaiseMouseEvents
		{
			get { return _fireMouseEvents; }
		}
	}
}
