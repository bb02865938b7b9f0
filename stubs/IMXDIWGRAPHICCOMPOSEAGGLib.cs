// Stand-in for the maker's imaging engine COM library IMXDIWGRAPHICCOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWGRAPHICCOMPOSEAGGLib
{
    public interface IEKCKioskEditComposedPosition
    {
        double XLocation { get; set; }
        double YLocation { get; set; }
    }
    public interface IEKCKioskEditCompositeFixedAspectRatio
    {
        void GetComposedSize(ref double mComposedWidth, ref double mComposedHeight);
        double ScaleFactor { get; set; }
    }
    public interface IEKCKioskEditRotation
    {
        double RotationAngle { get; set; }
    }
    public interface IImxCreativeDefinition
    {
        int CreativeHeight { get; set; }
        int CreativeWidth { get; set; }
        global::IMXDIWGRAPHICCOMPOSEAGGLib.ImxCreativeSourceType SourceType { get; set; }
    }
    public interface IImxCreativeGraphicDefinition
    {
        int CreativeHeight { get; set; }
        int CreativeWidth { get; set; }
        string GraphicMaskPath { get; set; }
        string GraphicPath { get; set; }
        global::IMXDIWGRAPHICCOMPOSEAGGLib.ImxRotation Orientation { get; set; }
        double ScaleFactor { get; set; }
        global::IMXDIWGRAPHICCOMPOSEAGGLib.ImxCreativeSourceType SourceType { get; set; }
        double XLocation { get; set; }
        double YLocation { get; set; }
    }
    public interface IImxDIWGraphicCompose
    {
    }
    public interface IImxForegroundImage
    {
    }
    public interface IImxGraphicComposeAgg
    {
        string Label { get; set; }
        bool StatusOK();
    }
    public interface IImxTrampData
    {
        void ClearTrampData();
        void GetTrampData(string key, ref object tempVal);
        void GetTrampDataKeyNames(ref object tempVal);
        void SetTrampData(string p0, dynamic mLastImageWidth);
    }
    public interface IImxTransform
    {
        void StatusOK();
    }
    public enum ImxCreativeSourceType { ImxCreativeSourceFile, ImxCreativeSourceType_CUSTOM_GRAPHIC }
    public enum ImxRotation { ROT_0, ROT_90_CNTRCLKWISE, ROT_90_CLKWISE, ROT_180 }
}
