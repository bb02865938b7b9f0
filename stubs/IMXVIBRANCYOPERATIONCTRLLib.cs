// Stand-in for the maker's imaging engine COM library IMXVIBRANCYOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXVIBRANCYOPERATIONCTRLLib
{
    public interface IImxVibrancyOperation
    {
        short Button { get; set; }
        string LutFilename { get; set; }
    }
}
