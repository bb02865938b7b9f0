/*
 * Pairs a left and a right System.Drawing point in public, writable fields.
 */
namespace Velneto.PM.Views.Selection
{
    using System.Drawing;

    class DropIndicatorPosition
    {
        public Point leftSide;
        public Point rightSide;

        /// <summary>
        /// Stores l and r as given, with no check that l lies left of r.
        /// </summary>
        public DropIndicatorPosition(Point l, Point r)
        {
            leftSide = l;
            rightSide = r;
        }
    }
}
