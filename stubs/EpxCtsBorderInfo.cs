// Stand-in for the maker's EpxCtsBorderInfo COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EpxCtsBorderInfo
{
    public class CEpxCtsBorderInfoClass : global::EpxCtsBorderInfo.IEpxCtsBorderInfo2, global::EpxCtsBorderInfo.IEpxCtsBorderInfo
    {
        public void CopyBits(int p0, int p1) { }
        public void GetBorderInfo(string cts, int p1, int maxWidth, int maxHeight, ref object cts1stFrame, ref int orientedCtsWidth, ref int orientedCtsHeight, ref double ctsImgHoleX, ref double ctsImgHoleY, ref double ctsImgHoleW, ref double ctsImgHoleH, ref global::EpxCtsBorderInfo.ImxOrientation mLastImageReorient) { }
        public void GetBorderInfo2(object stream, int imageHole, int layeredCompositeW, int layeredCompositeH, ref object borderData, ref int borderW, ref int borderH, ref double userImageX, ref double userImageY, ref double userImageW, ref double userImageH, ref global::EpxCtsBorderInfo.ImxOrientation rot) { }
        // the border composition's form: the user image's place in whole pixels
        public void GetBorderInfo2(object stream, int imageHole, int layeredCompositeW, int layeredCompositeH, ref object borderData, ref int borderW, ref int borderH, ref int userImageX, ref int userImageY, ref int userImageW, ref int userImageH, ref global::EpxCtsBorderInfo.ImxOrientation rot) { }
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
