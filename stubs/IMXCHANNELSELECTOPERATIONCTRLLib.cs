// Stand-in for the maker's imaging engine COM library IMXCHANNELSELECTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCHANNELSELECTOPERATIONCTRLLib
{
    public interface IImxChannelSelectOperation
    {
        object OutputColorSpace { get; set; }
        void SelectChannels(int[] p0);
    }
    public enum ImxColorSpace { omronCS_RGB, omronCS_Luminance }
}
