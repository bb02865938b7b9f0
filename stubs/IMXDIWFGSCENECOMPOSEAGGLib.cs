// Stand-in for the maker's imaging engine COM library IMXDIWFGSCENECOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWFGSCENECOMPOSEAGGLib
{
    public interface IImxCreativeForegroundDefinition
    {
        double CreativeHeight { get; set; }
        double CreativeWidth { get; set; }
        string ForegroundMaskPath { get; set; }
        string ForegroundPath { get; set; }
        global::IMXDIWFGSCENECOMPOSEAGGLib.ImxCreativeSourceType SourceType { get; set; }
    }
    public interface IImxFgSceneComposeAgg
    {
        void StatusOK();
    }
    public enum ImxCreativeSourceType { IMX_CREATIVE_SOURCE_TYPE_INVALID, ImxCreativeSourceFile, ImxCreativeSourceConfig }
}
