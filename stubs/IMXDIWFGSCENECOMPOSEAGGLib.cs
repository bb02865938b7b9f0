// Stand-in for the maker's imaging engine COM library IMXDIWFGSCENECOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDIWFGSCENECOMPOSEAGGLib
{
    public interface IImxCreativeForegroundDefinition
    {
        double CreativeHeight { get; set; }
        double CreativeWidth { get; set; }
        string ForegroundMaskPath { get; set; }
        string ForegroundPath { get; set; }
        object SourceType { get; set; }
    }
    public interface IImxFgSceneComposeAgg
    {
        void StatusOK();
    }
}
