// Stand-in for the maker's imaging engine COM library IMXVIDEOFRAMESOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXVIDEOFRAMESOURCECTRLLib
{
    public interface IImxSource
    {
        string ControlName();
    }
    public interface IImxVideoFrameSource
    {
        object Codec { get; set; }
        double Duration { get; set; }
        string Filename { get; set; }
        object Format { get; set; }
        int FrameNumber { get; set; }
        object FrameRate { get; set; }
        int GetNextIFrameNumber(int frameNumber, int p1);
        object NumberOfFrames { get; set; }
        object YccToRgbConversionOverride { get; set; }
    }
}
