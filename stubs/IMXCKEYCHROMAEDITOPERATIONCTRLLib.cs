// Stand-in for the maker's imaging engine COM library IMXCKEYCHROMAEDITOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCKEYCHROMAEDITOPERATIONCTRLLib
{
    public class ImxCKeyChromaEditOperationClass
    {
        public void AddClickPoint(double xNormalized, double yNormalized) { }
        public void ClearClickPoints() { }
        public string ControlName() { return default; }
        public bool DoEditsInMemory { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public uint NumberOfClickPoints { get; set; }
        public void RemoveLastClickPoint() { }
        public global::stdole.IPictureDisp TagImage { get; set; }
        public object TagSource { get; set; }
        public void UpdateTagImage(bool p0) { }
    }
}
