// Stand-in for the maker's imaging engine COM library IMXRESSELECTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; a node answers its control name and the size of its chain's picture through the engine graph stand-in (stubs/ImxEngineGraph.cs).
namespace IMXRESSELECTOPERATIONCTRLLib
{
    public interface IImxResSelectOperation : global::IMXRESSELECTOPERATIONCTRLLib.IImxTransform
    {
        string ControlName();
        int GetHorzResolution(int p0, int nCount);
        int GetVertResolution(int p0, int nCount);
        string ImageSource { get; set; }
        string Label { get; set; }
        int RelativeResolution { get; set; }
        bool UseFixedResolution { get; set; }
        int XResolution { get; set; }
        int YResolution { get; set; }
    }
    public interface IImxTrampData
    {
        void ContainsKey(string p0, ref bool containsKey);
        void GetTrampData(string p0, ref object sourceWidth);
    }
    public interface IImxTransform
    {
        string ControlName();
        double GetHeight(int p0);
        int GetHorzResolution(int p0, int nCount);
        int GetNumResolutions(int p0);
        int GetVertResolution(int p0, int nCount);
        double GetWidth(int p0);
        string ImageSource { get; set; }
        string Label { get; set; }
        void StatusOK();
    }
    public class ImxResSelectOperation
    {
        public string ControlName() { return default; }
        public object ImageSource { get; set; }
        public bool UseFixedResolution { get; set; }
        public int XResolution { get; set; }
        public int YResolution { get; set; }
    }
    public class ImxResSelectOperationClass : global::IMXRESSELECTOPERATIONCTRLLib.IImxResSelectOperation, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform
    {
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetHorzResolution(int p0, int nCount) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetNumResolutions(int p0) { return default; }
        public int GetVertResolution(int p0, int nCount) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public int RelativeResolution { get; set; }
        public void StatusOK() { }
        public bool UseFixedResolution { get; set; }
        public int XResolution { get; set; }
        public int YResolution { get; set; }
    }
}
