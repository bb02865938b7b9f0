using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// An enumeration representing various failure options.
    /// </summary>
    public enum BiometricIDErrorType 
    {
        NoError = 1000,             // This must be zero or greater.
        FaceNotFound,
        InvalidCountryCode,
        InvalidDocumentType,
        InvalidAgeBracket, 
        InvalidPhotoIDLayout, 
        InvalidAcceptanceCriteraInterval,
        ImageFileNotFound,
        InternalAnalysisError,      // This indicates a failure in the ON Analysis processing,
        // ususally from the processing of an "invalid" Source image. This sort of failure may be
        // able to be resolved by the consumer, perhaps by re-capturing a higher quailty source
        // image.
        UnacceptableFaceQuality,
        AnalysisResultsUnknown,
        QualityCheckerFoundFatalAnalysisResults = UnacceptableFaceQuality,
    }

    /// <summary>
    /// Grades that are assigned to a test result.
    /// </summary>
    public enum FaceQualityGradeType
    {
        Good = 0,       // Must be lowest number. 
        Neutral = 1, 
        Bad = 2,        // Must be highest number.
        AlwaysPass = Good,
        Warning = Neutral,
        Failed = Bad,
    }
}
