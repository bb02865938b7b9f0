// Stand-in for the maker's EPXCROPCALCULATORLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXCROPCALCULATORLib
{
    public class EpxCropCalculatorClass : global::EPXCROPCALCULATORLib.IEpxCropCalculator2
    {
        public void CalculateDefaultCrop2(string p0, int rot, string mProductID, out double x, out double y, out double w, out double h) { x = default; y = default; w = default; h = default; }
    }
    public interface IEpxCropCalculator2
    {
        void CalculateDefaultCrop2(string p0, int rot, string mProductID, out double x, out double y, out double w, out double h);
    }
    public interface IEpxCropCalculator5
    {
        void CalculateDefaultCrop4(double fImageWidth, double fImageHeight, double imgHoleWidth, double imgHoleHeight, int p4, string productTag, ref double fOriginX, ref double fOriginY, ref double fWidth, ref double fHeight);
        void CalculateDefaultCrop5(double imageWidthInPix, double imageHeightInPix, double holeInputWidthInInches, double holeInputHeightInInches, int p4, bool p5, ref double defCropLocX, ref double defCropLocY, ref double defCropWidth, ref double defCropHeight);
    }
}
