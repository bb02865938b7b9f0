// Stand-in for the maker's imaging engine COM library IMXRESAMPLEOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; a node answers its control name and the size of its chain's picture through the engine graph stand-in (stubs/ImxEngineGraph.cs).
namespace IMXRESAMPLEOPERATIONCTRLLib
{
    public interface IImxResampleOperation
    {
        string ControlName();
        bool FixedScaling { get; set; }
        int GetHorzResolution(int p0, int p1);
        int GetVertResolution(int p0, int p1);
        double ImageHeight { get; set; }
        string ImageSource { get; set; }
        double ImageWidth { get; set; }
        string Label { get; set; }
        object Mode { get; set; }
        global::IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType Type { get; set; }
        object UnitOfMeasure { get; set; }
    }
    public class ImxResampleOperationClass : global::IMXRESAMPLEOPERATIONCTRLLib.IImxResampleOperation, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform
    {
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public bool FixedScaling { get; set; }
        public int GetHorzResolution(int p0, int p1) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetVertResolution(int p0, int p1) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public double ImageHeight { get; set; }
        public string ImageSource { get; set; }
        public double ImageWidth { get; set; }
        public string Label { get; set; }
        public object Mode { get; set; }
        public global::IMXRESAMPLEOPERATIONCTRLLib.ImxResamplingType Type { get; set; }
        public object UnitOfMeasure { get; set; }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }
    }
    public enum ImxResamplingMode { irmLetterbox, ImxModeResample, IMX_SIMPLE }
    public enum ImxResamplingType { irtBicubicCsc, ImxTypeBilinear, IMX_BILINEAR, IMX_NEAREST_NEIGHBOR, IMX_BICUBIC, ImxQuincunx }
    public enum ImxSpatialUnit { isuPixels, IMX_PIXELS, IMX_AS_GIVEN, SPATIALUNIT_Inches, ImxMeasuredUnits, ImxSpatialUnitPixel }
}
