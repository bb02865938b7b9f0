/*
 * Holds the string identifiers for image edits as public static readonly fields. Callers read them
 * through the type name, since the class cannot be instantiated or subclassed.
 */
namespace Velneto.RetailPlatform.Imaging.Common
{
    public sealed class EditNames
    {
		/// <summary>
		/// The private constructor is the only constructor, so no instance can be created and the
		/// fields are reached only through EditNames.
		/// </summary>
		private EditNames()
		{ }

        /// <summary>
        /// These are static readonly rather than const, so callers read each value from this
        /// assembly at run time instead of inlining it at their own compile time.
        /// </summary>
        public static readonly string AutoEnhanceName = "ICE_AUTOENHANCE";
        public static readonly string BatchPremiumName = "ICE_BATCHPREMIUM";
        public static readonly string BrightnessContrastName = "ICE_BRIGHTCONTRAST";
        public static readonly string BWSepiaName = "ICE_BWSEPIA";
        public static readonly string ColorRestoreName = "ICE_COLORRESTORE";
        public static readonly string ColorShiftName = "ICE_COLORSHIFT";
        public static readonly string CropName = "ICE_CROP";
        public static readonly string ReorientName = "ICE_REORIENT";
        public static readonly string RedEyeName = "ICE_REDEYE";
        public static readonly string BWScanConversionName = "ICE_BW_SCAN_CONVERSION";
        /// <summary>
        /// Values mix an ICE_ prefix, plain upper case and mixed-case names ending in Edit, so copy
        /// each string exactly rather than deriving it from its field name.
        /// </summary>
        public static readonly string TextName = "ICE_TEXT";
        /// <summary>
        /// The field name and value differ here: BorderName holds ICE_CREATIVE_BORDER.
        /// </summary>
        public static readonly string BorderName = "ICE_CREATIVE_BORDER";
        public static readonly string ImageSourceTagName = "ImageSourceTagEdit";
        public static readonly string AREAName = "AREA";
        public static readonly string OmronRedEyeObliteratorName = "OREO";
        public static readonly string CreativeComposeName = "CreativeCompose";
        public static readonly string JpegDeblockName = "JPEG_DEBLOCKING";
        public static readonly string RDIPName = "RDIP";
		public static readonly string ProfileMetadataName = "ProfileMetadataEdit";
		public static readonly string ImageFileChangeDateTimeMetadataName = "ImageFileChangeDateTimeMetadataEdit";
        public static readonly string FaceEnhancementName = "FaceEnhancement";
        public static readonly string TextContainerName = "TextContainerEdit";
        public static readonly string PresampleName = "PresampleEdit";
        public static readonly string PetEyeName = "PetEyeCorrection";
        public static readonly string GraphicName = "GraphicEdit";
        public static readonly string LayeredCompositeName = "LayeredCompositeEdit";
        /// <summary>
        /// Every value in this class is distinct, so this one and LayeredCompositeName each map
        /// back to a single field.
        /// </summary>
        public static readonly string LayeredCompositeAfterBorderName = "LayeredCompositeAfterBorderEdit";
		public static readonly string ProductInputCropName = "ProductInputCropEdit";
		public static readonly string BackdropWhitenerName = "BACKDROP_WHITENER";
		public static readonly string DyeFadeName = "DYE_FADE";
		public static readonly string PageNumberTextName = "PageNumberTextEdit";
		public static readonly string TiltCorrectName = "TiltCorrectEdit";
	}
}
