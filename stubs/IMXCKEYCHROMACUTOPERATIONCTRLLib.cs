// Stand-in for the maker's imaging engine COM library IMXCKEYCHROMACUTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCKEYCHROMACUTOPERATIONCTRLLib
{
    public interface IImxCKeyChromaCutOperation
    {
        string ControlName();
        string ImageSource { get; set; }
        string Label { get; set; }
        string TagSource { get; set; }
    }
    public interface IImxCKeySetup
    {
        object CKeyCalibrationInfo { get; set; }
        string CKeyParameterFileName { get; set; }
        void ClearCalibrationInfo();
    }
    public class ImxCKeyChromaCutOperation : global::IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeyChromaCutOperation
    {
        public string ControlName() { return default; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string TagSource { get; set; }
    }
    public class ImxCKeyChromaCutOperationClass
    {
        public string ControlName() { return default; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public bool StatusOK() { return default; }
        public object TagSource { get; set; }
    }
}
