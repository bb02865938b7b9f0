/*
 * Holds the left and right end points of a drop indicator, both given to the constructor.
 */
using System.Drawing;

namespace Velneto.PM.Views.ImageEdit
{
    internal class DropIndicatorPosition
    {
        public System.Drawing.Point leftSide;
        public System.Drawing.Point rightSide;

        public DropIndicatorPosition(System.Drawing.Point l, System.Drawing.Point r)
        {
            this.leftSide = l;
            this.rightSide = r;
        }
    }
}
