// Stand-in for the maker's imaging engine COM library IMXMEMORYSOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXMEMORYSOURCECTRLLib
{
    public interface IImxMemorySource
    {
        int Channels { get; set; }
        object ColorSpace { get; set; }
        string ControlName();
        object DataType { get; set; }
        int ImageHandle { get; set; }
        int ImageHeight { get; set; }
        int ImageWidth { get; set; }
        string Label { get; set; }
        double MaxRangeVal { get; set; }
        double MinRangeVal { get; set; }
        int Offset { get; set; }
        object PixelOrganization { get; set; }
    }
    public interface IImxSource
    {
        string ControlName();
        string Label { get; set; }
    }
    public enum ImxColorSpace { iclRgb, IMX_COLORSPACE_ALPHA }
    public enum ImxDataType { idtUnsignedInteger }
    public class ImxMemorySource : global::IMXMEMORYSOURCECTRLLib.IImxMemorySource
    {
        public int Channels { get; set; }
        public object ColorSpace { get; set; }
        public string ControlName() { return default; }
        public object DataType { get; set; }
        public int ImageHandle { get; set; }
        public int ImageHeight { get; set; }
        public int ImageWidth { get; set; }
        public string Label { get; set; }
        public double MaxRangeVal { get; set; }
        public double MinRangeVal { get; set; }
        public int Offset { get; set; }
        public object PixelOrganization { get; set; }
    }
    public enum ImxPixelOrganization { ipoPixelPacked }
}
