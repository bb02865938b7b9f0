// Stand-in for the maker's imaging engine COM library IMXCONSTANTSOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCONSTANTSOURCECTRLLib
{
    public interface IImxConstantSource
    {
        int Channels { get; set; }
        double Code0 { get; set; }
        double Code1 { get; set; }
        double Code2 { get; set; }
        double Code3 { get; set; }
        object ColorSpace { get; set; }
        string ControlName();
        object DataType { get; set; }
        double ImageHeight { get; set; }
        double ImageWidth { get; set; }
        string Label { get; set; }
        double MaxRangeVal { get; set; }
        double MinRangeVal { get; set; }
        object UnitOfMeasure { get; set; }
    }
    public interface IImxSource
    {
        double GetHeight(int p0);
        double GetWidth(int p0);
    }
    public enum ImxColorSpace { kICSsRGB, IMX_ALPHA_RGB_COLOR_SPACE, IMX_CUSTOM_RGB_COLOR_SPACE, COLORSPACE_sRGB, IMX_COLOR_RGBA }
    public class ImxConstantSource
    {
        public object ColorSpace { get; set; }
        public string ControlName() { return default; }
        public global::IMXCONSTANTSOURCECTRLLib.ImxDataType DataType { get; set; }
        public double ImageHeight { get; set; }
        public double ImageWidth { get; set; }
    }
    public class ImxConstantSourceClass : global::IMXCONSTANTSOURCECTRLLib.IImxConstantSource
    {
        public int Channels { get; set; }
        public double Code0 { get; set; }
        public double Code1 { get; set; }
        public double Code2 { get; set; }
        public double Code3 { get; set; }
        public object ColorSpace { get; set; }
        public string ControlName() { return default; }
        public object DataType { get; set; }
        public double ImageHeight { get; set; }
        public double ImageWidth { get; set; }
        public string Label { get; set; }
        public double MaxRangeVal { get; set; }
        public double MinRangeVal { get; set; }
        public object UnitOfMeasure { get; set; }
    }
    public enum ImxDataType { IMX_DTYPE_UINT16, kIDT_Char, IMX_FIXED_POINT_INTEGER, kiDTUByte, DATATYPE_UINT8 }
    public enum ImxSpatialUnit { kUOM_Pixel, IMX_PIXELS, SPATIALUNIT_Inches }
}
