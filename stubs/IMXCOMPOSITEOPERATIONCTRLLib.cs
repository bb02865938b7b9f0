// Stand-in for the maker's imaging engine COM library IMXCOMPOSITEOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCOMPOSITEOPERATIONCTRLLib
{
    public interface IImxCompositeOperation
    {
        string ControlName();
        string ForegroundSource { get; set; }
        object ImageSource { get; set; }
        string Label { get; set; }
        double XPos { get; set; }
        double YPos { get; set; }
    }
    public class ImxCompositeOperationClass : global::IMXCOMPOSITEOPERATIONCTRLLib.IImxCompositeOperation
    {
        public string ControlName() { return default; }
        public string ForegroundSource { get; set; }
        public object ImageSource { get; set; }
        public string Label { get; set; }
        public double XPos { get; set; }
        public double YPos { get; set; }
    }
}
