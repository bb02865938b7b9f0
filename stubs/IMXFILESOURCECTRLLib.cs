// Stand-in for the maker's imaging engine COM library IMXFILESOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXFILESOURCECTRLLib
{
    public interface IImxFileSource2
    {
        string ControlName();
        string Filename { get; set; }
        bool UseStripMode { get; set; }
    }
    public interface IImxFileSource3
    {
        string Filename { get; set; }
        string LocalCopyCacheDir { get; set; }
    }
    public interface IImxFileSource4
    {
        string DownloadedFileName { get; set; }
    }
    public interface IImxSource
    {
        string ControlName();
    }
    public class ImxFileSourceClass : global::IMXFILESOURCECTRLLib.IImxFileSource2
    {
        public string ControlName() { return default; }
        public string Filename { get; set; }
        public bool UseStripMode { get; set; }
    }
}
