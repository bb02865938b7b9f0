// Stand-in for the maker's imaging engine COM library IMXDIWUSERIMAGEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWUSERIMAGEAGGLib
{
    public interface IImxTransform
    {
        string ControlName();
        global::IMXDIWUSERIMAGEAGGLib.ImxColorSpace GetColorSpace(int p0);
        double GetHeight(int p0);
        int GetHorzResolution(int p0, int res);
        int GetNumResolutions(int p0);
        int GetVertResolution(int p0, int res);
        double GetWidth(int p0);
        string ImageSource { get; set; }
        void StatusOK();
    }
    public interface IImxUserImageAgg
    {
        string ImageSourceTag { get; set; }
        double RoiHeight { get; set; }
        double RoiWidth { get; set; }
        double RoiXLoc { get; set; }
        double RoiYLoc { get; set; }
        void SetRegionOfInterest(double p0, double p1, double p2, double p3);
    }
    public enum ImxColorSpace { ImxCSRGB, ImxCSRGBA }
    public interface IImxSource
    {
        bool StatusOK();
        double GetWidth(int p0);
        double GetHeight(int p0);
        int GetHorzResolution(int p0, int p1);
        int GetVertResolution(int p0, int p1);
    }
}
