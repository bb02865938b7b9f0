/*
 * Extends IHole with a method that accepts a replacement Roi.
 */
using Roi = Velneto.RetailPlatform.Imaging.Common.Roi;

namespace Velneto.RetailPlatform.GreetingCard
{
    public interface IFloatingHole : IHole
    {
        void SetROI( Roi newRoi );
    }
}
