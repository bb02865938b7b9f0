// Stand-in for the maker's imaging engine COM library IMXDRAWRECTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDRAWRECTOPERATIONCTRLLib
{
    public interface IImxDrawRectOperation
    {
        bool FrameBevel { get; set; }
        double FrameColorTopB { get; set; }
        double FrameColorTopG { get; set; }
        double FrameColorTopR { get; set; }
        double FrameHeight { get; set; }
        bool FrameOffset { get; set; }
        double FrameOpacity { get; set; }
        bool FrameOutside { get; set; }
        double FrameWidth { get; set; }
        string Label { get; set; }
        double RectHeight { get; set; }
        double RectWidth { get; set; }
        double Xorigin { get; set; }
        double Yorigin { get; set; }
    }
}
