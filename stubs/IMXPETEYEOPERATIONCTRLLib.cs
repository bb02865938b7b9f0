// Stand-in for the maker's imaging engine COM library IMXPETEYEOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXPETEYEOPERATIONCTRLLib
{
    public interface IImxPetEyeOperation2
    {
        void ClearAllCorrections();
    }
    public interface IImxPetEyeOperation3
    {
        void AcceptCorrection(bool p0);
        int CorrectedPixelCountThreshhold { get; set; }
        double CorrectionDensity { get; set; }
        double CorrectionDensityDefault { get; set; }
        int CorrectionShift { get; set; }
        int CorrectionShiftDefault { get; set; }
        int CorrectionThreshhold { get; set; }
        int CorrectionThreshholdAdjustment { get; set; }
        int CorrectionThreshholdAdjustmentDefault { get; set; }
        int CorrectionThreshholdDefault { get; set; }
        int CueBallGlintDelta { get; set; }
        void GetAcceptedCorrection2(int i, ref double xLoc, ref double yLoc, ref double width, ref double height, ref int corrThreshhold, ref int corrThreshholdAdjust, ref double corrDensity, ref int corrShift, ref double glintSize, ref bool smoothCorrection);
        double GlintSize { get; set; }
        double GlintSizeDefault { get; set; }
        int GlintThreshhold { get; set; }
        double MaxGlintArea { get; set; }
        int NumCorrectedEyes();
        string PetEyeParameterFilename { get; set; }
        int SatThreshhold { get; set; }
        void SetCorrectionDensityAtIndex(int p0, double p1);
        void SetCorrectionShiftAtIndex(int p0, int p1);
        void SetCorrectionThreshholdAdjustmentAtIndex(int p0, int p1);
        void SetCorrectionThreshholdAtIndex(int p0, int p1);
        void SetEyeRegion(double mXLoc, double mYLoc, double mWidth, double mHeight);
        void SetEyeRegionAtIndex(int p0, double p1, double p2, double p3, double p4);
        void SetGlintSizeAtIndex(int p0, double p1);
        bool SmoothCorrectionDefault { get; set; }
        int TargetColorPixelCountThreshhold { get; set; }
        int TargetColorWindowSize { get; set; }
        void UndoLastCorrection();
        int ValThreshhold { get; set; }
    }
}
