/*
 * Shared imaging enumerations whose many extra names alias a handful of base values, so every name
 * a caller uses compares equal to its base member. Because aliases share values, ToString gives
 * one name for all of them, Enum.Parse accepts every alias, and a switch cannot list two aliases
 * of one value as separate cases.
 */
namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// Base values are None 0, Thumbnail 1, ScreenRes 2, HighRes 3, LowRes 4 and Target 5, so
    /// default(ImageSize) is None.
    /// </summary>
    public enum ImageSize
    {
        None, Thumbnail, ScreenRes, HighRes, LowRes,
        Target, // the full image brought down to the largest size the product needs (FileSourceSettings HiResMaxPixels)

        // The callers name these sizes in many ways; each name stands for one of the values above.
        Undefined = None, Unknown = None, Auto = None, Default = None,
        /// <summary>
        /// Every name from here to Rough equals Thumbnail (1).
        /// </summary>
        Thumb = Thumbnail, ThumbNail = Thumbnail, thumbnail = Thumbnail, eThumbnail = Thumbnail, ThumbnailSized = Thumbnail,
        ThumbnailVideoSize = Thumbnail, TN = Thumbnail, TN100 = Thumbnail, TN240 = Thumbnail, R90X75 = Thumbnail, MaxSize_88 = Thumbnail,
        SMALL = Thumbnail, Small = Thumbnail, Smallest = Thumbnail, Size_Smaller = Thumbnail, IMAGE_SIZE_SMALL = Thumbnail,
        TOOSMALL = Thumbnail, Rough = Thumbnail,
        /// <summary>
        /// Every name from here to kScanSize equals ScreenRes (2). For example, Preview, LARGE and
        /// Medium are all 2, so ImageSize.LARGE == ImageSize.Medium is true, and the names cannot
        /// be told apart once stored.
        /// </summary>
        Screen = ScreenRes, ScreenResolution = ScreenRes, eScreenRes = ScreenRes, screenSize = ScreenRes, SizeScreenNative = ScreenRes,
        Preview = ScreenRes, preview = ScreenRes, PreviewImage = ScreenRes, ImagePreview = ScreenRes, ImageSizePreview = ScreenRes,
        FastPreview = ScreenRes, CategoryPreview = ScreenRes, Display = ScreenRes, DisplayedInKiosk = ScreenRes, ImageSizeUI = ScreenRes,
        PLAY_SCREEN = ScreenRes, TvQuality = ScreenRes, NativeWebSize = ScreenRes, NinetySixDPI = ScreenRes, SCVNonSharp = ScreenRes,
        Medium = ScreenRes, medium = ScreenRes, MEDIUM = ScreenRes, medium_max_size = ScreenRes, FullMedium = ScreenRes,
        PIXELDIMENSIONS_MEDIUM = ScreenRes, LARGE = ScreenRes, Large = ScreenRes, eLarge = ScreenRes, Normal = ScreenRes,
        NormalSize = ScreenRes, Standard = ScreenRes, Half = ScreenRes, Fit = ScreenRes, FITIN = ScreenRes, MaxSide = ScreenRes,
        Max = ScreenRes, Percent100 = ScreenRes, Optimal = ScreenRes, Manipulated = ScreenRes, Layer = ScreenRes, Editing = ScreenRes,
        Edit = ScreenRes, Proxy = ScreenRes, ScaleSuggestCropRotateFlatten = ScreenRes, kImage400x400 = ScreenRes,
        kImage800x800 = ScreenRes, PIM = ScreenRes, LESS_THAN_4K = ScreenRes, Input_4MByte = ScreenRes, kScanSize = ScreenRes,
        /// <summary>
        /// Every name from here to Pixel equals HighRes (3), so Enum.Parse(typeof(ImageSize),
        /// "Original") returns HighRes.
        /// </summary>
        High = HighRes, Hires = HighRes, HighResPreview = HighRes, Highest = HighRes, VeryHigh = HighRes, Full = HighRes,
        FULL = HighRes, FullRes = HighRes, eFullRes = HighRes, FullImage = HighRes, Original = HighRes, MaximumResolution = HighRes,
        Extralarge = HighRes, SourceSize_FullBitMapSize = HighRes, SourceQualityResolution = HighRes, NaturalSize = HighRes,
        INPUTRES = HighRes, Res300 = HighRes, DPI300 = HighRes, DS300 = HighRes, ContinuousTone = HighRes, Product = HighRes,
        ImageChain = HighRes, Pixel = HighRes,
        /// <summary>
        /// These three names equal LowRes (4).
        /// </summary>
        Low = LowRes, LOW_RES = LowRes, PIXELDIMENSIONS_LOW = LowRes,
        /// <summary>
        /// These names equal Target (5).
        /// </summary>
        TARGET = Target, ctsFinalSize = Target, PrintSize = Target, READONLYNOLARGERTHANCTS150 = Target,
        GreaterThanHalfOfPrint = Target, Desired = Target, SMALL_PIXEL_DIMENSION_LARGE_SCALE_FACTOR = Target
    }

    /// <summary>
    /// Base values are Nop 0, Rcw 1, Rccw 2 and R180 3. default(Orientation) is Nop, and an integer
    /// outside 0 to 3 cast to this type matches no named member.
    /// </summary>
    public enum Orientation
    {
        Nop = 0,
        Rcw,
        Rccw,
        R180,

        // The callers name these turns in many ways; each name stands for one of the values above
        // (ReorientHelper: Landscape is upright, Portrait a quarter turn clockwise).
        Normal = Nop, Unrotated = Nop, Identity = Nop, Original = Nop, NoOrientation = Nop, NotSpecified = Nop, R0 = Nop,
        /// <summary>
        /// This line and the next continue the aliases of Nop (0).
        /// </summary>
        Rotate0 = Nop, _0 = Nop, Orientation0 = Nop, Orientation_0 = Nop, O_Cw0 = Nop, TO_0_DEG = Nop, orient0 = Nop, Up = Nop,
        UpRightSideUp = Nop, UnorientedNormal = Nop, ImxDefaultUpright = Nop, ORDER_SURROUNDING = Nop, Landscape = Nop, PORTRAIT = Nop,
        /// <summary>
        /// Every name from here to Deg90 has value 1, the same as Rcw.
        /// </summary>
        Rotate90 = Rcw, Rotate90CW = Rcw, Rotated90 = Rcw, Rotated90CW = Rcw, _90 = Rcw, Orientation90CW = Rcw, Orientation_90 = Rcw,
        O_Cw90 = Rcw, CW90 = Rcw, Right = Rcw, Right90 = Rcw, TRight = Rcw, RotateRight = Rcw, ROTATED_CW = Rcw, REORIENT_ROTATED_90 = Rcw,
        EightPointClockwise = Rcw, LEFTtoRIGHT = Rcw, LeftUpperFlop = Rcw, RightTopOriented1 = Rcw, RightTopOriented2 = Rcw, orient180 = Rcw,
        Portrait = Rcw, LANDSCAPE = Rcw, Deg90 = Rcw,
        /// <summary>
        /// Every name from here to INVERTED_LANDSCAPE equals Rccw (2).
        /// </summary>
        Rotate270 = Rccw, Rotate270CW = Rccw, Rotated270 = Rccw, Rot270 = Rccw, Rotated90CCW = Rccw, Orientation90CCW = Rccw,
        Orientation_270 = Rccw, O_Cw270 = Rccw, CCW90 = Rccw, Left = Rccw, Left90 = Rccw, TLeft = Rccw, RotateLeft = Rccw, ROTATED_CCW = Rccw,
        REORIENT_ROTATED_270 = Rccw, EightPointAntiClockwise = Rccw, RIGHTtoLEFT = Rccw, orient90 = Rccw, PortraitReverse = Rccw,
        PortraitUpsideDown = Rccw, LandscapeClockwise = Rccw, Reverse = Rccw, INVERTED_LANDSCAPE = Rccw,
        /// <summary>
        /// Every name from here to the end of the enum equals R180 (3).
        /// </summary>
        Rotate180 = R180, Rotate180CW = R180, Rotated180 = R180, Orientation180 = R180, Orientation_180 = R180, O_Cw180 = R180,
        Inverted = R180, Inverse = R180, Down = R180, UpRightSideUp180 = R180, ImxUpsideDown = R180, REORIENT_ROTATED_180 = R180,
        UpLeftFlop = R180, orient270 = R180, LandscapeReverse = R180, LandscapeUpsideDown = R180, Landscape180 = R180,
        PortraitInverted = R180, INVERTED_PORTRAIT = R180
    }

    /// <summary>
    /// None 0, Vertical 1, Horizontal 2, so default(FlipDirection) is None.
    /// </summary>
    public enum FlipDirection
    {
        None = 0,
        Vertical,
        Horizontal
    }

    /// <summary>
    /// Members have implicit values from None 0 through WeightedContrainedFiftyFiftyEightyTwenty 7,
    /// with no aliases.
    /// </summary>
    public enum KfcType
    {
        None,
        Face,
        High,
        Medium,
        Low,
        Constrained,
        FiftyFiftyEightyTwenty,
        WeightedContrainedFiftyFiftyEightyTwenty
    }

    /// <summary>
    /// Unknown 0, FlatbedScanner 1, DigitalImage 2, FilmScanner 3, so default(DeviceSourceType) is
    /// Unknown.
    /// </summary>
    public enum DeviceSourceType
    {
        Unknown,
        FlatbedScanner,
        DigitalImage,
        FilmScanner
    }
}
