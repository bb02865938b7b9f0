// Stand-in for the maker's EpxCtsBorderInfo COM server: the types the code names. GetBorderInfo2 answers the border's size
// (the CTS layout of the CTS control stand-in, stubs/IMXPRODUCTCTSCTRLLib.cs, fitted to the size asked for) and the image
// hole's place in it, in the border's pixels; the border itself is not rendered (CopyBits copies nothing: the border stays
// transparent). The rest answers empty and raises no error.
namespace EpxCtsBorderInfo
{
    public class CEpxCtsBorderInfoClass : global::EpxCtsBorderInfo.IEpxCtsBorderInfo2, global::EpxCtsBorderInfo.IEpxCtsBorderInfo
    {
        public void CopyBits(int p0, int p1) { }
        public void GetBorderInfo(string cts, int p1, int maxWidth, int maxHeight, ref object cts1stFrame, ref int orientedCtsWidth, ref int orientedCtsHeight, ref double ctsImgHoleX, ref double ctsImgHoleY, ref double ctsImgHoleW, ref double ctsImgHoleH, ref global::EpxCtsBorderInfo.ImxOrientation mLastImageReorient) { }
        public void GetBorderInfo2(object stream, int imageHole, int layeredCompositeW, int layeredCompositeH, ref object borderData, ref int borderW, ref int borderH, ref double userImageX, ref double userImageY, ref double userImageW, ref double userImageH, ref global::EpxCtsBorderInfo.ImxOrientation rot)
        {
            double[] hole = Place(stream as global::IMXPRODUCTCTSCTRLLib.IImxProductCts, imageHole, layeredCompositeW, layeredCompositeH, out borderW, out borderH);
            userImageX = hole[0]; userImageY = hole[1]; userImageW = hole[2]; userImageH = hole[3];
        }
        // the border composition's form: the user image's place in whole pixels
        public void GetBorderInfo2(object stream, int imageHole, int layeredCompositeW, int layeredCompositeH, ref object borderData, ref int borderW, ref int borderH, ref int userImageX, ref int userImageY, ref int userImageW, ref int userImageH, ref global::EpxCtsBorderInfo.ImxOrientation rot)
        {
            double[] hole = Place(stream as global::IMXPRODUCTCTSCTRLLib.IImxProductCts, imageHole, layeredCompositeW, layeredCompositeH, out borderW, out borderH);
            userImageX = (int)System.Math.Round(hole[0]); userImageY = (int)System.Math.Round(hole[1]); userImageW = (int)System.Math.Round(hole[2]); userImageH = (int)System.Math.Round(hole[3]);
        }
        // the layout's canvas fitted to maxWidth x maxHeight (0 x 0 without a layout) and the hole's x, y, width, height in it
        private static double[] Place(global::IMXPRODUCTCTSCTRLLib.IImxProductCts cts, int imageHole, int maxWidth, int maxHeight, out int borderW, out int borderH)
        {
            double width = cts == null ? 0.0 : cts.GetWidth(0), height = cts == null ? 0.0 : cts.GetHeight(0);
            double scale = width > 0 && height > 0 ? System.Math.Min(maxWidth / width, maxHeight / height) : 0.0;
            borderW = (int)System.Math.Round(width * scale);
            borderH = (int)System.Math.Round(height * scale);
            if (borderW == 0 || borderH == 0)
                return new double[4];
            return new double[] { cts.get_XLocation(imageHole) * borderW, cts.get_YLocation(imageHole) * borderH, cts.get_CompositionWidth(imageHole) * borderW, cts.get_CompositionHeight(imageHole) * borderH };
        }
    }
    public interface IEpxCtsBorderInfo
    {
        void CopyBits(int p0, int p1);
        void GetBorderInfo(string cts, int p1, int maxWidth, int maxHeight, ref object cts1stFrame, ref int orientedCtsWidth, ref int orientedCtsHeight, ref double ctsImgHoleX, ref double ctsImgHoleY, ref double ctsImgHoleW, ref double ctsImgHoleH, ref global::EpxCtsBorderInfo.ImxOrientation mLastImageReorient);
    }
    public interface IEpxCtsBorderInfo2
    {
        void CopyBits(int p0, int p1);
        void GetBorderInfo2(object stream, int imageHole, int layeredCompositeW, int layeredCompositeH, ref object borderData, ref int borderW, ref int borderH, ref double userImageX, ref double userImageY, ref double userImageW, ref double userImageH, ref global::EpxCtsBorderInfo.ImxOrientation rot);
        void GetBorderInfo2(object stream, int imageHole, int layeredCompositeW, int layeredCompositeH, ref object borderData, ref int borderW, ref int borderH, ref int userImageX, ref int userImageY, ref int userImageW, ref int userImageH, ref global::EpxCtsBorderInfo.ImxOrientation rot);
    }
    public enum ImxOrientation { }
}
