// Stand-in for the maker's imaging engine COM library IMXPNGIMAGESINKCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXPNGIMAGESINKCTRLLib
{
    public interface IImxPngImageSink
    {
        string Filename { get; set; }
        string ImageSource { get; set; }
        string Label { get; set; }
        void Render();
        void StatusOK();
        string TagSource { get; set; }
    }
    public interface IImxPngImageSink2
    {
        double AntiAliasLevel { get; set; }
        double ReducedResImage { get; set; }
    }
    public interface IImxPngImageSinkDisp
    {
        string Filename { get; set; }
        string ImageSource { get; set; }
        string Label { get; set; }
        void Render();
    }
    public class ImxPngImageSink : global::IMXPNGIMAGESINKCTRLLib.IImxPngImageSink
    {
        public string Filename { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public void Render() { }
        public void StatusOK() { }
        public string TagSource { get; set; }
    }
    public class ImxPngImageSinkClass : global::IMXPNGIMAGESINKCTRLLib.ImxPngImageSink
    {
        public string Filename { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public void Render() { }
        public void StatusOK() { }
        public string TagSource { get; set; }
    }
}
