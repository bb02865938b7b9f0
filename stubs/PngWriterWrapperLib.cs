// Stand-in for the maker's PNG writer wrapper (namespace Velneto.RetailPlatform.PngWriterWrapperLib, as its callers import it): the types the code names; they keep what they are given, answer empty and raise no error.
namespace Velneto.RetailPlatform.PngWriterWrapperLib
{
    public class PngWriterWrapperLibClass
    {
        public dynamic ClosePngFileForWriting() { return default; }
        public dynamic OpenPngFileForWriting(string filename, uint pixelWidth, uint pixelHeight, int bitsPerPixel, uint p4) { return default; }
        public dynamic WritePngImageData(global::System.Windows.Media.Imaging.BitmapSource bitmapSource, int p1) { return default; }
    }
}
