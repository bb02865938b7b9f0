// Stand-in for the maker's imaging engine COM library IMXAUTOZOOMCROPOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXAUTOZOOMCROPOPERATIONCTRLLib
{
    public interface IImxAutoZoomCropOperation
    {
        string ASMFDTrainingDataDir { get; set; }
        string ASMModelFile { get; set; }
        string ASMSearchParameterFile { get; set; }
        short AspectX { get; set; }
        short AspectY { get; set; }
        bool AutoTrim { get; set; }
        string BaseName { get; set; }
        string FDParameterFile { get; set; }
        double FaceBoxScaleFactor { get; set; }
        bool ForceMaximumSize { get; set; }
        void GetCropRect(out double ll, out double ur, out double lr, out double ul);
        string ImageSource { get; set; }
        string MSDParameterFile { get; set; }
        double MaximumCropArea { get; set; }
        double MinimumCropArea { get; set; }
        bool PreservePortraitLandscape { get; set; }
        string SDParameterFile { get; set; }
        bool UseRuleOfThirds { get; set; }
        bool UseRuleOfThirdsForAspectRatioResize { get; set; }
    }
}
