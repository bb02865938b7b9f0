// Stand-in for the maker's imaging engine COM library IMXDIWUSERIMAGEAGGLib: the transform, source and sink types the code names; they keep the properties they are given; the user image node (the crop edit's node) joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and passes on its region of the picture.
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
    /// <summary>The user image node: its picture is the region of interest (fractions of the width and height) of the picture coming in.</summary>
    public class ImxUserImageAggClass : global::IMXDIWUSERIMAGEAGGLib.IImxUserImageAgg, global::IMXDIWUSERIMAGEAGGLib.IImxTransform, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::IMXNOPOPERATIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public ImxUserImageAggClass() { SetRegionOfInterest(0.0, 0.0, 1.0, 1.0); }
        public string ImageSourceTag { get; set; }
        public double RoiHeight { get; set; }
        public double RoiWidth { get; set; }
        public double RoiXLoc { get; set; }
        public double RoiYLoc { get; set; }
        public void SetRegionOfInterest(double p0, double p1, double p2, double p3) { RoiXLoc = p0; RoiYLoc = p1; RoiWidth = p2; RoiHeight = p3; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public global::IMXDIWUSERIMAGEAGGLib.ImxColorSpace GetColorSpace(int p0) { return global::IMXDIWUSERIMAGEAGGLib.ImxColorSpace.ImxCSRGB; }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetHorzResolution(int p0, int res) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetNumResolutions(int p0) { return 1; }
        public int GetVertResolution(int p0, int res) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public string ImageSource { get; set; }
        public void StatusOK() { }
        public string Label { get; set; }
        public void DumpGraph(string fileName) { }

        private System.Drawing.Rectangle RegionOf(System.Drawing.Size input)
        {
            int x = System.Math.Max(0, System.Math.Min(input.Width - 1, (int)System.Math.Round(RoiXLoc * input.Width)));
            int y = System.Math.Max(0, System.Math.Min(input.Height - 1, (int)System.Math.Round(RoiYLoc * input.Height)));
            int width = System.Math.Max(1, System.Math.Min(input.Width - x, (int)System.Math.Round(RoiWidth * input.Width)));
            int height = System.Math.Max(1, System.Math.Min(input.Height - y, (int)System.Math.Round(RoiHeight * input.Height)));
            return new System.Drawing.Rectangle(x, y, width, height);
        }
        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return RegionOf(input).Size; }
        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            System.Drawing.Rectangle region = RegionOf(input.Size);
            return region.Size == input.Size ? input : input.Clone(region, input.PixelFormat);
        }
    }
}
