using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Tilts the regions of a layout by random angles within a range (a layout style's random tilt).
    /// </summary>
    public class NGLURotateRegionHelper
    {
        private static readonly Random _random = new Random();

        public double TiltStartAngle { get; set; }

        public double TiltEndAngle { get; set; }

        /// <summary>The regions turn about their own centres (their places stay)</summary>
        public bool RotateAboutRegionCenter { get; set; }

        public List<NGLURegion> Regions { get; set; }

        /// <summary>The range is shifted to be centred on no tilt (half of it to each side)</summary>
        public bool RangeShift { get; set; }

        /// <summary>Gives each region a random rotation (RotationAngle, degrees) between the start and end angles</summary>
        /// <param name="bRandomDirection">true: the regions tilt to either side at random</param>
        public void Tilt(bool bRandomDirection)
        {
            if (null == Regions)
            {
                return;
            }
            double low = Math.Min(TiltStartAngle, TiltEndAngle), high = Math.Max(TiltStartAngle, TiltEndAngle);
            if (RangeShift)
            {
                double half = (high - low) / 2.0;
                low = -half;
                high = half;
            }
            foreach (NGLURegion region in Regions)
            {
                double angle;
                lock (_random)
                {
                    angle = low + _random.NextDouble() * (high - low);
                    if (bRandomDirection && 0 == _random.Next(2))
                    {
                        angle = -angle;
                    }
                }
                region.SetAttribute("RotationAngle", angle);
            }
        }
    }
}
