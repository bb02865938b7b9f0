// Stand-in for the maker's EPXCROPCALCULATORLib COM server: the types the code names; CalculateDefaultCrop2 answers empty; the
// default crop of a picture for a hole (CalculateDefaultCrop4/5) is the largest centred region of the picture with the hole's
// proportions (turned to the picture's orientation unless the crop box may not turn), as fractions of the picture.
namespace EPXCROPCALCULATORLib
{
    public class EpxCropCalculatorClass : global::EPXCROPCALCULATORLib.IEpxCropCalculator2, global::EPXCROPCALCULATORLib.IEpxCropCalculator5
    {
        public void CalculateDefaultCrop2(string p0, int rot, string mProductID, out double x, out double y, out double w, out double h) { x = default; y = default; w = default; h = default; }

        public void CalculateDefaultCrop4(double fImageWidth, double fImageHeight, double imgHoleWidth, double imgHoleHeight, int p4, string productTag, ref double fOriginX, ref double fOriginY, ref double fWidth, ref double fHeight)
        {
            if ((fImageWidth > fImageHeight) != (imgHoleWidth > imgHoleHeight))
                CalculateDefaultCrop5(fImageWidth, fImageHeight, imgHoleHeight, imgHoleWidth, p4, true, ref fOriginX, ref fOriginY, ref fWidth, ref fHeight);
            else
                CalculateDefaultCrop5(fImageWidth, fImageHeight, imgHoleWidth, imgHoleHeight, p4, true, ref fOriginX, ref fOriginY, ref fWidth, ref fHeight);
        }

        public void CalculateDefaultCrop5(double imageWidthInPix, double imageHeightInPix, double holeInputWidthInInches, double holeInputHeightInInches, int p4, bool p5, ref double defCropLocX, ref double defCropLocY, ref double defCropWidth, ref double defCropHeight)
        {
            double picture = imageWidthInPix / imageHeightInPix, hole = holeInputWidthInInches / holeInputHeightInInches;
            defCropWidth = picture > hole ? hole / picture : 1.0;
            defCropHeight = picture > hole ? 1.0 : picture / hole;
            defCropLocX = (1.0 - defCropWidth) / 2;
            defCropLocY = (1.0 - defCropHeight) / 2;
        }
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
