// Stand-in for the maker's imaging engine COM library IMXDYEFADEOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDYEFADEOPERATIONCTRLLib
{
    public interface IImxDyeFadeOperation
    {
        bool AutoCrop { get; set; }
        int BlackPointChromaChange { get; set; }
        int BlackPointNeutralChange { get; set; }
        int ChannelCurveShapeChange { get; set; }
        int ChannelCurveShapePixels { get; set; }
        int CropPercentage { get; set; }
        int LeastSquaresWeightingOverride { get; set; }
        int MinSizeInPixels { get; set; }
        int SaturationGainFactor { get; set; }
        int TargetCriteria { get; set; }
        int TargetSizeInPixels { get; set; }
        int WhitePointChromaChange { get; set; }
        int WhitePointNeutralChange { get; set; }
        int ZeroSlopeCurveShapeOverride { get; set; }
    }
}
