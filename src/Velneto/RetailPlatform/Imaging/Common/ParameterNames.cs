namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// Static class containing the names to use when using parameter strings.
    /// </summary>
    public sealed class ParameterNames
    {
        private ParameterNames() { }

        // Common params
        /// <summary>
        /// This param is contained in all the image op params.
        /// </summary>
        public static readonly string ImageOpTag = "ImageOpTag";
        /// <summary>
        /// This param is the input colorspace.
        /// </summary>
        public static readonly string InColorSpace = "InColorSpace";
        /// <summary>
        /// This param is the output colorspace.
        /// </summary>
        public static readonly string OutColorSpace = "OutColorSpace";


        // brightness and contrast param names
        /// <summary>
        /// This param APPLYBLACKPRINT_BOOL_PARM AUTO_BRIT_CONTRAST
        /// </summary>
        public static readonly string ApplyBlackPrint = "ApplyBlackPrint";
        /// <summary>
        /// This param APPLYNOISEFILTER_BOOL_PARM AUTO_BRIT_CONTRAST
        /// </summary>
        public static readonly string ApplyNoiseFilter = "ApplyNoiseFilter";
        /// <summary>
        /// This param APPLYGAMMACORRECTION_BOOL_PARM AUTO_BRIT_CONTRAST
        /// </summary>
        public static readonly string ApplyGammaCorrection = "ApplyGammaCorrection";
        /// <summary>
        /// This param APPLYGAINANDOFFSETADJUSTMENT_BOOL_PARM AUTO_BRIT_CONTRAST
        /// </summary>
        public static readonly string ApplyGainAndOffsetAdjustment = "ApplyGainAndOffsetAdjustment";

        /// <summary>
        /// This param STR_PARM AUTO_BRIT_CONTRAST
        /// </summary>
        public static readonly string ParameterFilename = "ParameterFilename";
        /// <summary>
        /// This param STR_PARM AUTO_BRIT_CONTRAST
        /// </summary>
        public static readonly string ParameterRootDirName = "ParameterRootDirName";
        /// <summary>
        /// This param is the flag for ignoring the flash metadata.
        /// </summary>
        public static readonly string IgnoreFlashMetadata = "IgnoreFlashMetadata";

        // Zoom crop params
        /// <summary>
        /// This param is used for ZOOM_CROP
        /// </summary>
        public static readonly string CropRegion = "PARM_CROP_REGION";
        /// <summary>
        /// This param is used for ZOOM_CROP
        /// </summary>
        public static readonly string ZoomInAmount = "ZCZoomInPercent";
        /// <summary>
        /// This param is used for ZOOM_CROP
        /// </summary>
        public static readonly string ZoomOutAmount = "ZCZoomOutPercent";
        /// <summary>
        /// This param is used for ZOOM_CROP
        /// </summary>
        public static readonly string CropMoveAmount = "ZCCropMovePercent";
        /// <summary>
        /// This param is used for ZOOM_CROP
        /// </summary>
        public static readonly string MinZoomAmount = "ZCMaxPercent";
        /// <summary>
        /// This param is used for for ZOOM_CROP
        /// </summary>
        public static readonly string MaxZoomCropRatio = "MaxZoomCropRatio";
        /// <summary>
        /// This param is used for for ZOOM_CROP
        /// </summary>
        public static readonly string MinZoomCropRatio = "MinZoomCropRatio";

        // Crop params
        /// <summary>
        /// This param is used for for CROP
        /// </summary>
        public static readonly string RoiXLoc = "RoiXLoc";
        /// <summary>
        /// This param is used for for CROP
        /// </summary>
        public static readonly string RoiYLoc = "RoiYLoc";
        /// <summary>
        /// This param is used for for CROP
        /// </summary>
        public static readonly string RoiWidth = "RoiWidth";
        /// <summary>
        /// This param is used for for CROP
        /// </summary>
        public static readonly string RoiHeight = "RoiHeight";
        /// <summary>
        /// This param is used for CROP
        /// </summary>
        public static readonly string PrintFullImage = "PrintFullImage";

        // Redeye params
        /// <summary>
        /// This param is used for REDEYE
        /// </summary>
        public static readonly string RedEyeRegion = "PARM_REDEYE_REGION";
        /// <summary>
        /// This param is used for REDEYE
        /// </summary>
        public static readonly string MinReticleSize = "PARM_MIN_RETICLE_SIZE";
        /// <summary>
        /// This param is used for REDEYE
        /// </summary>
        public static readonly string MaxReticleSize = "PARM_MAX_RETICLE_SIZE";
        /// <summary>
        /// This param is used for REDEYE
        /// </summary>
        public static readonly string MinCorrectionValue = "PARM_MIN_CORRECTION";
        /// <summary>
        /// This param is used for REDEYE
        /// </summary>
        public static readonly string MaxCorrectionValue = "PARM_MAX_CORRECTION";
        /// <summary>
        /// This param is used for REDEYE
        /// </summary>
        public static readonly string CorrectionValue = "CorrectionVal";

        // Advanced editing params
        /// <summary>
        /// This param is used for ADVANCED_EDITING
        /// </summary>
        public static readonly string EntryNumOps = "PARM_CURR_OPS";
        /// <summary>
        /// This param is used for ADVANCED_EDITING
        /// </summary>
        public static readonly string CurrentOpNumber = "PARM_NEXT_OP";

        // Sepia/BW params
        /// <summary>
        /// This param is used for BW and Sepia
        /// </summary>
        public static readonly string IsSepia = "IsSepia";

        // Ring Flash params.
        /// <summary>
        /// This param is used for RING_FLASH
        /// </summary>
        public static readonly string ReticleSize = "ReticleSize";
        /// <summary>
        /// This param is used for RING_FLASH
        /// </summary>
        public static readonly string NumberOfEyes = "NumberOfEyes";

        // Smart skin tone params.
        /// <summary>
        /// This param is used for SMART_SKIN_TONE
        /// </summary>
        public static readonly string IgnoreShape = "IgnoreShape";
        /// <summary>
        /// This param is used for SMART_SKIN_TONE
        /// </summary>
        public static readonly string RestrictedColor = "RestrictedColor";
        /// <summary>
        /// This param is used for SMART_SKIN_TONE
        /// </summary>
        public static readonly string BodyLightnessFactor = "BodyLightnessFactor";
        /// <summary>
        /// This param is used for SMART_SKIN_TONE
        /// </summary>
        public static readonly string BorderLightnessFactor = "BorderLightnessFactor";

        // Vibrancy params.
        /// <summary>
        /// This param is used for VIBRANCY
        /// </summary>
        public static readonly string VibrancyLUT = "VibrancyLUT";

        // Preview console params.
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxBlue = "PARM_MAX_BLUE";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinBlue = "PARM_MIN_BLUE";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Blue = "Blue";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxGreen = "PARM_MAX_GREEN";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinGreen = "PARM_MIN_GREEN";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Green = "Green";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxRed = "PARM_MAX_RED";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinRed = "PARM_MIN_RED";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Red = "Red";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RunSBA = "RunSba";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxBrightness = "PARM_MAX_BRIGHTNESS";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinBrightness = "PARM_MIN_BRIGHTNESS";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Brightness = "Brightness";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxContrast = "PARM_MAX_CONTRAST";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinContrast = "PARM_MIN_CONTRAST";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Contrast = "Contrast";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxRotation = "PARM_MAX_ROTATION";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinRotation = "PARM_MIN_ROTATION";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Rotation = "PARM_ROTATION";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string ReorientVal = "ReorientVal";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Orientation = "Orientation";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string FlipDirection = "FlipDirection";

        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinRangeVal = "MinRangeVal";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxRangeVal = "MaxRangeVal";

        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string OverrideColorSpace = "OverrideColorSpace";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string ColorSpace = "ColorSpace";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Intent0 = "ProfileIntent0";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Intent1 = "ProfileIntent1";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Intent2 = "ProfileIntent2";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Intent3 = "ProfileIntent3";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Type0 = "ProfileType0";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Type1 = "ProfileType1";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Type2 = "ProfileType2";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Type3 = "ProfileType3";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Path0 = "ProfilePath0";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Path1 = "ProfilePath1";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Path2 = "ProfilePath2";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Path3 = "ProfilePath3";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string DataType = "DataType";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string BW = "BW_";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Sepia = "Sepia_";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string AnselInstallDirectory = "AnselInstallDirectory";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string AnselDebugOutputDirectory = "AnselDebugOutputDirectory";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RdipDebug = "RdipDebug";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RdipTuning = "RdipTuning";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string UseSBA = "UseSBA";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string AnalysisImageSize = "AnalysisImageSize";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string SmallImageSize = "SmallImageSize";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string sba = "sba";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string dsba = "dsba";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string sharpenRecommend = "sharpenRecommend";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string pnr = "pnr";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string noiseTable = "noiseTable";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string area = "area";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string flare = "flare";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string flesh = "flesh";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string toneHelper = "toneHelper";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string shasta = "shasta";

        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RestrictPlacement = "RestrictPlacement";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RestrictedOrigin = "RestrictedOrigin";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string PanDelta = "PanDelta";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Caption = "Caption";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentFont = "CurrentFont";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentFontIndex = "CurrentFontIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxFontIndex = "MaxFontIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinFontIndex = "MinFontIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentLanguage = "CurrentLanguage";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentColor = "CurrentColor";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentColorIndex = "CurrentColorIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxColorIndex = "MaxColorIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinColorIndex = "MinColorIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentSize = "CurrentSize";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentSizeIndex = "CurrentSizeIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxSizeIndex = "MaxSizeIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinSizeIndex = "MinSizeIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string NumTextOps = "NumTextOps";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string DefaultXLoc = "DefaultXLoc";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string DefaultYLoc = "DefaultYLoc";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string XLoc = "XLoc";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string YLoc = "YLoc";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinX = "MinX";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MinY = "MinY";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxX = "MaxX";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string MaxY = "MaxY";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string PanAmount = "PanAmount";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string UseLastOp = "UseLastOp";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string TextHoleReference = "TextHoleReference";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string TextJustification = "TextJustification";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Fonts = "Fonts";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Colors = "Colors";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Sizes = "Sizes";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string ShowBoundingBoxes = "ShowBoundingBoxes";

        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrPOTIndex = "CurrPOTIndex";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string AddPOT = "AddPOT";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RemovePOT = "RemovePOT";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string RegionOfInterest = "RegionOfInterest";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string Viewport = "Viewport";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string ProfilePath = "ProfilePath";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string ImageOutputPixelWidth = "ImageOutputPixelWidth";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string ImageOutputPixelHeight = "ImageOutputPixelHeight";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicPath = "GraphicPath";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicMaskPath = "GraphicMaskPath";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicOrientation = "GraphicOrientation";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicWidth = "GraphicWidth";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicHeight = "GraphicHeight";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicXLoc = "GraphicXLoc";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicYLoc = "GraphicYLoc";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicScaleFactor = "GraphicScaleFactor";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string GraphicRotationAngle = "GraphicRotationAngle";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string NumGraphicItems = "NumGraphicItems";
        /// <summary>
        /// This param is used in some tools for sliders in previewHTML
        /// </summary>
        public static readonly string CurrentGraphicIndex = "CurrentGraphicIndex";
        /// <summary>
        /// This param is used in some tools for Tilt Correction
        /// </summary>
        public static readonly string TiltCorrectAngle = "TiltCorrectAngle";
    }
}
