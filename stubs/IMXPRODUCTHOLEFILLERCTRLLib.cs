// Stand-in for the maker's imaging engine COM library IMXPRODUCTHOLEFILLERCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; a node answers its control name and the size of its chain's picture through the engine graph stand-in (stubs/ImxEngineGraph.cs).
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
    public class ImxProductHoleFiller : IImxProductHoleFiller, IImxProductHoleFiller2, IImxProductHoleFillerDisp, IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform
    {
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void AddHole(double p0, double p1, double p2, double p3) { }
        public double ImageHeight { get; set; }
        public double ImageWidth { get; set; }
        public void RemoveAllHoles() { }
        public ImxResamplingType ResamplingType { get; set; }
        public ImxSpatialUnit UnitOfMeasure { get; set; }
        public double BackgroundCode0 { get; set; }
        public double BackgroundCode1 { get; set; }
        public double BackgroundCode2 { get; set; }
        public bool CropToSize { get; set; }
    }
    public enum ImxSpatialUnit { omronSU_Inch }
    public enum ImxResamplingType { omronRT_BILINEAR }
}
