namespace Velneto.RetailPlatform.Imaging.Common
{
    public enum ImageSize
    {
        None, Thumbnail, ScreenRes, HighRes, LowRes,
        Target // the full image brought down to the largest size the product needs (FileSourceSettings HiResMaxPixels)
    }

    public enum Orientation
    {
        Nop = 0,
        Rcw,
        Rccw,
        R180
    }

    public enum FlipDirection
    {
        None = 0,
        Vertical,
        Horizontal
    }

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

    public enum DeviceSourceType
    {
        Unknown,
        FlatbedScanner,
        DigitalImage,
        FilmScanner
    }
}
