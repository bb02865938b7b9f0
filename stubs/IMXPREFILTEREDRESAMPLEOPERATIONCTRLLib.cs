// Stand-in for the maker's imaging engine COM library IMXPREFILTEREDRESAMPLEOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXPREFILTEREDRESAMPLEOPERATIONCTRLLib
{
    public interface IImxPrefilteredResampleOperation
    {
        void AddFilter(double p0, double[] p1, double[] p2);
        bool FixedScaling { get; set; }
        bool ForceResample { get; set; }
        dynamic ImageHeight { get; set; }
        dynamic ImageWidth { get; set; }
        bool IntegerMath { get; set; }
        ImxResamplingMode Mode { get; set; }
        bool Optimized8Bit { get; set; }
        ImxResamplingType Type { get; set; }
        ImxSpatialUnit UnitOfMeasure { get; set; }
    }
    public enum ImxResamplingMode { ImxModeDynamicCoefficients }
    public enum ImxResamplingType { ImxTypeNormalizedBilinear }
    public enum ImxSpatialUnit { ImxScaleFactor }
}
