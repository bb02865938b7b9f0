/*
 * Exposes read-only attributes for drawing an image hole: image opacity, optional border and
 * shadow settings with their RGB colours, and a region of interest that applies to asset holes.
 */
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IImageHoleAttrs
    {
        double ImageOpacity { get; }

        bool HasBorder { get; }

        double BorderWidth { get; }

        double BorderOpacity { get; }

        bool HasShadow { get; }

        bool ShadowOutsideROI { get; }

        int ShadowDirection { get; }

        double ShadowWidth { get; }

        double ShadowOpacity { get; }

        Roi RegionOfInterest { get; }   // Asset holes only

        float[] BorderColor { get; }    // RGB

        float[] ShadowColor { get; }    // RGB
    }
}
