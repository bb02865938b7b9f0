using System;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// Class holds a few analysis-control paramteres.
    /// </summary>
    [Serializable()]
    public class AnalysisParams
    {

        /// <summary>
        /// Defualt value for the minimum inter-ocular pixel distance threshold, in the
        /// downSample image that is used for analysis. This threshold has nothing to do 
        /// with the minimum output image resolution.
        /// </summary>
        /// <remarks>The downsample image is 500x500 pixels.</remarks>
        public const int DefaultMinInterocularPixelDistance = 50;
 
       /// <summary>
       /// Default value for the maximum dimension of the downsampled image that is used
       /// to analyze the image. Images are downsampled to less than or equal to this value.
       /// This is done for performance reasons, the underlying algorithms work surprisingly fast on
       /// these downsampled images (as opposed to the full sized images).
       /// </summary>
       public const int DefaultAnalysisImageSizeMaxDimInPixels = 500;

		  /// <summary>
		  /// Default value for threshold used by the Omron face detector.
		  /// </summary>
        public const int DefaultOmronFaceDetectionThreshold = 100;

		  /// <summary>
		  /// Default value for the minimum face search window size used by the
		  /// Omron face detector.
		  /// </summary>
        public const int DefaultOmronMinFaceSize = 40;

		  /// <summary>
		  /// Default value for the maximum face search window size used by
		  /// the Omron face detector.
		  /// </summary>
        public const int DefaultOmronMaxFaceSize = 500;


        /// <summary>
        /// Get or sets the minimum inter-ocular pixel distance that is the threshold
        /// value for testing the acceptability of the image quality.
        /// </summary>
        public int MinInterocularPixelDistance { get; set; }

        /// <summary>
        /// Gets or sets the maximum dimension of the downsampled image that is used
        /// to analyze the image. Images are downsampled to less than or equat to this value.
        /// This is done for performance reasons, the algorithms work surpisingly fast on
        /// these downsampled images (as opposed to the full sized images).
        /// </summary>
       public int AnalysisImageSizeMaxDimInPixels { get; set; }

       /// <summary>
       /// Optionally set a custom onramp enhance mode to override the default.
       /// Setting to null (default value) will direct the class to use whatever default
	   /// was configured for Biometric ID.
       /// </summary>
       public string OnRampEnhanceModeOverride { get; set; }


       /// <summary>
       /// Setting this parameter to true will unilize the Active Shape Model algorithm(SpaceTime/ 88i)
       /// for determining pose estimation
       /// </summary>
       public bool UseASMForPoseEstimation { get; set; }
       /// <summary>
       /// Model file to be used in 88i SDK
       /// </summary>
       public string ASMSearchParameterFile { get; set; }
       /// <summary>
       /// Search Parameter file name to be used for 88i SDK
       /// </summary>
       public string ASMModelFile { get; set; }
		 /// <summary>
		 /// Omron Face Detection threshold value.
		 /// </summary>
		 public int OmronFaceDetectionThreshold { get; set; }

		 /// <summary>
		 /// Omron face detector minimum search window size.
		 /// </summary>
		 public int OmronMinFaceSize { get; set; }

		 /// <summary>
		 /// Omron face detector maximum search window size.
		 /// </summary>
		 public int OmronMaxFaceSize { get; set; }


       public AnalysisParams()
        {
            MinInterocularPixelDistance = DefaultMinInterocularPixelDistance;
            AnalysisImageSizeMaxDimInPixels = DefaultAnalysisImageSizeMaxDimInPixels;
            OnRampEnhanceModeOverride = null;
            UseASMForPoseEstimation = false;
            ASMSearchParameterFile = null;
            ASMModelFile = null;
			OmronFaceDetectionThreshold = DefaultOmronFaceDetectionThreshold;
			OmronMinFaceSize = DefaultOmronMinFaceSize;
			OmronMaxFaceSize = DefaultOmronMaxFaceSize;
        }
    }
}
