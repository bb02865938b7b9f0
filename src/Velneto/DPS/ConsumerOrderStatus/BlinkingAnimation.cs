/*
 * Blinks a UI element by switching its opacity between 1 and 0 on a dispatcher timer. The element
 * stays visible for BlinkOnDurationMS and hidden for BlinkOffDurationMS.
 */
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Velneto.DPS.ConsumerOrderStatus
{
	public class BlinkingAnimation
	{
		private UIElement _target;
		private DispatcherTimer _blinkTimer = null;
		private bool _blinkOn;

		public int BlinkOnDurationMS { get; set; } = 2000;
		public int BlinkOffDurationMS { get; set; } = 1000;

		public BlinkingAnimation(UIElement target)
		{
			_target = target;
		}

		public void StartAnimation()
		{
			_blinkOn = true;
			_target.Opacity = 1;

			// A repeat call while blinking resets the element to visible but keeps the existing
			// timer and its current interval.
			if (null == _blinkTimer)
			{
				_blinkTimer = new DispatcherTimer(DispatcherPriority.Normal, WpfGuiUtils.ApplicationDispatcher);
				_blinkTimer.Tick += new EventHandler(_blinkTimer_Tick);
				// The first phase is the visible one, so the first interval is the on duration.
				_blinkTimer.Interval = TimeSpan.FromMilliseconds(BlinkOnDurationMS);
				_blinkTimer.Start();
			}
		}

		private void _blinkTimer_Tick(object sender, EventArgs e)
		{
			// Flips the phase, then sets the interval for the phase just entered. With the
			// defaults: visible for 2000 ms, hidden for 1000 ms, visible for 2000 ms.
			_blinkOn = !_blinkOn;
			_target.Opacity = _blinkOn ? 1 : 0;

			int newMilli = _blinkOn ? BlinkOnDurationMS : BlinkOffDurationMS;
			_blinkTimer.Interval = TimeSpan.FromMilliseconds(newMilli);
		}

		public void StopAnimation()
		{
			if (_blinkTimer != null)
			{
				_blinkTimer.Tick -= _blinkTimer_Tick;
				_blinkTimer.Stop();
				_blinkTimer = null;
			}
			// Stopping always leaves the element hidden.
			_target.Opacity = 0;
		}
	}
}
