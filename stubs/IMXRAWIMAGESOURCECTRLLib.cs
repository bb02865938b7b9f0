// Stand-in for the maker's imaging engine COM library IMXRAWIMAGESOURCECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXRAWIMAGESOURCECTRLLib
{
    public interface IImxRawImageSource
    {
        int Channels { get; set; }
        object ColorSpace { get; set; }
        string Filename { get; set; }
        int ImageHeight { get; set; }
        int ImageWidth { get; set; }
        object PixelOrganization { get; set; }
    }
    public enum ImxColorSpace { IMX_MONOCHROME_8, IMX_RGB_8, IMX_UNKNOWN_COLORSPACE }
    public enum ImxPixelOrganization { IMX_PIXEL_PLANAR }
}
