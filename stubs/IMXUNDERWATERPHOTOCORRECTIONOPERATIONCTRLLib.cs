// Stand-in for the maker's imaging engine COM library IMXUNDERWATERPHOTOCORRECTIONOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXUNDERWATERPHOTOCORRECTIONOPERATIONCTRLLib
{
    public interface IImxUnderwaterPhotoCorrectionOperation
    {
        double ColorCorrection { get; set; }
        double ContrastCorrection { get; set; }
        double ContrastHighParams_ExpRolloff { get; set; }
        double ContrastHighParams_ExpTarget { get; set; }
        double ContrastHighParams_HistFrac { get; set; }
        double ContrastHighParams_NegCore1 { get; set; }
        double ContrastHighParams_NegCore2 { get; set; }
        double ContrastHighParams_NegCore2Value { get; set; }
        double ContrastHighParams_PosCore1 { get; set; }
        double ContrastHighParams_PosCore2 { get; set; }
        double ContrastHighParams_PosCore2Value { get; set; }
        double ContrastLowParams_ExpRolloff { get; set; }
        double ContrastLowParams_ExpTarget { get; set; }
        double ContrastLowParams_ExpTargetLimit { get; set; }
        double ContrastLowParams_HistFrac { get; set; }
        double ContrastLowParams_HistFracLimit { get; set; }
        double ContrastLowParams_NegCore1 { get; set; }
        double ContrastLowParams_NegCore2 { get; set; }
        double ContrastLowParams_NegCore2Value { get; set; }
        double ContrastLowParams_PosCore1 { get; set; }
        double ContrastLowParams_PosCore2 { get; set; }
        double ContrastLowParams_PosCore2Value { get; set; }
        bool PreserveAlpha { get; set; }
        double ShapeCorrection { get; set; }
        double ShapeExpTarget { get; set; }
        double ShapeExpTargetParams_NegCore1 { get; set; }
        double ShapeExpTargetParams_NegCore2 { get; set; }
        double ShapeExpTargetParams_NegCore2Value { get; set; }
        double ShapeExpTargetParams_PosCore1 { get; set; }
        double ShapeExpTargetParams_PosCore2 { get; set; }
        double ShapeExpTargetParams_PosCore2Value { get; set; }
    }
}
