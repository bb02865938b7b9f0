/*
 * Draws the tab's trimmed text inside a fixed box rather than across the whole button. The box
 * starts at x 140 and y 15, is 181 pixels wide, and its text is aligned to the bottom left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.SelroTor
{
	public class TopScreenTab : ImageToggleButton
	{
		#region Private Constants
		private const int TEXT_WIDTH = 181;
		private const int TEXT_HEIGHT_MARGIN = 26; // size, bottom position
		private const int TEXT_LEFT_MARGIN = 140;
		private const int TEXT_TOP_MARGIN = 15;
		#endregion

		protected override void RenderButtonText(Graphics g)
		{
			ITextProperties set = this;

			Rectangle RenderLocation = new Rectangle(0, 0, 0, 0);

			RenderLocation.X = TEXT_LEFT_MARGIN;
			RenderLocation.Y = TEXT_TOP_MARGIN;
			// For a tab 100 pixels high, the box is 74 pixels high and ends at y 89, which leaves
			// 11 pixels below it.
			RenderLocation.Height = this.Size.Height - TEXT_HEIGHT_MARGIN;
			RenderLocation.Width = TEXT_WIDTH;

			GuiUtils.DrawText(g, GuiUtils.GetDrawText(this, set).Trim(), 0, RenderLocation, set.TextTrimming, set.TextAlignLocked, ContentAlignment.BottomLeft, set.TextColorKey, this.ForeColor, set.TextOpacity, set.TextFont, this.Font);
		}

	}
}
