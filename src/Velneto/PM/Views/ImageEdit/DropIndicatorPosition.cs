/*
 * Holds two System.Drawing points, left and right sides, as given to the constructor.
 */
using System.Drawing;

namespace Velneto.PM.Views.ImageEdit
{
	class DropIndicatorPosition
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
