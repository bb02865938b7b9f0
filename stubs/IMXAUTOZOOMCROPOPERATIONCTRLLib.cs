// Stand-in for the maker's imaging engine COM library IMXAUTOZOOMCROPOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXAUTOZOOMCROPOPERATIONCTRLLib
{
    public interface IImxAutoZoomCropOperation
    {
        string ControlName();
        bool StatusOK();
        string Label { get; set; }
        void DumpGraph(string Filename);
        ImxSpatialUnit GetUnit();
        double GetWidth();
        double GetHeight();
        int GetNumResolutions();
        int GetHorzResolution(int ResIdx);
        int GetVertResolution(int ResIdx);
        void Render();
        void AsyncRender();
        double CropRectX { get; }
        double CropRectY { get; }
        double CropRectWidth { get; }
        double CropRectHeight { get; }
        string ASMFDTrainingDataDir { get; set; }
        string ASMModelFile { get; set; }
        string ASMSearchParameterFile { get; set; }
        short AspectX { get; set; }
        short AspectY { get; set; }
        bool AutoTrim { get; set; }
        string BaseName { get; set; }
        string FDParameterFile { get; set; }
        double FaceBoxScaleFactor { get; set; }
        bool ForceMaximumSize { get; set; }
        void GetCropRect(out double ll, out double ur, out double lr, out double ul);
        string ImageSource { get; set; }
        string MSDParameterFile { get; set; }
        double MaximumCropArea { get; set; }
        double MinimumCropArea { get; set; }
        bool PreservePortraitLandscape { get; set; }
        string SDParameterFile { get; set; }
        bool UseRuleOfThirds { get; set; }
        bool UseRuleOfThirdsForAspectRatioResize { get; set; }
    }
    public interface IEKCMetaDataRead
    {
        void LoadMetaDataRegistryFile(string bstrFilePath, TALNORIO_MMA_DUPLICATE_ENTRY_MODE enumMode);
        void ClearMetaDataRegistry();
        object GetMetaData(string bstrMetadataKey);
        int GetMetaDataUsage(string bstrMetadataKey);
    }
    public interface IImxAutoZoomCropOperationDisp
    {
    }
    public interface IImxEvent_Event
    {
    }
    public interface IImxSink
    {
        string ControlName();
        string ImageSource { get; set; }
        bool StatusOK();
        string Label { get; set; }
        void DumpGraph(string Filename);
        ImxSpatialUnit GetUnit();
        double GetWidth();
        double GetHeight();
        int GetNumResolutions();
        int GetHorzResolution(int ResIdx);
        int GetVertResolution(int ResIdx);
        void Render();
        void AsyncRender();
    }
    public interface IImxSink2
    {
        int AsyncRender2();
        void CancelAsyncRender(int EventCookie);
    }
    public interface IImxTrampData
    {
    }
    public interface ImxAutoZoomCropOperation
    {
    }
    public enum TALNORIO_MMA_DUPLICATE_ENTRY_MODE { TALNORIO_MMA_SKIP_DUPLICATES }
    public enum TALNORIO_METADATA_ALIASKEY { TALNORIO_METADATA_ALIASKEY_NONE }
}
