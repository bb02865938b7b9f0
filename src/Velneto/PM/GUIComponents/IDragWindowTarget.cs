using System.Drawing;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A screen a picture is dragged over in a DragWindow: it is told where the picture is (screen
	/// coordinates) while it moves, and when it is let go.
	/// </summary>
	public interface IDragWindowTarget
	{
		Point Position { set; }
		void WasLetGo(DragWindow dw);
	}
}
