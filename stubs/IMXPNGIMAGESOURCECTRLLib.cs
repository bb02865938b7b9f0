// Stand-in for the maker's imaging engine COM library IMXPNGIMAGESOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXPNGIMAGESOURCECTRLLib
{
    public interface IImxFileMgmt
    {
        bool KeepImageFileOpen { get; set; }
    }
    public interface IImxPngImageSource
    {
        string ControlName();
        string Filename { get; set; }
        global::IMXPNGIMAGESOURCECTRLLib.ImxColorSpace GetColorSpace(int p0);
        int GetHorzResolution(int p0, int p1);
        int GetVertResolution(int p0, int p1);
        bool RemoveAlpha { get; set; }
        bool StatusOK();
    }
    public enum ImxColorSpace { ImxCSRGB, ImxCSRGBA, ImxCSLum }
    public class ImxPngImageSourceClass : global::IMXPNGIMAGESOURCECTRLLib.IImxPngImageSource
    {
        public string ControlName() { return default; }
        public string Filename { get; set; }
        public global::IMXPNGIMAGESOURCECTRLLib.ImxColorSpace GetColorSpace(int p0) { return default; }
        public int GetHorzResolution(int p0, int p1) { return default; }
        public int GetVertResolution(int p0, int p1) { return default; }
        public bool RemoveAlpha { get; set; }
        public bool StatusOK() { return default; }
    }
}
