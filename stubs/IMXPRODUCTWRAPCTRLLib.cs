// Stand-in for the maker's imaging engine COM library IMXPRODUCTWRAPCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXPRODUCTWRAPCTRLLib
{
    public interface IImxProductWrap
    {
        double FrameHeight { get; set; }
        double FrameWidth { get; set; }
        object HighlightWrapArea { get; set; }
        object UnitOfMeasure { get; set; }
        double WrapAmount { get; set; }
        uint WrapHighlightColorCode1 { get; set; }
        uint WrapHighlightColorCode2 { get; set; }
        uint WrapHighlightColorCode3 { get; set; }
        object WrapHighlightOpacity { get; set; }
        global::IMXPRODUCTWRAPCTRLLib.ImxProductWrapStyle WrapStyle { get; set; }
    }
    public enum ImxProductWrapStyle { IMX_INITIAL_WRAP_WRAPS_NORMALLY, IMX_INITIAL_WRAP_WRAPS_AS_IF_PAGE_SIZE_IS_REVERSED }
    public enum ImxSpatialUnit { IMX_INCHES }
}
