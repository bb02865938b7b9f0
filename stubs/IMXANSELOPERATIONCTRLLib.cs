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
}
