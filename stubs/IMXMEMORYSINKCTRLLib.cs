// Stand-in for the maker's imaging engine COM library IMXMEMORYSINKCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; a sink renders the chain it names (ImageSource) through the engine graph stand-in (stubs/ImxEngineGraph.cs).
namespace IMXMEMORYSINKCTRLLib
{
    public interface IImxMemorySink
    {
        int Channels { get; set; }
        global::IMXMEMORYSINKCTRLLib.ImxDataType DataType { get; set; }
        int ImageHandle { get; set; }
        int ImageHeight { get; set; }
        string ImageSource { get; set; }
        int ImageWidth { get; set; }
        string Label { get; set; }
        int Offset { get; set; }
        object PixelOrganization { get; set; }
        void Render();
    }
    public interface IImxSink
    {
        string Label { get; set; }
    }
    public enum ImxDataType { idtUnsignedInteger, IMX_UINT8, ImxDataType8U }
    public class ImxMemorySink : global::IMXMEMORYSINKCTRLLib.IImxMemorySink
    {
        public int Channels { get; set; }
        public global::IMXMEMORYSINKCTRLLib.ImxDataType DataType { get; set; }
        public int ImageHandle { get; set; }
        public int ImageHeight { get; set; }
        public string ImageSource { get; set; }
        public int ImageWidth { get; set; }
        public string Label { get; set; }
        public int Offset { get; set; }
        public object PixelOrganization { get; set; }
        public void Render() { ImageHandle = global::ImxEngineStandIn.ImxGraph.Render(ImageSource, ImageWidth, ImageHeight, Channels > 0 ? Channels : 3); }
    }
    public class ImxMemorySinkClass : global::IMXMEMORYSINKCTRLLib.IImxMemorySink
    {
        public int Channels { get; set; }
        public global::IMXMEMORYSINKCTRLLib.ImxDataType DataType { get; set; }
        public int ImageHandle { get; set; }
        public int ImageHeight { get; set; }
        public string ImageSource { get; set; }
        public int ImageWidth { get; set; }
        public string Label { get; set; }
        public int Offset { get; set; }
        public object PixelOrganization { get; set; }
        public void Render() { ImageHandle = global::ImxEngineStandIn.ImxGraph.Render(ImageSource, ImageWidth, ImageHeight, Channels > 0 ? Channels : 3); }
    }
    public enum ImxPixelOrganization { ipoPixelPacked, IMX_PACKED_PIXELS, ImxPixelOrganizationInterleaved, imxPixelInterleaved }
}
