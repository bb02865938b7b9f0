using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// <para>
    /// Biometric ID Image is a component that--given an input IN Source Image--performs a number of tests to merge and evaluate
    /// the face quality of the input image (analysis), optionally performs some adjustments to the image, then renders this
    /// output image @ 300 DPI into RGB888 packed pixels. The data available for image analysis and post-analysis processing
    /// are available via propertines on this class and are lited below.
    /// </para>
    /// </summary>
    public interface IBiometricIDImage : IRenderable, IPersistentObject
    {

        /// <summary>
        /// Gets or sets the ISO 3166 specified three letter country code that defines
        /// the country for which this image is to be cropped into an image meeting that
        /// country's specifications.
        /// </summary>
        string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the unique document type tag that identifies the specific
        /// type of document that this image is intended to be used within.
        /// </summary>
        string DocumentType { get; set;}

        /// <summary>
        /// Gets or sets the the zero-based index into the list of legal age
        /// brackets for the natiion specified in Country Code. Adjust this value
        /// if it is desired to test the output image against an age bracket 
        /// specification other than that which is defined by the specified agegroup index.
        /// </summary>
        int AgeBracketIndex { get; set; }

        /// <summary>
        /// Gets or sets the Filename resource string identifier that 
        /// identifies the source image that is to be processed by the component.
        /// </summary>
        /// <remarks>FileNameResourceID is the mechanism that the front end system interfaces.</remarks>
        string ImageFilenameResourceID { get; set; }

        /// <summary>
        /// Gets or sets the Filename resource string path that 
        /// identifies the source image that is to be processed by the component.
        /// </summary>
        /// <remarks>FileNameResourceID is deprecated.</remarks>
        string ImageFilename { get; set; }


        /// <summary>
        /// Returns the PhotoLayout instance associated with the data provided for CountryCode, AgeBracket and 
        /// DocumentType.
        /// </summary>
        IdPhotoLayout PhotoLayout { get; }

        /// <summary>
        /// Returns a reference to a list of available objects that implement the IFaceQualityGrader interface.
        /// You may access the test information and results through this interface.
        /// </summary>
        IFaceQualityGrader[] Graders { get; }

        /// <summary>
        /// Zero or more grading tests that were not successful as either unacceptable or contributing
        /// to an unacceptable test results.
        /// </summary>
        IFaceQualityGrader[] FailedGraders { get; }

        /// <summary>
        /// Returns the underlying AnalysisParams class instance that is used
        /// to control the overall analysis process. This will never return a null reference.
        /// </summary>
        AnalysisParams AnalysisParams { get; }

        /// <summary>
        /// Returns the status of image analysis as performed by a call to AnalyzeImage.
        /// This value initilaly must be <see cref="BiometricIDErrorType.AnalysisResultsUnknown"/> for any
        /// IBiometricIDImage instance.
        /// </summary>
        BiometricIDErrorType AnalysisStatus { get; }

        /// <summary>
        /// The crop region (fractions 0..1 of the source image) that analysis placed on the image; null before analysis.
        /// </summary>
        Velneto.RetailPlatform.Imaging.Common.Roi AnalysisCropRoi { get; }

        /// <summary>
        /// Gets or sets a crop region that replaces the analysis crop; it must have essentially the same aspect ratio as
        /// <see cref="AnalysisCropRoi"/>. Null when the analysis crop is used.
        /// </summary>
        Velneto.RetailPlatform.Imaging.Common.Roi CropOverrideRoi { get; set; }

        /// <summary>
        /// The tilt correction angle (degrees) of the image's tilt correction edit; null when the image is not tilt-corrected.
        /// </summary>
        double? TiltCorrectionAngle { get; }

        /// <summary>
        /// <para>
        /// Analyze the image that is specifed via ImageFilename. You may 
        /// access the quality tests we performed a number of ways--the Graders object proeprty,
        /// AnaysisStatus and the LastError
        /// </para>
        /// <para>You must have specified valid country, agebracket and document type metadata
        /// prior to calling this message for a result other than <see cref="BiometricIDErrorType.AnalysisResultsUnknown"/>.
        /// You may optionally adjust the analysis paramteres before calling this message.
        /// </para>
        /// </summary>
        /// <returns>
        /// Returns the value of AnalyzeStatus upon return. A value other than <see cref="BiometricIDErrorType.NoError"/> signals that there
        /// was an issue with the file, metadata or image characteristics.
        /// </returns>
        BiometricIDErrorType AnalyzeImage(); 

        /// <summary>
        /// Places an order on the passed in image. Very similar to what was done in BiometricIDOrder
        /// </summary>
        /// <param name="claimId">The owner of the images</param>
        /// <param name="quantity">The number of copies of the item to be placed in shopping cart</param>
        /// <param name="bOverride">Allow the user to submit photos that didn't pass analysis</param>
        /// <param name="bSubmitToCrib">Allow order to be submitted to the crib</param>
        void PlaceOrder(string claimId, int quantity, bool bOverride, bool bSubmitToCrib);
    }
}
