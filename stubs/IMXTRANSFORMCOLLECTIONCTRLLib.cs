// Stand-in for the maker's imaging engine COM library IMXTRANSFORMCOLLECTIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXTRANSFORMCOLLECTIONCTRLLib
{
    public interface IImxTransform
    {
        string ControlName();
        string Label { get; set; }
    }
    public interface IImxTransformCollection
    {
        object GetXform(int index);
        int NumXforms { get; set; }
    }
}
