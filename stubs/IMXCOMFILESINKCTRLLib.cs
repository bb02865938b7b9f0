// Stand-in for the maker's imaging engine COM library IMXCOMFILESINKCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCOMFILESINKCTRLLib
{
    public interface IImxTrampData
    {
        void ContainsKey(string p0, ref bool bKeyFound);
        void GetTrampData(string p0, ref object trampVal);
    }
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("F61F79AA-C033-11D2-8040-006008AEC83C"), System.Runtime.InteropServices.CoClass(typeof(ImxComFileSinkClass))]
    public interface ImxComFileSink : IImxComFileSink
    {
    }
    public interface IImxSinkDisp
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
}
