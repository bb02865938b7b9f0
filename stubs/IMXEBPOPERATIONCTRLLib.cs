// Stand-in for the maker's imaging engine COM library IMXEBPOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXEBPOPERATIONCTRLLib
{
    public interface IImxEBPOperation
    {
        bool applyBlackPrint { get; set; }
        bool applyGainAndOffsetAdjustment { get; set; }
        bool applyGammaCorrection { get; set; }
        bool applyNoiseFilter { get; set; }
    }
}
