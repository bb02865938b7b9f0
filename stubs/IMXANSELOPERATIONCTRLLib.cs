// Stand-in for the maker's imaging engine COM library IMXANSELOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXANSELOPERATIONCTRLLib
{
    public interface IImxAnselOperation
    {
        void removeAnselContextValue(string mName);
        void setAnselContextValueBool(string p0, short p1);
        void setAnselContextValueShort(string p0, int p1);
        void setAnselContextValueString(string p0, string p1);
        void setAnselDebugOutputDirectory(string p0);
        void setCapabilityState(string p0, short p1);
    }
    public interface IImxAnselOperation2
    {
        bool AnalysisImageFromMaxRes { get; set; }
        bool EnableCaching { get; set; }
        void setAnselContextValueBool(string p0, short mUseSBA);
        void setAnselContextValueShort(string p0, short mAnalysisImageSize);
        void setAnselContextValueString(string p0, string mRdipDebug);
        void setAnselDebugOutputDirectory(string mAnselDebugOutputDirectory);
        void setAnselInstallDirectory(string mAnselInstallDirectory);
        void setCapabilityState(string name, short val);
    }
    public interface IImxAnselOperation4
    {
        void setAnselContextValue(string mName, object mValue);
        void setAnselContextValueBool(string mName, int p1);
        void setAnselContextValueLong(string mName, int p1);
        void setAnselContextValueShort(string mName, short p1);
        void setAnselContextValueString(string mName, string p1);
    }
    /// <summary>The engine's ANSEL (automatic picture fix) operation: it keeps the context values and capabilities it is given.</summary>
    public class ImxAnselOperationClass : IImxAnselOperation, IImxAnselOperation2, global::IMXRESSELECTOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform
    {
        public readonly System.Collections.Generic.Dictionary<string, object> ContextValues = new System.Collections.Generic.Dictionary<string, object>();
        public readonly System.Collections.Generic.Dictionary<string, short> Capabilities = new System.Collections.Generic.Dictionary<string, short>();
        public bool AnalysisImageFromMaxRes { get; set; }
        public bool EnableCaching { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return Label; }
        public void removeAnselContextValue(string mName) { ContextValues.Remove(mName); }
        public void setAnselContextValueBool(string p0, short p1) { ContextValues[p0] = p1; }
        public void setAnselContextValueShort(string p0, int p1) { ContextValues[p0] = p1; }
        public void setAnselContextValueShort(string p0, short p1) { ContextValues[p0] = p1; }
        public void setAnselContextValueString(string p0, string p1) { ContextValues[p0] = p1; }
        public void setAnselDebugOutputDirectory(string p0) { }
        public void setAnselInstallDirectory(string p0) { }
        public void setCapabilityState(string p0, short p1) { Capabilities[p0] = p1; }
        public double GetHeight(int p0) { return 0; }
        public double GetWidth(int p0) { return 0; }
        public int GetHorzResolution(int p0, int nCount) { return 0; }
        public int GetVertResolution(int p0, int nCount) { return 0; }
        public int GetNumResolutions(int p0) { return 0; }
        public void StatusOK() { }
    }
}
