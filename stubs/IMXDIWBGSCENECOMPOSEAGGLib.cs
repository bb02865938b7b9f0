// Stand-in for the maker's imaging engine COM library IMXDIWBGSCENECOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWBGSCENECOMPOSEAGGLib
{
    public interface IImxBgSceneComposeAgg
    {
        void StatusOK();
    }
    public interface IImxCreativeBackgroundDefinition
    {
        byte BackgroundColorBlue { get; set; }
        byte BackgroundColorGreen { get; set; }
        byte BackgroundColorRed { get; set; }
        string BackgroundPath { get; set; }
        double CreativeHeight { get; set; }
        double CreativeWidth { get; set; }
        global::IMXDIWBGSCENECOMPOSEAGGLib.ImxCreativeSourceType SourceType { get; set; }
    }
    public enum ImxCreativeSourceType { ImxCreativeSourceConfig, ImxCreativeSourceConfigWithTemplateSize }
}
