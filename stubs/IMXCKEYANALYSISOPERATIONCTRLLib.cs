// Stand-in for the maker's imaging engine COM library IMXCKEYANALYSISOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCKEYANALYSISOPERATIONCTRLLib
{
    public interface IImxCKeyAnalysisOperation2 : global::IMXCKEYANALYSISOPERATIONCTRLLib.IImxTransform
    {
        object CKeyCalibrationInfo { get; set; }
        void ClearCalibrationInfo();
        string ControlName();
        int GetHeight(int p0);
        int GetHorzResolution(int p0, int p1);
        object GetUnit(int p0);
        int GetVertResolution(int p0, int p1);
        int GetWidth(int p0);
        string ImageSource { get; set; }
        string Label { get; set; }
        string ParameterFileName { get; set; }
    }
    public interface IImxTransform
    {
        string ControlName();
    }
    public class ImxCKeyAnalysisOperation : global::IMXCKEYANALYSISOPERATIONCTRLLib.IImxCKeyAnalysisOperation2
    {
        public object CKeyCalibrationInfo { get; set; }
        public void ClearCalibrationInfo() { }
        public string ControlName() { return default; }
        public int GetHeight(int p0) { return default; }
        public int GetHorzResolution(int p0, int p1) { return default; }
        public object GetUnit(int p0) { return default; }
        public int GetVertResolution(int p0, int p1) { return default; }
        public int GetWidth(int p0) { return default; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ParameterFileName { get; set; }
    }
}
