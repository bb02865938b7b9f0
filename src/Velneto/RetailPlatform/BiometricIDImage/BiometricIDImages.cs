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
        // the spellings of the biometric ID service (136)
        BIO_SUCCESS = NoError,
        BIO_ERROR_country_code = InvalidCountryCode,
        BIO_ERROR_invalid_document_type = InvalidDocumentType,
        BIO_ERROR_age_bracket_out_of_range = InvalidAgeBracket,
        BIO_ERROR_quality_check = UnacceptableFaceQuality,
        BIO_ERROR_image_resolution_too_small = AnalysisResultsUnknown + 1, // new: the source image has too few pixels for the document's photo layout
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
