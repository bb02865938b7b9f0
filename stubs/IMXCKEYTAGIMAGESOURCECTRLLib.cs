// Stand-in for the maker's imaging engine COM library IMXCKEYTAGIMAGESOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXCKEYTAGIMAGESOURCECTRLLib
{
    public interface IImxSource
    {
        string ControlName();
    }
    public class ImxCKeyTagImageSourceClass
    {
        public string ControlName() { return default; }
        public string Filename { get; set; }
        public int GetHeight(int p0) { return default; }
        public object GetUnit(int p0) { return default; }
        public int GetWidth(int p0) { return default; }
        public string Label { get; set; }
    }
}
