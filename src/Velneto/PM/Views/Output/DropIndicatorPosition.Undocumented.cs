/*
 * Holds a left and a right Point, stored as given in public fields.
 */
using System.Drawing;

namespace Velneto.PM.Views.Output
{
	class DropIndicatorPosition
	{
		public Point leftSide;
		public Point rightSide;

		public DropIndicatorPosition(Point l, Point r)
		{
			this.leftSide = l;
			this.rightSide = r;
		}
	}
}
