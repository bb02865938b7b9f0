// Stand-in for the maker's imaging engine COM library IMXPRODUCTHOLEFILLERCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXPRODUCTHOLEFILLERCTRLLib
{
    public interface IImxProductHoleFiller
    {
    }
    public interface IImxProductHoleFiller2
    {
        void AddHole(double p0, double p1, double p2, double p3);
        double ImageHeight { get; set; }
        double ImageWidth { get; set; }
        void RemoveAllHoles();
        ImxResamplingType ResamplingType { get; set; }
        ImxSpatialUnit UnitOfMeasure { get; set; }
    }
    public interface IImxProductHoleFillerDisp
    {
        double BackgroundCode0 { get; set; }
        double BackgroundCode1 { get; set; }
        double BackgroundCode2 { get; set; }
        bool CropToSize { get; set; }
    }
    public interface IImxTransform
    {
        double GetHeight(int p0);
        double GetWidth(int p0);
    }
    public class ImxProductHoleFiller
    {
    }
    public enum ImxSpatialUnit { omronSU_Inch }
    public enum ImxResamplingType { omronRT_BILINEAR }
}
