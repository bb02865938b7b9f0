// Stand-in for the maker's imaging engine COM library IMXJPEGDEBLOCKOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXJPEGDEBLOCKOPERATIONCTRLLib
{
    public interface IImxJpegDeblockOperation
    {
        double BlockMeanThreshold { get; set; }
        int ChromaSwitch { get; set; }
        int GradientDirectionThreshold { get; set; }
        double LowDetailThreshold { get; set; }
    }
}
