/*
 * Holds a rectangle's position and size as public double fields, filled by one constructor.
 */
namespace Velneto.DPS.Preview2
{
    public class DoubleRect
    {
        public double x;
        public double y;
        public double height;
        public double width;

        /// <summary>
        /// Arguments run width then height, unlike the field order.
        /// </summary>
        public DoubleRect(double constX, double constY, double constWidth, double constHeight)
        {
            x = constX;
            y = constY;
            width = constWidth;
            height = constHeight;
        }
    }
}
