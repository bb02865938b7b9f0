// Stand-in for the maker's imaging engine COM library IMXLUTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXLUTOPERATIONCTRLLib
{
    public interface IImxLutOperation
    {
        global::IMXLUTOPERATIONCTRLLib.ImxColorSpace ColorSpace { get; set; }
        int ColorSpaceMaxPixelValue { get; set; }
        int ColorSpaceMinPixelValue { get; set; }
        global::IMXLUTOPERATIONCTRLLib.ImxDataType DataType { get; set; }
        string LutFilename { get; set; }
    }
    public interface IImxTransform
    {
        string ControlName();
    }
    public enum ImxColorSpace { }
    public enum ImxDataType { }
}
