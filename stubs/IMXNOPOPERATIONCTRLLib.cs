// Stand-in for the maker's imaging engine COM library IMXNOPOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; a node answers its control name and the size of its chain's picture through the engine graph stand-in (stubs/ImxEngineGraph.cs).
namespace IMXNOPOPERATIONCTRLLib
{
    public enum CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE { CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE_FILM_SCANNER, CA_LE_METADATA_DIGITAL_PROCESS_IMAGE_SOURCE_REFLECTION_PRINT_SCANNER }
    public enum CA_LE_METADATA_RESOLUTION_UNIT { CA_LE_METADATA_RESOLUTION_UNIT_IN }
    public interface IEKCMetaDataRead
    {
        void GetMetaData(string p0);
    }
    public interface IEKCMetaDataWrite
    {
        void LoadMetaDataRegistryFile(string p0, object p1);
        void SetMetaData(string metadataKey, dynamic metadataValue);
    }
    public interface IImxNopOperation
    {
        string ControlName();
        int ImageHeight { get; set; }
        string ImageSource { get; set; }
        int ImageWidth { get; set; }
        string Label { get; set; }
        bool OverrideColorSpace { get; set; }
        bool OverrideImageSize { get; set; }
        object UnitOfMeasure { get; set; }
    }
    public interface IImxTrampData
    {
        void ContainsKey(string p0, out bool bDefaultHolder);
        void GetTrampData(string p0, out object isADefaultEditObj);
        void SetTrampData(string p0, string p1);
    }
    public interface IImxTransform
    {
        void DumpGraph(string filename);
        double GetHeight(int p0);
        int GetHorzResolution(int p0, int rezIndex);
        int GetNumResolutions(int p0);
        int GetVertResolution(int p0, int rezIndex);
        double GetWidth(int p0);
        string Label { get; set; }
    }
    public class ImxNopOperation : global::IMXNOPOPERATIONCTRLLib.IImxNopOperation, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::IMXNOPOPERATIONCTRLLib.IImxTransform
    {
        public void DumpGraph(string filename) { }
        public int GetNumResolutions(int p0) { return 1; }
        public int GetHorzResolution(int p0, int rezIndex) { return (int)GetWidth(p0); }
        public int GetVertResolution(int p0, int rezIndex) { return (int)GetHeight(p0); }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int ImageHeight { get; set; }
        public string ImageSource { get; set; }
        public int ImageWidth { get; set; }
        public string Label { get; set; }
        public bool OverrideColorSpace { get; set; }
        public bool OverrideImageSize { get; set; }
        public object UnitOfMeasure { get; set; }
    }
    public class ImxNopOperationClass : global::IMXNOPOPERATIONCTRLLib.ImxNopOperation
    {
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int ImageHeight { get; set; }
        public string ImageSource { get; set; }
        public int ImageWidth { get; set; }
        public string Label { get; set; }
        public bool OverrideColorSpace { get; set; }
        public bool OverrideImageSize { get; set; }
        public object UnitOfMeasure { get; set; }
    }
    public enum ImxSpatialUnit { IMX_AS_GIVEN }
    public enum TALNORIO_MMA_DUPLICATE_ENTRY_MODE { CMDRF_EXCLUDE_DUPLICATE, TALNORIO_MMA_SKIP_DUPLICATES }
}
