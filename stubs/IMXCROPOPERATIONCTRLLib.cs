// Stand-in for the maker's imaging engine COM library IMXCROPOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; the crop node (a render's region of interest, RT_RoiCrop) joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and passes on its region of the picture.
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
    /// <summary>The crop node: its picture is the region (Xorigin, Yorigin, ImageWidth, ImageHeight: fractions of the width and height) of the picture coming in.</summary>
    public class ImxCropOperationClass : global::IMXCROPOPERATIONCTRLLib.IImxCropOperation, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public ImxCropOperationClass() { ImageWidth = 1.0; ImageHeight = 1.0; }
        public double ImageHeight { get; set; }
        public double ImageWidth { get; set; }
        public object UnitOfMeasure { get; set; }
        public double Xorigin { get; set; }
        public double Yorigin { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }

        private System.Drawing.Rectangle RegionOf(System.Drawing.Size input)
        {
            int x = System.Math.Max(0, System.Math.Min(input.Width - 1, (int)System.Math.Round(Xorigin * input.Width)));
            int y = System.Math.Max(0, System.Math.Min(input.Height - 1, (int)System.Math.Round(Yorigin * input.Height)));
            int width = System.Math.Max(1, System.Math.Min(input.Width - x, (int)System.Math.Round(ImageWidth * input.Width)));
            int height = System.Math.Max(1, System.Math.Min(input.Height - y, (int)System.Math.Round(ImageHeight * input.Height)));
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
