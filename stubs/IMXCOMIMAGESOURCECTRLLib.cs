// Stand-in for the maker's imaging engine COM library IMXCOMIMAGESOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCOMIMAGESOURCECTRLLib
{
    public interface IImxComImageSource
    {
        void AddInputObject(object reader);
        object GetInputObject();
        void update();
    }
    public interface IImxComImageSource2
    {
        void AddInputObject(object reader);
        string ControlName();
        int SelectedHeightInPixels { get; set; }
        int SelectedWidthInPixels { get; set; }
        bool UseStripMode { get; set; }
    }
    public interface IImxSource
    {
        string ControlName();
        void DumpGraph(string filename);
        global::IMXDIWUSERIMAGEAGGLib.ImxColorSpace GetColorSpace(int p0);
        double GetHeight(int p0);
        int GetHorzResolution(int firstLevel, int res);
        int GetNumResolutions(int firstLevel);
        int GetVertResolution(int firstLevel, int res);
        double GetWidth(int p0);
        bool StatusOK();
    }
    /// <summary>The engine's image source over a reader object: it keeps the reader it is given and hands it back; its size is the size of the reader's picture (stubs/ImxEngineGraph.cs).</summary>
    public class ImxComImageSourceClass : global::IMXCOMIMAGESOURCECTRLLib.IImxComImageSource2, global::IMXCOMIMAGESOURCECTRLLib.IImxComImageSource, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::IMXCOMIMAGESOURCECTRLLib.IImxSource
    {
        private object mReader;
        public void AddInputObject(object reader) { mReader = reader; }
        public object GetInputObject() { return mReader; }
        public void update() { }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public int SelectedHeightInPixels { get; set; }
        public int SelectedWidthInPixels { get; set; }
        public bool UseStripMode { get; set; }
        public void DumpGraph(string filename) { }
        public global::IMXDIWUSERIMAGEAGGLib.ImxColorSpace GetColorSpace(int p0) { return default; }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetHorzResolution(int firstLevel, int res) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetVertResolution(int firstLevel, int res) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetNumResolutions(int firstLevel) { return 1; }
        public bool StatusOK() { return true; }
    }
}
