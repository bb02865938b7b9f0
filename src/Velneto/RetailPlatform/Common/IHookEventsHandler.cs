using System.Windows.Forms;

namespace Velneto.RetailPlatform.Common
{
	/// <summary>
	/// A control that takes mouse events caught by a mouse hook (the on-screen keyboard's keys, so that a
	/// quick touch is not lost): each handler answers whether the event was at the control and taken by it.
	/// </summary>
	public interface IHookEventsHandler
	{
		bool IsMyLocation(int mouseLocationX, int mouseLocationY);
		bool OnHookMouseDown(MouseEventArgs args);
		bool OnHookMouseUp(MouseEventArgs args);
	}
}
