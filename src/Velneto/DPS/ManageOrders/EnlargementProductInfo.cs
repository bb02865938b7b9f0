/*
 * Holds a media surface together with a height and a width as a plain mutable value object. It can
 * be built empty and filled through the three properties, or filled in one call through the
 * three-argument constructor.
 */
using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.DPS.ManageOrders
    {
    public class EnlargementProductInfo
        {

         private MediaSurface _eSurface;
        private double _dHeight;
        private double _dWidth;

        public EnlargementProductInfo()
            {
        }

        /// <summary>
        /// Takes height before width, the reverse of the order in which the properties are
        /// declared.
        /// </summary>
        public EnlargementProductInfo(MediaSurface surface, double dHeight, double dWidth)
            {
            _eSurface = surface;
            _dHeight = dHeight;
            _dWidth = dWidth;
                 }

        public MediaSurface Surface
            {
                get { return _eSurface; }
                set { _eSurface = value; }
                }

        public double Height
            {
                get { return _dHeight; }
                set { _dHeight = value; }
                }

        public double Width
            {
                get { return _dWidth; }
                 set {_dWidth = value;}
                }

        }
    }
