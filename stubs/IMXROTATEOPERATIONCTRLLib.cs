// Stand-in for the maker's imaging engine COM library IMXROTATEOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXROTATEOPERATIONCTRLLib
{
    public interface IImxRotateOperation
    {
        double Angle { get; set; }
        int Channel0FillColor { get; set; }
        int Channel1FillColor { get; set; }
        int Channel2FillColor { get; set; }
        int Channel3FillColor { get; set; }
        dynamic NewSizeMode { get; set; }
        ImxResamplingType ResamplingType { get; set; }
    }
    public enum ImxResamplingType { GaussianResampling }
}
