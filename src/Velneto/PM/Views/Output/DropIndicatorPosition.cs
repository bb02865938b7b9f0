using System.Drawing;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// The left and right end points of a drop indicator.
	/// </summary>
	internal class DropIndicatorPosition
	{
		public Point leftSide;
		public Point rightSide;
		
		public DropIndicatorPosition(Point l, Point r)
		{
			leftSide = l;
			rightSide = r;
		}
	}
}
