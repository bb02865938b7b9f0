// Stand-in for the maker's imaging engine COM library IMXOMRONREDEYEREMOVALOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXOMRONREDEYEREMOVALOPERATIONCTRLLib
{
    public interface IImxOmronRedEyeRemovalOperation
    {
        global::IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.ImxOmronCorrectionColorLuminanceMode CorrectionColorLuminanceMode { get; set; }
        bool DbgMarkCorrection { get; set; }
        global::IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.ImxOmronDetectionAngle DetectionAngle { get; set; }
        int DetectionThreshold { get; set; }
        global::IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.ImxOmronHalationCorrectionMode HalationCorrectionMode { get; set; }
        int MaxFaceSize { get; set; }
        int MinFaceSize { get; set; }
        int MinMajDimension { get; set; }
        int ReductionAreaCoefficient { get; set; }
        bool RetainFaceDetectionResults { get; set; }
        global::IMXOMRONREDEYEREMOVALOPERATIONCTRLLib.ImxOmronSingleEyeCorrectionMode SingleEyeCorrectionMode { get; set; }
    }
    public interface IImxOmronRedEyeRemovalOperation2
    {
        ImxOmronCorrectionColorLuminanceMode CorrectionColorLuminanceMode { get; set; }
        bool DbgMarkCorrection { get; set; }
        ImxOmronDetectionAngle DetectionAngle { get; set; }
        int DetectionThreshold { get; set; }
        object FaceDetectionResults { get; set; }
        int FindCorrections();
        ImxOmronHalationCorrectionMode HalationCorrectionMode { get; set; }
        int MaxFaceSize { get; set; }
        int MinFaceSize { get; set; }
        int MinMajDimension { get; set; }
        int NumCorrections { get; set; }
        int ReductionAreaCoefficient { get; set; }
        bool RetainFaceDetectionResults { get; set; }
        ImxOmronSingleEyeCorrectionMode SingleEyeCorrectionMode { get; set; }
    }
    public enum ImxOmronCorrectionColorLuminanceMode { }
    public enum ImxOmronDetectionAngle { IMX_OREO_DETECT_UP_DOWN_THEN_SLANT_LEVEL1_IN_THRESHOLDRANGE, omronDA_5Level }
    public enum ImxOmronHalationCorrectionMode { }
    public enum ImxOmronSingleEyeCorrectionMode { }
}
