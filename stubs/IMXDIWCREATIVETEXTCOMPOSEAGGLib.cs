// Stand-in for the maker's imaging engine COM library IMXDIWCREATIVETEXTCOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWCREATIVETEXTCOMPOSEAGGLib
{
    public interface IEKCKioskEditComposedPosition
    {
        double ReferenceAspectRatio { get; set; }
        double XLocation { get; set; }
        double YLocation { get; set; }
    }
    public interface IEKCKioskEditComposite
    {
        double ComposedHeight { get; set; }
        double ComposedWidth { get; set; }
        double XLocation { get; set; }
        double YLocation { get; set; }
    }
    public interface IEKCKioskEditRotation
    {
        double RotationAngle { get; set; }
    }
    public interface IImxCreativeTextComposeAgg
    {
        double Blue { get; set; }
        string Caption { get; set; }
        string FontName { get; set; }
        double Green { get; set; }
        string Label { get; set; }
        double Red { get; set; }
    }
    public interface IImxCreativeTextComposeAgg2
    {
        global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification Justification { get; set; }
    }
    public interface IImxCreativeTextComposeAgg3
    {
        dynamic Blue { get; set; }
        bool Bold { get; set; }
        string Caption { get; set; }
        string FontName { get; set; }
        dynamic Green { get; set; }
        bool Italic { get; set; }
        dynamic Justification { get; set; }
        dynamic Red { get; set; }
        bool Underline { get; set; }
    }
    public interface IImxCreativeTextComposeAgg4
    {
        dynamic BgFillBlue { get; set; }
        dynamic BgFillGreen { get; set; }
        double BgFillOpacity { get; set; }
        dynamic BgFillRed { get; set; }
        object Justification { get; set; }
    }
    public interface IImxDIWCreativeTextCompose
    {
    }
    public interface IImxTrampData
    {
        void ContainsKey(string p0, ref bool trampDataFound);
        void GetTrampData(string p0, out object roxTextBoxRP);
        void GetTrampDataKeyNames(ref object tmp);
        void SetTrampData(string p0, dynamic mWidth);
    }
    public interface IImxTransform
    {
        void StatusOK();
    }
    public enum ImxTextJustification { }
}
