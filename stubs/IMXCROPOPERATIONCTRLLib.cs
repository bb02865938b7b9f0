// Stand-in for the maker's imaging engine COM library IMXCROPOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCROPOPERATIONCTRLLib
{
    public interface IImxCropOperation
    {
        double ImageHeight { get; set; }
        double ImageWidth { get; set; }
        object UnitOfMeasure { get; set; }
        double Xorigin { get; set; }
        double Yorigin { get; set; }
    }
    public interface IImxTransform
    {
        double GetWidth(int p0);
        double GetHeight(int p0);
        void DumpGraph(string fileName);
    }
    public enum ImxSpatialUnit { IMX_PERCENTAGE, eImxFraction }
}
